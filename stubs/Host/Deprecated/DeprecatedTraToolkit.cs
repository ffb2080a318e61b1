// Stand-in for the report host's automation API (not the real host): the active report is a plain
// INI text file, [Report] Type, one section a form, [Images] for the image cells.
using System.Threading;
using Branevik.Lib.Tra;
using Branevik.Lib.Tra.TraOleNet;
using Branevik.Lib.Util;

namespace Branevik.Lib.Deprecated
{
	public class DeprecatedTraToolkit
	{
		private static readonly Mutex reportMutex = new Mutex(false);
		private readonly IniFile report;

		/// <summary>
		/// Works on the report that is active when it is made.
		/// </summary>
		public DeprecatedTraToolkit(TraConfig config)
		{
			this.report = new IniFile(TraToolkit.GetActiveReport());
		}

		public void WaitMutex()
		{
			reportMutex.WaitOne();
		}

		public void ReleaseMutex()
		{
			reportMutex.ReleaseMutex();
		}

		public string GetReportType()
		{
			return report.GetPrivateProfileString("Report", "Type", string.Empty);
		}

		public void SetCellByMapFileId(MapFileManager mapManager, string form, string id, string value)
		{
			report.WritePrivateProfileString(form, id, value);
		}

		public bool HasImageId(string imageId)
		{
			return report.GetPrivateProfileString("Images", imageId, null) != null;
		}

		public void SetImage(string imageId, string filePath)
		{
			report.WritePrivateProfileString("Images", imageId, filePath);
		}
	}
}
