/*
 * Checks how the 1004MC program starts. From a new host folder, Main stops at the licence message
 * and opens no wizard. When tra.ini holds only a version, Main shows a single message containing
 * "requires" instead. A WizardForm built directly opens on the intro page.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Branevik.Lib.Deprecated;
using Branevik.Service1004mc;
using Branevik.Service1004mc.Gui;
using Branevik.Service1004mc.Util;
using Branevik.Tests.Support;
using Xunit;

namespace Branevik.Tests
{
	public class Service1004mcStartTests
	{
		[Fact]
		public void StartEndsAtTheLicenceMessage()
		{
			Ui.NewHostFolder();
			Ui.Run(() =>
			{
				Program.Main();
				Assert.Equal(new[] { "No valid license for the 1004MC Service was found." }, Ui.Messages);
				// the message boxes' caption, the program's product name
				Assert.Equal(new AppHelper().VendorInfo.ProductName, typeof(Program).Assembly.GetCustomAttribute<AssemblyProductAttribute>().Product);
				// A failed licence check must leave no WizardForm open.
				Assert.DoesNotContain(Ui.OpenForms(), f => f is WizardForm);
			});
		}

		[Fact]
		public void StartWithoutRunningHostSaysSoBeforeTheLicence()
		{
			Ui.NewHostFolder();
			// The host folder is taken from TRA_DIR, and this tra.ini holds nothing but a version
			// of 9.1.
			File.WriteAllText(Path.Combine(Environment.GetEnvironmentVariable("TRA_DIR"), "tra.ini"), "[TRA]\nVersion=9.1\n");
			Ui.Run(() =>
			{
				Program.Main();
				Assert.Single(Ui.Messages);
				Assert.Contains("requires", Ui.Messages[0]);
			});
		}

		[Fact]
		public void WizardOpensOnTheIntroPage()
		{
			Ui.NewHostFolder();
			Ui.Run(() =>
			{
				AppHelper settings = new AppHelper();
				// The form is built directly with any user and hash, without going through Main.
				WizardForm form = new WizardForm(settings, new DeprecatedTraToolkit(settings.TraSettings), "user", "hash");
				form.Show();
				// Pumping messages lets the form show its first page in appPanel.
				Ui.Pump(100);
				Panel appPanel = Ui.Get<Panel>(form, "appPanel");
				IntroWizardControl intro = Assert.IsType<IntroWizardControl>(appPanel.Controls[0]);
				Assert.Equal("1004MC Service", form.Text);
				Assert.Equal("Welcome to the 1004MC Service.", Ui.Get<Label>(intro, "titleLabel").Text);
				Assert.StartsWith("The 1004MC Service reads", Ui.Get<Label>(intro, "descriptionLabel").Text);
				Assert.Contains("Branevik is not responsible", Ui.Get<Label>(intro, "disclaimerLabel").Text);
				Assert.Equal(new System.Drawing.Size(112, 401), Ui.Get<Panel>(intro, "bannerPanel").BackgroundImage.Size);
				Assert.NotNull(form.Icon);
				Button next = Ui.Get<Button>(form, "nextButton");
				Assert.True(next.Enabled);
				Assert.Equal("&Next", next.Text);
				// The intro page is the first page, so Back starts disabled.
				Assert.False(Ui.Get<Button>(form, "backButton").Enabled);
			});
		}
	}
}
