using System;
using System.Resources;

namespace Infragistics.WebUI.WebSchedule
{
	/// <summary>
	/// Obtains strings from the part's resource, AssemblyRef.BaseResourceName ("Infragistics.WebUI.WebSchedule.strings"); the
	/// WebDropDown namespace's localized attributes read it too.
	/// </summary>
	internal sealed class SR
	{
		private static SR loader = null;

		private ResourceManager resources;

		private SR()
		{
			resources = new ResourceManager( AssemblyRef.BaseResourceName, typeof(SR).Assembly );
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
			return GetLoader().resources.GetString( name, null );
		}
	}
}
