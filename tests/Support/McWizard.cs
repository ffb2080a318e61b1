using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Branevik.Lib.Deprecated;
using Branevik.Lib.Util;
using Branevik.Service1004mc.Gui;
using Branevik.Service1004mc.Util;
using Branevik.StandIn.Services;

namespace Branevik.Tests.Support
{
	/// <summary>
	/// The 1004MC wizard as the start builds it behind the licence, against the service stand-in on
	/// a free port and a new host folder. Made inside Ui.Run.
	/// </summary>
	public class McWizard : IDisposable
	{
		public static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
		public readonly StandInServer Server;
		public readonly string Report;
		public readonly AppHelper Settings;
		public readonly WizardForm Form;

		public McWizard(string user = "appraiser", string password = "password1")
		{
			Report = Ui.NewHostFolder();
			Server = new StandInServer(0, Data);
			Service1004mc.Properties.Settings.Default["Branevik_Service1004mc_WebService_Service"] = Server.BaseUrl + "1004mc/Service.asmx";
			Settings = new AppHelper();
			Form = new WizardForm(Settings, new DeprecatedTraToolkit(Settings.TraSettings), user, StringUtility.SHA1HashString(password));
			Form.Show();
			Ui.Pump(50);
		}

		public WizardControlBase Current
		{
			get { return (WizardControlBase)Ui.Get<Panel>(Form, "appPanel").Controls[0]; }
		}

		public Button Next
		{
			get { return Ui.Get<Button>(Form, "nextButton"); }
		}

		public Button Back
		{
			get { return Ui.Get<Button>(Form, "backButton"); }
		}

		public T WaitFor<T>() where T : WizardControlBase
		{
			Ui.WaitFor(() => Current is T);
			return (T)Current;
		}

		/// <summary>
		/// Clicks Next and waits for the page of type T.
		/// </summary>
		public T NextTo<T>() where T : WizardControlBase
		{
			Next.PerformClick();
			return WaitFor<T>();
		}

		/// <summary>
		/// Picks a state as the user does and waits for its providers.
		/// </summary>
		public ListBox ChooseState(MlsWizardControl page, string state)
		{
			ComboBox states = Ui.Get<ComboBox>(page, "statesDropDown");
			ListBox providers = Ui.Get<ListBox>(page, "providersListBox");
			providers.Items.Clear();
			states.SelectedItem = state;
			typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(states, new object[] { EventArgs.Empty });
			Ui.WaitFor(() => providers.Items.Count > 0 && states.Enabled);
			return providers;
		}

		/// <summary>
		/// From the intro page to the upload page with a provider of Illinois.
		/// </summary>
		public UploadWizardControl ToUpload()
		{
			MlsWizardControl mls = NextTo<MlsWizardControl>();
			ListBox providers = ChooseState(mls, "IL");
			providers.SelectedIndex = 0;
			NextTo<OptionsWizardControl>();
			return NextTo<UploadWizardControl>();
		}

		public static void ChooseFile(UploadWizardControl page, string which, string file)
		{
			Ui.Get<TextBox>(page, which + "FileTextBox").Text = file;
			Ui.Get<OpenFileDialog>(page, which + "FileDialog").FileName = file;
		}

		public void Dispose()
		{
			Form.Dispose();
			Server.Dispose();
		}
	}
}
