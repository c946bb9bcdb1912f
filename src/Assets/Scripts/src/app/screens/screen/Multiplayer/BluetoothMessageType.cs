/*
 * Message kinds for Bluetooth multiplayer: Info, Quit and HelloServer.
 */
using UnityEngine;

namespace Assets.Scripts.src.app.screens.screen.Multiplayer
{
    public enum BluetoothMessageType
    {
        Info,
        Quit,
        HelloServer,
    }
}
