using System;
using System.Drawing;
using Branevik.Lib.Util;
using Settings = Branevik.TraMap.Properties.Settings;

namespace Branevik.Tests.Support
{
	/// <summary>
	/// A start of the flood-map wizard in a process of its own, whose .config is the program's:
	/// it prints the saved user id, whether the saved password is the licence's, then, behind the
	/// licence, the step after the login and the size the frame opened at; it closes the frame at
	/// the size its arguments give. Run as: mono Tests.exe width height
	/// </summary>
	public static class Start
	{
		[STAThread]
		public static void Main(string[] args)
		{
			string saved = Settings.Default.UserId + "|" + (Settings.Default.Password == StringUtility.SHA1HashString("password1"));
			Ui.Run(() =>
			{
				using(MapWizard w = new MapWizard(defaults: false))
				{
					Size opened = w.Form.Size;
					w.Next();
					Console.WriteLine("{0}|{1}|{2}", saved, w.Current.GetType().Name, opened);
					w.Form.Size = new Size(int.Parse(args[0]), int.Parse(args[1]));
					w.Form.Close();
				}
			});
		}
	}
}
