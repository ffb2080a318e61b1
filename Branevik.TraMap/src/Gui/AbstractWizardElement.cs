using System;
using System.ComponentModel;
using System.Drawing;
using System.Timers;
using System.Web.Services.Protocols;
using System.Windows.Forms;

using Branevik.Lib.Util;
using Branevik.Lib.Deprecated;
using Branevik.TraMap.RiskMeterProxyClient;


namespace Branevik.TraMap.Gui
{
	// Base class for each step form.
	public class AbstractWizardElement : UserControl
	{

		private IContainer components;
		private HelpProvider helper;

		protected readonly ParentWizardForm owner;
		internal AbstractWizardElement PreviousControl;   // null if this is the first form
		protected AbstractWizardElement next; // null if this is the last form

		// for QuickStart infrastructure
		private string titleText;                // initialized in ctor (not null)
		private string descriptionText;          // initialized in ctor (not null)
		private Control secondaryCtrl;           // null if form has none

		protected ToolTip tipper;
		protected ErrorProvider errorShower;   // provides red "!" icon for "Next"
		private Button acceptButton;


		internal virtual AbstractWizardElement NextControl
		{
			get { return next; }
			set
			{
				// Assigning a new next step disposes the old one first, and through its own
				// Dispose every step after it, so the old forward chain is released; assigning
				// null discards everything ahead of this step.
				DisposeNext();
				next = value;
			}
		}

		public bool ShowPromptWhenExiting
		{
			// An exit prompt is shown exactly when a subclass returns a non-null message from
			// ExitPrompt.
			get { return (ExitPrompt != null); }
		}

		// subclasses that want to override the exit prompt should (1) verify that user has entered data, then
		// (2) return the exit prompt message;
		// otherwise, return null to skip exit prompt.
		public virtual string ExitPrompt
		{
			get { return null; }
		}

		// subclasses that want to override the save image should return true
		public virtual bool SupportsSaveImage
		{
			get { return false; }
		}

		public virtual bool SupportsNewMapLookup
		{
			get { return true; }
		}

		// subclasses that want to hide the Map Remaining count control should return false
		public virtual bool SupportsMapsRemaining
		{
			get { return true; }
		}


		// for QuickStart infrastructure
		public string Title
		{
			get { return titleText; }
			protected set { titleText = value; }
		}

		// for QuickStart infrastructure
		public string Description
		{
			get { return descriptionText; }
			protected set
			{
				descriptionText = value;
				// The owner's instructions only follow this text while this step is the one on
				// screen; otherwise the new text is just stored.
				if (owner.CurrentWizardControl == this) {
					owner.Instructions = descriptionText;
				}
			}
		}

		// for QuickStart infrastructure
		public Control SecondaryControl
		{
			get { return secondaryCtrl; }
			protected set { secondaryCtrl = value; }
		}


		// Sometimes you want to give the user the ability to press a button
		// at a specific place instead of the "Enter" key.  That's what
		// this is for.  Care should be taken because if you assign a value
		// to this and also have a Next button, the AcceptButton in the parent
		// form will need to be set to null before moving forward.
		public Button AlternativeAcceptButton
		{
			get { return acceptButton; }
			protected set { acceptButton = value; }
		}

		// Returns if the current panel has an Alternative Accept Button or not
		public bool HasAlternativeAcceptButton
		{
			get { return (AlternativeAcceptButton != null); }
		}



		public virtual void SaveImage()
		{
			// override for screens that need this functionality.
		}


		public bool HasSecondaryControl
		{
			get { return (SecondaryControl != null); }
		}

		public bool HasPrevious
		{
			get { return (PreviousControl != null); }
		}

		public bool HasNext
		{
			get { return (next != null); }
		}

		// for subclasses to control "Previous" and "Next" state
		public virtual bool AllowsPrevious
		{
			get { return true; }
		}

		public virtual bool AllowsNext
		{
			get { return true; }
		}


		public virtual AbstractWizardElement GetPrevious()
		{
			// Moving in either direction resets the status bar, clearing any message left by this
			// step.
			owner.StatusBarText = "Ready.";
			return PreviousControl;
		}

		public virtual AbstractWizardElement GetNext()
		{
			owner.StatusBarText = "Ready.";
			return NextControl;
		}


		public virtual bool HasBeenModified
		{
			get { return true; }
		}


		// Returns the first form of the chain this form belongs to.
		public AbstractWizardElement HighestParent
		{
			get
			{
				if (PreviousControl == null) {
					return this;
				} else {
					// Walks back one step per call, so the depth of recursion equals this step's
					// position in the chain.
					return PreviousControl.HighestParent;
				}
			}
		}

		// Since we have HighestParent, we need to have InitFocus
		// so that we determine what part of the wizard the user
		// wants to start setting focus to until they reach the
		// HighestParent
		public virtual void InitFocus()
		{
			// nothing by default, to be overridden if needed.
		}



		// --------------------------------------------------------------
		//
		// helpers
		//
		// --------------------------------------------------------------


		protected void DisplayServerError(string message)
		{
			string displayMessage = string.Format(
				  "BRANEVIK Service Message:  {0}",
				  message);

			GuiUtility.ShowErrorDialog(owner, displayMessage);
			owner.StatusBarText = "Server-side message.";
		}


