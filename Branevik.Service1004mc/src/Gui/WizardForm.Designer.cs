using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Branevik.Service1004mc.Gui
{
	partial class WizardForm
	{
		private IContainer components;

		private global::System.Windows.Forms.Button backButton;
		private global::System.Windows.Forms.Button nextButton;
		private global::System.Windows.Forms.Panel appPanel;
		private Branevik.Service1004mc.WebService.Service webService;
		private global::System.Windows.Forms.ToolStripStatusLabel expireDateLabel;
		private Timer nextTimer;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(this.components != null)
					this.components.Dispose();

				WizardControlBase control = this.currentControl;
				while(control != null)
				{
					control.Dispose();
					control = control.GetPrevious();
				}
			}
			base.Dispose(disposing);
		}


		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.Button helpButton;
			System.Windows.Forms.Panel buttonPanel;
			System.Windows.Forms.StatusStrip statusStrip;
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardForm));
			this.backButton = new System.Windows.Forms.Button();
			this.nextButton = new System.Windows.Forms.Button();
			this.expireDateLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.appPanel = new System.Windows.Forms.Panel();
			this.webService = new Branevik.Service1004mc.WebService.Service();
			this.nextTimer = new System.Windows.Forms.Timer(this.components);
			helpButton = new System.Windows.Forms.Button();
			buttonPanel = new System.Windows.Forms.Panel();
			statusStrip = new System.Windows.Forms.StatusStrip();
			buttonPanel.SuspendLayout();
			statusStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// helpButton
			// 
			helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			helpButton.Location = new System.Drawing.Point(5, 5);
			helpButton.Name = "helpButton";
			helpButton.Size = new System.Drawing.Size(75, 23);
			helpButton.TabIndex = 2;
			helpButton.Text = "&Help";
			helpButton.UseVisualStyleBackColor = true;
			helpButton.Click += new System.EventHandler(this.helpButton_Click);
			// 
			// buttonPanel
			// 
			buttonPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
			buttonPanel.Controls.Add(helpButton);
			buttonPanel.Controls.Add(this.backButton);
			buttonPanel.Controls.Add(this.nextButton);
			buttonPanel.Location = new System.Drawing.Point(0, 402);
			buttonPanel.Name = "buttonPanel";
			buttonPanel.Size = new System.Drawing.Size(477, 33);
			buttonPanel.TabIndex = 4;
			// 
			// backButton
			// 
			this.backButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.backButton.Enabled = false;
			this.backButton.Location = new System.Drawing.Point(315, 5);
			this.backButton.Name = "backButton";
			this.backButton.Size = new System.Drawing.Size(75, 23);
			this.backButton.TabIndex = 1;
			this.backButton.Text = "&Back";
			this.backButton.UseVisualStyleBackColor = true;
			this.backButton.Click += new System.EventHandler(this.backButton_Click);
			// 
			// nextButton
			// 
			this.nextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.nextButton.Enabled = false;
			this.nextButton.Location = new System.Drawing.Point(396, 5);
			this.nextButton.Name = "nextButton";
			this.nextButton.Size = new System.Drawing.Size(75, 23);
			this.nextButton.TabIndex = 0;
			this.nextButton.Text = "&Next";
			this.nextButton.UseVisualStyleBackColor = true;
			this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
			// 
			// statusStrip
			// 
			statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.expireDateLabel});
			statusStrip.Location = new System.Drawing.Point(0, 435);
			statusStrip.Name = "statusStrip";
			statusStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.ManagerRenderMode;
			statusStrip.Size = new System.Drawing.Size(476, 22);
			statusStrip.SizingGrip = false;
			statusStrip.TabIndex = 6;
			statusStrip.Text = "statusStrip1";
			// 
			// expireDateLabel
			// 
			this.expireDateLabel.Name = "expireDateLabel";
			this.expireDateLabel.Size = new System.Drawing.Size(461, 17);
			this.expireDateLabel.Spring = true;
			this.expireDateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// appPanel
			// 
            this.appPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
			this.appPanel.Location = new System.Drawing.Point(0, 0);
			this.appPanel.Name = "appPanel";
			this.appPanel.Size = new System.Drawing.Size(477, 401);
			this.appPanel.TabIndex = 5;
			// 
			// webService
			// 
			this.webService.Credentials = null;
			this.webService.Url = global::Branevik.Service1004mc.Properties.Settings.Default.Branevik_Service1004mc_WebService_Service;
			this.webService.UseDefaultCredentials = false;
			// 
			// nextTimer
			// 
			this.nextTimer.Interval = 1000;
			this.nextTimer.Tick += new System.EventHandler(this.nextTimer_Tick);
			// 
			// WizardForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(476, 457);
			this.Controls.Add(statusStrip);
			this.Controls.Add(this.appPanel);
			this.Controls.Add(buttonPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "WizardForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Load += new System.EventHandler(this.WizardForm_Load);
			buttonPanel.ResumeLayout(false);
			statusStrip.ResumeLayout(false);
			statusStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
