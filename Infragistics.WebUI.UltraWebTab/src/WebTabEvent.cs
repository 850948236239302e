#region Using directives

using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

#endregion

namespace Infragistics.WebUI.UltraWebTab
{
	#region WebTabEvent Class

	/// <summary>
	/// WebTabEvent is used when Tab events are generated
	/// </summary>
	public class WebTabEvent : System.EventArgs
	{
		/// <summary>
		/// The Tab that was used in the event
		/// </summary>
		private Tab		tab;
		/// <summary>
		/// The Tab that was selected before the event
		/// </summary>
		private Tab		previousSelectedTab;

		/// <summary>
		/// WebTabEvent constructor.
		/// </summary>
		/// <param name="tab">
		/// The selected tab.
		/// </param>
		/// <param name="previousSelectedTab">
		/// The previous selected tab.
		/// </param>
		internal WebTabEvent( Tab tab, Tab previousSelectedTab)
		{
			// Either tab may be null; only Data guards against a null tab, while Tab and
			// PreviousSelectedTab return the stored reference as given.
			this.tab = tab;
			this.previousSelectedTab = previousSelectedTab;
		}

		/// <summary>
		/// Returns the selected tab.
		/// </summary>
		public Tab Tab
		{
			get { return tab; }
		}

		/// <summary>
		/// Returns the previous selected tab.
		/// </summary>
		public Tab PreviousSelectedTab
		{
			get { return previousSelectedTab; }
		}

		/// <summary>
		/// Returns the data with the Tab.
		/// </summary>
		public Object Data
		{
			get 
			{ 
				// Data is null when no tab was given, otherwise the tab's Tag.
				if ( tab != null )	return tab.Tag;
				return null;
			}
		}
	}

	#endregion
}
