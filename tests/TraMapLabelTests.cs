/*
 * Checks the label image step: the labels the map opens with, adding and deleting labels, mouse
 * editing, the label limit, saving the image and the legend's height. Mouse input is sent by
 * calling Control's protected mouse handlers through reflection on the editor's image box, so no
 * real pointer is needed. The label list is read from the editor's private labels field. Some
 * tests build an ImageEditor alone to check hit testing, save format choice and legend building
 * without the wizard.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Branevik.TraMap.Gui;
using Branevik.TraMap.Labels;
using Branevik.Tests.Support;
using Xunit;
using Settings = Branevik.TraMap.Properties.Settings;

namespace Branevik.Tests
{
	public class TraMapLabelTests
	{
		private static List<AbstractLabel> Labels(ImageEditor editor)
		{
			return Ui.Get<List<AbstractLabel>>(editor, "labels");
		}

		private static void Mouse(Control control, string what, MouseButtons button, Point p)
		{
			// GetMethod on typeof(Control) finds the protected handler, and Invoke still runs the
			// editor's override of it.
			typeof(Control).GetMethod(what, BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(control, new object[] { new MouseEventArgs(button, 1, p.X, p.Y, 0) });
		}

		/// <summary>
		/// A drag is a press, one move straight to the end point and a release, so the whole offset
		/// arrives in a single move.
		/// </summary>
		private static void Drag(ImageEditor editor, MouseButtons button, Point from, Point to)
		{
			Mouse(editor.ImageBoundingBox, "OnMouseDown", button, from);
			Mouse(editor.ImageBoundingBox, "OnMouseMove", button, to);
			Mouse(editor.ImageBoundingBox, "OnMouseUp", button, to);
		}

		[Fact]
		public void TheMapShowsWithLegendCompassAndADetailsLabelInTheMiddle()
		{
			Ui.Run(() =>
			{
				using(MapWizard w = new MapWizard())
				{
					EditImageControl edit = w.ToLabelImage();
					ImageEditor editor = Ui.Get<ImageEditor>(edit, "editor");
					List<AbstractLabel> labels = Labels(editor);
					// The map opens with three labels in this order: the legend placed just under
					// the 480 by 360 map, the compass, and a details label centred at 240, 180.
					// Only the details label counts toward LabelCount.
					Assert.Equal(3, labels.Count);
					Assert.Equal(new Point(0, 360), Assert.IsType<RiskmeterFloodLegendLabel>(labels[0]).Position);
					Assert.IsType<CompassLabel>(labels[1]);
					DetailsLabel details = Assert.IsType<DetailsLabel>(labels[2]);
					Assert.Equal(new Point(240, 180), details.LabelPosition);
					Assert.Equal("Subject", details.Text);
					// The image box grows by the legend's height, which is 92 at this width,
					// giving 480 by 452.
					Assert.Equal(new Size(480, 360 + RiskmeterFloodLegendLabel.CalculateLegendHeight(480)), editor.ImageBoundingBox.Size);
					Assert.Null(editor.SelectedLabel);
					Assert.Equal(1, w.Form.LabelCount);
					Assert.True(w.Button("saveImage").Visible);
					Assert.True(w.Button("next").Enabled);
				}
			});
		}

		[Fact]
		public void ButtonsAddTheirLabelAtTheCentreAndDeleteRemovesIt()
		{
			Ui.Run(() =>
			{
				using(MapWizard w = new MapWizard())
				{
					EditImageControl edit = w.ToLabelImage();
					ImageEditor editor = Ui.Get<ImageEditor>(edit, "editor");
					Point mid = editor.GetMidClientPoint();
					foreach(string name in new[] { "arrow", "rectangle", "ellipse", "details" })
					{
						// Each button adds its label at the editor's middle point and selects it.
						// Four presses take the list to seven labels and LabelCount to 5, and a
						// new arrow starts at 135 degrees.
						Ui.Get<Button>(edit, name + "Button").PerformClick();
						Assert.Same(editor.SelectedLabel, Labels(editor)[Labels(editor).Count - 1]);
					}
					Assert.Equal(5, w.Form.LabelCount);
					List<AbstractLabel> labels = Labels(editor);
					Assert.Equal(135f, Assert.IsType<ArrowLabel>(labels[3]).Rotation);
					Assert.Equal(mid, labels[3].Position);
					Assert.Equal(mid, Assert.IsType<RectangleLabel>(labels[4]).Position);
					Assert.Equal(mid, Assert.IsType<EllipseLabel>(labels[5]).Position);
					Assert.Equal(mid, ((DetailsLabel)labels[6]).LabelPosition);
					Panel editorPanel = Ui.Get<Panel>(edit, "editLabelPanel");
					Assert.Single(editorPanel.Controls);
					Assert.True(Ui.Get<Button>(edit, "deleteLabelButton").Enabled);

					// Delete removes the selected label, here the last details label. It clears
					// the selection, empties the editing panel and disables itself, leaving six
					// labels and a count of 4.
					Ui.Get<Button>(edit, "deleteLabelButton").PerformClick();
					Assert.Equal(6, Labels(editor).Count);
					Assert.Null(editor.SelectedLabel);
					Assert.Equal(4, w.Form.LabelCount);
					Assert.Empty(editorPanel.Controls);
					Assert.False(Ui.Get<Button>(edit, "deleteLabelButton").Enabled);
				}
			});
		}

		[Fact]
		public void TheMouseSelectsMovesRotatesAndPointsTheBalloon()
		{
			Ui.Run(() =>
			{
				using(MapWizard w = new MapWizard())
				{
					EditImageControl edit = w.ToLabelImage();
					ImageEditor editor = Ui.Get<ImageEditor>(edit, "editor");
					DetailsLabel details = (DetailsLabel)Labels(editor)[2];
					Point start = details.Position;

					// A left drag that starts inside the details label selects it and moves it by
					// the drag's offset. Going from +10,+10 to +30,+25 moves it by 20 and 15.
					Drag(editor, MouseButtons.Left, new Point(start.X + 10, start.Y + 10), new Point(start.X + 30, start.Y + 25));
					Assert.Same(details, editor.SelectedLabel);
					Assert.Equal(new Point(start.X + 20, start.Y + 15), details.Position);
					Assert.StartsWith("Detail labels", w.Form.Instructions);
					TextBox text = (TextBox)Ui.Get<Panel>(edit, "editLabelPanel").Controls[0].Controls[1];
					text.Text = "Comparable";
					Assert.Equal("Comparable", details.Text);

					// A right drag moves the balloon's pointed end to the release point, not the
					// label itself.
					Drag(editor, MouseButtons.Right, new Point(start.X + 30, start.Y + 25), new Point(100, 300));
					Assert.Equal(new Point(100, 300), details.LabelPosition);

					Ui.Get<Button>(edit, "arrowButton").PerformClick();
					AbstractLabel arrow = editor.SelectedLabel;
					Point tip = arrow.Position;
					// The shaft of a new arrow runs from its tip toward 135 degrees, down and to
					// the right, so tip plus 40, 40 lies on it.
					Point onShaft = new Point(tip.X + 40, tip.Y + 40);
					Assert.Same(arrow, editor.GetPositionable(onShaft));
					Mouse(editor.ImageBoundingBox, "OnMouseDown", MouseButtons.Right, onShaft);
					// While the right button is held, the rotation follows atan2(dx, -dy) in
					// degrees. An offset of 50, 0 gives 90 and -50, -6 gives about -83.2, which
					// the release then snaps to -90.
					Mouse(editor.ImageBoundingBox, "OnMouseMove", MouseButtons.Right, new Point(tip.X + 50, tip.Y));
					Assert.Equal(90f, arrow.Rotation, 3);
					Mouse(editor.ImageBoundingBox, "OnMouseMove", MouseButtons.Right, new Point(tip.X - 50, tip.Y - 6));
					Assert.True(arrow.Rotation < -83 && arrow.Rotation > -84);
					Mouse(editor.ImageBoundingBox, "OnMouseUp", MouseButtons.Right, new Point(tip.X - 50, tip.Y - 6));
					Assert.Equal(-90f, arrow.Rotation);

					// A left press at 470, 370, in the legend strip below the map, selects
					// nothing.
					Mouse(editor.ImageBoundingBox, "OnMouseDown", MouseButtons.Left, new Point(470, 370));
					Assert.Null(editor.SelectedLabel);
				}
			});
		}

		[Fact]
		public void NoLabelPastTheLimitAndTheCountFollowsTheOpenImage()
		{
			Ui.Run(() =>
			{
				using(MapWizard w = new MapWizard())
				{
					// The limit is lowered in the in-memory settings. The opening details label
					// already counts as one, so two ellipses reach 3 and the third press only
					// shows the message.
					Settings.Default["MaxLabels"] = 3;
					EditImageControl edit = w.ToLabelImage();
					Ui.Get<Button>(edit, "ellipseButton").PerformClick();
					Ui.Get<Button>(edit, "ellipseButton").PerformClick();
					Assert.Empty(Ui.Messages);
					Ui.Get<Button>(edit, "ellipseButton").PerformClick();
					Assert.Equal(new[] { string.Format("You have met the maximum label limit of 3.{0}Please delete some labels from your currently{0}open image(s) before creating any more.", Environment.NewLine) }, Ui.Messages);
					Assert.Equal(3, w.Form.LabelCount);

					// Going to the post step and back keeps the same edit control and its count. A
					// new map lookup gives a new image whose count starts again at 1.
					w.Next();
					Assert.IsType<PostDataControl>(w.Current);
					w.Button("previous").PerformClick();
					Assert.Same(edit, w.Current);
					Assert.Equal(3, w.Form.LabelCount);

					w.Button("newMapLookup").PerformClick();
					w.Next();
					Assert.NotSame(edit, w.Current);
					Assert.Equal(1, w.Form.LabelCount);
					// Reload drops the lowered limit from the in-memory settings.
					Settings.Default.Reload();
				}
			});
		}

		[Fact]
		public void SaveImageWritesTheLabelledMap()
		{
			Ui.Run(() =>
			{
				using(MapWizard w = new MapWizard())
				{
					w.ToLabelImage();
					string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
					// With the file name set beforehand, Ui's timer presses the dialog's save
					// button. The file is PNG at 1.5 times the image box: 720 by ceil(452 × 1.5),
					// which is 678.
					w.Form.SaveImageDialog.FileName = file;
					w.Button("saveImage").PerformClick();
					using(Image saved = Image.FromFile(file))
					{
						Assert.Equal(ImageFormat.Png.Guid, saved.RawFormat.Guid);
						Assert.Equal(new Size(720, (int)Math.Ceiling((360 + RiskmeterFloodLegendLabel.CalculateLegendHeight(480)) * 1.5)), saved.Size);
					}
				}
			});
		}

		/// <summary>
		/// A lower-case bmp, jpeg or tif extension decides the format whatever the filter index.
		/// MAP.PNG is not taken as PNG, so filter 5 decides and gives Gif. Without an extension,
		/// filter 3 gives Png and index 9 gives Jpeg.
		/// </summary>
		[Theory]
		[InlineData("map.bmp", 1, "Bmp")]
		[InlineData("map.jpeg", 3, "Jpeg")]
		[InlineData("map.tif", 1, "Tiff")]
		[InlineData("MAP.PNG", 5, "Gif")]
		[InlineData("map", 3, "Png")]
		[InlineData("map", 9, "Jpeg")]
		public void TheImageFormatComesFromTheExtensionElseTheFilter(string name, int filterIndex, string format)
		{
			Ui.Run(() =>
			{
				using(ImageEditor editor = new ImageEditor(null, -1, false, null))
				using(SaveFileDialog dialog = new SaveFileDialog())
				{
					dialog.FileName = name;
					dialog.FilterIndex = filterIndex;
					ImageFormat chosen = (ImageFormat)typeof(ImageEditor).GetMethod("GetSelectedImageFormat", BindingFlags.Instance | BindingFlags.NonPublic)
						.Invoke(editor, new object[] { dialog });
					Assert.Equal(format, chosen.ToString());
				}
			});
		}

		[Fact]
		public void TheLatestOrSelectedLabelIsHitFirst()
		{
			Ui.Run(() =>
			{
				using(ImageEditor editor = new ImageEditor(new Bitmap(200, 100), -1, true, null))
				{
					RectangleLabel under = new RectangleLabel(60, RectangleLabelPosition.None);
					EllipseLabel over = new EllipseLabel(60, 30);
					under.Position = over.Position = new Point(100, 50);
					editor.AddPositionable(under);
					// Both labels are centred at 100, 50, and the later ellipse is hit there
					// first. The point 71, 42 falls through to the rectangle and 10, 10 hits
					// nothing. Once the rectangle is selected, it wins at the shared centre.
					editor.AddPositionable(over);
					Assert.Same(over, editor.GetPositionable(new Point(100, 50)));
					Assert.Same(under, editor.GetPositionable(new Point(71, 42)));
					Assert.Null(editor.GetPositionable(new Point(10, 10)));
					editor.SelectedLabel = under;
					Assert.Same(under, editor.GetPositionable(new Point(100, 50)));
				}
			});
		}

		[Fact]
		public void ZoneDataBuildsTheLegendOnlyOnAnImageWithALegendArea()
		{
			Ui.Run(() =>
			{
				LegendFloodZoneData data = new LegendFloodZoneData("A", "", "", "", "", "", "", "", "", "", "", "");
				using(ImageEditor editor = new ImageEditor(null, 50, true, null))
				{
					// With no image yet, zone data adds no labels. Once a 200 by 100 image is set,
					// the legend goes straight under it at 0, 100. With -1 as the second argument,
					// only the compass label is added.
					editor.ZoneData = data;
					Assert.Empty(Labels(editor));
					editor.Image = new Bitmap(200, 100);
					Assert.Equal(new Point(0, 100), Assert.IsType<RiskmeterFloodLegendLabel>(Labels(editor)[0]).Position);
				}
				using(ImageEditor editor = new ImageEditor(new Bitmap(200, 100), -1, true, null))
				{
					editor.ZoneData = data;
					Assert.IsType<CompassLabel>(Assert.Single(Labels(editor)));
				}
			});
		}

		[Fact]
		public void TheLegendTakesAsManyRowsAsItsColumnsNeed()
		{
			// The height is rows times 14 plus 8, and the row count rises as the width falls: 480
			// needs 6 rows, 100 needs 12 and 1000 needs 3.
			Assert.Equal(6 * 14 + 8, RiskmeterFloodLegendLabel.CalculateLegendHeight(480));
			Assert.Equal(12 * 14 + 8, RiskmeterFloodLegendLabel.CalculateLegendHeight(100));
			Assert.Equal(3 * 14 + 8, RiskmeterFloodLegendLabel.CalculateLegendHeight(1000));
		}
	}
}
