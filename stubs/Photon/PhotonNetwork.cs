// Stand-in for the Photon (PUN) client and its server, written from the scripts' calls; not the
// library. One local client and an in-process room list: callbacks go by name to every active
// script on the next tick, as Photon sends them; RPCs run the [PunRPC] methods of the view's object
// on this client for All, AllBuffered and MasterClient (when master), and reach nobody for Others.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Keeps all state in static fields: connecting, joining, creating, leaving and disconnecting only
/// queue work for Handler, which runs it on the next Update. Room and connection state therefore
/// change then, not when the call returns, and scripts learn of it in the callbacks that the work
/// queues for the following tick.
/// </summary>
public enum ConnectionState { Disconnected, Connecting, Connected, Disconnecting }
public enum ServerConnection { MasterServer, GameServer, NameServer }
public enum DisconnectCause { DisconnectByServerTimeout, ExceptionOnConnect, InternalReceiveException }
public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered, AllViaServer, AllBufferedViaServer }

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public class RoomOptions
{
	public byte MaxPlayers;
	public bool PublishUserId;
}

public class PhotonPlayer
{
	static int lastId;
	/// <summary>
	/// One counter serves every player ever made, so IDs keep growing across rooms and Reset,
	/// whereas Photon numbers actors in each room from 1.
	/// </summary>
	public readonly int ID = ++lastId;
	public readonly bool IsLocal;
	public string NickName = "";
	public string name => NickName;
	public PhotonPlayer(bool isLocal, string nickName) { IsLocal = isLocal; NickName = nickName; }
	public bool IsMasterClient => PhotonNetwork.masterClient == this;
	/// <summary>The next player in the room after this one, wrapping round.</summary>
	public PhotonPlayer GetNext()
	{
		var list = PhotonNetwork.playerList;
		int i = Array.IndexOf(list, this);
		return list.Length == 0 ? null : list[(i + 1) % list.Length];
	}
	public override string ToString() => "#" + ID + " '" + NickName + "'";
}

/// <summary>A room of the in-process server. AddRemotePlayer and RemovePlayer are the server side:
/// other clients joining and leaving.</summary>
public class Room
{
	public string Name;
	public int MaxPlayers;
	public bool IsOpen = true;
	public readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
	public PhotonPlayer master;
	public readonly ExitGames.Client.Photon.Hashtable CustomProperties = new ExitGames.Client.Photon.Hashtable();
	public int PlayerCount => players.Count;

	public void SetCustomProperties(ExitGames.Client.Photon.Hashtable propertiesToSet, ExitGames.Client.Photon.Hashtable expectedValues = null, bool webForward = false)
	{
		// expectedValues and webForward are ignored, so every set succeeds at once; in Photon a
		// set with expectedValues only applies if the server's values still match.
		foreach (var pair in propertiesToSet) CustomProperties[pair.Key] = pair.Value;
	}

	public PhotonPlayer AddRemotePlayer(string nickName)
	{
		var p = new PhotonPlayer(false, nickName);
		players.Add(p);
		if (master == null) master = p;
		if (PhotonNetwork.room == this) PhotonNetwork.Send("OnPhotonPlayerConnected", p);
		return p;
	}

	public void RemovePlayer(PhotonPlayer p)
	{
		int i = players.IndexOf(p);
		if (i < 0) return;
		players.Remove(p);
		bool here = PhotonNetwork.room == this && !p.IsLocal;
		if (here) PhotonNetwork.Send("OnPhotonPlayerDisconnected", p);
		if (master == p)
		{
			// The player after the leaver in the list becomes master, whereas Photon picks the
			// remaining actor with the lowest number.
			master = players.Count == 0 ? null : players[i % players.Count];
			if (here && master != null) PhotonNetwork.Send("OnMasterClientSwitched", master);
		}
		if (players.Count == 0) PhotonNetwork.rooms.Remove(this);
	}
}

