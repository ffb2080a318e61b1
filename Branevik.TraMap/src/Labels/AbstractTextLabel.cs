using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Branevik.TraMap.Labels
{
	/// <summary>
	/// A label with a text in a filled shape.
	/// </summary>
	public abstract class AbstractTextLabel : AbstractLabel
	{
		private string text = string.Empty;
		private Color backgroundColor = Color.LightYellow;
		protected readonly Font LabelFont;

		protected AbstractTextLabel(float scale) : base(scale)
		{
			LabelFont = new Font(FontFamily.GenericSansSerif, 8.25f * scale, FontStyle.Bold);
		}

		public string Text
		{
			get { return text; }
			set { Change(() => text = value ?? string.Empty); }
		}

		public Color BackgroundColor
		{
			get { return backgroundColor; }
			set { Change(() => backgroundColor = value); }
		}

		/// <summary>
		/// Paints a sample of the label at the top left of a button's picture.
		/// </summary>
		public virtual void PaintThumbnail(Graphics g)
		{
			using(SolidBrush brush = new SolidBrush(Color.Black))
			using(Pen pen = new Pen(Color.Black))
			{
				Position = ThumbnailPosition;
				Paint(g, brush, pen);
			}
		}

		/// <summary>
		/// Where a sample sits so that all of it shows on the thumbnail.
		/// </summary>
		protected abstract Point ThumbnailPosition { get; }

		protected Size MeasureText(string s)
		{
			return TextRenderer.MeasureText(s.Length == 0 ? " " : s, LabelFont);
		}

		/// <summary>
		/// Fills and outlines the shape, with the text in the middle of it.
		/// </summary>
		protected override void PaintShape(Graphics g, SolidBrush brush, Pen pen)
		{
			using(GraphicsPath path = CreateShape())
			using(SolidBrush fill = new SolidBrush(BackgroundColor))
			{
				g.FillPath(fill, path);
				g.DrawPath(pen, path);
				DrawCenteredText(g, brush, Rectangle.Round(path.GetBounds()));
			}
		}

		protected void DrawCenteredText(Graphics g, Brush brush, Rectangle area)
		{
			using(StringFormat format = new StringFormat())
			{
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;
				g.DrawString(text, LabelFont, brush, area, format);
			}
		}

		/// <summary>
		/// A text box for the label's text.
		/// </summary>
		public override Control CreateEditor()
		{
			Panel panel = new Panel();
			panel.Height = 28;
			AddTextRow(panel, "Text:", text, 4, value => Text = value);
			return panel;
		}

		protected static TextBox AddTextRow(Control panel, string caption, string value, int top, Action<string> changed)
		{
			Label label = new Label();
			label.Text = caption;
			label.Location = new Point(0, top + 3);
			label.Size = new Size(60, 16);
			TextBox box = new TextBox();
			box.Text = value;
			box.Location = new Point(64, top);
			box.Width = 200;
			box.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
			box.TextChanged += (sender, e) => changed(box.Text);
			panel.Controls.Add(label);
			panel.Controls.Add(box);
			return box;
		}

		public override void Dispose()
		{
			LabelFont.Dispose();
		}
	}
}
