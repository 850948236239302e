using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using Infragistics.WebUI.Shared.Util;
using Infragistics.WebUI.WebDropDown;
using Infragistics.WebUI.WebSchedule.Util;

namespace Infragistics.WebUI.WebSchedule
{
	/// <summary>
	/// A date editor with a drop-down month calendar. It is built on a WebDropDown, which holds
	/// the render settings (rp), and a DateChooserPanel holding the WebCalendar.
	/// </summary>
	/// <remarks>
	/// <para>Up-level browsers (those the WebDropDown renders DHTML for) get
	/// RenderUpLevelDateChooser: the props array igdrp_&lt;Name&gt;_Props (slots 0-10 of the
	/// drop-down, 11 value [y,m,d] or null, 12 MinDate, 13 MaxDate, 14 NullDateLabel, 15 Format
	/// as "0"/"1", 16 AllowNull as "true"/"false"), igdrp_&lt;Name&gt;_Events,
	/// igdrp_&lt;Name&gt;_DateFormatInfo, the markup and igdc_initDateChooser(Name). Other browsers
	/// get the drop-down's down-level output, a plain input named UniqueID.</para>
	/// <para>Posted data: the hidden field UniqueID + "_hidden" holds the client state, the
	/// URL-encoded XML text of one element whose attributes (each URL-encoded) are properties of
	/// this control: Value ("year,month,day", month 1-based; "" for no date), MinDate and MaxDate
	/// ("year,month,day" or "null" for the default), NullDateLabel. A plain input named UniqueID
	/// (down-level) is read as a date in the current culture. A changed Value raises ValueChanged
	/// once; Cancel keeps the old value.</para>
	/// </remarks>
	[ToolboxData("<{0}:WebDateChooser runat=server></{0}:WebDateChooser>")]
	[DefaultProperty("Value")]
	[DefaultEvent("ValueChanged")]
	[ParseChildren(true)]
	[PersistChildren(false)]
	public class WebDateChooser : WebControl, IPostBackDataHandler, INamingContainer
	{
		#region Members

		internal const string DefCalendarJavaScript = "/ig_common/20043/scripts/ig_calendar.js";
		internal const string DefMaskJavaScript = "/ig_common/20043/scripts/ig_datemask.js";

		private Infragistics.WebUI.WebDropDown.WebDropDown	dropDown;
		internal WebCalendar								calendar;
		private WebDateChooserClientSideEvents				clientSideEvents;
		private WebDateChooserAutoPostBack					autoPostBack;
		private Control										customCalendar = null;
		private ComboRendererBase							renderer = null;

		/// <summary>
		/// Set by LoadPostData when the posted value differs; the old value goes to ValueChanged.
		/// </summary>
		private bool										valueChanged = false;
		private object										oldValue = null;

		#endregion

		#region Constructor

		public WebDateChooser()
		{
			this.dropDown = new Infragistics.WebUI.WebDropDown.WebDropDown();
			this.calendar = new WebCalendar();
			this.calendar.ID = "Calendar";
			this.clientSideEvents = new WebDateChooserClientSideEvents(this);
			this.autoPostBack = new WebDateChooserAutoPostBack(this);
		}

		#endregion

		#region Parts

		internal Infragistics.WebUI.WebDropDown.WebDropDown DropDown
		{
			get { return this.dropDown; }
		}

		/// <summary>
		/// The calendar shown in the drop-down, unless CustomCalendar is set.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public WebCalendar Calendar
		{
			get { return this.calendar; }
		}

		/// <summary>
		/// A control shown in the drop-down instead of Calendar; the client then gets no calendar.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Control CustomCalendar
		{
			get { return this.customCalendar; }
			set
			{
				this.customCalendar = value;
				// The panel is built again with the new content.
				this.ChildControlsCreated = false;
			}
		}

		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public WebDateChooserClientSideEvents ClientSideEvents
		{
			get { return this.clientSideEvents; }
		}

		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public WebDateChooserAutoPostBack AutoPostBack
		{
			get { return this.autoPostBack; }
		}

		#endregion

		#region Value

		/// <summary>
		/// The date (DateTime), or null for none. The client state's Value goes through
		/// LoadClientValue.
		/// </summary>
		[DefaultValue(null)]
		[Bindable(true)]
		[LinkedEvent("LoadClientValue")]
		[Editor(typeof(Infragistics.WebUI.Design.DateValueEditor), typeof(UITypeEditor))]
		public object Value
		{
			get { return ViewState["Value"]; }
			set { ViewState["Value"] = (value is DBNull) ? null : value; }
		}

