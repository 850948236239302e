/*
 * Holds assembly-qualified type names and resource names as constants, so attributes such as
 * Editor in other files can name design-time types by string.
 */
using System;

namespace Infragistics.WebUI.UltraWebTab
{
	internal class AssemblyRef
	{
		public const string Design = "Infragistics.WebUI.Design.v4.3, Version=4.3.20043.27, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";

		public const string Designer = "Infragistics.WebUI.UltraWebTab.Design.UltraTabDesigner, " + "Infragistics.WebUI.UltraWebTab.v4.3.Design, Version=4.3.20043.27, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";

		/// <summary>
		/// StyleEditor is built from Design, so changing the Design string also changes the
		/// assembly this editor is loaded from.
		/// </summary>
		public const string StyleEditor = "Infragistics.WebUI.Design.StyleEditor, " + Design;


		public const string AssemblyFileName = "Infragistics.WebUI.UltraWebTab.v4.3";
		public const string BaseResourceName = "Infragistics.WebUI.UltraWebTab.Strings";

	}
}
