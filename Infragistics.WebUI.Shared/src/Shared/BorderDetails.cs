using System;
using System.ComponentModel;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// Colour, width and style of each side of a border, laid over the style's overall border.
	/// The values live in the StateBag of the style that owns them, so they are kept in view state
	/// with that style.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class BorderDetails
	{
		private StateBag bag;

		/// <summary>
		/// Border details kept in the given StateBag.
		/// </summary>
		public BorderDetails(StateBag bag)
		{
			this.bag = bag;
		}

		private Color GetColor(string key)
		{
			object o = this.bag["BorderColor" + key];
			return o is Color ? (Color)o : Color.Empty;
		}

		private void SetColor(string key, Color value)
		{
			if (value.IsEmpty)
				this.bag.Remove("BorderColor" + key);
			else
				this.bag["BorderColor" + key] = value;
		}

		private Unit GetWidth(string key)
		{
			object o = this.bag["BorderWidth" + key];
			return o is Unit ? (Unit)o : Unit.Empty;
		}

		private void SetWidth(string key, Unit value)
		{
			if (value.IsEmpty)
				this.bag.Remove("BorderWidth" + key);
			else
				this.bag["BorderWidth" + key] = value;
		}

		private BorderStyle GetStyle(string key)
		{
			object o = this.bag["BorderStyle" + key];
			return o is BorderStyle ? (BorderStyle)o : BorderStyle.NotSet;
		}

		private void SetStyle(string key, BorderStyle value)
		{
			if (value == BorderStyle.NotSet)
				this.bag.Remove("BorderStyle" + key);
			else
				this.bag["BorderStyle" + key] = value;
		}

		#region Top

		/// <summary>Colour of the top side.</summary>
		[NotifyParentProperty(true)]
		public Color ColorTop { get { return GetColor("Top"); } set { SetColor("Top", value); } }

		/// <summary>Width of the top side.</summary>
		[NotifyParentProperty(true)]
		public Unit WidthTop { get { return GetWidth("Top"); } set { SetWidth("Top", value); } }

		/// <summary>Style of the top side.</summary>
		[NotifyParentProperty(true), DefaultValue(BorderStyle.NotSet)]
		public BorderStyle StyleTop { get { return GetStyle("Top"); } set { SetStyle("Top", value); } }

		#endregion

		#region Right

		/// <summary>Colour of the right side.</summary>
		[NotifyParentProperty(true)]
		public Color ColorRight { get { return GetColor("Right"); } set { SetColor("Right", value); } }

		/// <summary>Width of the right side.</summary>
		[NotifyParentProperty(true)]
		public Unit WidthRight { get { return GetWidth("Right"); } set { SetWidth("Right", value); } }

		/// <summary>Style of the right side.</summary>
		[NotifyParentProperty(true), DefaultValue(BorderStyle.NotSet)]
		public BorderStyle StyleRight { get { return GetStyle("Right"); } set { SetStyle("Right", value); } }

		#endregion

		#region Bottom

		/// <summary>Colour of the bottom side.</summary>
		[NotifyParentProperty(true)]
		public Color ColorBottom { get { return GetColor("Bottom"); } set { SetColor("Bottom", value); } }

		/// <summary>Width of the bottom side.</summary>
		[NotifyParentProperty(true)]
		public Unit WidthBottom { get { return GetWidth("Bottom"); } set { SetWidth("Bottom", value); } }

		/// <summary>Style of the bottom side.</summary>
		[NotifyParentProperty(true), DefaultValue(BorderStyle.NotSet)]
		public BorderStyle StyleBottom { get { return GetStyle("Bottom"); } set { SetStyle("Bottom", value); } }

		#endregion

		#region Left

		/// <summary>Colour of the left side.</summary>
		[NotifyParentProperty(true)]
		public Color ColorLeft { get { return GetColor("Left"); } set { SetColor("Left", value); } }

		/// <summary>Width of the left side.</summary>
		[NotifyParentProperty(true)]
		public Unit WidthLeft { get { return GetWidth("Left"); } set { SetWidth("Left", value); } }

		/// <summary>Style of the left side.</summary>
		[NotifyParentProperty(true), DefaultValue(BorderStyle.NotSet)]
		public BorderStyle StyleLeft { get { return GetStyle("Left"); } set { SetStyle("Left", value); } }

		#endregion

		/// <summary>
		/// Clears every side.
		/// </summary>
		public void Reset()
		{
			foreach (string side in Sides)
			{
				this.bag.Remove("BorderColor" + side);
				this.bag.Remove("BorderWidth" + side);
				this.bag.Remove("BorderStyle" + side);
			}
		}

		/// <summary>
		/// True when no side has a colour, width or style.
		/// </summary>
		public bool IsEmpty()
		{
			foreach (string side in Sides)
			{
				if (this.bag["BorderColor" + side] != null || this.bag["BorderWidth" + side] != null
					|| this.bag["BorderStyle" + side] != null)
					return false;
			}
			return true;
		}

		internal static readonly string[] Sides = new string[] { "Top", "Right", "Bottom", "Left" };

		/// <summary>
		/// Colour, width and style of one side ("Top", "Right", "Bottom" or "Left").
		/// </summary>
		internal void GetSide(string side, out Color color, out Unit width, out BorderStyle style)
		{
			color = GetColor(side);
			width = GetWidth(side);
			style = GetStyle(side);
		}

		/// <summary>
		/// Copies the values set in src.
		/// </summary>
		internal void CopyFrom(BorderDetails src)
		{
			foreach (string side in Sides)
			{
				Color c = src.GetColor(side);
				if (!c.IsEmpty) SetColor(side, c);
				Unit u = src.GetWidth(side);
				if (!u.IsEmpty) SetWidth(side, u);
				BorderStyle b = src.GetStyle(side);
				if (b != BorderStyle.NotSet) SetStyle(side, b);
			}
		}
	}
}
