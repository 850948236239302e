namespace Infragistics.WebUI.WebDataInput
{	
	using System.Resources;
	using System.Reflection;
	using System.Globalization;
	
	/// <summary>
	/// Obtains strings from the Strings resource.
	/// </summary>
	/// <remarks>
	///	Usage:
	///		//Retrieve a value
	///		SR.GetString(SR.MyString);
	///		
	///		//Retrieve a value with formatting
	///		SR.GetString(SR.MyFormatString, param1);
	///
	///		//Retrieve a value with formatting and a specific culture.
	///		SR.GetString(CultureInfo.CurrentCulture, SR.MyFormatString, param1, param2);
	/// </remarks>
	internal sealed class SR 
	{
		/// <summary>
		/// Single shared loader, created on first use under a lock with a double check.
		/// </summary>
		private static SR loader = null;

		private ResourceManager resources;

		private SR() {
			resources = new ResourceManager( "Infragistics.WebUI.WebDataInput.Strings", 
				typeof(SR).Assembly );
		}

		private static SR GetLoader() {
			if ( loader == null ) {
				lock ( typeof( SR ) ) {
					if ( loader == null )
						loader = new SR();
				}
			}
			return loader;
		}

		public static string GetString(string name) {
			return GetString( null, name );
		}

		public static string GetString(string name, params object[] args) {
			return GetString( null, name, args );
		}

		/// <summary>
		/// Passing null args skips formatting, so literal braces in the resource survive.
		/// </summary>
		public static string GetString(CultureInfo culture, string name) {
			return GetString( culture, name, null );
		}

		/// <summary>
		/// A null culture makes ResourceManager use the current UI culture. A missing name returns
		/// null, which string.Format would reject when args are given.
		/// </summary>
		public static string GetString(CultureInfo culture, string name, params object[] args) {
			SR sys = GetLoader();
			if ( sys == null )
				return null;
			string res = sys.resources.GetString( name, culture );

			if ( args != null && args.Length > 0 ) {
				res = string.Format( res, args );
			}

			return res;
		}
	}
}
