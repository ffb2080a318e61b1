/*
 * Starts the mapping application. It reads the installed Tra version, and when Tra is running,
 * checks that version against the configured minimum and takes its active report name. It then
 * loads the configuration objects and, for version 9 or later, copies the customer id and password
 * hash from a valid license file into the map configuration. Finally it runs the wizard form while
 * tied to the Tra process and hands any exception to the shared handler.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

using Branevik.Lib.Tra;
using Branevik.Lib.Licensing;
using Branevik.Lib.Util;

using Branevik.TraMap.Gui;

namespace Branevik.TraMap
{
	public static class Init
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
				AppVariables defValues = new AppVariables();
                RunApp(defValues);
            }
            catch (Exception e)
            {
                // Covers failures in visual-style setup and settings construction, since RunApp
                // already catches its own.
                Helper.HandleException(null, e);
            }
        }

        private static void RunApp(AppVariables settings)
        {
            try
            {
                TraConfig traConfig = new TraConfig();
                string traReportName = null;
                // Stays true when Tra is not running, so the minimum version is only enforced
                // against a running instance, and the report name stays null.
                bool traVersionOK = true;
                float traVersion = TraUtility.GetTraVersionAsFloat(traConfig);
                if (TraUtility.IsRunning())
                {
                    traVersionOK = traVersion >= settings.MinTraVersion;
                    if (traVersionOK)
                    {
                        traReportName = Branevik.Lib.Tra.TraOleNet.TraToolkit.GetActiveReport();
                    }
                }
                FloodCellIdConfig floodCellIdConfig = GenericXmlSerializer<FloodCellIdConfig>.DeserializeFromXml(settings.CellIdConfigFile);
                MapDimConfig mapDimConfig = new MapDimConfig();
                TraMapConfig traMapConfig = new TraMapConfig();

                bool runInteractiveWizard = true;

                // Versions below 9 skip the license check and run the wizard with the
                // configuration's default credentials.
                if (traVersion >= 9) // the licensing stuff
                {
                    LicenseUtility licUtil = new LicenseUtility();
                    if (licUtil.ValidateLicenseFile())
                    {
                        string id = licUtil.GetCustomerId();
                        string passwordHash = licUtil.GetPasswordHash();
                        // Null values become empty strings before they are stored in the
                        // configuration.
                        id = StringUtility.ConvertNullToEmptyString(id);
                        passwordHash = StringUtility.ConvertNullToEmptyString(passwordHash);
                        traMapConfig.UserId = id;
                        traMapConfig.Password = passwordHash;
                        traMapConfig.SavePassword = true;
                        traMapConfig.UsingLicenseFile = true;
                    }
                    else
                    {
                        string msg = String.Format("No valid license for {0} was found.",new object[] {settings.VendorInfo.TraProductName} );
                        GuiUtility.ShowInfoDialog(null, msg);
                        // Without a valid license the message is shown and the application exits
                        // without opening the wizard.
                        runInteractiveWizard = false;
                    }
                }
                if (runInteractiveWizard)
                {
                    System.Diagnostics.Process theProc = TraUtility.InitCloseWithTra();
                    // A null process means the wizard is never shown; otherwise the process object
                    // is disposed once the wizard's message loop ends, even if the wizard throws.
                    bool traOk = (theProc != null);
                    if (traOk)
                    {
                        try
                        {
                            ParentWizardForm pwf = new ParentWizardForm(traMapConfig, traConfig, mapDimConfig, floodCellIdConfig, settings, traReportName, traVersionOK);
                            Application.Run(pwf);
                        }
                        finally
                        {
                            theProc.Dispose();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Helper.HandleException(null, e);
            }
        }
    }
}
