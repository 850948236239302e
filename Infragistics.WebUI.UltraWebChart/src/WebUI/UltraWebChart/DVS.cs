using System;
using System.ComponentModel;

namespace Infragistics.WebUI.UltraWebChart
{
	#region DVS

	/// <summary>
	/// Reads and writes a property of an object tree by its dotted path, such as
	/// "Axis.X.Labels.ItemFormatString" on the chart.
	/// </summary>
	public class DVS
	{
		/// <summary>
		/// Returns the value of the property the path names below root.
		/// </summary>
		/// <param name="path">Property names joined by '.'.</param>
		/// <param name="root">The object the first name is a property of.</param>
		public static object DigAndGetProperty( string path, object root )
		{
			object owner = root;
			PropertyDescriptor property = Dig( path, ref owner );
			return property.GetValue( owner );
		}

		/// <summary>
		/// Sets the property the path names below root and returns its previous value.
		/// </summary>
		/// <param name="path">Property names joined by '.'.</param>
		/// <param name="root">The object the first name is a property of.</param>
		/// <param name="value">The new value.</param>
		public static object DigAndSetProperty( string path, object root, object value )
		{
			object owner = root;
			PropertyDescriptor property = Dig( path, ref owner );
			object previous = property.GetValue( owner );

			property.SetValue( owner, value );
			return previous;
		}

		/// <summary>
		/// Follows the path to its last name: owner becomes the object holding that property, which
		/// is returned.
		/// </summary>
		protected static PropertyDescriptor Dig( string path, ref object owner )
		{
			string[] names = path.Split( '.' );

			for ( int index = 0; ; index++ )
			{
				PropertyDescriptor property = null == owner ? null : TypeDescriptor.GetProperties( owner )[names[index]];
				if ( null == property )
					throw new ArgumentException( "The path '" + path + "' names no property '" + names[index] + "'.", "path" );

				if ( index == names.Length - 1 )
					return property;

				owner = property.GetValue( owner );
			}
		}
	}

	#endregion DVS
}
