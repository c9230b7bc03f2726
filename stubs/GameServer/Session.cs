// Stand-in for the game's server: one client's TCP connection, the account its login bound to
// it, its room, the bet it waits with in the matchmaking room and its Google room partner.
using System;
using System.Buffers.Binary;
using System.Net.Sockets;

namespace GameServer
{
	public class Session
	{
		public TcpClient Client;
		public Account Account;
		public int Room;
		public int Bet = -1;	// >= 0 while waiting for a match in room 1
		public int Partner;	// the Google room partner's RID, till a match or leaving room 1

		public Session(TcpClient c)
		{
			Client = c;
		}

		public int Rid
		{
			get { return Account == null ? 0 : Account.Rid; }
		}

		// One frame: int32 length of what follows, the kind byte, the body.
		public void Send(byte kind, byte[] body)
		{
			byte[] f = new byte[body.Length + 5];
			BinaryPrimitives.WriteInt32LittleEndian(f, body.Length + 1);
			f[4] = kind;
			body.CopyTo(f, 5);
			try {
				Client.GetStream().Write(f, 0, f.Length);
			} catch (Exception) {
				// a dropped connection is noticed and cleaned up by its reader
			}
		}
	}
}
