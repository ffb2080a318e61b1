/*
 * Checks the post data step that follows the labelled map. It covers the preview, which flood
 * fields are written into the host's report INI file, the JPEG quality of the posted map, reuse of
 * the step when nothing changed, and a details label that takes its address from the report. Each
 * test reaches the step through MapWizard on the one UI thread, and values are read back from the
 * report with IniFile.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Branevik.Lib.Util;
using Branevik.TraMap.Gui;
using Branevik.TraMap.Labels;
using Branevik.Tests.Support;
using Xunit;

namespace Branevik.Tests
{
	public class TraMapPostTests
	{
		private static CheckBox Box(PostDataControl post, string caption)
		{
			// Finds a check box by its caption with the & mnemonic marks removed, and throws when
			// no caption matches.
			foreach(Control c in post.Controls)
			{
				if(c is CheckBox && c.Text.Replace("&", "") == caption) return (CheckBox)c;
			}
			throw new ArgumentException(caption);
		}

		[Fact]
		public void PostingWritesTheChosenFloodDataAndTheMapIntoTheReport()
		{
			Ui.Run(() =>
			{
				using(MapWizard w = new MapWizard())
				{
					w.ToLabelImage();
					w.Next();
					PostDataControl post = Assert.IsType<PostDataControl>(w.Current);
					PictureBox preview = (PictureBox)post.SecondaryControl.Controls[0];
					// The preview is the labelled map at 1.5 times its size, 720 by 678.
					Assert.Equal(new Size(720, (int)Math.Ceiling((360 + RiskmeterFloodLegendLabel.CalculateLegendHeight(480)) * 1.5)), preview.Image.Size);
					// Unticking a box changes the config at once, before posting. Unticked fields
					// are then not written, so reading them returns the null default.
					Box(post, "Census tract").Checked = false;
					Box(post, "Coordinates").Checked = false;
					Assert.False(w.Config.PostCensusTract);
					w.Next();
					// Posting shows one confirmation and stays on the post step.
					Assert.Equal(new[] { "The flood data has been posted to your appraisal report." }, Ui.Messages);
					Assert.Same(post, w.Current);

					IniFile report = new IniFile(w.Report);
					Assert.Equal("SPRINGFIELD CITY OF", report.GetPrivateProfileString("URAR", "FLOOD_COMMUNITY_NAME", null));
					Assert.Equal("170604", report.GetPrivateProfileString("URAR", "FLOOD_COMMUNITY", null));
					Assert.Equal("AE", report.GetPrivateProfileString("URAR", "FLOOD_ZONE", null));
					Assert.Equal("In", report.GetPrivateProfileString("URAR", "FLOOD_SFHA", null));
					Assert.Equal("17167C0235E", report.GetPrivateProfileString("URAR", "FLOOD_MAP_NUMBER", null));
					Assert.Equal("0235E", report.GetPrivateProfileString("URAR", "FLOOD_PANEL_NUMBER", null));
					Assert.Equal("04/15/2002", report.GetPrivateProfileString("URAR", "FLOOD_PANEL_DATE", null));
					Assert.Equal("62701", report.GetPrivateProfileString("URAR", "FLOOD_ZIP", null));
					Assert.Null(report.GetPrivateProfileString("URAR", "CENSUS_TRACT", null));
					Assert.Null(report.GetPrivateProfileString("URAR", "LONGITUDE", null));
					// The Images section names the posted map file, a JPEG at the preview's size.
					using(Image map = Image.FromFile(report.GetPrivateProfileString("Images", "FLOOD_MAP", null)))
					{
						Assert.Equal(ImageFormat.Jpeg.Guid, map.RawFormat.Guid);
						Assert.Equal(preview.Image.Size, map.Size);
					}
				}
			});
		}

		/// <summary>
		/// Runs the whole flow at the given JPEG quality and returns the size of the posted file.
		/// The size leaves the Ui.Run body through the captured variable.
		/// </summary>
		private static long PostedMapBytes(int quality)
		{
			long length = 0;
			Ui.Run(() =>
			{
				using(MapWizard w = new MapWizard())
				{
					w.Config.JpegCompression = quality;
					w.ToLabelImage();
					w.Next();
					w.Next();
					length = new FileInfo(new IniFile(w.Report).GetPrivateProfileString("Images", "FLOOD_MAP", null)).Length;
				}
			});
			return length;
		}

		[Fact]
		public void TheMapIsPostedAtTheChosenJpegQuality()
		{
			// Quality 10 must give less than half the bytes of quality 95.
			Assert.True(PostedMapBytes(10) * 2 < PostedMapBytes(95));
		}

		[Fact]
		public void ReturningToTheLabelsAndChangingOneRebuildsThePreview()
		{
			Ui.Run(() =>
			{
				using(MapWizard w = new MapWizard())
				{
					EditImageControl edit = w.ToLabelImage();
					w.Next();
					AbstractWizardElement post = w.Current;
					w.Button("previous").PerformClick();
					Assert.Same(edit, w.Current);
					// Going back and forward with no change keeps the same post step. Adding a
					// rectangle makes Next build a new step and dispose the old one.
					w.Next();
					Assert.Same(post, w.Current);

					w.Button("previous").PerformClick();
					Ui.Get<Button>(edit, "rectangleButton").PerformClick();
					w.Next();
					Assert.NotSame(post, w.Current);
					Assert.True(post.IsDisposed);
				}
			});
		}

		[Fact]
		public void ADetailsLabelCanShowTheReportsSubjectAddress()
		{
			Ui.Run(() =>
			{
				using(MapWizard w = new MapWizard())
				{
					EditImageControl edit = w.ToLabelImage();
					ImageEditor editor = Ui.Get<ImageEditor>(edit, "editor");
					Ui.Get<Button>(edit, "detailsButton").PerformClick();
					Control labelEditor = Ui.Get<Panel>(edit, "editLabelPanel").Controls[0];
					CheckBox fromReport = null;
					// The loop keeps the last check box among the label editor's controls.
					foreach(Control c in labelEditor.Controls) fromReport = c as CheckBox ?? fromReport;
					Assert.Equal("1200 Harbor Street", ((TextBox)labelEditor.Controls[3]).Text);
					fromReport.Checked = true;
					Assert.True(w.Config.LabelGetsAddrFromTra);
					Assert.Equal("Springfield, IL 62701", ((TextBox)labelEditor.Controls[5]).Text);
					Assert.Equal("1200 Harbor Street", ((TextBox)labelEditor.Controls[3]).Text);
					// After the report's street is rewritten on disk, a newly added details label
					// reads the new street. Its box is read-only while the address comes from the
					// report.
					File.WriteAllText(w.Report, File.ReadAllText(w.Report).Replace("1200 Harbor Street", "7 Elm Court"));
					Ui.Get<Button>(edit, "detailsButton").PerformClick();
					labelEditor = Ui.Get<Panel>(edit, "editLabelPanel").Controls[0];
					Assert.Equal("7 Elm Court", ((TextBox)labelEditor.Controls[3]).Text);
					Assert.True(((TextBox)labelEditor.Controls[3]).ReadOnly);
				}
			});
		}

		[Fact]
		public void WithoutAReportNextStaysOff()
		{
			Ui.Run(() =>
			{
				// With traVersionOK false, the label step leaves Next disabled, and the
				// instructions leave out the click Next hint.
				using(MapWizard w = new MapWizard(traVersionOK: false))
				{
					w.ToLabelImage();
					Assert.IsType<EditImageControl>(w.Current);
					Assert.False(w.Button("next").Enabled);
					Assert.DoesNotContain("click Next", w.Form.Instructions);
				}
			});
		}
	}
}
