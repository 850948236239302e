using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;

namespace Infragistics.WebUI.Util.Serialization
{
	/// <summary>
	/// Saves a component's properties as a preset and loads a preset back onto a component.
	/// </summary>
	/// <remarks>
	/// <p>The component's <see cref="ISupportPresetSerialization.FilterDocument"/> (the mask) names the
	/// properties a preset holds. Below its root element each element names a property of the component
	/// by its element name. An empty element takes the property whole; child elements name properties
	/// of the property's value. For example:</p>
	/// <code>
	/// &lt;Mask&gt;
	///   &lt;BorderColor/&gt;
	///   &lt;DefaultTabStyle/&gt;
	///   &lt;SelectedTabStyle&gt;&lt;BackColor/&gt;&lt;Font&gt;&lt;Bold/&gt;&lt;/Font&gt;&lt;/SelectedTabStyle&gt;
	/// &lt;/Mask&gt;
	/// </code>
	/// <p>A property whose type converts to and from text (strings, numbers, enums, colors, units, ...)
	/// is saved as that text (invariant culture) when it is set (ShouldSerializeValue; a property without a
	/// DefaultValue whose value gives no text counts as not set); any other value
	/// is saved as an element holding its own properties. Taken whole, a value gives every property
	/// that is browsable and not hidden from serialization; collections are left out. A component
	/// without a mask (null document) is saved whole.</p>
	/// <p>The preset written is</p>
	/// <code>
	/// &lt;Preset Name="..." Description="..." Type="Appearance" Component="type name"&gt;
	///   &lt;BorderColor&gt;Red&lt;/BorderColor&gt;
	///   &lt;SelectedTabStyle&gt;&lt;BackColor&gt;#FFE0C0&lt;/BackColor&gt;&lt;/SelectedTabStyle&gt;
	/// &lt;/Preset&gt;
	/// </code>
	/// <p>Loading sets the properties the preset holds (only those the mask names); with reset the
	/// properties the mask names are first returned to their defaults, so what the preset does not
	/// hold is cleared.</p>
	/// </remarks>
	public sealed class Serializer
	{
		/// <summary>
		/// Values are followed no deeper than this below the component.
		/// </summary>
		private const int MaxDepth = 8;

		private Serializer()
		{
		}

		#region SavePreset

		/// <summary>
		/// Saves the component's preset properties to a file.
		/// </summary>
		/// <param name="component">The component; its mask comes from ISupportPresetSerialization.</param>
		/// <param name="path">The file written.</param>
		/// <param name="name">The preset's name.</param>
		/// <param name="desc">The preset's description.</param>
		/// <param name="presetType">The kind of preset.</param>
		public static void SavePreset( object component, string path, string name, string desc, PresetType presetType )
		{
			using ( Stream stream = new FileStream( path, FileMode.Create, FileAccess.Write ) )
			{
				SavePreset( component, stream, name, desc, presetType );
			}
		}

		/// <summary>
		/// Saves the component's preset properties to a stream (UTF-8); the stream stays open.
		/// </summary>
		public static void SavePreset( object component, Stream stream, string name, string desc, PresetType presetType )
		{
			XmlTextWriter writer = new XmlTextWriter( stream, new UTF8Encoding( false ) );
			writer.Formatting = Formatting.Indented;
			CreatePreset( component, name, desc, presetType ).Save( writer );
			writer.Flush();
		}

		/// <summary>
		/// Saves the component's preset properties to a text writer; the writer stays open.
		/// </summary>
		public static void SavePreset( object component, TextWriter writer, string name, string desc, PresetType presetType )
		{
			XmlTextWriter xml = new XmlTextWriter( writer );
			xml.Formatting = Formatting.Indented;
			CreatePreset( component, name, desc, presetType ).Save( xml );
			xml.Flush();
		}

		private static XmlDocument CreatePreset( object component, string name, string desc, PresetType presetType )
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement( "Preset" );
			root.SetAttribute( "Name", name == null ? "" : name );
			root.SetAttribute( "Description", desc == null ? "" : desc );
			root.SetAttribute( "Type", presetType.ToString() );
			root.SetAttribute( "Component", component.GetType().FullName );
			doc.AppendChild( root );

