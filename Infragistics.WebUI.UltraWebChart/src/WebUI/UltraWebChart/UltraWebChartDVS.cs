using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Web.UI.WebControls;

namespace Infragistics.WebUI.UltraWebChart
{
	#region UltraWebChartDVS

	/// <summary>
	/// Keeps the chart's settings in view state: a snapshot of the settings is taken at Init, and
	/// only what differs from it by the time the state is saved goes into the view state, keyed by
	/// dotted property path ("Axis.X.Labels.ItemFormatString").
	/// </summary>
	/// <remarks>
	/// Settings are the chart's properties not hidden from serialization, followed into the
	/// properties marked DesignerSerializationVisibility.Content; a setting is kept when it can be
	/// written and its type is one the page state formatter stores (string, primitive, enum, Color,
	/// Unit, decimal, DateTime).
	/// </remarks>
	public class UltraWebChartDVS : DVS
	{
		private Hashtable snapshot = null;

		public UltraWebChartDVS()
		{
		}

		/// <summary>
		/// Remembers the chart's current settings as the ones to compare with.
		/// </summary>
		public void TakeSnapshotOfState( UltraChart chart )
		{
			snapshot = new Hashtable();
			Collect( chart, "", snapshot );
		}

		/// <summary>
		/// Returns a Hashtable of path to value for each setting that differs from the snapshot, or
		/// null when nothing differs (or no snapshot was taken).
		/// </summary>
		public object GetChangesSinceLastSnapshot( UltraChart chart )
		{
			if ( null == snapshot )
				return null;

			Hashtable current = new Hashtable();
			Collect( chart, "", current );

			Hashtable changes = new Hashtable();
			foreach ( DictionaryEntry entry in current )
			{
				if ( !snapshot.ContainsKey( entry.Key ) || !Object.Equals( snapshot[entry.Key], entry.Value ) )
					changes[entry.Key] = entry.Value;
			}

			return changes.Count > 0 ? changes : null;
		}

		/// <summary>
		/// Sets each setting the saved state (a Hashtable of path to value) holds.
		/// </summary>
		public void LoadViewState( UltraChart chart, object state )
		{
			Hashtable changes = state as Hashtable;
			if ( null == changes )
				return;

			foreach ( DictionaryEntry entry in changes )
				DigAndSetProperty( (string)entry.Key, chart, entry.Value );
		}

		private static void Collect( object owner, string prefix, Hashtable values )
		{
			foreach ( PropertyDescriptor property in TypeDescriptor.GetProperties( owner ) )
			{
				DesignerSerializationVisibilityAttribute visibility = (DesignerSerializationVisibilityAttribute)property.Attributes[typeof( DesignerSerializationVisibilityAttribute )];
				DesignerSerializationVisibility kind = null == visibility ? DesignerSerializationVisibility.Visible : visibility.Visibility;

				if ( kind == DesignerSerializationVisibility.Hidden )
					continue;

				bool content = kind == DesignerSerializationVisibility.Content;
				if ( !content && ( property.IsReadOnly || !IsStateType( property.PropertyType ) ) )
					continue;

				object value = property.GetValue( owner );

				if ( !content )
					values[prefix + property.Name] = value;
				else if ( null != value && !IsStateType( value.GetType() ) )
					Collect( value, prefix + property.Name + ".", values );
			}
		}

		private static bool IsStateType( Type type )
		{
			return type.IsPrimitive || type.IsEnum || type == typeof( string ) || type == typeof( Color )
				|| type == typeof( Unit ) || type == typeof( decimal ) || type == typeof( DateTime );
		}
	}

	#endregion UltraWebChartDVS
}
