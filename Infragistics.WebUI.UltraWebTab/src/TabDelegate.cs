#region using directives

using System;

#endregion

namespace Infragistics.WebUI.UltraWebTab
{
	#region TabClickEventHandler

	/// <summary>
	/// Delegate for TabClick event
	/// </summary>
	public delegate void TabClickEventHandler(object sender, WebTabEvent e);

	#endregion
}
