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

		/// <summary>
		/// The subject's street line and city line from the report's own form.
		/// </summary>
		public string[] GetSubjectAddress()
		{
			if(report == null) return new[] { string.Empty, string.Empty };
			string form = report.GetPrivateProfileString("Report", "Type", string.Empty);
			return new[]
			{
				report.GetPrivateProfileString(form, "SUBJECT_ADDRESS", string.Empty),
				report.GetPrivateProfileString(form, "SUBJECT_CITY_STATE_ZIP", string.Empty)
			};
		}

		public void SetCell(string form, string cellId, string value)
		{
			report.WritePrivateProfileString(form, cellId, value);
		}

		/// <summary>
		/// Puts the image file into the report's image cell.
		/// </summary>
		public void SetImage(string imageId, string fileName)
		{
			report.WritePrivateProfileString("Images", imageId, fileName);
		}

		public void Dispose()
		{
		}
	}
}
