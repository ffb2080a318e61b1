// Stand-in for the report host's automation API (not the real host): the report is a plain INI
// text file.
using System;
using Branevik.Lib.Util;

namespace Branevik.Lib.Tra.TraOleNet
{
	public class TraToolkit : IDisposable
	{
		private readonly IniFile report;

		/// <summary>
		/// The report the host shows, or null when it runs none.
		/// </summary>
		public static string GetActiveReport()
		{
			string report = new TraConfig().Config.GetPrivateProfileString("TRA", "ActiveReport", string.Empty);
			return report.Length == 0 ? null : report;
		}

		public TraToolkit(TraConfig config, string reportName)
		{
			this.report = reportName == null ? null : new IniFile(reportName);
		}

		public void Dispose()
		{
		}
	}
}