		[DefaultValue(typeof(DateTime), "1900-01-01")]
		public DateTime MinDate
		{
			get
			{
				object o = ViewState["MinDate"];
				return o == null ? new DateTime(1900, 1, 1) : (DateTime)o;
			}
			set { ViewState["MinDate"] = value; }
		}

		[DefaultValue(typeof(DateTime), "9999-12-31")]
		public DateTime MaxDate
		{
			get
			{
				object o = ViewState["MaxDate"];
				return o == null ? new DateTime(9999, 12, 31) : (DateTime)o;
			}
			set { ViewState["MaxDate"] = value; }
		}

		/// <summary>
		/// The text shown when there is no date.
		/// </summary>
		[DefaultValue("")]
		public string NullDateLabel
		{
			get
			{
				object o = ViewState["NullDateLabel"];
				return o == null ? "" : (string)o;
			}
			set { ViewState["NullDateLabel"] = value; }
		}

		[DefaultValue(DateFormat.Short)]
		public DateFormat Format
		{
			get
			{
				object o = ViewState["Format"];
				return o == null ? DateFormat.Short : (DateFormat)o;
			}
			set { ViewState["Format"] = value; }
		}

		[DefaultValue(true)]
		public bool AllowNull
		{
			get
			{
				object o = ViewState["AllowNull"];
				return o == null ? true : (bool)o;
			}
			set { ViewState["AllowNull"] = value; }
		}

		/// <summary>
		/// The value as shown: the date in the short or long date pattern of the current culture,
		/// or NullDateLabel when there is none.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Text
		{
			get
			{
				if (this.Value is DateTime)
					return ((DateTime)this.Value).ToString(this.Format == DateFormat.Long ? "D" : "d");
				return this.NullDateLabel;
			}
		}

		#endregion

		#region Styles

		/// <summary>
		/// The style of the input.
		/// </summary>
		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public Infragistics.WebUI.Shared.Style EditStyle
		{
			get { return this.dropDown.rp.EditStyle; }
		}

		/// <summary>
		/// EditStyle with the control's font and fore color where EditStyle sets none.
		/// </summary>
		internal Infragistics.WebUI.Shared.Style EditStyleResolved
		{
			get
			{
				Infragistics.WebUI.Shared.Style style = new Infragistics.WebUI.Shared.Style();
				style.CopyFrom(this.EditStyle);
				if (this.ControlStyleCreated)
				{
					style.Font.MergeWith(this.ControlStyle.Font);
					if (style.ForeColor.IsEmpty)
						style.ForeColor = this.ControlStyle.ForeColor;
				}
				return style;
			}
		}

		/// <summary>
		/// The style of the drop-down container (the drop-down's PanelStyle).
		/// </summary>
		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public Infragistics.WebUI.Shared.Style DropDownStyle
		{
			get { return this.dropDown.rp.PanelStyle; }
		}

		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public DropButton DropButton
		{
			get { return this.dropDown.rp.DropButton; }
		}

		#endregion

		#region Events

		/// <summary>
		/// Raised after a postback changed Value; Cancel keeps the old value, and a handler may
		/// set e.Value to another date.
		/// </summary>
		public event ValueChangedHandler ValueChanged;

		protected virtual void OnValueChanged(ValueChangedEventArgs e)
		{
			if (this.ValueChanged != null)
				this.ValueChanged(this, e);
		}

		#endregion

		#region Child controls

		/// <summary>
		/// The drop-down builds its own panel first (which replaces _panel); then the date
		/// chooser's panel takes its place and becomes this control's child.
		/// </summary>
		protected override void CreateChildControls()
		{
			this.Controls.Clear();
			Control created = this.dropDown.DropDownPanel;
			this.dropDown._panel = new DateChooserPanel(this);
			this.Controls.Add(this.dropDown._panel);
			// FindControl makes the panel build its content now, so the calendar takes part in view
			// state before the page saves it.
			this.dropDown._panel.FindControl(this.calendar.ID);
		}

		/// <summary>
		/// The up-level renderer when the drop-down would render DHTML, else the drop-down's own.
		/// </summary>
		internal ComboRendererBase getRenderer()
		{
			this.dropDown.Page = this.Page;
			ComboRendererBase r = this.dropDown.getRenderer();
			if (r is RenderDHTMLCombo)
				return new RenderUpLevelDateChooser(this);
			return r;
		}

		#endregion

		#region PreRender and Render

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			this.EnsureChildControls();

			RenderProps rp = this.dropDown.rp;
			rp.Name = this.UniqueID.Replace(":", "x").Replace("$", "x").Replace("_", "x");
			rp.UniqueID = this.UniqueID;
			rp.Text = this.Text;
			this.dropDown.Enabled = this.Enabled;
			if (this.Value is DateTime)
				this.calendar.SelectedDate = (DateTime)this.Value;

