using System;
using System.Resources;
using System.Globalization;

namespace Infragistics.WebUI.WebDropDown
{
	/// <summary>
	/// Obtains strings from this namespace's resource, "Infragistics.WebUI.WebDropDown.Strings".
	/// </summary>
	internal sealed class SR
	{
		private static SR loader = null;

		private ResourceManager resources;

		private SR()
		{
			resources = new ResourceManager( "Infragistics.WebUI.WebDropDown.Strings", typeof(SR).Assembly );
		}

		private static SR GetLoader()
		{
			if ( loader == null )
			{
				lock ( typeof( SR ) )
				{
					if ( loader == null )
						loader = new SR();
				}
			}
			return loader;
		}

		/// <summary>
		/// Returns the string of the specified name in the current UI culture, or null when the
		/// resource holds no such name.
		/// </summary>
		public static string GetString(string name)
		{
			return GetString( name, null );
		}

		/// <summary>
		/// Returns the string of the specified name with the args formatted into it.
		/// </summary>
		public static string GetString(string name, params object[] args)
		{
			string res = GetLoader().resources.GetString( name, null );

			if ( res != null && args != null && args.Length > 0 )
				res = string.Format( CultureInfo.CurrentCulture, res, args );

			return res;
		}
	}
}
