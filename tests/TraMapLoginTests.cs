/*
 * Checks the program's start and the login step. It covers the licence check, the frame's first
 * state, empty-field validation, refused and expired logins, a good login and what it writes to
 * the settings, settings carried over to a new process, and the change password control. The
 * carry-over test runs Start as a separate mono process. Every other test runs on the one UI
 * thread through Ui.Run.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Branevik.Lib.Util;
using Branevik.TraMap;
using Branevik.TraMap.Gui;
using Branevik.TraMap.RiskMeterProxyClient;
using Branevik.Tests.Support;
using Xunit;
using Settings = Branevik.TraMap.Properties.Settings;

namespace Branevik.Tests
{
	public class TraMapLoginTests
	{
		[Fact]
		public void StartEndsAtTheLicenceMessageOrWithoutAHost()
		{
			// NewHostFolder runs before Ui.Run, so TRA_DIR already names a folder whose tra.ini
			// points at this process. With tra.ini present, the start stops at the licence
			// message; without it, the start ends with no message and no wizard frame.
			Ui.NewHostFolder();
			Ui.Run(() =>
			{
				Init.Main();
				Assert.Equal(new[] { "No valid license for TRA Flood Maps was found." }, Ui.Messages);
				// the message boxes' caption, the program's product name
				Assert.Equal(new AppVariables().VendorInfo.ProductName, typeof(Init).Assembly.GetCustomAttribute<AssemblyProductAttribute>().Product);
				Ui.Messages.Clear();
				File.Delete(Path.Combine(Environment.GetEnvironmentVariable("TRA_DIR"), "tra.ini"));
				Init.Main();
				Assert.Empty(Ui.Messages);
				Assert.DoesNotContain(Ui.OpenForms(), f => f is ParentWizardForm);
			});
		}

		[Fact]
		public void FrameOpensOnTheLoginStepWithTheSavedUser()
		{
			Ui.Run(() =>
			{
				using(MapWizard w = new MapWizard())
				{
					LoginControl login = Assert.IsType<LoginControl>(w.Current);
					Assert.Equal("TRA Flood Maps", w.Form.Text);
					Assert.Equal("Login", Ui.Get<GradientLabel>(w.Form, "titleLabel").Text);
					Assert.StartsWith("Welcome to TRA Flood Maps.", w.Form.Instructions);
					Assert.Equal("appraiser", w.Field<TextBox>("usernameTextBox").Text);
					Assert.Equal(w.Config.Password, w.Field<TextBox>("passwordTextBox").Text);
					Assert.True(w.Field<CheckBox>("rememberPasswdCheckBox").Checked);
					Assert.False(w.Button("previous").Enabled);
					Assert.True(w.Button("next").Enabled);
					Assert.False(w.Button("saveImage").Visible);
					Assert.False(w.Button("newMapLookup").Visible);
					Assert.Equal(new System.Drawing.Size(900, 640), w.Form.Size);
				}
			});
		}

		[Fact]
		public void EmptyFieldsAreFlaggedBesideThem()
		{
			Ui.Run(() =>
			{
				using(MapWizard w = new MapWizard())
				{
					// A user name of spaces only counts as empty. Both errors show beside their
					// boxes, with no message box and no change of step.
					w.Field<TextBox>("usernameTextBox").Text = "  ";
					w.Field<TextBox>("passwordTextBox").Text = "";
					w.Next();
					ErrorProvider errors = Ui.Get<ErrorProvider>(w.Current, "errorShower");
					Assert.Equal("Please enter your user name.", errors.GetError(w.Field<TextBox>("usernameTextBox")));
					Assert.Equal("Please enter your account password.", errors.GetError(w.Field<TextBox>("passwordTextBox")));
					Assert.IsType<LoginControl>(w.Current);
					Assert.Empty(Ui.Messages);
				}
			});
		}

		[Theory]
		[InlineData(true, "If you would like to subscribe to this web service, please contact")]
		[InlineData(false, "The username and/or password you entered is invalid.")]
		public void WrongCredentialsShowTheMessageAndClearThePassword(bool licence, string message)
		{
			Ui.Run(() =>
			{
				using(MapWizard w = new MapWizard())
				{
					// The licence setting only changes which message a refused login shows. Either
					// way the password is cleared in the box and in the config.
					w.Config.UsingLicenseFile = licence;
					w.Field<TextBox>("passwordTextBox").Text = "wrong";
					w.Next();
					Assert.Single(Ui.Messages);
					Assert.StartsWith(message, Ui.Messages[0]);
					Assert.Equal("", w.Field<TextBox>("passwordTextBox").Text);
					Assert.Equal("", w.Config.Password);
					Assert.Equal("Invalid sign on.", w.Status);
					Assert.IsType<LoginControl>(w.Current);
				}
			});
		}

		[Fact]
		public void ExpiredAccountShowsItsMessage()
		{
			Ui.Run(() =>
			{
				using(MapWizard w = new MapWizard("expired"))
				{
					w.Next();
					Assert.Single(Ui.Messages);
					Assert.StartsWith("Your account has expired as of", Ui.Messages[0]);
					Assert.Equal("Account has expired.", w.Status);
					Assert.IsType<LoginControl>(w.Current);
				}
			});
		}

		[Fact]
		public void LoginGoesOnAndWritesTheSettingsWithoutThePasswordWhenNotSaved()
		{
			Ui.Run(() =>
			{
				using(MapWizard w = new MapWizard())
				{
					// The user name is trimmed and the login goes on. The typed password stays in
					// the config for this run, but after Reload the saved settings hold the user
					// with an empty password and SavePassword off.
					w.Field<CheckBox>("rememberPasswdCheckBox").Checked = false;
					w.Field<TextBox>("usernameTextBox").Text = " appraiser ";
					w.Field<TextBox>("passwordTextBox").Text = "password1";
					w.Next();
					Assert.IsType<AddressControl>(w.Current);
					Assert.Same(w.Current, w.Form.LastAddressControl);
					Assert.Equal("Login succeeded.  Ready.", w.Status);
					Assert.True(w.Button("previous").Enabled);
					Assert.Equal(50, w.Form.MapsRemainingCount);
					Assert.Equal("password1", w.Config.Password);
					Settings.Default.Reload();
					Assert.Equal("appraiser", w.Config.UserId);
					Assert.Equal("", w.Config.Password);
					Assert.False(w.Config.SavePassword);

					w.Button("previous").PerformClick();
					Assert.IsType<LoginControl>(w.Current);
				}
			});
		}

		[Fact]
		public void WhatTheFrameSavesComesBackOnTheNextStart()
		{
			string home = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Func<string, string> start = size =>
			{
				// HOME points at a new folder and XDG_DATA_HOME is removed, so the two runs share
				// user settings only through that folder. Each run prints the user id, whether the
				// saved password is the hash of password1, the step after login and the size the
				// frame opened at.
				ProcessStartInfo info = new ProcessStartInfo("mono", typeof(Start).Assembly.Location + " " + size);
				info.UseShellExecute = false;
				info.RedirectStandardOutput = true;
				info.EnvironmentVariables["HOME"] = home;
				info.EnvironmentVariables.Remove("XDG_DATA_HOME");
				using(Process process = Process.Start(info))
				{
					string output = process.StandardOutput.ReadToEnd().Trim();
					process.WaitForExit();
					return output;
				}
			};
			// The first run finds nothing saved, opens at 900 by 640 and closes at 1000 by 700.
			// The second finds the user, the hashed password and that size.
			Assert.Equal("|False|AddressControl|{Width=900, Height=640}", start("1000 700"));
			Assert.Equal("appraiser|True|AddressControl|{Width=1000, Height=700}", start("900 640"));
		}

		[Fact]
		public void ChangePasswordChecksItsInputAndChangesThePassword()
		{
			Ui.Run(() =>
			{
				using(MapWizard w = new MapWizard())
				{
					ChangePasswordControl change = new ChangePasswordControl(w.Form);
					Func<string, TextBox> box = name => Ui.Get<TextBox>(change, name + "TextBox");
					ErrorProvider errors = Ui.Get<ErrorProvider>(change, "errorShower");
					Assert.Equal("appraiser", box("username").Text);
					box("oldPassword").Text = "password1";
					box("newPassword").Text = "short";
					box("retypePassword").Text = "other";
					// GetNext returns null while any field fails. A new password under eight
					// characters, a retype that differs, or a new password equal to the old one
					// each gets an error beside its box.
					Assert.Null(change.GetNext());
					Assert.StartsWith("Account password must be at least eight", errors.GetError(box("newPassword")));
					Assert.Equal("New password and retyped password do not match.", errors.GetError(box("retypePassword")));
					box("newPassword").Text = "password1";
					Assert.Null(change.GetNext());
					Assert.Equal("The old and new passwords are the same.", errors.GetError(box("newPassword")));

					box("newPassword").Text = "password2";
					box("retypePassword").Text = "password2";
					// Once the input is valid, GetNext returns a login step and the config holds
					// the SHA1 hash of the new password. A direct login with the plain new
					// password then succeeds against the service.
					Assert.IsType<LoginControl>(change.GetNext());
					Assert.Equal(StringUtility.SHA1HashString("password2"), w.Config.Password);
					Assert.Equal("Password change succeeded.  Ready.", w.Status);
					Assert.True(new LoginInput(new RiskMeterProxyClientConfig("appraiser", "password2", w.Config.ServiceUrl, 10000, null)).DoLogin().LoginIsValid);
					change.Dispose();
				}
			});
		}
	}
}
