// Stand-in for the realtime multiplayer lobby (a Photon-like service): in-process regions and
// rooms, each room with its properties, its players by actor number, and the events sent in it.
using System;
using System.Collections.Generic;

namespace Servers
{
	public class Lobby
	{
		/// <summary>The one lobby of this process.</summary>
		public static Lobby instance = new Lobby();

		/// <summary>The regions the lobby serves; the first is the best one for this machine.</summary>
		public List<string> regions = new List<string> { "eu", "us" };

		public readonly List<Room> rooms = new List<Room>();

		/// <summary>The region a connection asked for gets; an empty one gets the best region.</summary>
		public string Connect(string region)
		{
			if (region == "") return regions[0];
			if (!regions.Contains(region)) throw new ArgumentException("Unknown region: " + region);
			return region;
		}

		/// <summary>A new room with the player in it as actor 1; a room's name is unique.</summary>
		public Room CreateRoom(string name, string region, int maxPlayers, bool isVisible, Dictionary<string, string> properties, string playerName)
		{
			lock (rooms)
			{
				if (rooms.Exists(room => room.name == name)) throw new InvalidOperationException("A room named " + name + " already exists");
				var created = new Room { name = name, region = region, maxPlayers = maxPlayers, isVisible = isVisible, properties = new Dictionary<string, string>(properties) };
				created.players[1] = playerName;
				rooms.Add(created);
				return created;
			}
		}

		/// <summary>The player leaves the room; an empty room closes.</summary>
		public void Leave(Room room, int actorNumber)
		{
			lock (rooms)
			{
				room.players.Remove(actorNumber);
				if (room.players.Count == 0) rooms.Remove(room);
			}
		}
	}

	public class Room
	{
		public string name;
		public string region;
		public int maxPlayers;
		public bool isVisible;
		public Dictionary<string, string> properties;
		public readonly Dictionary<int, string> players = new Dictionary<int, string>();
		/// <summary>The events sent in the room, oldest first: who sent which.</summary>
		public readonly List<(string sender, string code)> events = new List<(string, string)>();
	}
}
