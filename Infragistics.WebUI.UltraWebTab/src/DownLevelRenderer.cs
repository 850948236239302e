using System;

namespace Infragistics.WebUI.UltraWebTab
{
	/// <summary>
	/// Renderer for browsers that get no client script: the DHTML renderer's no-script path
	/// (inline styles, tab clicks post back).
	/// </summary>
	internal class DownLevelRenderer : DhtmlRenderer
	{
		public DownLevelRenderer(RenderProps props)
			: base (props)
		{
			upLevel = false;
		}
	}
}
