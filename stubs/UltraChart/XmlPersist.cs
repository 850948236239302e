// Stand-in for the chart engine (plain, draws the bound data into a bitmap): layout persistence. Saves
// the settings of a chart object that differ from their defaults as XML and loads them back.
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Xml;
using Infragistics.UltraChart.Resources.Serialization;

namespace Infragistics.UltraChart.Resources
{
	/// <summary>
	/// Writes and reads layouts: &lt;Layout&gt; with a &lt;Property name=".."&gt;text&lt;/Property&gt; per
	/// changed setting and an &lt;Object name=".."&gt; per contained object (DesignerSerializationVisibility.Content).
	/// </summary>
	public class XmlPersist
	{
		private XmlPersist()
		{
		}

		public static void Persist( object component, string filePath )
		{
			using ( StreamWriter writer = new StreamWriter( filePath ) )
				Persist( component, writer );
		}

		public static void Persist( object component, TextWriter textWriter )
		{
			XmlTextWriter writer = new XmlTextWriter( textWriter );
			writer.Formatting = Formatting.Indented;
			Persist( component, writer );
			writer.Flush();
		}

		public static void Persist( object component, XmlTextWriter writer )
		{
			LayoutXml.Write( component, writer );
		}

		public static void UnPersist( object component, string filePath )
		{
			using ( StreamReader reader = new StreamReader( filePath ) )
				UnPersist( component, reader );
		}

		public static void UnPersist( object component, StreamReader streamReader )
		{
			XmlTextReader reader = new XmlTextReader( streamReader );
			reader.XmlResolver = null;
			UnPersist( component, reader );
		}

		public static void UnPersist( object component, XmlTextReader reader )
		{
			LayoutXml.Read( component, reader );
		}
	}
}

namespace Infragistics.UltraChart.Resources.Serialization
{
	/// <summary>
	/// The layout format of XmlPersist.
	/// </summary>
	internal class LayoutXml
	{
		internal static void Write( object component, XmlTextWriter writer )
		{
			writer.WriteStartElement( "Layout" );
			writer.WriteAttributeString( "type", component.GetType().FullName );
			WriteObject( component, writer, 0 );
			writer.WriteEndElement();
			writer.Flush();
		}

		internal static void Read( object component, XmlTextReader reader )
		{
			XmlDocument document = new XmlDocument();
			document.Load( reader );
			ReadObject( component, document.DocumentElement );
		}

		private static void WriteObject( object component, XmlWriter writer, int depth )
		{
			if ( depth > 8 )
				return;

			foreach ( PropertyDescriptor property in TypeDescriptor.GetProperties( component ) )
			{
				DesignerSerializationVisibility kind = Visibility( property );
				if ( kind == DesignerSerializationVisibility.Hidden )
					continue;

				object value;
				try
				{
					value = property.GetValue( component );
				}
				catch ( Exception )
				{
					continue;
				}

				if ( kind == DesignerSerializationVisibility.Content )
				{
					if ( null == value || value.GetType().IsPrimitive || value is string )
						continue;
					writer.WriteStartElement( "Object" );
					writer.WriteAttributeString( "name", property.Name );
					WriteObject( value, writer, depth + 1 );
					writer.WriteEndElement();
				}
				else if ( !property.IsReadOnly && IsText( property ) && property.ShouldSerializeValue( component ) )
				{
					writer.WriteStartElement( "Property" );
					writer.WriteAttributeString( "name", property.Name );
					if ( null == value )
						writer.WriteAttributeString( "null", "true" );
					else
						writer.WriteString( property.Converter.ConvertToString( null, CultureInfo.InvariantCulture, value ) );
					writer.WriteEndElement();
				}
			}
		}

		private static void ReadObject( object component, XmlElement element )
		{
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties( component );
			foreach ( XmlNode node in element.ChildNodes )
			{
				XmlElement child = node as XmlElement;
				if ( null == child )
					continue;

				PropertyDescriptor property = properties[child.GetAttribute( "name" )];
				if ( null == property )
					continue;

				if ( child.Name == "Object" )
				{
					object inner = property.GetValue( component );
					if ( null != inner )
						ReadObject( inner, child );
				}
				else if ( child.Name == "Property" && !property.IsReadOnly )
				{
					if ( child.GetAttribute( "null" ) == "true" )
						property.SetValue( component, null );
					else
						property.SetValue( component, property.Converter.ConvertFromString( null, CultureInfo.InvariantCulture, child.InnerText ) );
				}
			}
		}

		private static DesignerSerializationVisibility Visibility( PropertyDescriptor property )
		{
			DesignerSerializationVisibilityAttribute attribute = (DesignerSerializationVisibilityAttribute)property.Attributes[typeof( DesignerSerializationVisibilityAttribute )];
			return null == attribute ? DesignerSerializationVisibility.Visible : attribute.Visibility;
		}

		private static bool IsText( PropertyDescriptor property )
		{
			TypeConverter converter = property.Converter;
			return null != converter && property.PropertyType != typeof( object )
				&& converter.CanConvertTo( typeof( string ) ) && converter.CanConvertFrom( typeof( string ) );
		}
	}
}
