/*
 * The opening wizard page shows a vendor-branded welcome. When Next is pressed, it asks the web
 * service for the MLS states listing asynchronously and swaps in a busy page until the call ends.
 * The completion handler detaches itself first. On failure it reports the problem and returns to
 * this page. On success it updates the status bar, moves to an MLS page built from the returned
 * states, and may warn about low lookups or near expiry. The constructor fills the designer texts'
 * {0} placeholders with vendor names and chooses the banner image.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Branevik.Lib.Deprecated;
using Branevik.Service1004mc;
using Branevik.Service1004mc.Util;
using Branevik.Service1004mc.Properties;
using Branevik.Service1004mc.WebService;
using System.ComponentModel;

namespace Branevik.Service1004mc.Gui
{
    /// <summary>
    /// Defines the starting UI page with the introduction in a wizard framework.
    /// </summary>
    public class IntroWizardControl : WizardControlBase
    {
		/// <summary>
		/// Cleans up any resources being used.
		/// </summary>
		/// <param name="disposing">
		/// True if managed resources should be disposed; otherwise, false.
		/// </param>
        protected override void Dispose( bool disposing )
        {
            // Managed cleanup covers both the designer container and the banner bitmap assigned in
            // the constructor; neither is touched on the finalizer path.
            if( disposing )
            {
				if( components != null )
				{
					components.Dispose();
				}

				if( bgImage != null )
				{
					bgImage.Dispose();
				}
			}
			base.Dispose( disposing );
        }
        
        /// <summary>
        /// Required designer variable
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// These four are fields rather than locals because the constructor rewrites their text or
        /// background after InitializeComponent; the other labels are never touched again and stay
        /// local.
        /// </summary>
        private System.Windows.Forms.Label disclaimerLabel;
        private System.Windows.Forms.Panel bannerPanel;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.Label descriptionLabel;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IntroWizardControl));
            this.descriptionLabel = new System.Windows.Forms.Label();
            this.disclaimerLabel = new System.Windows.Forms.Label();
            this.titleLabel = new System.Windows.Forms.Label();
            this.bannerPanel = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label helpLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label nextLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.LinkLabel helpLinkLabel = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.descriptionLabel.Location = new System.Drawing.Point(137, 52);
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.Size = new System.Drawing.Size(324, 91);
            this.descriptionLabel.TabIndex = 1;
            this.descriptionLabel.Text = resources.GetString("descriptionLabel.Text");
            // 
            // helpLabel
            // 
            helpLabel.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            helpLabel.Location = new Point(137, 186);
            helpLabel.Name = "helpLabel";
            helpLabel.Size = new Size(324, 31);
            helpLabel.TabIndex = 2;
            helpLabel.Text = "For assistance with using the service, click Help.";
            // 
            // nextLabel
            // 
            nextLabel.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            nextLabel.Location = new Point(137, 217);
            nextLabel.Name = "nextLabel";
            nextLabel.Size = new Size(324, 31);
            nextLabel.TabIndex = 3;
            nextLabel.Text = "To continue, click Next.";
            // 
            // disclaimerLabel
            // 
            this.disclaimerLabel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.disclaimerLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic, GraphicsUnit.Point, ((Byte)(0)));
            this.disclaimerLabel.Location = new System.Drawing.Point(137, 332);
            this.disclaimerLabel.Name = "disclaimerLabel";
            this.disclaimerLabel.Size = new System.Drawing.Size(324, 58);
            this.disclaimerLabel.TabIndex = 4;
            this.disclaimerLabel.Text = "Disclaimer - It is the responsibility of the appraiser to verify all data and calculations are true and correct.  {0} is not responsible for the accuracy of your MLS data.";
            // 
            // helpLinkLabel
            // 
            helpLinkLabel.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            helpLinkLabel.LinkArea = new LinkArea(34, 23);
            helpLinkLabel.Location = new Point(137, 143);
            helpLinkLabel.Name = "helpLinkLabel";
            helpLinkLabel.Size = new Size(324, 43);
            helpLinkLabel.TabIndex = 6;
            helpLinkLabel.TabStop = true;
            helpLinkLabel.Text = "First time users, please read the step-by-step user guide on setting up your multiple listing service.";
            helpLinkLabel.UseCompatibleTextRendering = true;
            helpLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(helpLinkLabel_LinkClicked);
            // 
            // titleLabel
            // 
            this.titleLabel.AutoSize = true;
            this.titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            this.titleLabel.Location = new System.Drawing.Point(118, 20);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(143, 16);
            this.titleLabel.TabIndex = 0;
            this.titleLabel.Text = "Welcome to the {0}.";
            // 
            // bannerPanel
            // 
            this.bannerPanel.BackColor = System.Drawing.SystemColors.Control;
            this.bannerPanel.BackgroundImageLayout = ImageLayout.None;
            this.bannerPanel.Location = new System.Drawing.Point(0, 0);
            this.bannerPanel.Name = "bannerPanel";
            this.bannerPanel.Size = new System.Drawing.Size(112, 401);
            this.bannerPanel.TabIndex = 7;
            // 
            // IntroWizardControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.bannerPanel);
            this.Controls.Add(helpLinkLabel);
            this.Controls.Add(this.disclaimerLabel);
            this.Controls.Add(nextLabel);
            this.Controls.Add(helpLabel);
            this.Controls.Add(this.descriptionLabel);
            this.Controls.Add(this.titleLabel);
            this.Name = "IntroWizardControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// True if the user is allowed to go to the previous page; otherwise,
        /// false.
        /// </summary>
        public override bool AllowsBack
        {
            get
            {
                // Back is disabled because this is the first page; the public constructor passes
                // null as the previous control.
                return false;
            }
        }

        /// <summary>
        /// Begins a busy process upon navigating to the next page.
        /// </summary>
        public override void BeginGetNext()
        {
            // The handler is attached on each Next press and removed when the call completes, so
            // repeated passes through this page keep at most one subscription per pending call.
            this.webService.GetMlsDirectoryStatesListingCompleted += 
                new GetMlsDirectoryStatesListingCompletedEventHandler(webService_GetMlsDirectoryStatesListingCompleted);
            // A fresh object tags this call; the same instance goes to SetBusy so the busy page's
            // Cancel can pass it to CancelAsync.
            object userState = new object();
            webService.GetMlsDirectoryStatesListingAsync( 
                this.customerId
                , this.passwordHash
                , userState
                );

            // This runs after the request has started. The busy page records this page as its
            // previous control, and since it is cancellable its Next button reads "&Cancel".
            SetBusy( "Retrieving a list of MLS providers.", true, userState );
        }

        /// <summary>
        /// The function that is called when the service completes the listing retrieval.
        /// </summary>
        /// <param name="sender">
        /// The service.
        /// </param>
        /// <param name="e">
        /// The arguments supplied by the service.
        /// </param>
        private void webService_GetMlsDirectoryStatesListingCompleted(
            object sender,
            GetMlsDirectoryStatesListingCompletedEventArgs e
            )
        {
            try
            {
                // Detaching happens before any result is inspected, so cancelled and failed calls
                // also leave no subscription behind.
                this.webService.GetMlsDirectoryStatesListingCompleted -= new GetMlsDirectoryStatesListingCompletedEventHandler(webService_GetMlsDirectoryStatesListingCompleted);
                // A cancelled call does nothing further, since the busy page's cancel has already
                // put this page back.
                if( !e.Cancelled )
                {
                    if( e.Error != null )
                    {
                        // ExceptionHandler reports the error and makes this page current again, so
                        // the user can retry with Next.
                        ExceptionHandler( e.Error );
                    }
                    else
                    {
                        GetMlsDirectoryStatesListingResult listingResult = e.Result;
                        LoginResult login = listingResult.Login;

                        // A non-null error message from the login stops the flow: the dialog is
                        // shown, this page is restored, and the status bar is left unchanged.
                        if( login.ErrorMessage != null )
                        {
                            Lib.Util.GuiUtility.ShowErrorDialog( this.ParentForm
                                , login.ErrorMessage
                                );
                            this.parentWizardForm.SetCurrentControl( this, false );
                        }
                        else
                        {
                            UpdateStatusText( login );
                            string[] mlsStates = listingResult.MlsStates;

                            // Passing this page as the previous control makes Back on the MLS page
                            // return here.
                            WizardControlBase wizardControl = new MlsWizardControl( this.settings
                                , this.traTool
                                , this.parentWizardForm
                                , this
                                , this.webService
                                , this.customerId
                                , this.passwordHash
                                , mlsStates
                                );

                            this.parentWizardForm.SetCurrentControl( wizardControl, false );

                            // At most one warning is shown: the expiry check runs only when more
                            // than five lookups remain. For example, 1 remaining gives "You have 1
                            // lookup remaining", and 0 gives "0 lookups".
                            if( login.LookupsRemaining <= 5 )
                            {
                                string plural = login.LookupsRemaining == 1 ? "lookup" : "lookups";
                                // Format slots: {0} is the line break, {1} the count, {2} the
                                // singular or plural word, {3} the sales phone.
                                string text = string.Format( "You have {1} {2} remaining. To obtain{0}additional lookups, please contact the{0}sales department at {3}.", Environment.NewLine, login.LookupsRemaining, plural, this.settings.VendorInfo.CompanySalesPhone );
                                Lib.Util.GuiUtility.ShowInfoDialog( this.parentWizardForm
                                    , text
                                    );
                            }
                            else
                            {
                                // Today's UTC date has no time part, while ExpireDate is used as
                                // returned. TimeSpan.Days truncates, so an expiry of the 10th at
                                // noon checked on the 4th gives 6 days.
                                DateTime currentTime = DateTime.UtcNow.Date;
                                TimeSpan timeRemaining = login.ExpireDate - currentTime;
                                // A past expiry produces a negative span, which is clamped so the
                                // message reads "0 days" rather than a negative count.
                                int daysRemaining = timeRemaining.Days >= 0 ? timeRemaining.Days : 0;

                                // Seven days or fewer triggers the notice, so an expiry 8 days
                                // away shows nothing.
                                if( daysRemaining <= 7 )
                                {
                                    string dayWord = daysRemaining == 1 ? "day" : "days";
                                    string text = string.Format( "Your account has {1} {2} remaining until{0}expiration.  To renew your subscription{0}plan, please contact the sales department{0}at {3}.", Environment.NewLine, daysRemaining, dayWord, this.settings.VendorInfo.CompanySalesPhone );
                                    Lib.Util.GuiUtility.ShowInfoDialog( this.parentWizardForm
                                        , text
                                        );
                                }
                            }
                        }
                    }
                }
            }
            catch( Exception ex )
            {
                // Anything thrown while handling the result, for example a null Result, Login or
                // MlsStates, goes through the same path that restores this page.
                ExceptionHandler( ex );
            }
        }

        /// <summary>
        /// Opens up the help page on a browser when the user clicks the help link.
        /// </summary>
        /// <param name="sender">
        /// The link label that was clicked.
        /// </param>
        /// <param name="e">
        /// Does not apply.
        /// </param>
        private void helpLinkLabel_LinkClicked(
            object sender, 
            LinkLabelLinkClickedEventArgs e
            )
        {
            try
            {                
                // The configured help address is handed to Process.Start. A failure to launch it
                // is reported and leaves this page current.
                System.Diagnostics.Process.Start( this.settings.HelpUrl );
            }
            catch( Exception ex )
            {
                ExceptionHandler( ex );
            }
        }

        /// <summary>
        /// Constructs the <c>IntroWizardControl</c> class.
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
        /// <param name="webService">
        /// The web service object.
        /// </param>
        /// <param name="customerId">
        /// The customer id used for authentication.
        /// </param>
        /// <param name="passwordHash">
        /// The password hash used for authentication.
        /// </param>
        public IntroWizardControl( AppHelper settings
                , DeprecatedTraToolkit traTool
                , WizardForm parentWizardForm
                , Service webService
                , string customerId
                , string passwordHash
                ) : base( settings
                        , traTool
                        , parentWizardForm
                        , null
                        , webService
                        , customerId
                        , passwordHash
                        )
        {
            
            this.InitializeComponent();
            // The designer texts carry format placeholders, so formatting must happen after
            // InitializeComponent and only once; formatting again would find no placeholder left.
            this.titleLabel.Text = String.Format( this.titleLabel.Text
                , settings.VendorInfo.ProductName
                );
            this.descriptionLabel.Text = String.Format( this.descriptionLabel.Text
                , settings.VendorInfo.ProductName
                );
            // The disclaimer takes the company name, not the product name used by the title and
            // description.
            this.disclaimerLabel.Text = String.Format( this.disclaimerLabel.Text
                , settings.VendorInfo.CompanyName
                );

            // Only an exact, case-sensitive match on the company name selects the alternate
            // banner; every other name gets the default image.
            if ( this.settings.VendorInfo.CompanyName.Equals( "WCA" ) )
            {
                bgImage = Resources.WcaBanner;
            }
            else
            {
                bgImage = Resources.MarketAnalysisAppIntro;
            }

            // The panel's layout is ImageLayout.None, so the bitmap is drawn unscaled from the
            // panel's top-left corner.
            this.bannerPanel.BackgroundImage = bgImage;
        }

        /// <summary>
        /// The private constructor of the class.  This should never be called.
        /// </summary>
        private IntroWizardControl()
            : base()
        {
            // Required for Windows.Forms Class Composition Designer support
            this.InitializeComponent();
        }

        /// <summary>
        /// The image to show in the section on the left side of the dialog.
        /// </summary>
        private readonly Bitmap bgImage;
    }
}
