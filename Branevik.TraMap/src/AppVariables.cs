using System;
using System.IO;

using Branevik.Lib.Util;

namespace Branevik.TraMap
{
	/// <summary>
	/// The program's fixed values: the oldest host version, the vendor texts of TraMap.exe.config
	/// and the flood cell id file beside the program.
	/// </summary>
	public class AppVariables : AppVariablesBase
	{
		public string CellIdConfigFile
		{
			get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FloodCellIds.xml"); }
		}

		public AppVariables() : base("2009", 9.1f)
		{
		}
	}
}
