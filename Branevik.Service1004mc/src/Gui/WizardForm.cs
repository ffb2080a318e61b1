using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Net;

using Branevik.Lib.Tra.TraOleNet;
using Branevik.Lib.Util;
using Branevik.Service1004mc.WebService;
using Branevik.Service1004mc.Util;

using Branevik.Lib.Deprecated;

namespace Branevik.Service1004mc.Gui
{
	public partial class WizardForm : Form
	{
		private readonly AppHelper settings;
		private readonly DeprecatedTraToolkit traTool;
		private readonly string customerId;
		private readonly string passwordHash;

		private WizardControlBase currentControl;
		private int spamPreventionSecondsRemaining;

		private const int SPAM_PREVENTION_SECONDS = 5;

		public void SetCurrentControl(WizardControlBase newControl, bool delayNext)
		{
			// Stopping the timer first keeps a countdown left over from the previous control from
			// changing this control's Next button.
			this.nextTimer.Stop();

			WizardControlBase previousControl = this.currentControl;
			this.currentControl = newControl;

			this.appPanel.Controls.Clear();
			this.appPanel.Controls.Add(newControl);

			bool allowsBack = newControl.AllowsBack;
			this.backButton.Enabled = allowsBack;

			// With delayNext, Next stays disabled for SPAM_PREVENTION_SECONDS and shows the count,
			// for example "&Analyze (5)". nextTimer_Tick counts this down and then applies
			// AllowsNext.
			if(delayNext)
			{
				this.nextButton.Enabled = false;
				this.spamPreventionSecondsRemaining = SPAM_PREVENTION_SECONDS;
				string secondsToGo = string.Format("{0} ({1})",
					currentControl.NextButtonText,
					this.spamPreventionSecondsRemaining);
				this.nextButton.Text = secondsToGo;
				this.nextTimer.Start();
			}
			else
			{
				bool allowsNext = newControl.AllowsNext;
				this.nextButton.Enabled = allowsNext;
				string nextButtonText = newControl.NextButtonText;
				this.nextButton.Text = nextButtonText;
			}

			if(newControl.IsCancelable)
			{
				// Because Cancel buttons respond to the Esc key,
				// allow the user to cancel with Esc.
				this.AcceptButton = null;
				this.CancelButton = nextButton;
			}
			else
			{
				this.AcceptButton = nextButton;
				this.CancelButton = backButton;
			}

			// If the previous control wasn't disposed, it will stay around until
			// the WizardForm is closed. Even if we could get around the problem
			// of reference loops and other memory management issues, a large
			// application has many controls and wide ranges of compatible controls.
			// It's not feasible to get disposal logic right, because for the most
			// part only three controls in use at a time are needed (i.e. a control
			// to go back to, the current control, and a potential next control).
			// Some of the wider-ranging controls can separate reusable and data-specific
			// logic so that they can be reused often and managed concisely.
			// Finally, only a few wide-ranging controls can really afford to be
			// disposed anyway, because they are few bytes of memory and few controls
			// compared to combinatorial explosion of other controls and data models.
			if(previousControl != null && previousControl.AlwaysDispose)
			{
				previousControl.Dispose();
			}
		}


		public void EnableDisableNextButton(bool enabled)
		{
			this.nextButton.Enabled = enabled;
		}


		public void SetStatus(DateTime expireDate, int lookupsRemaining)
		{
			string dateString = expireDate.ToShortDateString();
			string textLine = string.Format("    Expires: {0}", dateString);
			this.expireDateLabel.Text = textLine;
		}


		/// <summary>
		/// Runs every 1000 ms while a delay is active. The button shows (4) down to (1), and the
		/// tick that reaches zero restores the plain text and the AllowsNext state.
		/// </summary>
		private void nextTimer_Tick(object sender, EventArgs e)
		{
			this.spamPreventionSecondsRemaining--;
			if(spamPreventionSecondsRemaining > 0)
			{
				string nextWithSeconds = string.Format("{0} ({1})",
					currentControl.NextButtonText,
					this.spamPreventionSecondsRemaining);
				this.nextButton.Text = nextWithSeconds;
			}
			else
			{
				this.nextTimer.Stop();
				bool allowsNext = currentControl.AllowsNext;
				this.nextButton.Enabled = allowsNext;
				this.nextButton.Text = currentControl.NextButtonText;
			}
		}


		private void WizardForm_Load(object sender, EventArgs e)
		{
			try
			{
				IntroWizardControl initialControl = new IntroWizardControl(settings, traTool, this, this.webService,
					customerId, passwordHash);
				this.SetCurrentControl(initialControl, false);
			}
			catch(Exception ex)
			{
				AppHelper.HandleException(this, ex);
				// If the first control cannot be built the wizard has nothing to show, so the
				// application exits after reporting the error.
				global::System.Windows.Forms.Application.Exit();
			}
		}


		private void helpButton_Click(object sender, EventArgs e)
		{
			try
			{
				Process.Start(this.settings.HelpUrl);
			}
			catch(Exception ex)
			{
				AppHelper.HandleException(this, ex);
			}
		}

		private void backButton_Click(object sender, EventArgs e)
		{
			try
			{
				WizardControlBase thisControl = this.currentControl;
				WizardControlBase previousControl = thisControl.GetPrevious();
				// The control is switched out before it is disposed, so the panel never holds a
				// disposed control.
				SetCurrentControl(previousControl, false);
				thisControl.Dispose();
			}
			catch(Exception ex)
			{
				AppHelper.HandleException(this, ex);
			}
		}

		private void nextButton_Click(object sender, EventArgs e)
		{
			try
			{
				// Only exceptions thrown while BeginGetNext runs are caught here.
				this.currentControl.BeginGetNext();
			}
			catch(Exception ex)
			{
				AppHelper.HandleException(this, ex);
			}
		}


		public WizardForm(AppHelper settings, DeprecatedTraToolkit traTool,
			string customerId, string passwordHash) : this()
		{
			this.Text = settings.VendorInfo.ProductName;
			this.spamPreventionSecondsRemaining = SPAM_PREVENTION_SECONDS;

			this.settings = settings;
			this.traTool = traTool;
			this.customerId = customerId;
			this.passwordHash = passwordHash;

			IWebProxy proxy = settings.TraSettings.Proxy;
			// The proxy is set at construction, before Load creates the first control, so it is in
			// place before any control can call the service.
			this.webService.Proxy = proxy;
		}

		// Must be private to prevent designer from using this constructor.
		private WizardForm()
		{
			this.InitializeComponent();
		}
	}
}
