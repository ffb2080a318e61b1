/*
 * A wizard step that collects a username and password, checks that neither is empty, and verifies
 * the login in a background retriever while a busy indicator runs. The constructor fills the
 * fields from the shared settings, showing the stored password only when SavePassword is on, and
 * the checkbox writes SavePassword back as soon as it is toggled. GetNext copies the credentials
 * into the settings and builds a proxy client config from them. On success it creates an
 * AddressControl as the next step and calls WriteData on the settings. On an invalid login it
 * clears the password, and on any exception it disposes the new control and rethrows.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Branevik.Lib.Deprecated;
using Branevik.Lib.WindowsUI.Control;
using Branevik.TraMap;
using Branevik.TraMap.RiskMeterProxyClient;

namespace Branevik.TraMap.Gui
{
    // First real step in the wizard.  Gets login username and password from user.
    // Also gives user the option of remembering their password.
    // Checks login validity.
    public class LoginControl : AbstractWizardElement
    {
        /// <summary>
        /// Returns false, so this step reports no support for new map lookup.
        /// </summary>
        public override bool SupportsNewMapLookup
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Returns false, so this step reports no support for a maps-remaining display.
        /// </summary>
        public override bool SupportsMapsRemaining
        {
            get
            {
                return false;
            }
        }

        private TextBox usernameTextBox;
        private TextBox passwordTextBox;
        private CheckBox rememberPasswdCheckBox;
        #region Component Designer generated code
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion
        /// <summary>
        /// The designer container is disposed only on an explicit dispose, never from a finalizer,
        /// and the base class is always given its turn afterwards.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing && ( components != null ))
                components.Dispose();
            base.Dispose(disposing);
        }
        
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.usernameTextBox = new System.Windows.Forms.TextBox();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.rememberPasswdCheckBox = new System.Windows.Forms.CheckBox();
            System.Windows.Forms.Label usernameLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label passwordLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorShower)).BeginInit();
            this.SuspendLayout();
            // 
            // usernameLabel
            // 
            usernameLabel.Location = new System.Drawing.Point(8, 16);
            usernameLabel.Name = "usernameLabel";
            usernameLabel.Size = new System.Drawing.Size(56, 16);
            usernameLabel.TabIndex = 2;
            usernameLabel.Text = "Username";
            usernameLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // passwordLabel
            // 
            passwordLabel.Location = new System.Drawing.Point(8, 48);
            passwordLabel.Name = "passwordLabel";
            passwordLabel.Size = new System.Drawing.Size(56, 16);
            passwordLabel.TabIndex = 3;
            passwordLabel.Text = "Password";
            passwordLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // usernameTextBox
            // 
            this.usernameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.usernameTextBox.Location = new System.Drawing.Point(72, 16);
            this.usernameTextBox.MaxLength = 20;
            this.usernameTextBox.Name = "usernameTextBox";
            this.usernameTextBox.Size = new System.Drawing.Size(207, 20);
            this.usernameTextBox.TabIndex = 0;
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.passwordTextBox.Location = new System.Drawing.Point(72, 48);
            this.passwordTextBox.MaxLength = 50;
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.Size = new System.Drawing.Size(207, 20);
            this.passwordTextBox.TabIndex = 1;
            this.passwordTextBox.UseSystemPasswordChar = true;
            // 
            // rememberPasswdCheckBox
            // 
            this.rememberPasswdCheckBox.Location = new System.Drawing.Point(72, 84);
            this.rememberPasswdCheckBox.Name = "rememberPasswdCheckBox";
            this.rememberPasswdCheckBox.Size = new System.Drawing.Size(111, 24);
            this.rememberPasswdCheckBox.TabIndex = 2;
            this.rememberPasswdCheckBox.Text = "Save &password";
            this.rememberPasswdCheckBox.CheckedChanged += new System.EventHandler(this.rememberPasswdCheckBox_CheckedChanged);
            // 
            // LoginControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.rememberPasswdCheckBox);
            this.Controls.Add(passwordLabel);
            this.Controls.Add(usernameLabel);
            this.Controls.Add(this.passwordTextBox);
            this.Controls.Add(this.usernameTextBox);
            this.Name = "LoginControl";
            this.Size = new System.Drawing.Size(310, 124);
            ((System.ComponentModel.ISupportInitialize)(this.errorShower)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Returns false, so the wizard offers no Previous move from this step.
        /// </summary>
        public override bool AllowsPrevious
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Clears all old error icons first so earlier messages don't linger. Both fields are
        /// checked without an early return, so both errors can show at once. The caller trims the
        /// username but not the password, so "   " fails as a username while a one-space password
        /// passes.
        /// </summary>
        private bool CheckInput(string usernameInput, string passwordInput)
        {
            bool inputSuccessful = true;
            errorShower.Clear();
            if (usernameInput.Length == 0)
            {
                errorShower.SetIconPadding(usernameTextBox, 5);
                errorShower.SetError(usernameTextBox, "Please enter your user name.");
                inputSuccessful = false;
            }
            if (passwordInput.Length == 0)
            {
                errorShower.SetIconPadding(passwordTextBox, 5);
                errorShower.SetError(passwordTextBox, "Please enter your account password.");
                inputSuccessful = false;
            }
            return inputSuccessful;
        }

        /// <summary>
        /// Returns the next step, or null to keep the user on this one. NextControl is reset first
        /// so that every path other than a successful login returns null.
        /// </summary>
        public override AbstractWizardElement GetNext()
        {
            AddressControl newNextControl = null;
            NextControl = null;
            try
            {
                string usernameInput = usernameTextBox.Text.Trim();
                string passwordInput = passwordTextBox.Text;  // don't trim passwords

                bool inputSuccessful = (CheckInput(usernameInput, passwordInput));
                if (inputSuccessful == true)
                {
                    owner.StatusBarText = "Verifying login.  Please wait.";

                    // Make a proxy client.
                    TraMapConfig settings = owner.TraMapSettings;
                    // The credentials go into the shared settings before the login is tried, so
                    // they stay there even if it fails. Only an invalid-login result clears the
                    // password again below.
                    settings.UserId = usernameInput;
                    settings.Password = passwordInput;
                    System.Net.IWebProxy proxy = owner.TraSettings.Proxy;
                    RiskMeterProxyClientConfig clientConfig =
                        new RiskMeterProxyClientConfig(settings.UserId,
                        settings.Password, settings.ServiceUrl,
                        settings.TimeOut, proxy);
                    LoginInput input =
                        new LoginInput(clientConfig);

                    // Login using a busy control and a threaded login operation.
                    using (BusyControl busyIndicator = new BusyControl(
                        owner.ProgressControl, owner.ProgressDescriptionControl))
                    {
                        BusyControlThreadedRetriever<LoginResult> bctr =
                            GetThreadedLogin(busyIndicator, input);
                        // Exec runs input.DoLogin through the retriever, and bctr.Result is read
                        // only when the helper reports that the run succeeded.
                        bctr.Exec();
                        if (CheckThreadedRetrieverHelper(bctr,
                            "Login cancelled.", "Error logging in.") == true)
                        {
                            LoginResult result = bctr.Result;
                            if (CheckLoginResultHelper(result, false) == true)
                            {
                                // NextControl is set before WriteData, so if WriteData throws, the
                                // catch block can dispose the new control.
                                newNextControl = new AddressControl(this, owner);
                                NextControl = newNextControl;
                                owner.TraMapSettings.WriteData();
                                owner.StatusBarText = "Login succeeded.  Ready.";
                            }
                            else if (result.LoginIsValid == false)
                            {
                                // User typed the wrong password.  Clear out the
                                // password box and make user try again.  Keep 
                                // user name though.
                                passwordTextBox.Text = string.Empty;
                                // Only an invalid login clears the password. A result that fails
                                // the helper for another reason leaves both boxes and the settings
                                // untouched.
                                owner.TraMapSettings.Password = string.Empty;
                            }
                        } // if BCTR was successful.
                    } // using busy control.
                } // if login input was successfully verified
            } // try
            catch (Exception)
            {
                // Something in the "Next" button processing went awry
                // (not limited to login process).  Leave focus here.
                this.NextControl = null;
                // The new control is never handed on after an exception, so it is disposed here.
                // The bare throw then keeps the original stack.
                if (newNextControl != null)
                {
                    newNextControl.Dispose();
                    newNextControl = null;
                }
                owner.StatusBarText = "Error logging in.";
                throw;
            }
            // This is null on every path except a successful login.
            owner.LastAddressControl = newNextControl;
            return NextControl;
        } // getNext()
        #region Helpers. 
        private BusyControlThreadedRetriever<LoginResult> GetThreadedLogin(
            BusyControl busyIndicator, LoginInput input)
        {
            // Wraps DoLogin as a parameterless delegate so the retriever can call it without
            // knowing about LoginInput.
            ArglessGenericMethod<LoginResult> method =
                new ArglessGenericMethod<LoginResult>(input.DoLogin);
            BusyControlThreadedRetriever<LoginResult> retriever =
                new BusyControlThreadedRetriever<LoginResult>(
                owner, busyIndicator, method
                );
            return retriever;
        }
        #endregion

        public override void InitFocus()
        {
            // Resets the owner's maps-remaining count and expiration date before focusing the
            // username box.
            owner.MapsRemainingCount = -1;
            owner.ExpirationDate = DateTime.MaxValue;
            this.owner.ActiveControl = usernameTextBox;
        }

        private void InitHelp()
        {
            // The help text puts the product name before a line break and is attached to the
            // checkbox only.
            string productName = owner.AppSettings.VendorInfo.ProductName;
        
            string rememberPasswdHelp = String.Format(
                "Check here to remember your {0}{1}password between sessions.",
                productName, Environment.NewLine);

            InitHelpHelper(rememberPasswdCheckBox, rememberPasswdHelp);
        }

        // Parameterless constructor used for Form designer mode only.
        private LoginControl() : base(null, null)
        {
            // With a null owner the constructor skips the help and settings setup, which would
            // dereference owner.
            InitializeComponent();
        }

        public LoginControl(AbstractWizardElement previous, ParentWizardForm owner)
            : base(previous, owner)
        {
            InitializeComponent();
            Title = "Login";
            string productName = this.owner.AppSettings.VendorInfo.ProductName;
            Description =
                String.Format(
                "Welcome to {0}.  To begin retrieving a flood map, enter your login information and then click Next.",
                productName);
            InitHelp();

            // Set display data accordingly.
            string userId = this.owner.TraMapSettings.UserId;
            // The stored password stays hidden unless saving is enabled, so a leftover value is
            // not shown.
            string savedPassword = string.Empty;
            if (this.owner.TraMapSettings.SavePassword == true)
            {
                savedPassword = this.owner.TraMapSettings.Password;
            }
            usernameTextBox.Text = userId;
            passwordTextBox.Text = savedPassword;
            // Setting Checked to true raises CheckedChanged, which writes the same value back to
            // SavePassword.
            rememberPasswdCheckBox.Checked = this.owner.TraMapSettings.SavePassword;
        }

        #region GUI event handlers.
        private void rememberPasswdCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The flag changes in memory right away, whether or not the login later succeeds. In
            // this class it is written out only through WriteData after a successful login.
            owner.TraMapSettings.SavePassword = rememberPasswdCheckBox.Checked;
        }
        #endregion
    }
}
