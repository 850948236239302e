#region USING DIRECTIVES

using System;
using System.Resources;
using System.Globalization;

#endregion //USING DIRECTIVES

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// Provides access to the shared library's language independent resource file
	/// ("Infragistics.WebUI.Shared.Strings").
	/// </summary>
	public sealed class SR
	{
		ResourceManager resources = null;

		private SR() // marked private so that no one can create an instance of this object
		{
			string name = "Infragistics.WebUI.Shared.Strings";
			resources = new ResourceManager(name, GetType().Assembly );
		}

		static SR loader = null;

		private static SR GetLoader()
		{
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
			return GetString( name, null ) ;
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
			SR sys = GetLoader();

			string message = sys.resources.GetString( name, null );

			if ( message != null && args != null && args.Length > 0 )
			{
				message = string.Format( CultureInfo.CurrentCulture, message, args );
			}

			return message ;
		}
	}
}
