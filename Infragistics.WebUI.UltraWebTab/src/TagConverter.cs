using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Web.UI.WebControls;
using System.Web.Util;
using Infragistics.WebUI.Shared;
using System.Reflection;


namespace Infragistics.WebUI.UltraWebTab
{
    /// <summary>
    /// Defines a custom conversion class used to convert a custom Tabctrl item data to a string for serialization.
    /// </summary>
	public class TagConverter : TypeConverter 
	{
        /// <summary>
        /// Returns a flag whether converting from a specified source type to a property of this type is supported.
        /// </summary>
        /// <param name="context">Provides the formatting context for a type converter.</param>
        /// <param name="sourceType">The type of the source type being converted from.</param>
        /// <returns>
        /// True if the conversion can be performed; otherwise False.
        /// </returns>
        public override bool CanConvertFrom( ITypeDescriptorContext context, Type sourceType )
        {
            // Only strings are accepted as the source. Any other source type goes to the base
            // converter.
            if ( sourceType == typeof( string ) )
            {
                return true;
            }
            return base.CanConvertFrom( context, sourceType );
        }


        /// <summary>
        /// Converts the given value to the type of this converter.
        /// </summary>
        /// <param name="context">A format context.</param>
        /// <param name="culture">A culture info.</param>
        /// <param name="value">A type of the value being converted.</param>
        /// <returns>
        /// The object that represents the converted value.
        /// </returns>
        public override object ConvertFrom( ITypeDescriptorContext context, CultureInfo culture, object value )
        {
            if ( value != null && value is string )
            {
                return (string)value;
            }
            return base.ConvertFrom( context, culture, value );
        }


        /// <summary>
        /// Converts the specified value object to another type.
        /// </summary>
        /// <param name="context">Provides the formatting context for a type converter.</param>
        /// <param name="culture">Runtime culture information used by a type converter.</param>
        /// <param name="value">The value that is being converted.</param>
        /// <param name="destinationType">The type of the results of the conversion.</param>
        /// <returns>
        /// The conversion result.
        /// </returns>
        public override object ConvertTo( ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType )
        {
            // For a string target, the value gives its ToString() text. A null value gives "".
            if ( destinationType == typeof( string ) )
            {
                if ( value != null )
                {
                    return value.ToString();
                }
                return "";
            }
            if ( destinationType == typeof( InstanceDescriptor ) )
            {
                // Design-time serialization writes the tag as new string(char[]) built from the
                // value's ToString(). value is dereferenced here, so it has to be non-null.
                ConstructorInfo constructor = typeof( string ).GetConstructor( new Type[] { typeof( char[] ) } );
                string s = value.ToString();
                return new InstanceDescriptor( constructor, new object[] { s.ToCharArray() } );
            }
            return base.ConvertTo( context, culture, value, destinationType );
        }


        /// <summary>
        /// Determines whether converting from the current type to the given type is feasible or not.
        /// </summary>
        /// <param name="context">An object to provide the context.</param>
        /// <param name="destinationType">A type of the object to be checked.</param>
        /// <returns>
        /// True if the object of the given type can be converted to the current <see cref="Type"/> type object; 
        /// otherwise, False.
        /// </returns>
        public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType )
        {
            // InstanceDescriptor is declared as supported, so designers can emit code for the tag.
            if ( destinationType == typeof( InstanceDescriptor ) )
            {
                return true;
            }
            return base.CanConvertTo( context, destinationType );
        }

	}

}
