using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// The client for the game's server: one TCP connection that carries the rooms, matchmaking,
/// the in-match relay (Talk*) and the *.asp requests. The connection is made and read on a
/// background thread; everything that arrives is queued and Poll() raises the callbacks on the
/// game's thread. GAME_SERVER (host[:port]) replaces the address the game names; without it
/// 127.0.0.1 is used. A dropped connection is reported as OnConnected(false).
///
/// Frames, both ways (stubs/GameServer/Server.cs says the same): int32 length of what follows |
/// byte kind | body. Numbers are little-endian int32 (int16 where said); a string is an int32
/// byte count and its UTF-8 bytes.
///   client -> server
///     1 LOCALE      int locale
///     2 ENTER_ROOM  int room
///     3 URL         int seq, string "page.asp?query"
///     4 FIND_MATCH  int16 MaxRP, int16 MinRP, int16 MinLC, int MatchedRID[3]
///     5 TALK        byte ContentsType, byte echo, the rest: the message
///   server -> client
///     2 ROOM        int room, byte 1 = answer to ENTER_ROOM, 0 = moved by the server
///     3 URL         int seq (0: pushed), string reply in TextFile format
///     4 MATCH       byte n (0 = no match, 2), n x {int RID, string Name, int RP, int Win}
///     5 TALK        int sender RID, byte ContentsType, the rest: the message
///     6 LEFT        int RID of a player whose connection to the game room dropped
///     7 SYSNOTIFY   int type, int param1
///     8 NOTICE      string
/// A Talk message (typeNotify): int type, int param1..param5, int n, n x int item,
/// int m, m x byte trophy.
/// </summary>
public class csNetwork
{
	public enum ContentsType { Audio, Binary }

	public delegate void OnNetwork_Connected(bool bConnected);
	public delegate void OnNetwork_Notification(string strMessage);
	public delegate void OnNetwork_SystemNotify(typeNotify msg);
	public delegate void OnNetwork_Room(int nRoomID);
	public delegate void OnNetwork_FindMatch(player p1, player p2);
	public delegate void OnNetwork_AckURL(TextFile src);
	public delegate void OnNetwork_Talk(int idFrom, ContentsType type, byte[] src);
	public delegate void OnNetwork_PlayerDisconnect(int id);

	public class player : global::player
	{
	}

	public class typeFindMatch
	{
		public short MaxRP;
		public short MinRP;
		public short MinLC;
		public int[] MatchedRID = new int[3];
	}

	public class typeNotify
	{
		public int nNotifyType;
		public int nParam1, nParam2, nParam3, nParam4, nParam5;
		public int[] nItem = new int[0];
		public byte[] nTrophy = new byte[0];

		public typeNotify()
		{
		}

		public typeNotify(byte[] src)
		{
			BinaryReader r = new BinaryReader(new MemoryStream(src));
			nNotifyType = r.ReadInt32();
			nParam1 = r.ReadInt32();
			nParam2 = r.ReadInt32();
			nParam3 = r.ReadInt32();
			nParam4 = r.ReadInt32();
			nParam5 = r.ReadInt32();
			nItem = new int[r.ReadInt32()];
			for (int i = 0; i < nItem.Length; i++)
				nItem[i] = r.ReadInt32();
			nTrophy = r.ReadBytes(r.ReadInt32());
		}
	}

	public static int nRoomID = 0;

	public OnNetwork_Talk cbTalk;
	public OnNetwork_PlayerDisconnect cbDisconnect;
	OnNetwork_Connected cbConnected;
	OnNetwork_Notification cbNotification;
	OnNetwork_SystemNotify cbSystemNotify;
	OnNetwork_FindMatch cbFindMatch;
	OnNetwork_AckURL cbPushed;
	Queue<OnNetwork_Room> roomAcks = new Queue<OnNetwork_Room>();
	Dictionary<int, OnNetwork_AckURL> urlAcks = new Dictionary<int, OnNetwork_AckURL>();
	int nSeq = 0;

	TcpClient client;
	NetworkStream stream;
	bool bConnected = false;
	Queue<Action> received = new Queue<Action>();

	public void Connect(string host, int port, OnNetwork_Connected onConnected, OnNetwork_Notification onNotification)
	{
		cbConnected = onConnected;
		cbNotification = onNotification;
		Disconnect();
		host = "127.0.0.1";	// the address the game names is never used
		string env = Environment.GetEnvironmentVariable("GAME_SERVER");
		if (!string.IsNullOrEmpty(env)) {
			int i = env.LastIndexOf(':');
			host = env;
			if (i > 0 && env.IndexOf(':') == i) {
				host = env.Substring(0, i);
				port = int.Parse(env.Substring(i + 1));
			}
		}
		TcpClient c = client = new TcpClient();
		new Thread(() => Run(c, host, port)) { IsBackground = true }.Start();
	}

