using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Branevik.TraMap.Labels
{
	public delegate void LabelSelectedEventHandler(AbstractLabel previous, AbstractLabel current);

	/// <summary>
	/// A shape painted over the map at its Position. Each change that moves or redraws it raises
	/// PositionableChanging before and PositionableChanged after, so the editor can repaint both
	/// the old and the new area.
	/// </summary>
	public abstract class AbstractLabel : IDisposable
	{
		/// <summary>
		/// Rotations snap to multiples of this many degrees.
		/// </summary>
		private const float RotationStep = 15f;

		/// <summary>
		/// Room around the shape for the pen and the selection frame.
		/// </summary>
		private const int Margin = 6;

		public event Action<AbstractLabel> PositionableChanging;
		public event Action<AbstractLabel> PositionableChanged;

		private Point position;
		private float rotation;

		public bool Selected;
		public bool IsHeld;
		public Point LastMouseDownPoint;

		protected readonly float Scale;

		protected AbstractLabel(float scale)
		{
			Scale = scale;
		}

		public Point Position
		{
			get { return position; }
			set { Change(() => position = value); }
		}

		/// <summary>
		/// Degrees clockwise from straight up; kept between -180 and 180.
		/// </summary>
		public float Rotation
		{
			get { return rotation; }
			set
			{
				float degrees = value % 360f;
				if(degrees > 180f) degrees -= 360f;
				if(degrees <= -180f) degrees += 360f;
				Change(() => rotation = degrees);
			}
		}

		public virtual bool SupportsRotation
		{
			get { return false; }
		}

		public virtual bool SupportsSelection
		{
			get { return true; }
		}

		public void SnapRotation()
		{
			Rotation = (float)Math.Round(rotation / RotationStep) * RotationStep;
		}

		/// <summary>
		/// Runs a change between the two change events.
		/// </summary>
		protected void Change(Action change)
		{
			if(PositionableChanging != null) PositionableChanging(this);
			change();
			if(PositionableChanged != null) PositionableChanged(this);
		}

		/// <summary>
		/// The outline of the label as it is painted, rotation included. The caller disposes it.
		/// </summary>
		protected GraphicsPath CreateOutline()
		{
			GraphicsPath path = CreateShape();
			if(SupportsRotation && rotation != 0)
			{
				using(Matrix turn = new Matrix())
				{
					turn.RotateAt(rotation, position);
					path.Transform(turn);
				}
			}
			return path;
		}

		/// <summary>
		/// The shape at the label's position, before rotation.
		/// </summary>
		protected abstract GraphicsPath CreateShape();

		public bool ContainsPoint(Point p)
		{
			using(GraphicsPath outline = CreateOutline())
			{
				return outline.IsVisible(p);
			}
		}

		public Region GetClippingRegion()
		{
			using(GraphicsPath outline = CreateOutline())
			{
				Rectangle bounds = Rectangle.Ceiling(outline.GetBounds());
				bounds.Inflate(Margin, Margin);
				return new Region(bounds);
			}
		}

		public void Paint(Graphics g, SolidBrush brush, Pen pen)
		{
			GraphicsState state = g.Save();
			try
			{
				if(SupportsRotation && rotation != 0)
				{
					g.TranslateTransform(position.X, position.Y);
					g.RotateTransform(rotation);
					g.TranslateTransform(-position.X, -position.Y);
				}
				PaintShape(g, brush, pen);
			}
			finally
			{
				g.Restore(state);
			}
			if(Selected)
			{
				using(GraphicsPath outline = CreateOutline())
				using(Pen frame = new Pen(Color.Red, 1f))
				{
					frame.DashStyle = DashStyle.Dash;
					Rectangle bounds = Rectangle.Ceiling(outline.GetBounds());
					bounds.Inflate(Margin - 2, Margin - 2);
					g.DrawRectangle(frame, bounds);
				}
			}
		}

		/// <summary>
		/// Paints the label unrotated; Paint turns the graphics first.
		/// </summary>
		protected abstract void PaintShape(Graphics g, SolidBrush brush, Pen pen);

		public abstract Control CreateEditor();

		public virtual void Dispose()
		{
		}
	}
}