			WriteProperties( root, component, GetMask( component ), 0, new ArrayList() );
			return doc;
		}

		/// <summary>
		/// Appends an element for each property of obj the mask names (all when mask is null).
		/// </summary>
		private static void WriteProperties( XmlElement parent, object obj, XmlElement mask, int depth, ArrayList visiting )
		{
			visiting.Add( obj );
			foreach ( PropertyDescriptor p in GetProperties( obj, mask ) )
			{
				XmlElement below = SubMask( mask, p.Name );
				if ( HasTextForm( p ) )
				{
					if ( p.IsReadOnly || !p.ShouldSerializeValue( obj ) )
						continue;
					XmlElement e = parent.OwnerDocument.CreateElement( XmlConvert.EncodeLocalName( p.Name ) );
					string text = p.Converter.ConvertToString( null, CultureInfo.InvariantCulture, p.GetValue( obj ) );
					// Without a DefaultValue ShouldSerializeValue is always true: no text there means not set.
					if ( ( text == null || text.Length == 0 ) && p.Attributes[typeof( DefaultValueAttribute )] == null )
						continue;
					if ( text != null && text.Length > 0 )
						e.InnerText = text;
					parent.AppendChild( e );
				}
				else
				{
					object value = p.GetValue( obj );
					if ( !CanFollow( value, depth, visiting ) )
						continue;
					XmlElement e = parent.OwnerDocument.CreateElement( XmlConvert.EncodeLocalName( p.Name ) );
					WriteProperties( e, value, below, depth + 1, visiting );
					// A value none of whose properties is set is left out.
					if ( e.HasChildNodes )
						parent.AppendChild( e );
				}
			}
			visiting.Remove( obj );
		}

		#endregion

		#region LoadPreset

		/// <summary>
		/// Loads a preset from a file onto the component.
		/// </summary>
		/// <param name="component">The component; its mask comes from ISupportPresetSerialization.</param>
		/// <param name="path">The preset file.</param>
		/// <param name="reset">Whether the properties the mask names are reset first.</param>
		public static void LoadPreset( object component, string path, bool reset )
		{
			using ( Stream stream = new FileStream( path, FileMode.Open, FileAccess.Read ) )
			{
				LoadPreset( component, stream, reset );
			}
		}

		/// <summary>
		/// Loads a preset from a stream onto the component; the stream stays open.
		/// </summary>
		public static void LoadPreset( object component, Stream stream, bool reset )
		{
			XmlDocument doc = new XmlDocument();
			doc.Load( stream );
			ApplyPreset( component, doc, reset );
		}

		/// <summary>
		/// Loads a preset from a text reader onto the component; the reader stays open.
		/// </summary>
		public static void LoadPreset( object component, TextReader reader, bool reset )
		{
			XmlDocument doc = new XmlDocument();
			doc.Load( reader );
			ApplyPreset( component, doc, reset );
		}

		private static void ApplyPreset( object component, XmlDocument doc, bool reset )
		{
			if ( doc.DocumentElement == null || doc.DocumentElement.Name != "Preset" )
				throw new XmlException( "The document is not a preset." );

			XmlElement mask = GetMask( component );
			if ( reset )
				ResetProperties( component, mask, 0, new ArrayList() );
			ReadProperties( doc.DocumentElement, component, mask );
		}

		/// <summary>
		/// Sets the properties of obj that the element holds and the mask names (any when mask is null).
		/// </summary>
		private static void ReadProperties( XmlElement data, object obj, XmlElement mask )
		{
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties( obj );
			foreach ( XmlNode node in data.ChildNodes )
			{
				XmlElement e = node as XmlElement;
				if ( e == null )
					continue;
				string name = XmlConvert.DecodeName( e.LocalName );
				if ( mask != null && Find( mask, name ) == null )
					continue;
				PropertyDescriptor p = properties[name];
				if ( p == null )
					continue;

				XmlElement below = SubMask( mask, name );
				if ( HasTextForm( p ) && !HasElements( e ) )
				{
					if ( !p.IsReadOnly )
						p.SetValue( obj, p.Converter.ConvertFromString( null, CultureInfo.InvariantCulture, e.InnerText ) );
				}
				else
				{
					object value = p.GetValue( obj );
					if ( value == null )
						continue;
					// Below a property the mask takes whole (below is null) every property may be set.
					ReadProperties( e, value, below );
					if ( value.GetType().IsValueType && !p.IsReadOnly )
						p.SetValue( obj, value );
				}
			}
		}

