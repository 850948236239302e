using System;
using System.Resources;

namespace Infragistics.WebUI.CalcEngine
{
	/// <summary>
	/// Gives the calc engine's strings from its embedded resource "Infragistics.WebUI.CalcEngine.Strings".
	/// </summary>
	internal sealed class UCSR
	{
		private static ResourceManager resources = new ResourceManager( "Infragistics.WebUI.CalcEngine.Strings", typeof( UCSR ).Assembly );

		private UCSR()
		{
		}

		/// <summary>
		/// Returns the string of the specified name in the current UI culture, or null when there is none.
		/// </summary>
		/// <param name="name">The string name.</param>
		/// <returns>The string.</returns>
		public static string GetString( string name )
		{
			return resources.GetString( name );
		}
	}
}
