using System;
using System.IO;
using System.Net;
using Branevik.Lib.Util;

namespace Branevik.Lib.Tra
{
	/// <summary>
	/// The host's settings: tra.ini in the host's folder, which the environment variable TRA_DIR
	/// names (the current folder when it is unset).
	/// </summary>
	public class TraConfig
	{
		public readonly IniFile Config;
		private readonly string traDir;

		public TraConfig()
		{
			string dir = Environment.GetEnvironmentVariable("TRA_DIR");
			traDir = Path.GetFullPath(string.IsNullOrEmpty(dir) ? "." : dir);
			Config = new IniFile(Path.Combine(traDir, "tra.ini"));
		}

		/// <summary>
		/// The folder for the files the programs hand to the host: [TRA] PrivateDir, else
		/// "Private" in the host's folder. It is made when missing.
		/// </summary>
		public string PrivateDir
		{
			get
			{
				string dir = Config.GetPrivateProfileString("TRA", "PrivateDir", string.Empty);
				if(dir.Length == 0) dir = Path.Combine(traDir, "Private");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		/// <summary>
		/// The proxy of [Proxy] Address; null when none is set.
		/// </summary>
		public IWebProxy Proxy
		{
			get
			{
				string address = Config.GetPrivateProfileString("Proxy", "Address", string.Empty);
				return address.Length == 0 ? null : new WebProxy(address, true);
			}
		}
	}
}
