using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Branevik.Lib.Tra.TraOleNet;

namespace Branevik.TraMap.Labels
{
	public delegate void UpdateAddressCheckDelegate(bool isChecked);

	/// <summary>
	/// A balloon with Position its top left corner and a pointer to LabelPosition. It shows its
	/// text and the address lines: the caller's, or, while its editor's check box is on, the
	/// subject address of the report.
	/// </summary>
	public class DetailsLabel : AbstractTextLabel
	{
		private const int PointerHalfWidth = 8;

		private readonly TraToolkit toolkit;
		private readonly UpdateAddressCheckDelegate updateAddressCheck;
		private readonly string[] callerLines;
		private string[] lines;
		private bool addressFromReport;
		private Point labelPosition;

		public string CompNumberString;

		public DetailsLabel(float scale, TraToolkit toolkit, string line1, string line2, string line3,
			UpdateAddressCheckDelegate updateAddressCheck, bool addressFromReport) : base(scale)
		{
			this.toolkit = toolkit;
			this.updateAddressCheck = updateAddressCheck;
			this.callerLines = new[] { line1 ?? "", line2 ?? "", line3 ?? "" };
			this.lines = (string[])callerLines.Clone();
			if(addressFromReport && toolkit != null)
			{
				UseReportAddress(true);
			}
		}

		/// <summary>
		/// The point the balloon's pointer points at.
		/// </summary>
		public Point LabelPosition
		{
			get { return labelPosition; }
			set { Change(() => labelPosition = value); }
		}

		protected override Point ThumbnailPosition
		{
			get { return new Point(0, 0); }
		}

		private void UseReportAddress(bool fromReport)
		{
			Change(() =>
			{
				addressFromReport = fromReport;
				if(fromReport)
				{
					string[] subject = toolkit.GetSubjectAddress();
					lines = new[] { subject[0], subject[1], "" };
				}
				else
				{
					lines = (string[])callerLines.Clone();
				}
			});
		}

		private string Content
		{
			get
			{
				string content = Text;
				foreach(string line in lines)
				{
					if(line.Length > 0) content += Environment.NewLine + line;
				}
				return content;
			}
		}

		private Rectangle Balloon
		{
			get
			{
				Size text = MeasureText(Content);
				return new Rectangle(Position, new Size(Math.Max((int)(100 * Scale), text.Width + 12), text.Height + 10));
			}
		}

		/// <summary>
		/// The pointer leaves the balloon's bottom edge when it points below the balloon's middle,
		/// else its top edge.
		/// </summary>
		private Point[] Pointer
		{
			get
			{
				Rectangle balloon = Balloon;
				int y = labelPosition.Y > balloon.Top + balloon.Height / 2 ? balloon.Bottom - 1 : balloon.Top + 1;
				int x = Math.Max(balloon.Left + 2 * PointerHalfWidth, Math.Min(balloon.Right - 2 * PointerHalfWidth, labelPosition.X));
				return new[] { new Point(x - PointerHalfWidth, y), labelPosition, new Point(x + PointerHalfWidth, y) };
			}
		}

		protected override GraphicsPath CreateShape()
		{
			GraphicsPath path = new GraphicsPath(FillMode.Winding);
			path.AddRectangle(Balloon);
			path.AddPolygon(Pointer);
			return path;
		}

		protected override void PaintShape(Graphics g, SolidBrush brush, Pen pen)
		{
			Rectangle balloon = Balloon;
			Point[] pointer = Pointer;
			using(SolidBrush fill = new SolidBrush(BackgroundColor))
			{
				g.FillPolygon(fill, pointer);
				g.DrawPolygon(pen, pointer);
				g.FillRectangle(fill, balloon);
			}
			g.DrawRectangle(pen, balloon);
			g.DrawString(Content, LabelFont, brush, balloon.X + 6, balloon.Y + 5);
		}

		/// <summary>
		/// The text, the three address lines, and the check box for the report's subject address,
		/// which is on offer only when there is a report.
		/// </summary>
		public override Control CreateEditor()
		{
			Panel panel = new Panel();
			panel.Height = 128;
			AddTextRow(panel, "Text:", Text, 4, value => Text = value);
			TextBox[] boxes = new TextBox[3];
			for(int i = 0; i < 3; i++)
			{
				int line = i;
				boxes[i] = AddTextRow(panel, "Line " + (i + 1) + ":", lines[i], 28 + 24 * i, value =>
				{
					if(!addressFromReport)
					{
						Change(() => lines[line] = callerLines[line] = value);
					}
				});
				boxes[i].ReadOnly = addressFromReport;
			}
			CheckBox fromReport = new CheckBox();
			fromReport.Text = "Subject address from the report";
			fromReport.Location = new Point(64, 100);
			fromReport.Width = 220;
			fromReport.Checked = addressFromReport;
			fromReport.Enabled = toolkit != null;
			fromReport.CheckedChanged += (sender, e) =>
			{
				UseReportAddress(fromReport.Checked);
				for(int i = 0; i < 3; i++)
				{
					boxes[i].ReadOnly = addressFromReport;
					boxes[i].Text = lines[i];
				}
				if(updateAddressCheck != null) updateAddressCheck(fromReport.Checked);
			};
			panel.Controls.Add(fromReport);
			return panel;
		}
	}
}
