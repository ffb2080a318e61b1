/*
 * Builds the wizard's last step and posts the chosen flood data into the host's report. The
 * constructor renders the map once at its final scale and ties each check box to its TraMapConfig
 * setting, so each toggle changes the shared settings at once. GetNext reads those same settings
 * to choose what to write through a TraToolkit opened for the active report, then saves the
 * settings. It returns null, so the frame's GoTo shows no new step and the wizard stays here. This
 * control owns the rendered image and disposes it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Windows.Forms;

using Branevik.Lib.Tra.TraOleNet;
using Branevik.Lib.Util;
using Branevik.TraMap.RiskMeterProxyClient;

namespace Branevik.TraMap.Gui
{
	/// <summary>
	/// Last step: a preview of the labelled map as it is posted, a check box for each value that
	/// can be posted, and Next, which writes the chosen values and the map into the active report.
	/// </summary>
	public class PostDataControl : AbstractWizardElement
	{
		private readonly RiskMeterCandidate candidate;
		private readonly RiskMeterResult rmResult;
		private readonly IWin32Window dialogOwner;
		private readonly Image finalImage;

		/// <summary>
		/// A check box for one Post… setting of TraMapConfig, which it keeps up to date.
		/// </summary>
		private void AddPostCheckBox(string caption, bool isChecked, Action<bool> keep, int index)
		{
			CheckBox box = new CheckBox();
			box.Text = caption;
			box.Checked = isChecked;
			// Rows are 24 pixels apart below an 8-pixel margin, so index 10, the last box, sits at
			// y = 248.
			box.Location = new Point(8, 8 + 24 * index);
			box.Size = new Size(280, 22);
			// The setting changes on each toggle, before anything is posted; it reaches disk
			// through WriteData in GetNext or when the frame closes.
			box.CheckedChanged += (sender, e) => keep(box.Checked);
			Controls.Add(box);
		}

		public override bool AllowsNext
		{
			// Next stays off when the frame got no report to post into, as with an older host; the
			// map can still be saved.
			get { return owner.ActiveReport != null; }
		}

		public override bool SupportsNewMapLookup
		{
			get { return true; }
		}

		public PostDataControl(AbstractWizardElement previous, ParentWizardForm owner, RiskMeterCandidate candidate,
			RiskMeterResult rmResult, RiskMeterMap rmMap, ImageEditor editor, IWin32Window dialogOwner)
			: base(previous, owner)
		{
			this.candidate = candidate;
			this.rmResult = rmResult;
			this.dialogOwner = dialogOwner;
			AutoScroll = true;
			Title = "Post Data";
			Description = "Choose the flood data to post into your appraisal report and then click Next.";

			TraMapConfig s = owner.TraMapSettings;
			AddPostCheckBox("Community &name", s.PostCommunityName, v => s.PostCommunityName = v, 0);
			AddPostCheckBox("&Community number", s.PostCommunity, v => s.PostCommunity = v, 1);
			AddPostCheckBox("Census &tract", s.PostCensusTract, v => s.PostCensusTract = v, 2);
			AddPostCheckBox("Flood &zone", s.PostZone, v => s.PostZone = v, 3);
			AddPostCheckBox("&SFHA (in or out)", s.PostSfha, v => s.PostSfha = v, 4);
			AddPostCheckBox("&Map number", s.PostMapNumber, v => s.PostMapNumber = v, 5);
			AddPostCheckBox("&Panel number", s.PostPanelNumber, v => s.PostPanelNumber = v, 6);
			AddPostCheckBox("Panel &date", s.PostPanelDate, v => s.PostPanelDate = v, 7);
			AddPostCheckBox("Zi&p code", s.PostZip, v => s.PostZip = v, 8);
			AddPostCheckBox("C&oordinates", s.PostCoordinates, v => s.PostCoordinates = v, 9);
			AddPostCheckBox("&Flood map image", s.PostFloodMap, v => s.PostFloodMap = v, 10);

			// the map as it is posted, labels and legend included
			finalImage = editor.CreateImage(owner.MapSettings.DraftToFinalScale);
			Panel preview = new Panel();
			preview.AutoScroll = true;
			PictureBox picture = new PictureBox();
			// AutoSize makes the picture as big as the image, so the AutoScroll panel scrolls over
			// it instead of cropping it.
			picture.SizeMode = PictureBoxSizeMode.AutoSize;
			picture.Image = finalImage;
			preview.Controls.Add(picture);
			SecondaryControl = preview;
		}

		/// <summary>
		/// Writes each chosen value at its cell, and the map as a JPEG of the chosen quality at its
		/// image cell, then says so. The wizard stays on this step.
		/// </summary>
		public override AbstractWizardElement GetNext()
		{
			TraMapConfig s = owner.TraMapSettings;
			FloodCellIdConfig ids = owner.FloodCellIds;
			RiskMeterFloodTest flood = rmResult.FloodTest;
			owner.StatusBarText = "Posting flood data.  Please wait.";
			// The toolkit lives only for this post and is disposed even when a write throws. The
			// exception then reaches GoTo, which shows it, and the settings are not saved and no
			// confirmation appears.
			using (TraToolkit toolkit = new TraToolkit(owner.TraSettings, owner.ActiveReport))
			{
				Post(toolkit, ids.Form, s.PostCommunityName, ids.CommunityName, flood.CommunityName);
				Post(toolkit, ids.Form, s.PostCommunity, ids.Community, flood.Community);
				Post(toolkit, ids.Form, s.PostCensusTract, ids.CensusTract, flood.CensusTract);
				Post(toolkit, ids.Form, s.PostZone, ids.Zone, flood.Zone);
				Post(toolkit, ids.Form, s.PostSfha, ids.Sfha, flood.Sfha);
				Post(toolkit, ids.Form, s.PostMapNumber, ids.MapNumber, flood.MapNumber);
				Post(toolkit, ids.Form, s.PostPanelNumber, ids.PanelNumber, flood.PanelNumber);
				Post(toolkit, ids.Form, s.PostPanelDate, ids.PanelDate, flood.PanelDate);
				Post(toolkit, ids.Form, s.PostZip, ids.Zip, candidate.Zip);
				// InvariantCulture keeps a point as the decimal separator whatever the user's
				// locale. X goes to the longitude cell and Y to the latitude cell, and one setting
				// governs both.
				Post(toolkit, ids.Form, s.PostCoordinates, ids.Longitude, rmResult.MapProxy.LocPtX.ToString(CultureInfo.InvariantCulture));
				Post(toolkit, ids.Form, s.PostCoordinates, ids.Latitude, rmResult.MapProxy.LocPtY.ToString(CultureInfo.InvariantCulture));
				if (s.PostFloodMap)
				{
					// The file goes in the host's private directory under the floodmap_ prefix
					// with a jpg extension, and the report is pointed at that path.
					string fileName = IOUtility.CreateUniqueFilePath(System.IO.Path.Combine(owner.TraSettings.PrivateDir, "floodmap_"), "jpg");
					SaveJpeg(finalImage, fileName, s.JpegCompression);
					toolkit.SetImage(ids.FloodMap, fileName);
				}
			}
			s.WriteData();
			owner.StatusBarText = "Flood data posted.  Ready.";
			GuiUtility.ShowInfoDialog(dialogOwner, "The flood data has been posted to your appraisal report.");
			// A null step tells GoTo there is nothing to show, so this step stays and can post
			// again.
			return null;
		}

		private static void Post(TraToolkit toolkit, string form, bool chosen, string cellId, string value)
		{
			// A value that is not chosen leaves its report cell as it was; the cell is not
			// cleared.
			if (chosen)
			{
				toolkit.SetCell(form, cellId, value);
			}
		}

		private static void SaveJpeg(Image image, string fileName, int quality)
		{
			// The encoder is looked up by its format GUID because Image.Save needs a codec, not
			// just an ImageFormat, when it is given encoder parameters.
			ImageCodecInfo jpeg = Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.FormatID == ImageFormat.Jpeg.Guid);
			using (EncoderParameters parameters = new EncoderParameters(1))
			{
				// GDI+ reads Quality on a 0 to 100 scale, higher meaning larger and sharper; the
				// setting passes through unchanged.
				parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)quality);
				image.Save(fileName, jpeg, parameters);
			}
		}

		protected override void Dispose(bool disposing)
		{
			// The PictureBox only shows the image, so the control that created it disposes it.
			if (disposing && finalImage != null)
			{
				finalImage.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
