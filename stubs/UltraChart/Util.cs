// Stand-in for the chart engine (plain, draws the bound data into a bitmap): the 3D transform and the
// keyword formatter of labels and tooltips.
using System;
using System.Collections;
using System.Drawing;
using System.Text.RegularExpressions;

namespace Infragistics.UltraChart.Core.Util
{
	/// <summary>
	/// A 4x4 transform matrix.
	/// </summary>
	public class Matrix3D
	{
		internal float[,] m = new float[4, 4];

		public Matrix3D()
		{
			unit();
		}

		/// <summary>
		/// Makes this the identity.
		/// </summary>
		public void unit()
		{
			for ( int i = 0; i < 4; i++ )
				for ( int j = 0; j < 4; j++ )
					m[i, j] = i == j ? 1f : 0f;
		}

		/// <summary>
		/// Scales along the three axes.
		/// </summary>
		public void scale( float x, float y, float z )
		{
			for ( int j = 0; j < 4; j++ )
			{
				m[0, j] *= x;
				m[1, j] *= y;
				m[2, j] *= z;
			}
		}

		/// <summary>
		/// Maps a point of the drawing plane about the center.
		/// </summary>
		internal Point Apply( Point point, PointF center )
		{
			float x = point.X - center.X;
			float y = point.Y - center.Y;
			return new Point(
				(int)Math.Round( center.X + m[0, 0] * x + m[0, 1] * y + m[0, 3] ),
				(int)Math.Round( center.Y + m[1, 0] * x + m[1, 1] * y + m[1, 3] ) );
		}
	}

	/// <summary>
	/// Replaces keywords such as &lt;DATA_VALUE:00.##&gt; with the values of the environment.
	/// </summary>
	public class LabelFormatter
	{
		private static readonly Regex Keyword = new Regex( @"<([A-Za-z_][A-Za-z0-9_]*)(?::([^>]*))?>" );

		/// <summary>
		/// Each &lt;KEY&gt; or &lt;KEY:format&gt; whose KEY the environment holds becomes its value
		/// (formatted when it is formattable); other text stays as it is.
		/// </summary>
		public static string replaceKeywords( Hashtable environment, string format )
		{
			if ( null == format )
				return "";

			return Keyword.Replace( format, delegate( Match match )
			{
				string key = match.Groups[1].Value;
				if ( null == environment || !environment.ContainsKey( key ) )
					return match.Value;

				object value = environment[key];
				if ( null == value )
					return "";

				if ( match.Groups[2].Success && value is IFormattable )
					return ((IFormattable)value).ToString( match.Groups[2].Value, null );

				return value.ToString();
			} );
		}
	}
}
