// Stand-in for the chart engine (plain, draws the bound data into a bitmap): the drawn primitives.
// A data primitive carries the row, column, value and layer of its data point; its outline is the
// map area of the point.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Infragistics.UltraChart.Core.Layers;
using Infragistics.UltraChart.Shared.Styles;

namespace Infragistics.UltraChart.Core.Primitives
{
	/// <summary>
	/// What a primitive takes part in.
	/// </summary>
	[Flags]
	public enum PCaps
	{
		None = 0,
		Tooltip = 1,
		HitTest = 2
	}

	/// <summary>
	/// A drawn shape (polygon, line, text or image); data primitives also carry their data point.
	/// </summary>
	public class Primitive
	{
		private object value;
		private int row = -1;
		private int column = -1;
		private PCaps caps = PCaps.None;
		private ILayer layer;

		internal Point[] Points;
		internal Color Fill = Color.Empty;
		internal Color Stroke = Color.Empty;
		internal bool Open;
		internal string Text;
		internal bool Vertical;
		internal Bitmap Image;
		internal ImageFitStyle ImageStyle;

		public object Value
		{
			get { return value; }
			internal set { this.value = value; }
		}

		public int Row
		{
			get { return row; }
			internal set { row = value; }
		}

		public int Column
		{
			get { return column; }
			internal set { column = value; }
		}

		public PCaps Caps
		{
			get { return caps; }
			internal set { caps = value; }
		}

		public ILayer Layer
		{
			get { return layer; }
			internal set { layer = value; }
		}

		internal virtual void Draw( Graphics g )
		{
			if ( null != Image )
			{
				DrawImage( g );
				return;
			}

			if ( null != Text )
			{
				using ( Font font = new Font( FontFamily.GenericSansSerif, 7f ) )
				using ( Brush brush = new SolidBrush( Stroke.IsEmpty ? Color.Black : Stroke ) )
				{
					if ( Vertical )
					{
						GraphicsState state = g.Save();
						g.TranslateTransform( Points[0].X, Points[0].Y );
						g.RotateTransform( -90 );
						g.DrawString( Text, font, brush, 0, 0 );
						g.Restore( state );
					}
					else
						g.DrawString( Text, font, brush, Points[0].X, Points[0].Y );
				}
				return;
			}

			if ( null == Points || Points.Length < 2 )
				return;

			if ( Open )
			{
				using ( Pen pen = new Pen( Stroke, 2f ) )
					g.DrawLines( pen, Points );
				return;
			}

			if ( !Fill.IsEmpty )
				using ( Brush brush = new SolidBrush( Fill ) )
					g.FillPolygon( brush, Points );

			if ( !Stroke.IsEmpty )
				using ( Pen pen = new Pen( Stroke ) )
					g.DrawPolygon( pen, Points );
		}

		private void DrawImage( Graphics g )
		{
			Rectangle bounds = Bounds;
			switch ( ImageStyle )
			{
				case ImageFitStyle.Centered:
					g.DrawImage( Image, bounds.X + ( bounds.Width - Image.Width ) / 2, bounds.Y + ( bounds.Height - Image.Height ) / 2, Image.Width, Image.Height );
					break;
				case ImageFitStyle.Tiled:
					using ( TextureBrush brush = new TextureBrush( Image ) )
						g.FillRectangle( brush, bounds );
					break;
				default:
					g.DrawImage( Image, bounds );
					break;
			}
		}

		internal Rectangle Bounds
		{
			get
			{
				int left = int.MaxValue, top = int.MaxValue, right = int.MinValue, bottom = int.MinValue;
				foreach ( Point point in Points )
				{
					left = Math.Min( left, point.X );
					top = Math.Min( top, point.Y );
					right = Math.Max( right, point.X );
					bottom = Math.Max( bottom, point.Y );
				}
				return Rectangle.FromLTRB( left, top, right, bottom );
			}
		}

		/// <summary>
		/// Whether the point lies in the primitive's outline.
		/// </summary>
		internal bool Contains( Point point )
		{
			if ( null == Points || Points.Length < 3 )
				return false;

			using ( GraphicsPath path = new GraphicsPath() )
			{
				path.AddPolygon( Points );
				return path.IsVisible( point );
			}
		}
	}

	/// <summary>
	/// A pie slice; Percent is its share of the pie (0-100).
	/// </summary>
	public class Wedge : Primitive
	{
		private double percent;

		public double Percent
		{
			get { return percent; }
			internal set { percent = value; }
		}
	}

	/// <summary>
	/// A slice of a 3D pie.
	/// </summary>
	public class Wedge3D : Wedge
	{
	}
}
