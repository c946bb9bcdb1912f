// The Bluetooth two-device mode: its lobby and grid screens have no classes, so the scene holds just the two
// devices' network managers, Device1 and Device2 (both in this process, over the Bluetooth and UNet stand-ins),
// each with its status label (_MultiLabel). The host shows a label's new lines as they appear, as the lobby would.
using System;
using System.Collections.Generic;
using Assets.Scripts.src.app.screens.screen.Multiplayer;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class GameScene
    {
        private static readonly Dictionary<Text, string> s_ShownLabels = new Dictionary<Text, string>();

        private static void BuildBluetooth()
        {
            foreach (var name in new[] { "Device1", "Device2" })
            {
                var device = NewRoot(name);
                device.AddComponent<TicTacToeBluetoothNetworkManager>();
                Prefabs.Fill(device);
                device.SetActive(true);
            }
            EngineLoop.FrameSystems -= ShowBluetoothLabels;
            EngineLoop.FrameSystems += ShowBluetoothLabels;
        }

        private static void ShowBluetoothLabels()
        {
            foreach (var manager in UnityEngine.Object.FindObjectsOfType<TicTacToeBluetoothNetworkManager>())
            {
                string shown;
                var text = manager._MultiLabel.text;
                if (s_ShownLabels.TryGetValue(manager._MultiLabel, out shown) && shown == text)
                {
                    continue;
                }
                s_ShownLabels[manager._MultiLabel] = text;
                var added = shown != null && text.StartsWith(shown, StringComparison.Ordinal) ? text.Substring(shown.Length) : text;
                foreach (var line in added.Split('\n'))
                {
                    if (line.Length > 0)
                    {
                        Console.WriteLine(manager.name + " shows: " + line);
                    }
                }
            }
        }
    }
}
