/*
 * These tests pin down rules of the map tool through its config and wizard types. They cover
 * clamping of map quality and JPEG compression, when the password survives a settings reload, the
 * order of login checks, and posting being turned off for an older host. Config tests reset the
 * shared Settings.Default first, so that values written by another test don't leak in. Wizard
 * tests run inside Ui.Run and read the shown messages from Ui.Messages in the order they appeared.
 */
using System;
using System.Reflection;
using Branevik.TraMap;
using Branevik.TraMap.Gui;
using Branevik.TraMap.RiskMeterProxyClient;
using Branevik.TraMap.WebService;
using Branevik.Tests.Support;
using Xunit;
using Settings = Branevik.TraMap.Properties.Settings;

namespace Branevik.Tests
{
	public class TraMapRuleTests
	{
		[Fact]
		public void ConfigClampsMapQualityAndJpegCompression()
		{
			Settings.Default.Reset();
			TraMapConfig config = new TraMapConfig();
			config.MapQuality = -3;
			Assert.Equal(0, config.MapQuality);
			config.MapQuality = 7;
			Assert.Equal(2, config.MapQuality);
			config.MapQuality = 1;
			Assert.Equal(1, config.MapQuality);
			// A value written straight into Settings is clamped too: 5 reads back as 2, both
			// through config and from Settings itself.
			Settings.Default.MapQuality = 5;
			Assert.Equal(2, config.MapQuality);
			Assert.Equal(2, Settings.Default.MapQuality);

			config.JpegCompression = 150;
			Assert.Equal(100, config.JpegCompression);
			config.JpegCompression = -1;
			Assert.Equal(0, config.JpegCompression);
			Settings.Default.JpegCompression = 101;
			Assert.Equal(100, config.JpegCompression);
		}

		[Fact]
		public void WriteDataKeepsThePasswordOnDiskOnlyWhenAskedTo()
		{
			Settings.Default.Reset();
			TraMapConfig config = new TraMapConfig();
			config.UserId = "appraiser";
			config.Password = "secret";
			config.SavePassword = true;
			config.WriteData();
			// Reload rereads the stored settings, so a password that is still there afterwards
			// came from disk.
			Settings.Default.Reload();
			Assert.Equal("secret", config.Password);

			config.SavePassword = false;
			config.WriteData();
			Assert.Equal("secret", config.Password);
			// The in-memory password stays until a reload, then reads as empty, while UserId is
			// kept.
			Settings.Default.Reload();
			Assert.Equal("", config.Password);
			Assert.Equal("appraiser", config.UserId);
		}

		private static LoginResult Login(bool valid, int maps, bool expired, string error)
		{
			LoginResultProxy proxy = new LoginResultProxy();
			proxy.LoginIsValid = valid;
			proxy.MapsRemainingAtLogin = maps;
			proxy.MapsRemainingAfterOp = maps;
			proxy.Expired = expired;
			proxy.ExpireDate = new DateTime(2030, 1, 31, 12, 0, 0, DateTimeKind.Utc);
			proxy.ErrorMessage = error;
			return new LoginResult(proxy);
		}

		[Fact]
		public void LoginChecksOfTheStepsInTheirOrder()
		{
			Ui.Run(() =>
			{
				using(MapWizard w = new MapWizard())
				{
					// The helper is non-public, so it is reached by reflection and invoked on the
					// wizard's current element.
					MethodInfo check = typeof(AbstractWizardElement).GetMethod("CheckLoginResultHelper", BindingFlags.Instance | BindingFlags.NonPublic);
					Func<LoginResult, bool, bool> helper = (login, maps) => (bool)check.Invoke(w.Current, new object[] { login, maps });

					// The login is invalid, expired and has zero maps, yet only the server message
					// appears, so validity is checked before the others.
					Assert.False(helper(Login(false, 0, true, "Down for maintenance."), true));
					Assert.Equal("BRANEVIK Service Message:  Down for maintenance.", Ui.Messages[0]);
					Assert.Equal("Server-side message.", w.Status);

					Assert.False(helper(Login(true, 0, false, null), true));
					Assert.StartsWith("Your account has no map lookups remaining.", Ui.Messages[1]);
					Assert.Equal(0, w.Form.MapsRemainingCount);

					// When the second argument is false, zero lookups still pass.
					Assert.True(helper(Login(true, 0, false, null), false));
					Assert.True(helper(Login(true, 7, false, null), true));
					Assert.Equal(7, w.Form.MapsRemainingCount);
					Assert.Equal(new DateTime(2030, 1, 31, 12, 0, 0, DateTimeKind.Utc).ToLocalTime(), w.Form.ExpirationDate);
					// The two passing calls added no messages.
					Assert.Equal(2, Ui.Messages.Count);
				}
			});
		}

		[Fact]
		public void OlderHostMeansNoPosting()
		{
			Ui.Run(() =>
			{
				using(MapWizard w = new MapWizard(traVersionOK: false))
				{
					Assert.Null(w.Form.ActiveReport);
					Assert.StartsWith("Posting needs TRA version 9.1 or later", w.Status);
				}
			});
		}
	}
}
