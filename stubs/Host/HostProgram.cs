// Stand-in for the report host program (not the real host): started with a report file, it tells
// the programs through tra.ini in TRA_DIR that it runs and which report is active, until its window
// is closed.
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Branevik.Lib.Tra;

namespace Branevik.Lib.Host
{
	public static class HostProgram
	{
		[STAThread]
		public static void Main(string[] args)
		{
			if(args.Length != 1)
			{
				Console.Error.WriteLine("usage: TraHost.exe REPORT-FILE");
				Environment.Exit(2);
			}
			string report = Path.GetFullPath(args[0]);
			TraConfig config = new TraConfig();
			config.Config.WritePrivateProfileString("TRA", "Version", "9.1");
			config.Config.WritePrivateProfileString("TRA", "ProcessId", Process.GetCurrentProcess().Id.ToString());
			config.Config.WritePrivateProfileString("TRA", "ActiveReport", report);
			try
			{
				Form window = new Form();
				window.Text = "TRA stand-in";
				Label label = new Label();
				label.Dock = DockStyle.Fill;
				label.Text = "Active report: " + report;
				window.Controls.Add(label);
				Application.Run(window);
			}
			finally
			{
				config.Config.WritePrivateProfileString("TRA", "ProcessId", null);
				config.Config.WritePrivateProfileString("TRA", "ActiveReport", null);
			}
		}
	}
}
