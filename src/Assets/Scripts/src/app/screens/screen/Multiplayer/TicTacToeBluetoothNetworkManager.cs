/*
 * Bluetooth network manager for a two-device game. The host relays each custom message it receives
 * to every other connection, and clients turn incoming messages into Signals or status text. On
 * server start it registers relaying handlers for the four message ids. On client start it
 * registers handlers that store the opponent's name and icon, dispatch moves and game starts, or
 * log status. m_clientsConnected counts the connections this side has seen and decides when
 * greetings are sent. _MultiLabel accumulates a running status log.
 */
using strange.extensions.signal.impl;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

using LostPolygon.AndroidBluetoothMultiplayer;
using Assets.Scripts.src.app.model;


using I2.Loc;

namespace Assets.Scripts.src.app.screens.screen.Multiplayer
{
	public class TicTacToeBluetoothNetworkManager : AndroidBluetoothNetworkManager
	{
		public Text _MultiLabel;

		/// <summary>
		/// Filled from the peer's ConnectBluetoothMessage and reset when the host stops.
		/// </summary>
		public bool _OponentConnected;
		public string _OponentUsername;
		public int _OponentIcon;

		/// <summary>
		/// Raised on the client side for each relayed click, carrying the click's fields copied
		/// into a PlayerMove.
		/// </summary>
		public Signal<PlayerMove> OPONENT_MOVE_LISTENER = new Signal<PlayerMove> ();
		public Signal<TicTacToeBluetoothStarGameMessage> OPONENT_START_LISTENER = new Signal<TicTacToeBluetoothStarGameMessage> ();
		public Signal OPONENT_QUIT_LISTENER = new Signal ();
		public Signal PLAYER_QUIT_LISTENER = new Signal ();
		public Signal DROP_CONNECTION_LISTENER = new Signal ();

		/// <summary>
		/// Server connects add one and server disconnects remove one; a remote client also adds one
		/// when its own connection succeeds.
		/// </summary>
		public int m_clientsConnected;

		public override void OnStartServer ()
		{
			base.OnStartServer ();

			// These handlers only forward messages; a host reacts through its own local client,
			// which receives the relayed copies like any other connection.
			NetworkServer.RegisterHandler (TicTacToeBluetoothMessage.MeassgeId, OnServerBluetoothMessageHandler);
			NetworkServer.RegisterHandler (ConnectBluetoothMessage.MeassgeId, OnServerBluetoothConnectHandler);
			NetworkServer.RegisterHandler (TicTacToeBluetoothClickMessage.MeassgeId, OnServerBluetoothClickHandler);
			NetworkServer.RegisterHandler (TicTacToeBluetoothStarGameMessage.MeassgeId, OnServerBluetoothStarGameHandler);

			_MultiLabel.text += "\n"+ GameModel.Instance._GameState._PlayerName + " " + ScriptLocalization.Get ("ServerCreated");
		}

		public override void OnStartClient (NetworkClient client)
		{
			base.OnStartClient (client);

			client.RegisterHandler (TicTacToeBluetoothMessage.MeassgeId, OnClientBluetoothMessageHandler);
			client.RegisterHandler (ConnectBluetoothMessage.MeassgeId, OnClientBluetoothConnectHandler);
			client.RegisterHandler (TicTacToeBluetoothClickMessage.MeassgeId, OnClientBluetoothClickHandler);
			client.RegisterHandler (TicTacToeBluetoothStarGameMessage.MeassgeId, OnClientBluetoothStarGameClickHandler);

			_MultiLabel.text += "\n" + ScriptLocalization.Get ("WaitingForConnect");
		
		}


		public override void OnServerConnect (NetworkConnection conn)
		{
			base.OnServerConnect (conn);

			m_clientsConnected++;
			// On a host, the local client's connection is counted first, so a count above 1 means
			// a remote peer joined. Only that peer is sent the host's name and icon, flagged
			// _Server so its label reads as a server connection.
			if (m_clientsConnected > 1)
			{
				conn.Send (ConnectBluetoothMessage.MeassgeId, new ConnectBluetoothMessage ()
					{
						_Conected = true,
						_Icon = GameModel.Instance._GameState._PlayerIcon,
						_Username = GameModel.Instance._GameState._PlayerName,
						_Server = true
					});
			}

		}

		public override void OnStopHost ()
		{
			base.OnStopHost ();

			if (m_clientsConnected > 0)
			{
				_MultiLabel.text += "\n" + ScriptLocalization.Get ("Disconnected");
			}
			// Reset so the next host session starts counting from zero.
			m_clientsConnected = 0;
			_OponentConnected = false;

			Debug.Log ("On Stop Host");
			// Dispatched on every host stop, whether or not a peer had connected.
			DROP_CONNECTION_LISTENER.Dispatch ();
		}

		public override void OnClientDisconnect (NetworkConnection conn)
		{
			Debug.Log ("On client Disconect");
			base.OnClientDisconnect (conn);

			OPONENT_QUIT_LISTENER.Dispatch ();
		}

		public override void OnServerDisconnect (NetworkConnection conn)
		{
			Debug.Log ("On Server Disconnect");
			base.OnServerDisconnect (conn);

			// Decremented with no floor at zero; it pairs with the increment in OnServerConnect.
			m_clientsConnected--;

			// Client and server disconnects raise the same signal, so listeners cannot tell which
			// side noticed the drop.
			OPONENT_QUIT_LISTENER.Dispatch ();
		}

