using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// The four sides of a padding or a margin. The values live in the StateBag of the style that
	/// owns the rectangle (keys Name + side), so they are kept in view state with that style.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Rectangle
	{
		private StateBag bag;
		private string name;

		/// <summary>
		/// A rectangle kept in the given StateBag; name is the CSS property it stands for
		/// ("padding" or "margin").
		/// </summary>
		public Rectangle(StateBag bag, string name)
		{
			this.bag = bag;
			this.name = name;
		}

		/// <summary>
		/// The CSS property the rectangle stands for: "padding" or "margin".
		/// </summary>
		[Browsable(false)]
		public string Name
		{
			get { return this.name; }
		}

		private Unit Get(string side)
		{
			object o = this.bag[this.name + side];
			return o is Unit ? (Unit)o : Unit.Empty;
		}

		private void Set(string side, Unit value)
		{
			if (value.IsEmpty)
				this.bag.Remove(this.name + side);
			else
				this.bag[this.name + side] = value;
		}

		/// <summary>Top side.</summary>
		[NotifyParentProperty(true)]
		public Unit Top
		{
			get { return Get("Top"); }
			set { Set("Top", value); }
		}

		/// <summary>Right side.</summary>
		[NotifyParentProperty(true)]
		public Unit Right
		{
			get { return Get("Right"); }
			set { Set("Right", value); }
		}

		/// <summary>Bottom side.</summary>
		[NotifyParentProperty(true)]
		public Unit Bottom
		{
			get { return Get("Bottom"); }
			set { Set("Bottom", value); }
		}

		/// <summary>Left side.</summary>
		[NotifyParentProperty(true)]
		public Unit Left
		{
			get { return Get("Left"); }
			set { Set("Left", value); }
		}

		/// <summary>
		/// True when no side is set.
		/// </summary>
		public bool IsEmpty()
		{
			return Top.IsEmpty && Right.IsEmpty && Bottom.IsEmpty && Left.IsEmpty;
		}

		/// <summary>
		/// Clears all four sides.
		/// </summary>
		public void Reset()
		{
			Top = Right = Bottom = Left = Unit.Empty;
		}

		/// <summary>
		/// Copies the sides set in src.
		/// </summary>
		internal void CopyFrom(Rectangle src)
		{
			if (!src.Top.IsEmpty) Top = src.Top;
			if (!src.Right.IsEmpty) Right = src.Right;
			if (!src.Bottom.IsEmpty) Bottom = src.Bottom;
			if (!src.Left.IsEmpty) Left = src.Left;
		}
	}
}
