/*
 * Shows the last wizard page, which says the analysis finished and puts the product name into its
 * message. Its Next button reads Finish, and pressing it ends the application instead of moving to
 * another page.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Branevik.Lib.Directories;
using Branevik.Lib.Util;
using Branevik.Service1004mc.Util;
using Branevik.Lib.Deprecated;
using WebService = Branevik.Service1004mc.WebService;

namespace Branevik.Service1004mc.Gui
{
	public class CompleteWizardControl : WizardControlBase
	{
		#region Controls

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label readyLabel;
		#endregion

		#region Control Properties

		/// <summary>
		/// The ampersand marks F as the keyboard access key wherever this text is shown on a
		/// button.
		/// </summary>
		public override string NextButtonText
		{
			get { return "&Finish"; }
		}
		#endregion

		#region Windows Generated Code
		
		public CompleteWizardControl(AppHelper settings, DeprecatedTraToolkit traTool, WizardForm parentWizardForm, WizardControlBase previousControl, WebService.Service webService, string customerId, string passwordHash)
			: base(settings, traTool, parentWizardForm, previousControl, webService, customerId, passwordHash)
		{
			InitializeComponent();
			// This must follow InitializeComponent, which assigns the label text that holds the
			// {0} placeholder for the product name.
			this.readyLabel.Text = string.Format(this.readyLabel.Text, settings.VendorInfo.ProductName);
		}

		private CompleteWizardControl()
		{
			InitializeComponent();
		}
		#endregion

		#region Predefined Methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.readyLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label finishLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Panel headingPanel = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label descriptionLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label titleLabel = new System.Windows.Forms.Label();
            headingPanel.SuspendLayout();
            this.SuspendLayout();
            
            finishLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            finishLabel.Location = new System.Drawing.Point(43, 141);
            finishLabel.Name = "finishLabel";
            finishLabel.Size = new System.Drawing.Size(389, 45);
            finishLabel.TabIndex = 8;
            finishLabel.Text = "Click \'Finish\' to exit the wizard and view your report.";
            
            this.readyLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.readyLabel.Location = new System.Drawing.Point(43, 96);
            this.readyLabel.Name = "readyLabel";
            this.readyLabel.Size = new System.Drawing.Size(389, 45);
            this.readyLabel.TabIndex = 7;
            this.readyLabel.Text = "Your appraisal report has been filled with the forms, charts and data provided by the {0}.";
            
            headingPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            headingPanel.BackColor = System.Drawing.Color.White;
            headingPanel.Controls.Add(descriptionLabel);
            headingPanel.Controls.Add(titleLabel);
            headingPanel.Location = new System.Drawing.Point(0, 0);
            headingPanel.Name = "headingPanel";
            headingPanel.Size = new System.Drawing.Size(477, 62);
            headingPanel.TabIndex = 6;
            
            descriptionLabel.AutoSize = true;
            descriptionLabel.Location = new System.Drawing.Point(20, 34);
            descriptionLabel.Name = "descriptionlabel";
            descriptionLabel.Size = new System.Drawing.Size(201, 13);
            descriptionLabel.TabIndex = 1;
            descriptionLabel.Text = "The analysis has completed successfully.";
            
            titleLabel.AutoSize = true;
            titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            titleLabel.Location = new System.Drawing.Point(3, 10);
            titleLabel.Name = "titleLabel";
            titleLabel.Size = new System.Drawing.Size(152, 13);
            titleLabel.TabIndex = 0;
            titleLabel.Text = "Market Analysis Complete";
            
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(finishLabel);
            this.Controls.Add(this.readyLabel);
            this.Controls.Add(headingPanel);
            this.Name = "CompleteWizardControl";
            headingPanel.ResumeLayout(false);
            headingPanel.PerformLayout();
            this.ResumeLayout(false);
		}
		#endregion
		
		public override void BeginGetNext()
		{
			// Closes every open form and ends the message loop, so the wizard quits from here.
			Application.Exit();
		}
	}
}