		public override void OnClientNotReady (NetworkConnection conn)
		{
			base.OnClientNotReady (conn);

			Debug.Log ("On Client not ready");
		}

		public override void OnClientConnect (NetworkConnection conn)
		{
			base.OnClientConnect (conn);
			conn.logNetworkMessages = true;
			
			// Only a device in Bluetooth client mode that is not a server sends a greeting; a
			// host's local client takes the else branch. The greeting leaves _Server false, so the
			// receiver labels it as a client connection.
			if ((AndroidBluetoothMultiplayer.GetCurrentMode () == BluetoothMultiplayerMode.Client) && (!Network.isServer))
			{
				Debug.Log ("Remote Client connected");
				m_clientsConnected++;

				// Sends through the singleton's client rather than conn; the host relays the
				// greeting on to its other connections.
				NetworkConnection c = NetworkManager.singleton.client.connection;
				c.logNetworkMessages = true;
				Debug.Log ("Connection: " + c.connectionId + " host: " + c.hostId + " " + c.ToString ());
				NetworkManager.singleton.client.Send (ConnectBluetoothMessage.MeassgeId, new ConnectBluetoothMessage ()
					{
						_Conected = true,
						_Icon = GameModel.Instance._GameState._PlayerIcon,
						_Username = GameModel.Instance._GameState._PlayerName
					});
			}
			else
			{
				// Local client
				Debug.Log ("Local client connected");
			}
			
		}

		private void OnServerBluetoothConnectHandler (NetworkMessage netMsg)
		{
			var netMessage = netMsg.ReadMessage<ConnectBluetoothMessage> ();

			// Forwards to every connection except the sender, skipping null entries in the
			// server's connection list.
			foreach (var conn in NetworkServer.connections)
			{
				if (conn == null || conn == netMsg.conn)
					continue;

				conn.Send (ConnectBluetoothMessage.MeassgeId, netMessage);
			}
		}

		private void OnServerBluetoothMessageHandler (NetworkMessage netMsg)
		{
			var netMessage = netMsg.ReadMessage<TicTacToeBluetoothMessage> ();

			// Same relay as the connect handler, for status messages.
			foreach (var conn in NetworkServer.connections)
			{
				if (conn == null || conn == netMsg.conn)
					continue;

				conn.Send (TicTacToeBluetoothMessage.MeassgeId, netMessage);
			}
		}

		private void OnServerBluetoothClickHandler (NetworkMessage netMsg)
		{
			var netMessage = netMsg.ReadMessage<TicTacToeBluetoothClickMessage> ();
			// Same relay pattern for clicks; the host does not check or apply the move itself.
			foreach (var conn in NetworkServer.connections)
			{
				if (conn == null || conn == netMsg.conn)
					continue;

				conn.Send (TicTacToeBluetoothClickMessage.MeassgeId, netMessage);
			}
		}

		private void OnServerBluetoothStarGameHandler (NetworkMessage netMsg)
		{
			var netMessage = netMsg.ReadMessage<TicTacToeBluetoothStarGameMessage> ();
			
			// Same relay pattern for game-start messages.
			foreach (var conn in NetworkServer.connections)
			{
				if (conn == null || conn == netMsg.conn)
					continue;

				conn.Send (TicTacToeBluetoothStarGameMessage.MeassgeId, netMessage);
			}
		}

		private void OnClientBluetoothMessageHandler (NetworkMessage netMsg)
		{
			var netMessage = netMsg.ReadMessage<TicTacToeBluetoothMessage> ();

			// HelloServer and Quit only append to the status log; any other message type is
			// ignored here.
			if (netMessage._Message == BluetoothMessageType.HelloServer)
			{
				_MultiLabel.text += "Message recieved Connections " + NetworkServer.connections.Count + "\n";
			}

			if (netMessage._Message == BluetoothMessageType.Quit)
			{
				Debug.Log ("Quit request recieved");

				_MultiLabel.text += "\n" + ScriptLocalization.Get ("Disconnected");
			}
			
		}

		private void OnClientBluetoothConnectHandler (NetworkMessage netMsg)
		{
			var netMessage = netMsg.ReadMessage<ConnectBluetoothMessage> ();

			// Stored for game screens to read later; the label wording depends on the sender's
			// _Server flag.
			_OponentIcon = netMessage._Icon;
			_OponentConnected = netMessage._Conected;
			_OponentUsername = netMessage._Username;

			_MultiLabel.text += "\n" + (netMessage._Server ? ScriptLocalization.Get ("ServerConnected") + " " + netMessage._Username : netMessage._Username + " " + ScriptLocalization.Get ("ClientConnected"));
		}

		private void OnClientBluetoothClickHandler (NetworkMessage netMsg)
		{
			var netMessage = netMsg.ReadMessage<TicTacToeBluetoothClickMessage> ();
		
			// Listeners receive a PlayerMove rather than the network message.
			var move = new PlayerMove ()
			{
				_Type = netMessage._Type,
				_X = netMessage._X,
				_Y = netMessage._Y
			};

			OPONENT_MOVE_LISTENER.Dispatch (move);
		}

		private void OnClientBluetoothStarGameClickHandler (NetworkMessage netMsg)
		{
			var netMessage = netMsg.ReadMessage<TicTacToeBluetoothStarGameMessage> ();
		
			// Unlike clicks, the network message object itself is passed to listeners.
			OPONENT_START_LISTENER.Dispatch (netMessage);
		}
	}
}
