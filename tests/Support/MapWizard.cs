using System;
using System.Windows.Forms;
using Branevik.Lib.Tra;
using Branevik.Lib.Tra.TraOleNet;
using Branevik.Lib.Util;
using Branevik.StandIn.Services;
using Branevik.TraMap;
using Branevik.TraMap.Gui;
using Settings = Branevik.TraMap.Properties.Settings;

namespace Branevik.Tests.Support
{
	/// <summary>
	/// The flood-map wizard as Init builds it behind the licence, whose user and password hash
	/// it takes, against the service stand-in on a free port and a new host folder, from the
	/// default settings unless told to keep the saved ones. Made inside Ui.Run.
	/// </summary>
	public class MapWizard : IDisposable
	{
		public readonly StandInServer Server;
		public readonly string Report;
		public readonly TraMapConfig Config;
		public readonly ParentWizardForm Form;

		public MapWizard(string user = "appraiser", bool traVersionOK = true, bool defaults = true)
		{
			Report = Ui.NewHostFolder();
			Server = new StandInServer(0, McWizard.Data);
			if(defaults) Settings.Default.Reset();
			Settings.Default["ServiceUrl"] = Server.BaseUrl + "riskmeter/Service.asmx";
			AppVariables settings = new AppVariables();
			TraConfig traConfig = new TraConfig();
			FloodCellIdConfig cells = GenericXmlSerializer<FloodCellIdConfig>.DeserializeFromXml(settings.CellIdConfigFile);
			Config = new TraMapConfig();
			Config.UserId = user;
			Config.Password = StringUtility.SHA1HashString("password1");
			Config.SavePassword = true;
			Config.UsingLicenseFile = true;
			Form = new ParentWizardForm(Config, traConfig, new MapDimConfig(), cells, settings, TraToolkit.GetActiveReport(), traVersionOK);
			Form.Show();
			Ui.Pump(50);
		}

		public AbstractWizardElement Current
		{
			get { return Form.CurrentWizardControl; }
		}

		public Button Button(string name)
		{
			return Ui.Get<Button>(Form, name + "Button");
		}

		public T Field<T>(string name)
		{
			return Ui.Get<T>(Current, name);
		}

		public void Next()
		{
			Button("next").PerformClick();
		}

		public string Status
		{
			get { return Form.StatusBarText; }
		}

		/// <summary>
		/// Logs in from the Login step and returns the Address step.
		/// </summary>
		public AddressControl ToAddress()
		{
			Next();
			return (AddressControl)Current;
		}

		/// <summary>
		/// Fills the address fields of the Address step.
		/// </summary>
		public void Address(string street, string city, string state, string zip)
		{
			Field<TextBox>("streetTextBox").Text = street;
			Field<TextBox>("cityTextBox").Text = city;
			Field<TextBox>("stateTextBox").Text = state;
			Field<TextBox>("zipTextBox").Text = zip;
		}

		/// <summary>
		/// From the Login step to the Label Image step of the subject's address.
		/// </summary>
		public EditImageControl ToLabelImage()
		{
			ToAddress();
			Address("1200 Harbor Street", "Springfield", "IL", "62701");
			Next();
			return (EditImageControl)Current;
		}

		public void Dispose()
		{
			Form.Dispose();
			Server.Dispose();
		}
	}
}