/// <summary>Handed to an RPC method whose last parameter asks for it: who sent the call.</summary>
public struct PhotonMessageInfo { public PhotonPlayer sender; }

public class PhotonView : MonoBehaviour
{
	/// <summary>Null for an object of the scene; another client's player for a remote copy.</summary>
	public PhotonPlayer owner;
	public object[] instantiationData;
	public bool isMine => owner == null || owner.IsLocal;

	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		bool here = target == PhotonTargets.All || target == PhotonTargets.AllBuffered || target == PhotonTargets.AllViaServer
			|| target == PhotonTargets.AllBufferedViaServer || (target == PhotonTargets.MasterClient && PhotonNetwork.isMasterClient);
		if (!here) return;
		bool found = false;
		foreach (var c in gameObject.GetComponents<MonoBehaviour>())
		{
			var args = parameters;
			var mi = Engine.Find(c.GetType(), methodName, parameters.Length);
			if (mi == null && (mi = Engine.Find(c.GetType(), methodName, parameters.Length + 1)) != null)
				args = parameters.Append(new PhotonMessageInfo { sender = PhotonNetwork.player }).ToArray();
			if (mi == null || !mi.IsDefined(typeof(PunRPC), true)) continue;
			found = true;
			Engine.Call(c, methodName, args);
		}
		if (!found) Debug.LogError("PhotonView with ID " + GetHashCode() + " has no method \"" + methodName + "\" marked with the [PunRPC] attribute");
	}
}

public static class PhotonNetwork
{
	/// <summary>The in-process server's rooms.</summary>
	public static readonly List<Room> rooms = new List<Room>();
	public static ConnectionState connectionState { get; private set; }
	public static Room room { get; private set; }
	public static PhotonPlayer player { get; private set; } = new PhotonPlayer(true, "");
	public static bool autoCleanUpPlayerObjects = true;

	public static string playerName { get { return player.NickName; } set { player.NickName = value; } }
	public static ServerConnection Server => room != null ? ServerConnection.GameServer : ServerConnection.MasterServer;
	public static bool connectedAndReady => connectionState == ConnectionState.Connected;
	public static PhotonPlayer masterClient => room?.master;
	public static bool isMasterClient => room != null && room.master == player;
	public static PhotonPlayer[] playerList => room != null ? room.players.ToArray() : new[] { player };

	/// <summary>Forgets the rooms and the connection, as a fresh start of the game does.</summary>
	public static void Reset()
	{
		rooms.Clear(); room = null; connectionState = ConnectionState.Disconnected;
		player = new PhotonPlayer(true, "");
		Handler.queue.Clear();
	}

	internal static void Send(string callback, params object[] args) => Handler.Queue(callback, args);

	public static bool ConnectUsingSettings(string gameVersion)
	{
		connectionState = ConnectionState.Connecting;
		Handler.Queue(null, () => { connectionState = ConnectionState.Connected; Send("OnConnectedToMaster"); });
		return true;
	}

	public static bool JoinLobby()
	{
		if (!connectedAndReady || room != null) return false;
		Handler.Queue(null, () => Send("OnJoinedLobby"));
		return true;
	}

	public static bool JoinRandomRoom(ExitGames.Client.Photon.Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers)
	{
		if (!connectedAndReady || room != null) return false;
		Handler.Queue(null, () =>
		{
			// expectedCustomRoomProperties is ignored, and a room with MaxPlayers 0 is never
			// matched, though Photon treats 0 as no limit.
			var open = rooms.FirstOrDefault(r => r.IsOpen && r.PlayerCount < r.MaxPlayers && (expectedMaxPlayers == 0 || r.MaxPlayers == expectedMaxPlayers));
			if (open == null) { Send("OnPhotonRandomJoinFailed", new object[] { new object[] { (short)32760, "No match found" } }); return; }
			Enter(open);
		});
		return true;
	}

