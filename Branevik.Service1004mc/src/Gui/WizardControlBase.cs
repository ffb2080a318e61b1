using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Branevik.Lib.Deprecated;
using Branevik.Service1004mc.Util;
using Branevik.Service1004mc.WebService;

namespace Branevik.Service1004mc.Gui
{
    /// <summary>
    /// Defines a UI page in a wizard framework.
    /// </summary>
	public class WizardControlBase : UserControl
	{
		/// <summary>
		/// Cleans up any resources being used.
		/// </summary>
		/// <param name="disposing">
		/// True if managed resources should be disposed; otherwise, false.
		/// </param>
		protected override void Dispose( bool disposing )
		{
			// components is null unless the designer added components that need disposing.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			// Always call the base implementation so the UserControl releases its handle and child
			// controls, even when disposing is false.
			base.Dispose( disposing );
		}

        /// <summary>
        /// Required designer variable.
        /// </summary>
		private System.ComponentModel.IContainer components;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();

            // 
            // WizardControlBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.MaximumSize = new System.Drawing.Size(477, 401);
            this.MinimumSize = new System.Drawing.Size(477, 401);
            this.Name = "WizardControlBase";
            this.Size = new System.Drawing.Size(477, 401);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// True if the user is allowed to go to the previous page; 
        /// otherwise, false.
        /// </summary>
        public virtual bool AllowsBack
        {
            get
            {
                // Default for every page. The intro and busy pages override this to false.
                return true;
            }
        }

        /// <summary>
        /// True if the user is allowed to go to the next page; otherwise,
        /// false.
        /// </summary>
        public virtual bool AllowsNext
        {
            get
            {
                // Default for every page. BusyWizardControl makes this depend on whether its
                // operation can be cancelled.
                return true;
            }
        }

        /// <summary>
        /// True if the user is allowed to cancel going to the next page; 
        /// otherwise, false.
        /// </summary>
        public virtual bool IsCancelable
        {
            get
            {
                // Default for every page. Only BusyWizardControl returns true.
                return false;
            }
        }

        /// <summary>
        /// The text that should be shown on the next button.
        /// </summary>
        public virtual string NextButtonText
        {
            get
            {
                // The ampersand makes N the keyboard mnemonic (Alt+N). Overrides keep this
                // convention.
                return "&Next";
            }
        }

        /// <summary>
        /// True if the associated user control should always be disposed
        /// whenever cancel is clicked; otherwise, false.
        /// </summary>
        public virtual bool AlwaysDispose
        {
            get
            {
                // Default for every page. BusyWizardControl returns true because a busy page is
                // built fresh for each operation.
                return false;
            }
        }

        /// <summary>
        /// Gets the page that should be displayed if the user clicks Back.
        /// </summary>
        /// <returns>
        /// The page that should be displayed if the user clicks Back.
        /// </returns>
        public WizardControlBase GetPrevious()
        {
            // This is null on the first page, because IntroWizardControl passes null as its
            // previous control.
            return this.previousControl;
        }

        /// <summary>
        /// Begins a busy process upon navigating to the next page.
        /// </summary>
        public virtual void BeginGetNext()
        {
        }

        /// <summary>
        /// Presents a busy dialog to the user until the async process
        /// completes.  Upon completion, this class will pass control back to the
        /// WizardForm.NextForm, if it is not null; otherwise,
        /// it will pass control back to the current form.
        /// </summary>
        /// <param name="descriptionText">
        /// The description of the async process that the user should see.
        /// </param>
        /// <param name="isCancellable">
        /// true if the async operation should allow the user to cancel; otherwise,
        /// false.
        /// </param>
        /// <param name="userState">
        /// The user state object that should be passed to 
        /// <see cref="Branevik.Service1004mc.WebService.Service.CancelAsync(object)">
        /// CancelAsync()</see>.  This is necessary only if 
        /// <c>isCancellable</c> is true; otherwise, this parameter can be null.
        /// </param>
        protected void SetBusy( string descriptionText
            , bool isCancellable
            , object userState
            )
        {
            // This page becomes the busy page's previous control, so cancelling on the busy page
            // returns here. userState must be the same object given to the async call, because
            // CancelAsync finds the operation by that object.
            WizardControlBase busyControl = new BusyWizardControl( this.settings
                , this.traTool
                , this.parentWizardForm
                , this
                , this.webService
                , this.customerId
                , this.passwordHash
                , descriptionText
                , isCancellable
                , userState
                );

            // The busy page replaces this one until the completion handler or a cancel switches to
            // another page.
            this.parentWizardForm.SetCurrentControl( busyControl, false );
        }