		/// <summary>
		/// Returns the properties of obj the mask names (all when mask is null) to their defaults.
		/// </summary>
		private static void ResetProperties( object obj, XmlElement mask, int depth, ArrayList visiting )
		{
			visiting.Add( obj );
			foreach ( PropertyDescriptor p in GetProperties( obj, mask ) )
			{
				XmlElement below = SubMask( mask, p.Name );
				if ( HasTextForm( p ) )
				{
					if ( !p.IsReadOnly && p.CanResetValue( obj ) )
						p.ResetValue( obj );
					continue;
				}
				if ( below == null && p.CanResetValue( obj ) )
				{
					p.ResetValue( obj );
					continue;
				}
				object value = p.GetValue( obj );
				if ( !CanFollow( value, depth, visiting ) )
					continue;
				MethodInfo resetMethod = below == null ? value.GetType().GetMethod( "Reset", BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null ) : null;
				if ( resetMethod != null )
					resetMethod.Invoke( value, null );
				else
					ResetProperties( value, below, depth + 1, visiting );
			}
			visiting.Remove( obj );
		}

		#endregion

		#region Helpers

		/// <summary>
		/// The root element of the component's mask, or null when it has none.
		/// </summary>
		private static XmlElement GetMask( object component )
		{
			ISupportPresetSerialization filtered = component as ISupportPresetSerialization;
			XmlDocument doc = filtered == null ? null : filtered.FilterDocument;
			return doc == null ? null : doc.DocumentElement;
		}

		/// <summary>
		/// The mask below the named property: null when the mask takes it whole.
		/// </summary>
		private static XmlElement SubMask( XmlElement mask, string name )
		{
			if ( mask == null )
				return null;
			XmlElement e = Find( mask, name );
			return e != null && HasElements( e ) ? e : null;
		}

		private static XmlElement Find( XmlElement mask, string name )
		{
			foreach ( XmlNode node in mask.ChildNodes )
			{
				if ( node is XmlElement && XmlConvert.DecodeName( node.LocalName ) == name )
					return (XmlElement)node;
			}
			return null;
		}

		private static bool HasElements( XmlElement e )
		{
			foreach ( XmlNode node in e.ChildNodes )
			{
				if ( node is XmlElement )
					return true;
			}
			return false;
		}

		/// <summary>
		/// The properties the mask names, in its order; all browsable, serializable ones when it is null.
		/// </summary>
		private static ArrayList GetProperties( object obj, XmlElement mask )
		{
			PropertyDescriptorCollection all = TypeDescriptor.GetProperties( obj );
			ArrayList list = new ArrayList();
			if ( mask != null )
			{
				foreach ( XmlNode node in mask.ChildNodes )
				{
					PropertyDescriptor p = node is XmlElement ? all[XmlConvert.DecodeName( node.LocalName )] : null;
					if ( p != null )
						list.Add( p );
				}
				return list;
			}
			foreach ( PropertyDescriptor p in all )
			{
				if ( p.IsBrowsable && p.SerializationVisibility != DesignerSerializationVisibility.Hidden )
					list.Add( p );
			}
			return list;
		}

		/// <summary>
		/// Whether the property's value is kept as text: its converter reads and writes strings.
		/// </summary>
		private static bool HasTextForm( PropertyDescriptor p )
		{
			TypeConverter converter = p.Converter;
			return converter != null && converter.CanConvertFrom( typeof( string ) ) && converter.CanConvertTo( typeof( string ) );
		}

		/// <summary>
		/// Whether a value is followed into its own properties: an object (no collection) not already
		/// being visited, not too deep.
		/// </summary>
		private static bool CanFollow( object value, int depth, ArrayList visiting )
		{
			if ( value == null || value is IEnumerable || depth >= MaxDepth )
				return false;
			foreach ( object v in visiting )
			{
				if ( object.ReferenceEquals( v, value ) )
					return false;
			}
			return true;
		}

		#endregion
	}
}