	// The background side of one connection: connect, then read frames until it ends.
	void Run(TcpClient c, string host, int port)
	{
		NetworkStream s;
		try {
			c.NoDelay = true;
			c.Connect(host, port);
			s = stream = c.GetStream();
		} catch (Exception) {
			Post(() => {
				if (c == client) {
					client = null;
					if (cbConnected != null) cbConnected(false);
				}
			});
			return;
		}
		Post(() => {
			if (c == client) {
				bConnected = true;
				if (cbConnected != null) cbConnected(true);
			}
		});
		try {
			BinaryReader r = new BinaryReader(s);
			while (true) {
				byte[] f = r.ReadBytes(r.ReadInt32());
				Receive(f[0], new BinaryReader(new MemoryStream(f, 1, f.Length - 1)));
			}
		} catch (Exception) {
		}
		Post(() => {
			if (c == client) {
				Disconnect();
				if (cbConnected != null) cbConnected(false);
			}
		});
	}

	// Reads one frame on the background thread and queues what it means for Poll().
	void Receive(byte kind, BinaryReader b)
	{
		switch (kind) {
			case 2: {
				int room = b.ReadInt32();
				bool bAck = b.ReadByte() == 1;
				Post(() => {
					nRoomID = room;
					OnNetwork_Room cb = bAck && roomAcks.Count > 0 ? roomAcks.Dequeue() : null;
					if (cb != null) cb(room);
				});
				break;
			}
			case 3: {
				int seq = b.ReadInt32();
				string text = ReadString(b);
				Post(() => {
					OnNetwork_AckURL cb = cbPushed;
					if (seq != 0 && urlAcks.TryGetValue(seq, out cb))
						urlAcks.Remove(seq);
					if (cb != null) cb(new TextFile(text));
				});
				break;
			}
			case 4: {
				player p1 = null, p2 = null;
				if (b.ReadByte() == 2) {
					p1 = ReadPlayer(b);
					p2 = ReadPlayer(b);
				}
				Post(() => {
					if (cbFindMatch != null) cbFindMatch(p1, p2);
				});
				break;
			}
			case 5: {
				int id = b.ReadInt32();
				ContentsType type = (ContentsType)b.ReadByte();
				byte[] src = b.ReadBytes((int)(b.BaseStream.Length - b.BaseStream.Position));
				Post(() => {
					if (cbTalk != null) cbTalk(id, type, src);
				});
				break;
			}
			case 6: {
				int id = b.ReadInt32();
				Post(() => {
					if (cbDisconnect != null) cbDisconnect(id);
				});
				break;
			}
			case 7: {
				typeNotify msg = new typeNotify();
				msg.nNotifyType = b.ReadInt32();
				msg.nParam1 = b.ReadInt32();
				Post(() => {
					if (cbSystemNotify != null) cbSystemNotify(msg);
				});
				break;
			}
			case 8: {
				string text = ReadString(b);
				Post(() => {
					if (cbNotification != null) cbNotification(text);
				});
				break;
			}
		}
	}

	static string ReadString(BinaryReader b)
	{
		return Encoding.UTF8.GetString(b.ReadBytes(b.ReadInt32()));
	}

	static player ReadPlayer(BinaryReader b)
	{
		player p = new player();
		p.RID = b.ReadInt32();
		p.Name = ReadString(b);
		p.RP = b.ReadInt32();
		p.Win = b.ReadInt32();
		return p;
	}

	void Post(Action a)
	{
		lock (received) received.Enqueue(a);
	}

	/// <summary>
	/// Raises, on the caller's thread, every callback for what has arrived since the last call.
	/// </summary>
	public void Poll()
	{
		while (true) {
			Action a;
			lock (received) {
				if (received.Count == 0)
					return;
				a = received.Dequeue();
			}
			a();
		}
	}

	public bool isConnected()
	{
		return bConnected;
	}

	/// <summary>
	/// Closes the connection. Requests still waiting for an answer are forgotten.
	/// </summary>
	public void Disconnect()
	{
		if (client != null)
			client.Close();
		client = null;
		stream = null;
		bConnected = false;
		nRoomID = 0;
		roomAcks.Clear();
		urlAcks.Clear();
	}

	public void SetCallBacks(OnNetwork_Connected onConnected, OnNetwork_SystemNotify onSystemNotify)
	{
		cbConnected = onConnected;
		cbSystemNotify = onSystemNotify;
	}

