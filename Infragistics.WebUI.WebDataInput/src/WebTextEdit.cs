using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.WebUI.WebDataInput
{
	/// <summary>
	/// Text edit control. Renders a plain input through <see cref="RenderDownLevel"/> and reads the
	/// posted text back into <see cref="Text"/>. The spin buttons and client-side events are kept in
	/// the view state together with the control's own properties.
	/// </summary>
	[DefaultProperty("Text")]
	[ToolboxData("<{0}:WebTextEdit runat=server></{0}:WebTextEdit>")]
	public class WebTextEdit : WebControl, IPostBackDataHandler
	{
		#region Fields

		private SpinButtons			spinButtons = null;
		private ClientSideEvents	clientSideEvents = null;

		#endregion //Fields

		#region Properties

		/// <summary>
		/// Gets or sets the text of the editor. Never null.
		/// </summary>
		[DefaultValue("")]
		[Category("Appearance")]
		[Description("The text of the editor.")]
		public string Text
		{
			get
			{
				object val = ViewState["Text"];
				return (val is string) ? (string)val : "";
			}
			set { ViewState["Text"] = value; }
		}

		/// <summary>
		/// Gets or sets whether the editor renders a password input.
		/// </summary>
		[DefaultValue(false)]
		[Category("Behavior")]
		[Description("Whether the characters typed are hidden, as in a password input.")]
		public bool PasswordMode
		{
			get
			{
				object val = ViewState["PasswordMode"];
				return (val is bool) ? (bool)val : false;
			}
			set { ViewState["PasswordMode"] = value; }
		}

		/// <summary>
		/// Gets or sets whether the text can be changed by the user.
		/// </summary>
		[DefaultValue(false)]
		[Category("Behavior")]
		[Description("Whether the text can not be changed by the user.")]
		public bool ReadOnly
		{
			get
			{
				object val = ViewState["ReadOnly"];
				return (val is bool) ? (bool)val : false;
			}
			set { ViewState["ReadOnly"] = value; }
		}

		/// <summary>
		/// Gets or sets whether the rendering follows Section 508: the input always gets a title,
		/// the Text when no ToolTip is set.
		/// </summary>
		[DefaultValue(false)]
		[Category("Accessibility")]
		[Description("Whether the input always gets a title, as Section 508 asks.")]
		public bool Section508Compliant
		{
			get
			{
				object val = ViewState["Section508Compliant"];
				return (val is bool) ? (bool)val : false;
			}
			set { ViewState["Section508Compliant"] = value; }
		}

		/// <summary>
		/// Gets the properties of the spin buttons.
		/// </summary>
		[Category("Behavior")]
		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public SpinButtons SpinButtons
		{
			get
			{
				if (spinButtons == null)
					spinButtons = new SpinButtons(this, IsTrackingViewState);
				return spinButtons;
			}
		}

		/// <summary>
		/// Gets the scripts invoked on the client for the editor's events.
		/// </summary>
		[Category("Behavior")]
		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public ClientSideEvents ClientSideEvents
		{
			get
			{
				if (clientSideEvents == null)
					clientSideEvents = new ClientSideEvents(IsTrackingViewState);
				return clientSideEvents;
			}
		}

		/// <summary>
		/// The id and name of the rendered input; LoadPostData reads the posted text under it.
		/// </summary>
		internal string htmlID
		{
			get { return ClientID; }
		}

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Encodes a string for use inside a double-quoted HTML attribute. Null gives "".
		/// </summary>
		internal static string ToElementValue(string s)
		{
			if (s == null)
				return "";
			return HttpUtility.HtmlAttributeEncode(s);
		}

		/// <summary>
		/// The text written into the rendered input.
		/// </summary>
		internal string GetClientText()
		{
			return Text;
		}

		/// <summary>
		/// Registers the control so LoadPostData runs on postback: the input is named by its
		/// client id, not by UniqueID.
		/// </summary>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if (Page != null)
				Page.RegisterRequiresPostBack(this);
		}

		/// <summary>
		/// Writes the input through the down-level renderer.
		/// </summary>
		protected override void Render(HtmlTextWriter output)
		{
			new RenderDownLevel(this).Render(output);
		}

		#endregion //Methods

		#region IPostBackDataHandler

		/// <summary>
		/// Reads the posted text into Text. Returns true when it differs from the text before. A
		/// field that was not posted (as for a disabled input) leaves Text as it was.
		/// </summary>
		public bool LoadPostData(string postDataKey, NameValueCollection values)
		{
			string text = values[htmlID];
			if (text == null || text == Text)
				return false;
			Text = text;
			return true;
		}

		/// <summary>
		/// No server-side change event is raised.
		/// </summary>
		public void RaisePostDataChangedEvent()
		{
		}

		#endregion //IPostBackDataHandler

		#region State serialization methods

		/// <summary>
		/// The saved state is null or [base state, spin buttons state, client-side events state].
		/// </summary>
		protected override void LoadViewState(object savedState)
		{
			object[] state = savedState as object[];
			if (state == null || state.Length != 3)
			{
				base.LoadViewState(savedState);
				return;
			}
			base.LoadViewState(state[0]);
			if (state[1] != null)
				((IStateManager)SpinButtons).LoadViewState(state[1]);
			if (state[2] != null)
				((IStateManager)ClientSideEvents).LoadViewState(state[2]);
		}

		protected override object SaveViewState()
		{
			object baseState = base.SaveViewState();
			object spinState = spinButtons == null ? null : ((IStateManager)spinButtons).SaveViewState();
			object eventsState = clientSideEvents == null ? null : ((IStateManager)clientSideEvents).SaveViewState();
			if (baseState == null && spinState == null && eventsState == null)
				return null;
			return new object[] { baseState, spinState, eventsState };
		}

		/// <summary>
		/// The spin buttons and events created before tracking begins start tracking with the control.
		/// </summary>
		protected override void TrackViewState()
		{
			base.TrackViewState();
			if (spinButtons != null)
				((IStateManager)spinButtons).TrackViewState();
			if (clientSideEvents != null)
				((IStateManager)clientSideEvents).TrackViewState();
		}

		#endregion //State serialization methods
	}
}