			this.renderer = this.getRenderer();
			this.Page.RegisterRequiresPostBack(this);

			if (this.renderer is RenderUpLevelDateChooser)
			{
				ClientScript.RegisterCommonScriptResource(this.Page, rp.JavaScriptFileNameCommon);
				// The general script includes the drop-down script (rp.JavaScriptFileName).
				this.Page.ClientScript.RegisterClientScriptBlock(typeof(WebDateChooser), "IGDateChooser", this.renderer.RenderGeneralJavaScript());
				ClientScript.ResolveAndRegisterClientScriptInclude(DefCalendarJavaScript, string.Empty, DefCalendarJavaScript, "ig_calendar.js", this, "IGCalendar");
				ClientScript.ResolveAndRegisterClientScriptInclude(DefMaskJavaScript, string.Empty, DefMaskJavaScript, "ig_datemask.js", this, "IGDateMask");
				// Makes the page render __doPostBack for the AutoPostBack flags.
				this.Page.ClientScript.GetPostBackEventReference(this, string.Empty);
			}
		}

		protected override void Render(HtmlTextWriter output)
		{
			this.EnsureChildControls();
			if (this.renderer == null)
				this.renderer = this.getRenderer();
			this.renderer.Render(output);
		}

		#endregion

		#region IPostBackDataHandler

		public bool LoadPostData(string postDataKey, NameValueCollection values)
		{
			this.oldValue = this.Value;
			string state = values[this.UniqueID + "_hidden"];
			if (state != null && state.Length > 0)
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(HttpUtility.UrlDecode(state));
				ClientStateXmlParser.ProcessXmlData(this, doc.DocumentElement, this);
			}
			else if (values[this.UniqueID] != null)
			{
				// The plain input of the down-level output.
				this.LoadClientValue(values[this.UniqueID]);
			}
			return this.valueChanged;
		}

		/// <summary>
		/// Takes a posted value ("year,month,day", or a date in the current culture; anything else
		/// is no date) into Value and notes whether it changed. Always true: the value is handled.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool LoadClientValue(object value)
		{
			object date = ParseClientDate(value as string);
			if (!object.Equals(date, this.Value))
			{
				this.Value = date;
				this.valueChanged = true;
			}
			return true;
		}

		private static object ParseClientDate(string text)
		{
			if (text == null)
				return null;
			string[] parts = text.Split(',');
			int year, month, day;
			if (parts.Length == 3
				&& int.TryParse(parts[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out year)
				&& int.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out month)
				&& int.TryParse(parts[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out day)
				&& year >= 1 && year <= 9999 && month >= 1 && month <= 12 && day >= 1 && day <= DateTime.DaysInMonth(year, month))
				return new DateTime(year, month, day);
			DateTime parsed;
			if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out parsed))
				return parsed;
			return null;
		}

		public void RaisePostDataChangedEvent()
		{
			if (!this.valueChanged)
				return;
			this.valueChanged = false;

			object newValue = this.Value;
			DateTime newDate = newValue is DateTime ? (DateTime)newValue : DateTime.MinValue;
			DateTime oldDate = this.oldValue is DateTime ? (DateTime)this.oldValue : DateTime.MinValue;
			ValueChangedEventArgs e = new ValueChangedEventArgs(this.calendar, newDate, oldDate);
			this.OnValueChanged(e);
			if (e.Cancel)
				this.Value = this.oldValue;
			else if (e.Value != newDate)
				this.Value = e.Value;
		}

		#endregion

		#region View state

		/// <summary>
		/// The state is [base, drop-down settings, ClientSideEvents, AutoPostBack].
		/// </summary>
		protected override void LoadViewState(object savedState)
		{
			object[] state = savedState as object[];
			if (state == null || state.Length != 4)
			{
				base.LoadViewState(savedState);
				return;
			}
			base.LoadViewState(state[0]);
			if (state[1] != null)
				((IStateManager)this.dropDown.rp).LoadViewState(state[1]);
			if (state[2] != null)
				this.clientSideEvents.LoadViewState(state[2]);
			if (state[3] != null)
				((IStateManager)this.autoPostBack).LoadViewState(state[3]);
		}

		protected override object SaveViewState()
		{
			return new object[] {
				base.SaveViewState(),
				((IStateManager)this.dropDown.rp).SaveViewState(),
				this.clientSideEvents.SaveViewState(),
				((IStateManager)this.autoPostBack).SaveViewState() };
		}

		protected override void TrackViewState()
		{
			base.TrackViewState();
			((IStateManager)this.dropDown.rp).TrackViewState();
			this.clientSideEvents.TrackViewState();
			((IStateManager)this.autoPostBack).TrackViewState();
		}

		#endregion
	}
}