		/// <summary>
		/// Clearing NextControl disposes the forward chain, so the wizard cannot advance onto steps
		/// built for the failed attempt.
		/// </summary>
		protected void InfoErrorHelper(string message, string statusMessage)
		{
			NextControl = null;

			GuiUtility.ShowInfoDialog(owner, message);
			owner.StatusBarText = statusMessage;
		}


		protected bool CheckThreadedRetrieverHelper(IThreadedRetriever retriever, string cancelStatusMessage, string errorStatusMessage)
		{
			// Cancellation is checked before errors, so a canceled retrieval only updates the
			// status bar and shows no dialog.
			if (retriever.IsCanceled()) {
				NextControl = null;
				owner.StatusBarText = cancelStatusMessage;
				return false;
			}

			if (retriever.HasError()) {
				NextControl = null;
				Exception error = retriever.Error;
				GuiUtility.ShowErrorDialog(owner, error.Message);
				owner.StatusBarText = errorStatusMessage;
				return false;
			}

			// no problems
			return true;
		}

		protected bool CheckLoginResultHelper(LoginResult login, bool checkMapsRemaining)
		{
			string lines;

			// The checks run in this order, and each failure returns at once: server error,
			// invalid sign-on, expiry, then lookup count.
			if (login.HasError) {
				DisplayServerError(login.ErrorMessage);
				return false;
			}

			if (!login.LoginIsValid) {
				if (owner.TraMapSettings.UsingLicenseFile) {
					lines = string.Format(
						"If you would like to subscribe to this web service, please contact{0}{1}'s sales department at {2}.",
						Environment.NewLine,
						owner.AppSettings.VendorInfo.CompanyName,
						owner.AppSettings.VendorInfo.CompanySalesPhone);
				} else {
					lines = "The username and/or password you entered is invalid.";
				}

				InfoErrorHelper(lines, "Invalid sign on.");
				return false;
			}

			if (login.Expired) {
				string phone = owner.AppSettings.VendorInfo.CompanySalesPhone;

				lines = string.Format(
					"Your account has expired as of {0}{1}.{0}{0}Please contact the sales department at{0}{2} to renew your account.",
					Environment.NewLine,
					login.ExpireDate.ToLocalTime(),
					phone);

				InfoErrorHelper(lines, "Account has expired.");
				return false;
			}

			// A count of zero or less blocks the lookup, but the count and expiry date are still
			// copied to the owner so the form shows the exhausted account.
			if (checkMapsRemaining && (login.MapsRemainingAtLogin <= 0)) {
				string phone = owner.AppSettings.VendorInfo.CompanySalesPhone;
				lines = string.Format(
					"Your account has no map lookups remaining.{0}{0}Please contact the sales department at{0}{1} to obtain additional map lookups.",
					Environment.NewLine,
					phone);
				// Unlike the expiry branch above, this one updates the owner before showing the
				// message.
				owner.MapsRemainingCount = login.MapsRemainingAfterOp;
				owner.ExpirationDate = login.ExpireDate.ToLocalTime();
				InfoErrorHelper(lines, "No map lookups remaining.");
				return false;
			}

			owner.MapsRemainingCount = login.MapsRemainingAfterOp;
			owner.ExpirationDate = login.ExpireDate.ToLocalTime();

			return true;
		}

		protected void InitHelpHelper(Control ctrl, string help)
		{
			// The same text serves as the hover tooltip and as the F1 help string.
			tipper.SetToolTip(ctrl, help);

			helper.SetHelpString(ctrl, help);
			helper.SetShowHelp(ctrl, true);
		}




		// --------------------------------------------------------------
		//
		// constructor / destructor
		//
		// --------------------------------------------------------------

		private AbstractWizardElement() : this(null, null)
		{ }

		protected AbstractWizardElement(AbstractWizardElement previous, ParentWizardForm owner)
		{
			InitializeComponent();

			this.PreviousControl = previous;
			this.owner = owner;
			// Title and description start empty rather than null, so callers can use them without
			// a null check.
			this.titleText = string.Empty;
			this.descriptionText = string.Empty;
		}


		// Release the forms owned by this form.
		protected override void Dispose(bool disposing)
		{
			// note:  this is safe to call multiple times
			// (see IDisposable docs)
			if (disposing) {
				if (HasSecondaryControl) {
					SecondaryControl.Dispose();
				}

				if (components != null) {
					components.Dispose();
				}

				// Disposal cascades forward only; PreviousControl is left alone, so disposing the
				// first step releases the whole chain.
				DisposeNext();
			}
			base.Dispose(disposing);
		}

		private void DisposeNext()
		{
			if (NextControl != null) {
				NextControl.Dispose();
			}
		}


		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			components = new Container();
			helper = new HelpProvider();
			tipper = new ToolTip(components);
			errorShower = new ErrorProvider(components);

			((System.ComponentModel.ISupportInitialize)errorShower).BeginInit();
			SuspendLayout();

			tipper.AutoPopDelay = 32767;
			tipper.InitialDelay = 500;
			tipper.IsBalloon = true;
			tipper.ReshowDelay = 500;

			errorShower.BlinkStyle = ErrorBlinkStyle.NeverBlink;
			errorShower.ContainerControl = this;

			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Name = "AbstractWizardElement";
			((System.ComponentModel.ISupportInitialize)errorShower).EndInit();
			ResumeLayout(false);
		}

		#endregion
	}
}
