using System;
using System.Collections.Generic;
using Servers;

namespace MiroRix.Network
{
	/// <summary>
	/// The connection to the realtime multiplayer lobby: connecting to a region, hosting a room with
	/// its properties, and the events the host sends in it. Connecting and hosting finish on the
	/// next frame, as with a real service; IsBusy is true until then.
	/// </summary>
	public partial class GameNetworkManager : BaseMonoBehaviour
	{
		public static GameNetworkManager instance => ResourceSingleton<GameNetworkManager>.Instance;

		string region = "";
		bool isConnectionInitialised;
		bool isInLobby;
		Action pending;
		Room room;
		int actorNumber = -1;
		string error = "";

		/// <summary>
		/// The name the player is known by to the others.
		/// </summary>
		public string LocalNickName => ProjectRomeUser.me != null ? ProjectRomeUser.me.name : "";

		//---------------------------------------------------------------------------------------------------
		/// <summary>
		/// Connects to the region's lobby; an empty region picks the best one.
		/// </summary>
		public void InitialiseNetwork(string requestedRegion)
		{
			error = "";
			pending = () =>
			{
				region = Lobby.instance.Connect(requestedRegion);
				isConnectionInitialised = true;
				isInLobby = true;
			};
		}

		//---------------------------------------------------------------------------------------------------
		/// <summary>
		/// Leaves the room, if any, and the lobby.
		/// </summary>
		public void Disconnect()
		{
			if (room != null) Lobby.instance.Leave(room, actorNumber);
			room = null;
			actorNumber = -1;
			pending = null;
			isConnectionInitialised = false;
			isInLobby = false;
		}

		public bool IsConnectionInitialised()
		{
			return isConnectionInitialised;
		}

		public bool IsInLobby()
		{
			return isInLobby;
		}

		public bool IsBusy()
		{
			return pending != null;
		}

		/// <summary>
		/// In a room.
		/// </summary>
		public bool IsConnected()
		{
			return room != null;
		}

		public string GetError()
		{
			return error;
		}

		public string GetRegion()
		{
			return region;
		}

		public string GetMyName()
		{
			return LocalNickName;
		}

		//---------------------------------------------------------------------------------------------------
		/// <summary>
		/// Creates the room named after the game, with the properties, and joins it as its host (actor
		/// 1); a private room is not listed. False when not in the lobby or busy.
		/// </summary>
		public bool HostGame(string gameId, int minPlayers, int maxPlayers, bool isPrivate, Dictionary<string, string> properties)
		{
			if (!isInLobby || IsBusy()) return false;
			error = "";
			pending = () =>
			{
				room = Lobby.instance.CreateRoom(gameId, region, maxPlayers, !isPrivate, properties, LocalNickName);
				actorNumber = 1;
			};
			return true;
		}

		public void SetRoomProperty(string key, string value)
		{
			room.properties[key] = value;
		}

		//---------------------------------------------------------------------------------------------------
		/// <summary>
		/// Tells the room that the host has submitted the game's score.
		/// </summary>
		public void SendHostScoreSubmitted()
		{
			SendEvent("HostScoreSubmitted");
		}

		/// <summary>
		/// Tells the room that the host's resynced game is uploaded, so that the others load it.
		/// </summary>
		public void OnHostResyncUploadComplete()
		{
			SendEvent("HostResyncUploadComplete");
		}

		void SendEvent(string code)
		{
			room?.events.Add((LocalNickName, code));
		}

		//---------------------------------------------------------------------------------------------------
		void Update()
		{
			Action action = pending;
			pending = null;
			try
			{
				action?.Invoke();
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}
	}
}
