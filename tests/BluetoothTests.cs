/*
 * The tests connect the network managers on the scene objects Device1 and Device2, which both run
 * in this process, through the Connect helper. They then send messages through each manager's
 * client, let delivery happen with a short wait, and check the listeners that fire, the opponent
 * fields, and the running text of each device's _MultiLabel.
 */
using System.Collections.Generic;
using Assets.Scripts.src.app.model;
using Assets.Scripts.src.app.screens.screen.Multiplayer;
using Assets.Scripts.src.game;
using Tests.Support;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Bluetooth play between the scene's two devices: Device1 hosts, Device2 joins as a remote client.</summary>
    public class BluetoothTests
    {
        [Fact]
        public void EachDeviceLearnsTheOthersNameAndIconAndTheLabelsTellWhoConnected()
        {
            var (host, guest) = Connect();
            // Each side sees the other's player: the host gets Ben and icon 2, the guest gets Anna
            // and icon 1.
            Assert.True(host._OponentConnected);
            Assert.Equal("Ben", host._OponentUsername);
            Assert.Equal(2, host._OponentIcon);
            Assert.True(guest._OponentConnected);
            Assert.Equal("Anna", guest._OponentUsername);
            Assert.Equal(1, guest._OponentIcon);
            // The host's label adds a line for creating the game, for waiting and for the join;
            // the guest's adds one for waiting and one for connecting.
            Assert.Equal("\nAnna created a game\nWaiting for a connection...\nBen has joined the game", host._MultiLabel.text);
            Assert.Equal("\nWaiting for a connection...\nConnected to Anna", guest._MultiLabel.text);
        }

        [Fact]
        public void MovesAndGameStartsReachTheOtherDeviceOnlyAndAQuitIsReported()
        {
            var (host, guest) = Connect();
            var moves = new List<PlayerMove>();
            TicTacToeBluetoothStarGameMessage start = null;
            var echoed = false;
            // The host collects the moves it receives; the guest only notes whether a move ever
            // comes back to itself.
            host.OPONENT_MOVE_LISTENER.AddListener(moves.Add);
            guest.OPONENT_MOVE_LISTENER.AddListener(m => echoed = true);
            guest.OPONENT_START_LISTENER.AddListener(m => start = m);
            guest.client.Send(TicTacToeBluetoothClickMessage.MeassgeId, new TicTacToeBluetoothClickMessage { _X = 3, _Y = 5, _Type = Tile.TYPE_CROSS });
            host.client.Send(TicTacToeBluetoothStarGameMessage.MeassgeId, new TicTacToeBluetoothStarGameMessage
            {
                _BoardDimensionX = 9, _BoardDimensionY = 6, _SymbolsToWin = 5, _PlayerSymbol = Tile.TYPE_CIRCLE, _PlayerStart = true
            });
            TestGame.Run("wait 0.1");

            Assert.Equal("3 5 1", string.Join(" ", moves.ConvertAll(m => m._X + " " + m._Y + " " + m._Type)));
            // The move sent by the guest must reach the host unchanged and never come back to the
            // guest.
            Assert.False(echoed);
            // The start message arrives with the fields the host set, and _OponentInitiated, which
            // the host never set, is false.
            Assert.Equal("9 6 5 2 True False", string.Join(" ", start._BoardDimensionX, start._BoardDimensionY, start._SymbolsToWin,
                start._PlayerSymbol, start._PlayerStart, start._OponentInitiated));

            // A Quit message from the guest leaves the host's label ending in Disconnected.
            guest.client.Send(TicTacToeBluetoothMessage.MeassgeId, new TicTacToeBluetoothMessage { _Message = BluetoothMessageType.Quit });
            TestGame.Run("wait 0.1");
            Assert.EndsWith("Ben has joined the game\nDisconnected", host._MultiLabel.text);
        }

        [Fact]
        public void ADeviceThatLeavesIsReportedToTheOtherAndStoppingTheHostDropsTheConnection()
        {
            var (host, guest) = Connect();
            var quits = new List<string>();
            var drops = 0;
            host.OPONENT_QUIT_LISTENER.AddListener(() => quits.Add("host"));
            guest.OPONENT_QUIT_LISTENER.AddListener(() => quits.Add("guest"));
            host.DROP_CONNECTION_LISTENER.AddListener(() => drops++);
            TestGame.Run("click Device2/TicTacToeBluetoothNetworkManager.StopClient", "wait 0.1");
            // Stopping the client fires only the host's quit listener.
            Assert.Equal(new[] { "host" }, quits);

            TestGame.Run("click Device2/TicTacToeBluetoothNetworkManager.StartClient", "wait 0.1");
            // After the guest reconnects, only the last line of its label is checked, since the
            // earlier lines stay.
            Assert.Equal("Connected to Ben", guest._MultiLabel.text.Substring(guest._MultiLabel.text.LastIndexOf('\n') + 1));
            TestGame.Run("click Device1/TicTacToeBluetoothNetworkManager.StopHost", "wait 0.1");
            // Stopping the host adds the guest's quit; the host also drops the connection once,
            // clears its connected flag and reports Disconnected, while the guest's client is
            // gone.
            Assert.Equal(new[] { "host", "guest" }, quits);
            Assert.Equal(1, drops);
            Assert.False(host._OponentConnected);
            Assert.EndsWith("\nDisconnected", host._MultiLabel.text);
            Assert.Null(guest.client);
        }

        /// <summary>Device1 (player Anna, icon 1) hosts and Device2 joins. Both run in this process on one GameModel, so
        /// when Device2's code takes its connect (it logs "Remote Client connected" first) the model turns into
        /// Device2's player, Ben (icon 2), who is who that device sends.</summary>
        private static (TicTacToeBluetoothNetworkManager host, TicTacToeBluetoothNetworkManager guest) Connect()
        {
            TestGame.Start();
            var state = GameModel.Instance._GameState;
            state._PlayerName = "Anna";
            state._PlayerIcon = 1;
            Application.LogCallback device2 = (text, stack, type) =>
            {
                if (text == "Remote Client connected")
                {
                    state._PlayerName = "Ben";
                    state._PlayerIcon = 2;
                }
            };
            // The handler is attached only while the two devices start, so later log lines can't
            // swap the player again.
            Application.logMessageReceived += device2;
            TestGame.Run("click Device1/TicTacToeBluetoothNetworkManager.StartHost", "click Device2/TicTacToeBluetoothNetworkManager.StartClient", "wait 0.1");
            Application.logMessageReceived -= device2;
            // Both managers are found by the names of their GameObjects.
            return (GameObject.Find("Device1").GetComponent<TicTacToeBluetoothNetworkManager>(),
                GameObject.Find("Device2").GetComponent<TicTacToeBluetoothNetworkManager>());
        }
    }
}
