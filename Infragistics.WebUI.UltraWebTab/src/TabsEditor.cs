using System;
using System.ComponentModel.Design;

namespace Infragistics.WebUI.UltraWebTab
{
	/// <summary>
	/// Designer editor of the Tabs collection: adds, removes and orders tabs and separators.
	/// </summary>
	public class TabsEditor : CollectionEditor
	{
		/// <summary>
		/// An editor for a collection of the given type.
		/// </summary>
		public TabsEditor(Type type) : base(type)
		{
		}

		/// <summary>
		/// The kinds of item the editor creates: Tab and TabSeparator.
		/// </summary>
		protected override Type[] CreateNewItemTypes()
		{
			return new Type[] { typeof(Tab), typeof(TabSeparator) };
		}
	}
}
