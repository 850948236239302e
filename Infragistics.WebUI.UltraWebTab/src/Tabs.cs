using System;
using System.Collections;
using System.Web.UI;

namespace Infragistics.WebUI.UltraWebTab
{
	/// <summary>
	/// The items of the tab strip: tabs and separators in display order. A tab index counts only
	/// the Tab items; a collection index counts every item.
	/// The view state holds each item's state. Once items were added, inserted or removed after
	/// tracking began, the whole list is saved (kind and full state of every item) and rebuilt on
	/// load.
	/// </summary>
	public class Tabs : IList, IStateManager
	{
		private ArrayList items = new ArrayList();
		private UltraWebTab owner;
		private bool isTrackingViewState = false;
		private bool rebuild = false;

		/// <summary>
		/// An empty collection.
		/// </summary>
		public Tabs()
		{
		}

		#region Owner

		internal void SetOwner(UltraWebTab owner)
		{
			this.owner = owner;
			foreach (TabItem item in this.items)
				item.owner = owner;
		}

		private void Attach(TabItem item)
		{
			if (item == null)
				throw new ArgumentNullException("item");
			item.owner = this.owner;
			if (this.owner != null)
				this.owner.templateModified = true;
			if (this.isTrackingViewState)
			{
				item.TrackViewState();
				this.rebuild = true;
			}
		}

		#endregion

		#region Items

		/// <summary>
		/// The item at the collection index.
		/// </summary>
		public TabItem this[int index]
		{
			get { return (TabItem)this.items[index]; }
			set
			{
				Attach(value);
				this.items[index] = value;
			}
		}

		/// <summary>
		/// The number of items (tabs and separators).
		/// </summary>
		public int Count
		{
			get { return this.items.Count; }
		}

		/// <summary>
		/// Adds an item at the end and returns its collection index.
		/// </summary>
		public int Add(TabItem item)
		{
			Attach(item);
			return this.items.Add(item);
		}

		/// <summary>
		/// Inserts an item at the collection index.
		/// </summary>
		public void Insert(int index, TabItem item)
		{
			Attach(item);
			this.items.Insert(index, item);
		}

		/// <summary>
		/// Removes the item.
		/// </summary>
		public void Remove(TabItem item)
		{
			int index = this.items.IndexOf(item);
			if (index >= 0)
				RemoveAt(index);
		}

		/// <summary>
		/// Removes the item at the collection index.
		/// </summary>
		public void RemoveAt(int index)
		{
			this.items.RemoveAt(index);
			if (this.isTrackingViewState)
				this.rebuild = true;
		}

		/// <summary>
		/// Removes every item.
		/// </summary>
		public void Clear()
		{
			this.items.Clear();
			if (this.isTrackingViewState)
				this.rebuild = true;
		}

		/// <summary>
		/// The collection index of the item, or -1.
		/// </summary>
		public int IndexOf(TabItem item)
		{
			return this.items.IndexOf(item);
		}

		/// <summary>
		/// Enumerates the items in display order.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return this.items.GetEnumerator();
		}

		#endregion

		#region Tab indexes

		/// <summary>
		/// The tab with the tab index (separators are not counted), or null when out of range.
		/// </summary>
		public Tab GetTab(int tabIndex)
		{
			int index = ConvertTabIndexToCollectionIndex(tabIndex);
			return index < 0 ? null : (Tab)this.items[index];
		}

		/// <summary>
		/// The tab index of the tab (separators are not counted), or -1 when it is not here.
		/// </summary>
		public int GetTabIndex(Tab tab)
		{
			int tabIndex = 0;
			foreach (object item in this.items)
			{
				if (item == tab)
					return tabIndex;
				if (item is Tab)
					tabIndex++;
			}
			return -1;
		}

		/// <summary>
		/// The collection index of the tab with the tab index; negative when there is none.
		/// </summary>
		public int ConvertTabIndexToCollectionIndex(int tabIndex)
		{
			if (tabIndex < 0)
				return -1;
			for (int index = 0; index < this.items.Count; index++)
			{
				if (this.items[index] is Tab && tabIndex-- == 0)
					return index;
			}
			return -1;
		}

		#endregion

		#region IList

		bool IList.IsFixedSize { get { return false; } }

		bool IList.IsReadOnly { get { return false; } }

		object IList.this[int index]
		{
			get { return this[index]; }
			set { this[index] = (TabItem)value; }
		}

		int IList.Add(object value)
		{
			return Add((TabItem)value);
		}

		bool IList.Contains(object value)
		{
			return this.items.Contains(value);
		}

		int IList.IndexOf(object value)
		{
			return this.items.IndexOf(value);
		}

		void IList.Insert(int index, object value)
		{
			Insert(index, (TabItem)value);
		}

		void IList.Remove(object value)
		{
			Remove(value as TabItem);
		}

		bool ICollection.IsSynchronized { get { return false; } }

		object ICollection.SyncRoot { get { return this; } }

		void ICollection.CopyTo(Array array, int index)
		{
			this.items.CopyTo(array, index);
		}

		#endregion

		#region IStateManager

		bool IStateManager.IsTrackingViewState
		{
			get { return this.isTrackingViewState; }
		}

		void IStateManager.TrackViewState()
		{
			if (this.isTrackingViewState)
				return;
			this.isTrackingViewState = true;
			foreach (TabItem item in this.items)
				item.TrackViewState();
		}

		/// <summary>
		/// Per-item states (object[]), or after additions/removals a Pair of the item kinds
		/// (bool[], true for a Tab) and the items' full states. Null when nothing is to be saved.
		/// </summary>
		object IStateManager.SaveViewState()
		{
			int count = this.items.Count;
			object[] states = new object[count];
			if (this.rebuild)
			{
				bool[] isTab = new bool[count];
				for (int i = 0; i < count; i++)
				{
					TabItem item = (TabItem)this.items[i];
					item.SetDirty();
					isTab[i] = item is Tab;
					states[i] = item.SaveViewState();
				}
				return new Pair(isTab, states);
			}

			bool any = false;
			for (int i = 0; i < count; i++)
			{
				states[i] = ((TabItem)this.items[i]).SaveViewState();
				if (states[i] != null)
					any = true;
			}
			return any ? states : null;
		}

		void IStateManager.LoadViewState(object savedState)
		{
			if (savedState is Pair)
			{
				bool[] isTab = ((Pair)savedState).First as bool[];
				object[] states = ((Pair)savedState).Second as object[];
				if (isTab == null || states == null)
					return;
				// Items already here (made again by the page) are kept where the kind matches, so
				// their templates and pane controls stay; the others are made anew.
				ArrayList old = this.items;
				this.items = new ArrayList();
				for (int i = 0; i < isTab.Length; i++)
				{
					TabItem item = i < old.Count && (old[i] is Tab) == isTab[i] ? (TabItem)old[i] : null;
					if (item == null)
						item = isTab[i] ? (TabItem)new Tab(null, this.isTrackingViewState) : new TabSeparator(null, this.isTrackingViewState);
					item.owner = this.owner;
					this.items.Add(item);
					if (i < states.Length && states[i] != null)
						item.LoadViewState(states[i]);
					if (item is Tab)
						((Tab)item).Restore();
				}
				if (this.owner != null)
					this.owner.templateModified = true;
				this.rebuild = true;
				return;
			}

			object[] itemStates = savedState as object[];
			if (itemStates == null)
				return;
			for (int i = 0; i < itemStates.Length && i < this.items.Count; i++)
			{
				if (itemStates[i] != null)
					((TabItem)this.items[i]).LoadViewState(itemStates[i]);
			}
		}

		#endregion
	}
}
