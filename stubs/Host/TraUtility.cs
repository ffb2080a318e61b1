// Stand-in for the report host's automation API (not the real host).
using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;

namespace Branevik.Lib.Tra
{
	public static class TraUtility
	{
		/// <summary>
		/// [TRA] Version of tra.ini; 0 when the host was never installed there.
		/// </summary>
		public static float GetTraVersionAsFloat(TraConfig config)
		{
			float version;
			string text = config.Config.GetPrivateProfileString("TRA", "Version", string.Empty);
			return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out version) ? version : 0f;
		}

		public static bool IsRunning()
		{
			Process host = GetHostProcess();
			if(host == null) return false;
			host.Dispose();
			return true;
		}

		/// <summary>
		/// The host's process, or null when it does not run. While the message loop runs, the
		/// program is closed once the host has ended.
		/// </summary>
		public static Process InitCloseWithTra()
		{
			Process host = GetHostProcess();
			if(host != null)
			{
				Timer watch = new Timer();
				watch.Interval = 1000;
				watch.Tick += delegate
				{
					if(!IsRunning())
					{
						watch.Stop();
						Application.Exit();
					}
				};
				watch.Start();
			}
			return host;
		}

		private static Process GetHostProcess()
		{
			int id;
			string text = new TraConfig().Config.GetPrivateProfileString("TRA", "ProcessId", string.Empty);
			if(!int.TryParse(text, out id)) return null;
			try
			{
				Process host = Process.GetProcessById(id);
				if(!host.HasExited) return host;
				host.Dispose();
			}
			catch(ArgumentException)
			{
				// no process has that id any more
			}
			return null;
		}
	}
}
