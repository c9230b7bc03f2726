// Stands in for Unity's UnityEngine.SystemInfo: the device id is GAME_DEVICE_ID, or a hash of the machine name.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get
			{
				string id = Environment.GetEnvironmentVariable("GAME_DEVICE_ID");
				if(!string.IsNullOrEmpty(id)) return id;
				byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName));
				return Convert.ToHexString(hash).ToLowerInvariant();
			}
		}
	}
}