	public void SetLocale()
	{
		BinaryWriter w = Begin(1);
		w.Write(Locale.getLocale());
		Send(w);
	}

	public void EnterRoom(int nRoom, OnNetwork_Room onRoom = null)
	{
		if (!bConnected)
			return;
		roomAcks.Enqueue(onRoom);
		BinaryWriter w = Begin(2);
		w.Write(nRoom);
		Send(w);
	}

	/// <summary>
	/// One match attempt. The answer, and a match the server makes later (the other player's
	/// attempt, a rematch), come to the last callback given: (p1, p2), or (null, null).
	/// </summary>
	public void FindMatch(typeFindMatch cond, OnNetwork_FindMatch onMatch)
	{
		cbFindMatch = onMatch;
		BinaryWriter w = Begin(4);
		w.Write(cond.MaxRP);
		w.Write(cond.MinRP);
		w.Write(cond.MinLC);
		for (int i = 0; i < 3; i++)
			w.Write(cond.MatchedRID[i]);
		Send(w);
	}

	/// <summary>
	/// Sends an *.asp request; its reply comes to onAck as a TextFile. Replies the server pushes
	/// on its own (the game record of a new match) go to the last callback given.
	/// </summary>
	public void ReqURL(string url, OnNetwork_AckURL onAck)
	{
		if (!bConnected)
			return;
		cbPushed = onAck;
		nSeq++;
		urlAcks[nSeq] = onAck;
		BinaryWriter w = Begin(3);
		w.Write(nSeq);
		WriteString(w, url);
		Send(w);
	}

	// The login request binds this connection to the account on the server.
	public void ReqURLLogin(string url, OnNetwork_AckURL onAck)
	{
		ReqURL(url, onAck);
	}

	public void Talk(int type, int p1, int p2, int p3, bool bEcho)
	{
		TalkArray(type, p1, p2, p3, 0, bEcho, 0, null);
	}

	public void Talk3(int type, int p1, int p2, int p3, int p4, bool bEcho)
	{
		TalkArray(type, p1, p2, p3, p4, bEcho, 0, null);
	}

	public void Talk5(int type, int p1, int p2, int p3, int p4, int p5, int p6, bool bEcho)
	{
		SendTalk(bEcho, Message(type, p1, p2, p3, p4, p5, 0, null, 0, null));
	}

	public void TalkArray(int type, int p1, int p2, int p3, int p4, bool bEcho, int nCount, int[] data)
	{
		SendTalk(bEcho, Message(type, p1, p2, p3, p4, 0, nCount, data, 0, null));
	}

	public void TalkByteArray(int type, int p1, int p2, int p3, bool bEcho, int nCount, byte[] data)
	{
		SendTalk(bEcho, Message(type, p1, p2, p3, 0, 0, 0, null, nCount, data));
	}

	static byte[] Message(int type, int p1, int p2, int p3, int p4, int p5, int nItems, int[] items, int nBytes, byte[] bytes)
	{
		MemoryStream m = new MemoryStream();
		BinaryWriter w = new BinaryWriter(m);
		w.Write(type);
		w.Write(p1);
		w.Write(p2);
		w.Write(p3);
		w.Write(p4);
		w.Write(p5);
		w.Write(nItems);
		for (int i = 0; i < nItems; i++)
			w.Write(items[i]);
		w.Write(nBytes);
		w.Write(bytes == null ? new byte[0] : bytes, 0, nBytes);
		return m.ToArray();
	}

	void SendTalk(bool bEcho, byte[] msg)
	{
		BinaryWriter w = Begin(5);
		w.Write((byte)ContentsType.Binary);
		w.Write((byte)(bEcho ? 1 : 0));
		w.Write(msg);
		Send(w);
	}

	static BinaryWriter Begin(int kind)
	{
		BinaryWriter w = new BinaryWriter(new MemoryStream());
		w.Write(0);
		w.Write((byte)kind);
		return w;
	}

	static void WriteString(BinaryWriter w, string s)
	{
		byte[] b = Encoding.UTF8.GetBytes(s);
		w.Write(b.Length);
		w.Write(b);
	}

	// Fills in the length and writes the frame; a failed write closes the socket, and the
	// reading side then reports the drop.
	void Send(BinaryWriter w)
	{
		if (!bConnected)
			return;
		byte[] f = ((MemoryStream)w.BaseStream).ToArray();
		BinaryPrimitives.WriteInt32LittleEndian(f, f.Length - 4);
		try {
			stream.Write(f, 0, f.Length);
		} catch (Exception) {
			client.Close();
		}
	}
}
