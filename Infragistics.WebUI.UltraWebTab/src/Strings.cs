#region USING DIRECTIVES

using System;
using Infragistics.WebUI.Shared; 
using System.Resources;
using System.Globalization;

#endregion //USING DIRECTIVES

namespace Infragistics.WebUI.UltraWebTab
{
	/// <summary>
	/// An internal class that provides access to the public language independent resource file.
	/// </summary>
	internal sealed class SR
	{
		ResourceManager resources = null;

		private SR() // marked private so that no one can create an instance of this object
		{
			string name = "Infragistics.WebUI.UltraWebTab.Strings";
			resources = new ResourceManager(name, GetType().Assembly );
		}

		static SR loader = null;

		private static SR GetLoader()
		{
			// Double-checked locking: the type object is locked so that only one thread creates
			// the resource loader, and the outer check skips the lock once the loader exists.
			if (loader == null)
			{
				Type type = typeof(SR) ;

				System.Threading.Monitor.Enter(type) ;

				try
				{
					if (loader == null)
					{
						loader = new SR() ;
					}
				}
				finally
				{
					System.Threading.Monitor.Exit(type) ;
				}
			}
			return loader ;
		}

		/// <summary>
		/// Returns the string of the specified name in the current culture.
		/// </summary>
		/// <param name="name">The string name.</param>
		/// <returns>The resource.</returns>
		public static string GetString( string name )
		{
			return GetString( null, name ) ;
		}

		/// <summary>
		/// Returns the string of the specified name in the current culture
		/// with the args applied in the message.
		/// </summary>
		/// <param name="name">The string name.</param>
		/// <param name="args">A list of paramenters to format within the string.</param>
		/// <returns>The resource.</returns>
		public static string GetString( string name, params object[] args )
		{
			return GetString( null, name, args ) ;
		}

		/// <summary>
		/// Returns the string of the specified name in the specified culture.
		/// </summary>
		/// <param name="culture">A CultureInfo object that represents the specific culture.</param>
		/// <param name="name">The string name.</param>
		/// <returns>The resource.</returns>
		public static string GetString( CultureInfo culture, string name )
		{
			return GetString( culture, name, null ) ;
		}
		
		/// <summary>
		/// Returns the string of the specified name int he specified culture
		/// with the args applied in the message.
		/// </summary>
		/// <param name="culture">A CultureInfo object that represents the specific culture.</param>
		/// <param name="name">The string name.</param>
		/// <param name="args">A list of paramenters to format within the string.</param>
		/// <returns>The resource.</returns>
		public static string GetString( CultureInfo culture, string name, params object[] args )
		{
			SR sys = GetLoader();

			if ( sys == null )
			{
				return null ;
			}

			// A null culture means the current UI culture. A missing name gives null, and then
			// Format is skipped only when there are no args.
			string message = sys.resources.GetString( name, culture );

			if ( args != null && args.Length > 0 )
			{
				message = string.Format( message, args );
			}

			return message ;
		}

	}

	/// <summary>
	/// Identifies the category associated with a property or event.
	/// </summary>
	[AttributeUsage( AttributeTargets.All )]
	internal sealed class LocalizedCategoryAttribute : System.ComponentModel.CategoryAttribute
	{
		///<summary> 
		///  LocalizedCategoryAttribute Constructor
		///</summary>
		///<param name='category'> The resource string </param>
		public LocalizedCategoryAttribute( string category ) : base ( category )
		{}

		///<summary>
		///  GetLocalizedString
		///</summary>
		///<param name='value'> The resource string </param>
		protected override string GetLocalizedString(string value)
		{
			return SR.GetString(value);
		}
	}

	/// <summary>
	/// Identifies the description associated with a property or event.
	/// </summary>
	[AttributeUsage( AttributeTargets.All )]
	internal sealed class LocalizedDescriptionAttribute : System.ComponentModel.DescriptionAttribute
	{
		bool _loaded = false;

		/// <summary>
		/// LocalizedDescriptionAttribute Constructor.
		/// </summary>
		/// <param name="description">the resource string</param>
		public LocalizedDescriptionAttribute( string description ) : base ( description )
		{}

		/// <summary>
		/// Gets the description stored in this attribute.
		/// </summary>
		/// <value>The description string.</value>
		public override string Description
		{
			get
			{
				// The resource is looked up once, on first read. After that the localized text
				// replaces the key stored by the constructor.
				if ( !this._loaded ) 
				{
					this._loaded = true ; 
					// base.Description still holds the resource key at this point, so it is used
					// as the name for the lookup.
					DescriptionValue = SR.GetString ( base.Description ) ;
				}
				return base.Description ;
			}
		}
	}
}
