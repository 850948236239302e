// Stand-in for the chart engine (plain, draws the bound data into a bitmap): the renderer that draws a
// scene into a new Bitmap of the given size.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Infragistics.UltraChart.Core;
using Infragistics.UltraChart.Core.Layers;
using Infragistics.UltraChart.Core.Primitives;
using Infragistics.UltraChart.Core.Util;
using Infragistics.UltraChart.Resources;

namespace Infragistics.UltraChart.Render
{
	/// <summary>
	/// The 3D device: the world transform applied to the data of 3D scenes, about the image center.
	/// </summary>
	public class Device3D
	{
		private Matrix3D worldTransform = new Matrix3D();
		internal PointF Center;

		public Matrix3D WorldTransform
		{
			get { return worldTransform; }
			set { worldTransform = value; }
		}

		internal Point Project( Point point )
		{
			return worldTransform.Apply( point, Center );
		}

		internal Matrix ToMatrix()
		{
			float[,] m = worldTransform.m;
			return new Matrix( m[0, 0], m[1, 0], m[0, 1], m[1, 1],
				Center.X - m[0, 0] * Center.X - m[0, 1] * Center.Y + m[0, 3],
				Center.Y - m[1, 0] * Center.X - m[1, 1] * Center.Y + m[1, 3] );
		}
	}

	/// <summary>
	/// Draws scenes into bitmaps.
	/// </summary>
	public class ChartRender
	{
		private IChartComponent component;
		private Color backColor = Color.White;
		private Bitmap image;

		/// <summary>
		/// The 3D device whose world transform 3D scenes are drawn with.
		/// </summary>
		public Device3D device3d = new Device3D();

		public ChartRender( IChartComponent component )
		{
			this.component = component;
		}

		public Color BackColor
		{
			get { return backColor; }
			set { backColor = value; }
		}

		/// <summary>
		/// Draws the scene into a new bitmap of width by height, filled with BackColor first.
		/// </summary>
		public void RenderChart( SceneGraph scene, int width, int height )
		{
			image = new Bitmap( Math.Max( 1, width ), Math.Max( 1, height ) );
			device3d.Center = new PointF( width / 2f, height / 2f );

			using ( Graphics g = Graphics.FromImage( image ) )
			using ( Matrix transform = device3d.ToMatrix() )
			{
				g.Clear( backColor );
				if ( null == scene )
					return;

				foreach ( Primitive primitive in scene.Primitives )
				{
					if ( scene.Is3D && primitive.Layer is ChartLayer )
						g.Transform = transform;
					else
						g.ResetTransform();
					primitive.Draw( g );
				}
			}
		}

		/// <summary>
		/// The bitmap of the last RenderChart.
		/// </summary>
		public Bitmap GetImage()
		{
			return image;
		}
	}
}
