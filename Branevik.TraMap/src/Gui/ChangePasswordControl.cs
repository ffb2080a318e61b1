/*
 * Runs a wizard page that lets a user change their account password. GetNext checks the typed
 * username and passwords locally, then hashes the old and new passwords with SHA-1. It sends the
 * change request through a background retriever while a busy indicator shows progress. On success
 * it stores the new hash in the owner's settings and returns a fresh login page. On a failed check
 * or a failed request it returns null, so the wizard stays here.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Branevik.Lib.Util;
using Branevik.Lib.WindowsUI.Control;
using Branevik.TraMap.RiskMeterProxyClient;

namespace Branevik.TraMap.Gui
{
    public class ChangePasswordControl : AbstractWizardElement
    {
        #region windows form designer generated code
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox retypePasswordTextBox;
        private System.Windows.Forms.TextBox newPasswordTextBox;
        private System.Windows.Forms.TextBox oldPasswordTextBox;
        private System.Windows.Forms.TextBox usernameTextBox;

        /// <summary>
        /// The designer container is disposed only when disposing is true; the base class is
        /// disposed in either case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        private void InitializeComponent()
        {
            this.retypePasswordTextBox = new System.Windows.Forms.TextBox();
            this.newPasswordTextBox = new System.Windows.Forms.TextBox();
            this.oldPasswordTextBox = new System.Windows.Forms.TextBox();
            this.usernameTextBox = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label retypePasswordLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label newPasswordLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label oldPasswordLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label usernameLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorShower)).BeginInit();
            this.SuspendLayout();
            // 
            // retypePasswordLabel
            // 
            retypePasswordLabel.Location = new System.Drawing.Point(8, 94);
            retypePasswordLabel.Name = "retypePasswordLabel";
            retypePasswordLabel.Size = new System.Drawing.Size(82, 16);
            retypePasswordLabel.TabIndex = 19;
            retypePasswordLabel.Text = "Retype New";
            retypePasswordLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // retypePasswordTextBox
            // 
            this.retypePasswordTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.retypePasswordTextBox.Location = new System.Drawing.Point(96, 94);
            this.retypePasswordTextBox.MaxLength = 50;
            this.retypePasswordTextBox.Name = "retypePasswordTextBox";
            this.retypePasswordTextBox.Size = new System.Drawing.Size(185, 20);
            this.retypePasswordTextBox.TabIndex = 3;
            this.retypePasswordTextBox.UseSystemPasswordChar = true;
            // 
            // newPasswordLabel
            // 
            newPasswordLabel.Location = new System.Drawing.Point(8, 68);
            newPasswordLabel.Name = "newPasswordLabel";
            newPasswordLabel.Size = new System.Drawing.Size(82, 16);
            newPasswordLabel.TabIndex = 17;
            newPasswordLabel.Text = "New Password";
            newPasswordLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // newPasswordTextBox
            // 
            this.newPasswordTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.newPasswordTextBox.Location = new System.Drawing.Point(96, 68);
            this.newPasswordTextBox.MaxLength = 50;
            this.newPasswordTextBox.Name = "newPasswordTextBox";
            this.newPasswordTextBox.Size = new System.Drawing.Size(185, 20);
            this.newPasswordTextBox.TabIndex = 2;
            this.newPasswordTextBox.UseSystemPasswordChar = true;
            // 
            // oldPasswordLabel
            // 
            oldPasswordLabel.Location = new System.Drawing.Point(8, 42);
            oldPasswordLabel.Name = "oldPasswordLabel";
            oldPasswordLabel.Size = new System.Drawing.Size(82, 16);
            oldPasswordLabel.TabIndex = 15;
            oldPasswordLabel.Text = "Old Password";
            oldPasswordLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // oldPasswordTextBox
            // 
            this.oldPasswordTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.oldPasswordTextBox.Location = new System.Drawing.Point(96, 42);
            this.oldPasswordTextBox.MaxLength = 50;
            this.oldPasswordTextBox.Name = "oldPasswordTextBox";
            this.oldPasswordTextBox.Size = new System.Drawing.Size(185, 20);
            this.oldPasswordTextBox.TabIndex = 1;
            this.oldPasswordTextBox.UseSystemPasswordChar = true;
            // 
            // usernameLabel
            // 
            usernameLabel.Location = new System.Drawing.Point(8, 16);
            usernameLabel.Name = "usernameLabel";
            usernameLabel.Size = new System.Drawing.Size(82, 16);
            usernameLabel.TabIndex = 14;
            usernameLabel.Text = "Username";
            usernameLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // usernameTextBox
            // 
            this.usernameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.usernameTextBox.Location = new System.Drawing.Point(96, 16);
            this.usernameTextBox.MaxLength = 20;
            this.usernameTextBox.Name = "usernameTextBox";
            this.usernameTextBox.Size = new System.Drawing.Size(185, 20);
            this.usernameTextBox.TabIndex = 0;
            // 
            // ChangePasswordControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(retypePasswordLabel);
            this.Controls.Add(this.retypePasswordTextBox);
            this.Controls.Add(newPasswordLabel);
            this.Controls.Add(this.newPasswordTextBox);
            this.Controls.Add(oldPasswordLabel);
            this.Controls.Add(usernameLabel);
            this.Controls.Add(this.oldPasswordTextBox);
            this.Controls.Add(this.usernameTextBox);
            this.Name = "ChangePasswordControl";
            this.Size = new System.Drawing.Size(310, 124);
            ((System.ComponentModel.ISupportInitialize)(this.errorShower)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region constructors
        /// <summary>
        /// The owner supplies the settings, the status bar and the progress controls that the other
        /// methods use, so it must not be null here.
        /// </summary>
        public ChangePasswordControl(ParentWizardForm owner) : base(null, owner)
        {
            InitializeComponent();

            Title = "Change Password";
            Description = "Please enter your new password information in the fields above and then click Submit.";
            // This line must follow InitializeComponent, which creates the text box; the stored
            // user id fills the box so only the passwords need typing.
            this.usernameTextBox.Text = this.owner.TraMapSettings.UserId;		
        }

        // Please do not DELETE.  This constructor is needed to keep the Windows Forms Designer happy.
        private ChangePasswordControl() : base(null, null)
        {
            InitializeComponent();
        }
        #endregion

        #region private methods
        /// <summary>
        /// Every check runs instead of stopping at the first failure, so each bad field gets its
        /// own error icon at once; the result is true only when no check set inputOk to false. For
        /// the new password only the first matching rule is reported: with old and new both "abc",
        /// the error is the length rule, not the same-password rule.
        /// </summary>
        private bool CheckInput(string usernameInput, string oldPasswordInput, 
            string newPasswordInput, string retypeNewPasswordInput)
        {
            bool inputOk = true;

            // Removes error icons left by an earlier attempt, so only the current problems show.
            errorShower.Clear();

            if (usernameInput.Length == 0)
            {
                errorShower.SetIconPadding(usernameTextBox, 5);
                errorShower.SetError(usernameTextBox, "Please enter your user name.");
                inputOk = false;
            }

            if (oldPasswordInput.Length == 0)
            {
                errorShower.SetIconPadding(oldPasswordTextBox, 5);
                errorShower.SetError(oldPasswordTextBox, "Please enter your old account password.");
                inputOk = false;
            }

            if (newPasswordInput.Length == 0)
            {
                errorShower.SetIconPadding(newPasswordTextBox, 5);
                errorShower.SetError(newPasswordTextBox, "Please enter your new account password.");
                inputOk = false;
            }
            else if (newPasswordInput.Length < 8)
            {
                // The line break splits the tooltip text into two lines.
                string text = string.Format("Account password must be at least eight{0}characters in length.",
                    Environment.NewLine);
                errorShower.SetIconPadding(newPasswordTextBox, 5);
                errorShower.SetError(newPasswordTextBox, text);
                inputOk = false;
            }
            else if (newPasswordInput.Equals(oldPasswordInput))
            {
                errorShower.SetIconPadding(newPasswordTextBox, 5);
                errorShower.SetError(newPasswordTextBox, "The old and new passwords are the same.");
                inputOk = false;
            }
			
            if (retypeNewPasswordInput.Length == 0)
            {
                errorShower.SetIconPadding(retypePasswordTextBox, 5);
                errorShower.SetError(retypePasswordTextBox, "Please retype your new account password.");
                inputOk = false;
            }
            else if (!retypeNewPasswordInput.Equals(newPasswordInput))
            {
                errorShower.SetIconPadding(retypePasswordTextBox, 5);
                errorShower.SetError(retypePasswordTextBox, "New password and retyped password do not match.");
                inputOk = false;
            }
			
            return inputOk;
        }

        /// <summary>
        /// This only wraps input.ChangePassword as a delegate with no arguments and builds the
        /// retriever; nothing runs until the caller calls Exec.
        /// </summary>
        private BusyControlThreadedRetriever<LoginResult> GetThreadedChangePassword(BusyControl busyIndicator,
            ChangePasswordInput input)
        {
            ArglessGenericMethod<LoginResult> executor =
                new ArglessGenericMethod<LoginResult>(input.ChangePassword);

            BusyControlThreadedRetriever<LoginResult> retriever =
                new BusyControlThreadedRetriever<LoginResult>(owner, busyIndicator, executor);

            return retriever;
        }
        #endregion
        #region overriden properties

        /// <summary>
        /// These properties return fixed values that describe which extra wizard actions this page
        /// offers.
        /// </summary>
        public override bool SupportsNewMapLookup
        {
            get { return false; }
        }

        public bool SupportsChangeLogin
        {
            get { return true; }
        }

        public override bool SupportsMapsRemaining
        {
            get { return false; }
        }

        public bool SupportsChangePassword
        {
            get { return false; }
        }

        public bool SupportsChangePasswordRecovery
        {
            get { return false; }
        }

        public bool ShowOnlyOnce
        {
            get { return true; }
        }
        #endregion
        #region overriden methods
        public override void InitFocus()
        {
            // Focus goes through the owner's ActiveControl so the username box is active when the
            // page is shown.
            this.owner.ActiveControl = this.usernameTextBox;
        }
		
        public override AbstractWizardElement GetPrevious()
        {
            try
            {
                // The status text is set before the login page is built; if building it throws,
                // the catch overwrites the text and rethrows.
                owner.StatusBarText = "Ready.";
                return new LoginControl(null, owner);
            }
            catch (Exception)
            {
                owner.StatusBarText = "Error creating login panel.";
                throw;
            }
        }
		
        public override AbstractWizardElement GetNext()
        {
            try
            {
                // Only the username is trimmed; the passwords are used exactly as typed, so
                // leading or trailing spaces count toward the length and the hash.
                string usernameInput = this.usernameTextBox.Text.Trim();
                string oldPasswordInput = this.oldPasswordTextBox.Text;
                string newPasswordInput = this.newPasswordTextBox.Text;
                string retypeNewPasswordInput = this.retypePasswordTextBox.Text;

                // check whether all necessary inputs are there - after this block,
                // inputs are guaranteed to be properly formatted
                if (!CheckInput(usernameInput, oldPasswordInput, newPasswordInput, retypeNewPasswordInput))
                {
                    return null;
                }

                owner.StatusBarText = "Updating password.  Please wait.";

                // The old hash acts as the credential inside the client config, and the new hash
                // is the value sent as the replacement.
                string oldPasswordHashed = StringUtility.SHA1HashString(oldPasswordInput);
                string newPasswordHashed = StringUtility.SHA1HashString(newPasswordInput);
				
                TraMapConfig tempSettings = owner.TraMapSettings;
                RiskMeterProxyClientConfig config = new RiskMeterProxyClientConfig(
                    usernameInput, oldPasswordHashed, tempSettings.ServiceUrl, tempSettings.TimeOut, owner.TraSettings.Proxy);
				
                ChangePasswordInput input =
                    new ChangePasswordInput(config, newPasswordHashed);

                // The using block disposes the busy indicator on every exit, including the early
                // return on success.
                using (BusyControl progressIndicator = 
                           new BusyControl(owner.ProgressControl, owner.ProgressDescriptionControl))
                {
                    BusyControlThreadedRetriever<LoginResult> passwordRetriever =
                        GetThreadedChangePassword(progressIndicator, input);

                    passwordRetriever.Exec();
                    // This call gets separate status messages for cancellation and for errors; the
                    // result is read only when the call returns true.
                    if (CheckThreadedRetrieverHelper(passwordRetriever, 
                        "Password change cancelled.",
                        "Error changing password."))
                    {
                        LoginResult result = passwordRetriever.Result;

                        if (CheckLoginResultHelper(result, false))
                        {
                            // The stored password changes only after the service result passes the
                            // check, so the saved settings keep the old hash whenever the change
                            // is rejected.
                            owner.TraMapSettings.Password = newPasswordHashed;
                            owner.StatusBarText = "Password change succeeded.  Ready.";
                            return new LoginControl(null, owner);
                        }
                    }
                }
            }
            catch (Exception)
            {
                owner.StatusBarText = "Error changing password.";
                // A bare throw keeps the original stack trace after the status bar has been
                // updated.
                throw;
            }
            // Reached when the retriever or result check fails, so the wizard stays on this page
            // with the fields still filled in.
            return null;
        }
        #endregion
    }
}
