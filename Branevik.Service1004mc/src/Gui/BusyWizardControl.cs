using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Branevik.Lib.Deprecated;
using Branevik.Service1004mc.Util;
using Branevik.Service1004mc.WebService;

namespace Branevik.Service1004mc.Gui
{
    /// <summary>
    /// Defines the UI page that shows the busy status in the wizard framework.
    /// </summary>
    public class BusyWizardControl : WizardControlBase
    {
		/// <summary>
		/// Cleans up any resources being used.
		/// </summary>
		/// <param name="disposing">
		/// true if managed resources should be disposed; otherwise, false.
		/// </param>
        protected override void Dispose( bool disposing )
        {
            // components is null unless the designer added components that need disposing.
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label descriptionlabel;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.descriptionlabel = new System.Windows.Forms.Label();
            ProgressBar busyProgressBar = new ProgressBar();
            Panel headingPanel = new Panel();
            Label titleLabel = new Label();
            headingPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // busyProgressBar
            // 
            busyProgressBar.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                | AnchorStyles.Right)));
            busyProgressBar.Location = new System.Drawing.Point(44, 77);
            busyProgressBar.Name = "busyProgressBar";
            busyProgressBar.Size = new System.Drawing.Size(392, 23);
            busyProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            busyProgressBar.TabIndex = 0;
            // 
            // headingPanel
            // 
            headingPanel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                | AnchorStyles.Right)));
            headingPanel.BackColor = System.Drawing.Color.White;
            headingPanel.Controls.Add(this.descriptionlabel);
            headingPanel.Controls.Add(titleLabel);
            headingPanel.Location = new System.Drawing.Point(0, 0);
            headingPanel.Name = "headingPanel";
            headingPanel.Size = new System.Drawing.Size(477, 62);
            headingPanel.TabIndex = 1;
            // 
            // descriptionlabel
            // 
            this.descriptionlabel.AutoSize = true;
            this.descriptionlabel.Location = new System.Drawing.Point(20, 34);
            this.descriptionlabel.Name = "descriptionlabel";
            this.descriptionlabel.Size = new System.Drawing.Size(84, 13);
            this.descriptionlabel.TabIndex = 1;
            this.descriptionlabel.Text = "Description Text";
            // 
            // titleLabel
            // 
            titleLabel.AutoSize = true;
            titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            titleLabel.Location = new System.Drawing.Point(3, 10);
            titleLabel.Name = "titleLabel";
            titleLabel.Size = new System.Drawing.Size(75, 13);
            titleLabel.TabIndex = 0;
            titleLabel.Text = "Please Wait";
            // 
            // BusyWizardControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(headingPanel);
            this.Controls.Add(busyProgressBar);
            this.Name = "BusyWizardControl";
            headingPanel.ResumeLayout(false);
            headingPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// true if the user is allowed to go to the previous page; otherwise
        /// false.
        /// </summary>
        public override bool AllowsBack
        {
            get
            {
                // There is no Back during an operation. Cancel is the only way out.
                return false;
            }
        }

        /// <summary>
        /// True if the user is allowed to go to the next page; otherwise, false.
        /// </summary>
        public override bool AllowsNext
        {
            get
            {
                // The Next button doubles as Cancel. It is disabled when the operation cannot be
                // cancelled.
                return this.isCancellable;
            }
        }

        /// <summary>
        /// True if the user is allowed to cancel going to the next page; 
        /// otherwise, false.
        /// </summary>
        public override bool IsCancelable
        {
            get
            {
                // This is true even when isCancellable is false. AllowsNext decides whether
                // cancelling is actually possible.
                return true;
            }
        }

        /// <summary>
        /// The text that should be shown on the next button.
        /// </summary>
        public override string NextButtonText
        {
            get
            {
                if( this.isCancellable )
                {
                    // The ampersand makes C the keyboard mnemonic (Alt+C).
                    return "&Cancel";
                }
                else
                {
                    return base.NextButtonText;
                }
            }
        }

        /// <summary>
        /// True if the associated user control should always be disposed whenever
        /// cancel is clicked; otherwise, false.
        /// </summary>
        public override bool AlwaysDispose
        {
            get
            {
                // A busy page is built for each operation and never revisited, so it is always
                // disposed.
                return true;
            }
        }

        /// <summary>
        /// Cancels the request for the web service.
        /// </summary>
        public override void BeginGetNext()
        {

            // Cancel using the same token that started the request. The intro page's completion
            // handler ignores a cancelled result, so navigating back happens only here.
            this.webService.CancelAsync( this.userState );
            // Return to the page that started the operation. This passes true, whereas SetBusy
            // passes false when showing this page.
            this.parentWizardForm.SetCurrentControl( this.previousControl, true );
        }

        /// <summary>
        /// Contructs the <c>BusyWizardControl</c> class.
        /// </summary>
        /// <param name="settings">
        /// The settings class that stores the user settings.
        /// </param>
        /// <param name="traTool">
        /// Contains TRA functionality.
        /// </param>
        /// <param name="parentWizardForm">
        /// The wizard that contains this control.
        /// </param>
        /// <param name="previousControl">
        /// The page that was previous to this one in the iteration.
        /// </param>
        /// <param name="webService">
        /// The web service object.
        /// </param>
        /// <param name="customerId">
        /// The customer id used for authentication.
        /// </param>
        /// <param name="passwordHash">
        /// The password hash used for authentication.
        /// </param>
        /// <param name="descriptionText">
        /// The text to display in the description.
        /// </param>
        /// <param name="isCancellable">
        /// True if the busy process is cancellable; otherwise, false.
        /// </param>
        /// <param name="userState">
        /// The user state to be passed into the web service when CancelAsync() is called.
        /// </param>
        public BusyWizardControl(
            AppHelper settings 
            , DeprecatedTraToolkit traTool
            , WizardForm parentWizardForm
            , WizardControlBase previousControl
            , Service webService
            , string customerId
            , string passwordHash
            , string descriptionText
            , bool isCancellable
            , object userState
            ) : base( settings
                , traTool
                , parentWizardForm
                , previousControl
                , webService
                , customerId
                , passwordHash
                )
        {
            this.InitializeComponent();
            // This replaces the designer's placeholder text, so it must follow
            // InitializeComponent.
            this.descriptionlabel.Text = descriptionText;
            this.isCancellable = isCancellable;
            // Keep the exact object given to the async call. CancelAsync finds the operation by
            // this object, not by an equal value.
            this.userState = userState;
        }

        /// <summary>
        /// The private constructor of the class.  This should never be called.
        /// </summary>
        private BusyWizardControl()
            : base()
        {
            // Required for Windows.Forms Class Composition Designer support
            this.InitializeComponent();
        }

        /// <summary>
        /// True if the busy control is cancellable; otherwise, false.
        /// </summary>
        private readonly bool isCancellable;

        /// <summary>
        /// The user state to pass into the service when CancelAsync() is called.
        /// </summary>
        private readonly object userState;
    }
}
