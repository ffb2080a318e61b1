/*
 * Starts the wizard after several checks: the host must be running at the minimum version, and the
 * license must be valid. It then reads the customer id and password hash and, when
 * TraUtility.InitCloseWithTra returns a process, runs WizardForm and disposes that process
 * afterwards.
 */
using System;
using System.Windows.Forms;

using Branevik.Lib.Tra;
using Branevik.Lib.Licensing;
using Branevik.Lib.Util;
using Branevik.Lib.Deprecated;

using Branevik.Service1004mc.Gui;
using Branevik.Service1004mc.Util;

namespace Branevik.Service1004mc
{
	public static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		public static void Main()
		{
			try
			{
				Application.EnableVisualStyles();
				AppHelper settings = new AppHelper();
				RunApp(settings);
			}
			catch(Exception e)
			{
				// The owner is null because the failure may come before any window exists.
				AppHelper.HandleException(null, e);
			}
		}

		private static void RunApp(AppHelper settings)
		{
			// The wizard writes into the host's active report, so it needs a running host of at
			// least the minimum version.
			float traVersion = TraUtility.GetTraVersionAsFloat(settings.TraSettings);
			if(!TraUtility.IsRunning() || traVersion < settings.MinTraVersion)
			{
				string msg = string.Format("{0} requires TRA version {1} or later to be running.",
					settings.VendorInfo.ProductName, settings.MinTraVersion);
				GuiUtility.ShowInfoDialog(null, msg);
				return;
			}

			LicenseUtility licUtil = new LicenseUtility();
			if(!licUtil.ValidateLicenseFile())
			{
				string msg = string.Format("No valid license for {0} was found.", settings.VendorInfo.TraProductName);
				GuiUtility.ShowInfoDialog(null, msg);
				return;
			}
			// Null license values become empty strings, so the form never receives a null id or
			// hash.
			string customerId = StringUtility.ConvertNullToEmptyString(licUtil.GetCustomerId());
			string passwordHash = StringUtility.ConvertNullToEmptyString(licUtil.GetPasswordHash());

			System.Diagnostics.Process theProc = TraUtility.InitCloseWithTra();
			// With no process returned, the program ends without showing a window.
			if(theProc != null)
			{
				try
				{
					DeprecatedTraToolkit traTool = new DeprecatedTraToolkit(settings.TraSettings);
					Application.Run(new WizardForm(settings, traTool, customerId, passwordHash));
				}
				finally
				{
					theProc.Dispose();
				}
			}
		}
	}
}
