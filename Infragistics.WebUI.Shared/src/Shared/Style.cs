using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// A web style with the extra properties the controls render: custom CSS rules, border
	/// details per side, padding, margin, background image and cursor. The extras live in the
	/// style's own view state beside the standard properties.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Style : System.Web.UI.WebControls.Style
	{
		internal const string CustomRulesKey = "CustomRules";
		internal const string BackgroundImageKey = "BackgroundImage";
		internal const string CursorKey = "Cursor";

		private BorderDetails borderDetails;
		private Rectangle padding;
		private Rectangle margin;
		private Control designerOwner;
		private string designerProperty;

		/// <summary>
		/// A style that does not track view state yet.
		/// </summary>
		public Style() : base()
		{
		}

		/// <summary>
		/// A style that starts tracking view state at once when track is true.
		/// </summary>
		public Style(bool track) : base()
		{
			if (track)
				TrackViewState();
		}

		#region Extra properties

		/// <summary>
		/// Further CSS declarations ("name:value;name:value") added to the rendered style. Never null.
		/// </summary>
		[NotifyParentProperty(true), DefaultValue("")]
		public string CustomRules
		{
			get
			{
				string s = ViewState[CustomRulesKey] as string;
				return s == null ? String.Empty : s;
			}
			set
			{
				SetExtra(CustomRulesKey, value == null || value.Length == 0 ? null : value);
			}
		}

		/// <summary>
		/// The URL of the background image. Never null.
		/// </summary>
		[NotifyParentProperty(true), DefaultValue("")]
		public string BackgroundImage
		{
			get
			{
				string s = ViewState[BackgroundImageKey] as string;
				return s == null ? String.Empty : s;
			}
			set
			{
				SetExtra(BackgroundImageKey, value == null || value.Length == 0 ? null : value);
			}
		}

		/// <summary>
		/// The mouse cursor over the element.
		/// </summary>
		[NotifyParentProperty(true), DefaultValue(Cursors.Auto)]
		public Cursors Cursor
		{
			get
			{
				object o = ViewState[CursorKey];
				return o is Cursors ? (Cursors)o : Cursors.Auto;
			}
			set
			{
				SetExtra(CursorKey, value == Cursors.Auto ? null : (object)value);
			}
		}

		/// <summary>
		/// Colour, width and style of each side of the border. Never null.
		/// </summary>
		[NotifyParentProperty(true), PersistenceMode(PersistenceMode.Attribute)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public BorderDetails BorderDetails
		{
			get
			{
				if (this.borderDetails == null)
					this.borderDetails = new BorderDetails(ViewState);
				return this.borderDetails;
			}
		}

		/// <summary>
		/// The padding. Never null.
		/// </summary>
		[NotifyParentProperty(true), PersistenceMode(PersistenceMode.Attribute)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Rectangle Padding
		{
			get
			{
				if (this.padding == null)
					this.padding = new Rectangle(ViewState, "padding");
				return this.padding;
			}
		}

		/// <summary>
		/// The margin. Never null.
		/// </summary>
		[NotifyParentProperty(true), PersistenceMode(PersistenceMode.Attribute)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Rectangle Margin
		{
			get
			{
				if (this.margin == null)
					this.margin = new Rectangle(ViewState, "margin");
				return this.margin;
			}
		}

		private void SetExtra(string key, object value)
		{
			if (value == null)
				ViewState.Remove(key);
			else
				ViewState[key] = value;
			if (this.designerOwner != null)
				UpdateDesigner(this.designerOwner, this.designerProperty);
		}

		/// <summary>
		/// The style's view state (for StyleHelper).
		/// </summary>
		internal StateBag Bag
		{
			get { return ViewState; }
		}

		/// <summary>
		/// True when any of the extra properties is set.
		/// </summary>
		internal bool HasExtras
		{
			get
			{
				return CustomRules.Length > 0 || BackgroundImage.Length > 0 || Cursor != Cursors.Auto
					|| !BorderDetails.IsEmpty() || !Padding.IsEmpty() || !Margin.IsEmpty();
			}
		}

		#endregion

		#region Overrides

		/// <summary>
		/// True when neither a standard nor an extra property is set.
		/// </summary>
		public override bool IsEmpty
		{
			get { return base.IsEmpty && !HasExtras; }
		}

		/// <summary>
		/// Copies the set properties of s (the extras too when s is such a style) over this one.
		/// </summary>
		public override void CopyFrom(System.Web.UI.WebControls.Style s)
		{
			if (s == null || s == this)
				return;
			base.CopyFrom(s);
			CopyExtras(s as Style);
		}

		/// <summary>
		/// Clears every property, the extras included.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			ViewState.Remove(CustomRulesKey);
			ViewState.Remove(BackgroundImageKey);
			ViewState.Remove(CursorKey);
			BorderDetails.Reset();
			Padding.Reset();
			Margin.Reset();
		}

		#endregion

		private void CopyExtras(Style src)
		{
			if (src == null)
				return;
			if (src.CustomRules.Length > 0)
				CustomRules = src.CustomRules;
			if (src.BackgroundImage.Length > 0)
				BackgroundImage = src.BackgroundImage;
			if (src.Cursor != Cursors.Auto)
				Cursor = src.Cursor;
			BorderDetails.CopyFrom(src.BorderDetails);
			Padding.CopyFrom(src.Padding);
			Margin.CopyFrom(src.Margin);
		}

		/// <summary>
		/// Takes over src: with replace true this style becomes a copy of src (cleared first);
		/// with replace false the values set in src are laid over this style's. src may be null.
		/// </summary>
		public void Merge(System.Web.UI.WebControls.Style src, bool replace)
		{
			if (src == this)
				return;
			if (replace)
				Reset();
			if (src != null)
				CopyFrom(src);
		}

		/// <summary>
		/// Names the control and its property this style belongs to, so changes to the extras are
		/// reported to a designer.
		/// </summary>
		public void SetDesignerOwner(Control owner, string propertyName)
		{
			this.designerOwner = owner;
			this.designerProperty = propertyName;
		}

		/// <summary>
		/// True when the style has any property set, the extras included. A null style has none.
		/// </summary>
		public static bool HasData(Style style)
		{
			return style != null && !style.IsEmpty;
		}

		/// <summary>
		/// At design time tells the designer host that the named property of owner changed (null:
		/// the whole control). Does nothing at run time.
		/// </summary>
		public static void UpdateDesigner(Control owner, string propertyName)
		{
			if (owner == null || owner.Site == null || !owner.Site.DesignMode)
				return;
			IComponentChangeService service = owner.Site.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
			if (service == null)
				return;
			PropertyDescriptor property = null;
			if (propertyName != null)
				property = TypeDescriptor.GetProperties(owner)[propertyName];
			service.OnComponentChanged(owner, property, null, null);
		}
	}
}
