/*
 * Holds constant names that the control code uses to find its resource strings and its design-time
 * assemblies by full assembly name.
 */
using System;

namespace Infragistics.WebUI.UltraWebChart
{
	internal class AssemblyRef
	{
		/// <summary>
		/// SR builds its ResourceManager from this base name with the assembly that contains SR.
		/// </summary>
		public const string	BaseResourceName		= "Infragistics.WebUI.UltraWebChart.Strings";
		public const string	CommonDesignDll			= "Infragistics.WebUI.Design.v4.3, Version=4.3.20043.27, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
        public const string ChartDesignDll			= "Infragistics.UltraChart.v4.3.Design, Version=4.3.20043.27, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
    }
}