        /// <summary>
        /// Updates the status with the login credentials.
        /// </summary>
        /// <param name="login">
        /// The login credentials that should be used to update the status.
        /// </param>
        protected void UpdateStatusText( LoginResult login )
        {
            // login must not be null. No check is made here.
            DateTime expireDate = login.ExpireDate;
            int lookupsRemaining = login.LookupsRemaining;

            this.parentWizardForm.SetStatus( expireDate, lookupsRemaining );
        }

        /// <summary>
        /// Invokes the given delegate if the parent wizard form isn't
        /// disposed or disposing.
        /// </summary>
        /// <param name="del">
        /// The delegate to invoke.
        /// </param>
        protected void InvokeIfNotDisposed( System.Delegate del )
        {
            // Async completions can arrive after the wizard has closed. Calling Invoke on a
            // disposed form throws ObjectDisposedException, so the call is skipped in that case.
            if( !this.parentWizardForm.IsDisposed && !this.parentWizardForm.Disposing )
            {
                // Invoke runs del on the form's UI thread and blocks the caller until it returns.
                this.parentWizardForm.Invoke( del );
            }
        }

        /// <summary>
        /// Processes an exception.
        /// </summary>
        /// <param name="e">
        /// The exception to process.
        /// </param>
        protected void ExceptionHandler( Exception e )
        {
            // The error is reported against ParentForm, which is null if this control is not yet
            // placed on a form.
            AppHelper.HandleException( this.ParentForm
                , e
                );

            // Returning to this page replaces any busy page, so the user can retry the step that
            // failed.
            this.parentWizardForm.SetCurrentControl( this, false );
        }

        /// <summary>
        /// The parameterized protected construction of the class.
        /// </summary>
        /// <param name="settings">
        /// The app helper.
        /// </param>
        /// <param name="traTool">
        /// The deprecated tra tool.
        /// </param>
        /// <param name="parentWizardForm">
        /// The parent wizard form that contains this user control.
        /// </param>
        /// <param name="previousControl">
        /// The wizard control that is previous to this one in the iteration.
        /// </param>
        /// <param name="webService">
        /// The web service object.
        /// </param>
        /// <param name="customerId">
        /// The customer id to use for authentication.
        /// </param>
        /// <param name="passwordHash">
        /// The hashed password to use for authentication.
        /// </param>
        protected WizardControlBase( AppHelper settings
            , DeprecatedTraToolkit traTool
            , WizardForm parentWizardForm
            , WizardControlBase previousControl
            , Service webService
            , string customerId
            , string passwordHash
            )
            : this()
        {
            // These fields are readonly and set only here. The parameterless designer constructor
            // leaves them null, so such an instance cannot navigate or call the service.
            this.settings = settings;
            this.traTool = traTool;
            this.parentWizardForm = parentWizardForm;
            this.previousControl = previousControl;

            this.webService = webService;
            this.customerId = customerId;
            this.passwordHash = passwordHash;
        }

        /// <summary>
        /// The protected constructor.
        /// </summary>
        protected WizardControlBase()
        {
            // Required for Windows.Forms Class Composition Designer support
            this.InitializeComponent();
        }

        /// <summary>
        /// The settings class that stores the user settings.
        /// </summary>
        protected readonly AppHelper settings;

        /// <summary>
        /// Contains TRA functionality.
        /// </summary>
        protected readonly DeprecatedTraToolkit traTool;

        /// <summary>
        /// The wizard that contains this control.
        /// </summary>
        protected readonly WizardForm parentWizardForm;

        /// <summary>
        /// The wizard control that was previous to this one in the iteration.
        /// </summary>
        protected readonly WizardControlBase previousControl;

        /// <summary>
        /// The web service object.
        /// </summary>
        protected readonly Branevik.Service1004mc.WebService.Service webService;

        /// <summary>
        /// The customer id used for authentication.
        /// </summary>
        protected readonly string customerId;

        /// <summary>
        /// The password hash used for authentication.
        /// </summary>
        protected readonly string passwordHash;
	}
}