	public static bool CreateRoom(string roomName, RoomOptions roomOptions, object typedLobby)
	{
		if (!connectedAndReady || room != null) return false;
		Handler.Queue(null, () =>
		{
			if (rooms.Any(r => r.Name == roomName)) { Send("OnPhotonCreateRoomFailed", new object[] { new object[] { (short)32766, "A game with the specified id already exist." } }); return; }
			var r = new Room { Name = roomName, MaxPlayers = roomOptions.MaxPlayers };
			rooms.Add(r);
			Send("OnCreatedRoom");
			Enter(r);
		});
		return true;
	}

	static void Enter(Room r)
	{
		room = r;
		r.players.Add(player);
		if (r.master == null) r.master = player;
		Send("OnJoinedRoom");
	}

	public static bool LeaveRoom(bool becomeInactive = true)
	{
		if (room == null) return false;
		var r = room;
		Handler.Queue(null, () =>
		{
			r.RemovePlayer(player);
			room = null;
			Send("OnLeftRoom");
			Send("OnConnectedToMaster");
		});
		return true;
	}

	public static void Disconnect()
	{
		Handler.Queue(null, () =>
		{
			room?.RemovePlayer(player);
			room = null;
			connectionState = ConnectionState.Disconnected;
			Send("OnDisconnectedFromPhoton");
		});
	}

	public static bool SetMasterClient(PhotonPlayer masterClientPlayer)
	{
		if (room == null || masterClientPlayer == null || !room.players.Contains(masterClientPlayer)) return false;
		room.master = masterClientPlayer;
		Send("OnMasterClientSwitched", masterClientPlayer);
		return true;
	}

	public static void CloseConnection(PhotonPlayer kickPlayer)
	{
		if (isMasterClient && kickPlayer != null && !kickPlayer.IsLocal) room.RemovePlayer(kickPlayer);
	}

	public static void Destroy(GameObject targetGo) => UnityEngine.Object.Destroy(targetGo);

	/// <summary>Sends the queued server answers and callbacks on the next tick.</summary>
	class Handler : MonoBehaviour
	{
		internal static readonly List<(string callback, object[] args, Action work)> queue = new List<(string, object[], Action)>();
		static Handler instance;

		internal static void Queue(string callback, object[] args) => Add((callback, args, null));
		internal static void Queue(string unused, Action work) => Add((null, null, work));
		static void Add((string, object[], Action) item)
		{
			queue.Add(item);
			if (!instance)
			{
				var go = new GameObject("PhotonMono");
				instance = go.AddComponent<Handler>();
				DontDestroyOnLoad(go);
			}
		}

		void Update()
		{
			var now = queue.ToList();
			queue.Clear();
			foreach (var (callback, args, work) in now)
			{
				if (work != null) { work(); continue; }
				foreach (var m in Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(m => m.enabled).ToList())
					Engine.Call(m, callback, args);
			}
		}
	}
}

namespace Photon
{
	/// <summary>The overridable Photon callbacks; the others are found by name.</summary>
	public class PunBehaviour : MonoBehaviour
	{
		public virtual void OnConnectedToMaster() { }
		public virtual void OnPhotonPlayerConnected(PhotonPlayer newPlayer) { }
		public virtual void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer) { }
		public virtual void OnFailedToConnectToPhoton(DisconnectCause cause) { }
		public virtual void OnConnectionFail(DisconnectCause cause) { }
		public virtual void OnPhotonCreateRoomFailed(object[] codeAndMsg) { }
		public virtual void OnPhotonRandomJoinFailed(object[] codeAndMsg) { }
		public virtual void OnMasterClientSwitched(PhotonPlayer newMasterClient) { }
	}
}

namespace ExitGames.Client.Photon
{
	public class Hashtable : Dictionary<object, object> { }
}

namespace ExitGames.Client.GUI
{
	public enum GizmoType { WireSphere, Sphere, WireCube, Cube }
}
