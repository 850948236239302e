using System;

namespace Infragistics.WebUI.UltraWebTab
{
	/// <summary>
	/// An item between tabs: a gap, text or image that cannot be selected. Separators are not
	/// counted by tab indexes.
	/// </summary>
	public class TabSeparator : TabItem
	{
		/// <summary>
		/// A separator (markup &lt;igtab:TabSeparator/&gt;).
		/// </summary>
		public TabSeparator() {}

		internal TabSeparator(string text, bool isTrack) : base(text, isTrack) {}
	}
}
