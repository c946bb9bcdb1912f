// What the ads, analytics and server-config tests share: the game's log as the stand-ins write it, the config
// server stand-in reached through http_proxy, and playing a game on to its game-over popup.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Assets.Main.src.app.components;
using Assets.NordeDor.Unity.Framework.MonoBehaviours;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.Scripts.src.game;
using UnityEngine;

namespace Tests.Support
{
    /// <summary>The log lines written while it is open (Application.logMessageReceived).</summary>
    public sealed class LogCapture : IDisposable
    {
        public readonly List<string> Lines = new List<string>();

        public LogCapture()
        {
            Application.logMessageReceived += Add;
        }

        public int Count(string part)
        {
            return Lines.Count(l => l.Contains(part));
        }

        public void Dispose()
        {
            Application.logMessageReceived -= Add;
        }

        private void Add(string text, string stack, LogType type)
        {
            Lines.Add(text);
        }
    }

    public static class Services
    {
        /// <summary>Starts the config server stand-in answering with json (or with answer, when given) and points
        /// http_proxy at it; disposing it stops the server and clears the setting.</summary>
        public static ConfigServerRun Serve(string json, Func<string> answer = null)
        {
            return new ConfigServerRun(new ConfigServer(0, answer ?? (() => ConfigServer.Encode(json))));
        }

        /// <summary>Runs frames while real time passes (a download takes real time) until done, or 10 s.</summary>
        public static void WaitFor(Func<bool> done)
        {
            for (var i = 0; i < 500 && !done(); i++)
            {
                Thread.Sleep(20);
                TestGame.Run("wait 0.1");
            }
        }

        /// <summary>Starts the game on folder again until it picks the given ad company (MainContext picks one at
        /// random each start, and the server config is kept per company).</summary>
        public static void StartAs(string folder, Company company)
        {
            for (var i = 0; i < 60 && (i == 0 || ServerModel.Instance._CurrentCompany != company); i++)
            {
                TestGame.Start(folder);
            }
        }

        public static bool IsOpen(ScreenItem popup)
        {
            return ScreenHolder.Instance._OpenedPopups.Any(p => p._ScreenId == popup._ScreenId);
        }

        /// <summary>Taps the first empty tile turn after turn until the game-over popup opens.</summary>
        public static void PlayToGameOver()
        {
            for (var turn = 0; turn < 40 && !IsOpen(ScreenIds.GameOverPopup); turn++)
            {
                var board = TestGame.Board();
                var empty = Enumerable.Range(0, board.Length).FirstOrDefault(i => board[i % board.GetLength(0), i / board.GetLength(0)] == Tile.TYPE_NONE);
                TestGame.Run("tap " + empty % board.GetLength(0) + " " + empty / board.GetLength(0), "wait 2.5");
            }
        }
    }

    public sealed class ConfigServerRun : IDisposable
    {
        public readonly ConfigServer Server;
        private readonly string m_Proxy = Environment.GetEnvironmentVariable("http_proxy");

        public ConfigServerRun(ConfigServer server)
        {
            Server = server;
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.Port);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("http_proxy", m_Proxy);
            Server.Dispose();
        }
    }
}
