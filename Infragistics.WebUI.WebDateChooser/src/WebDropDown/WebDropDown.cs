/*
 * A server-side drop-down control that keeps nearly all of its settings in one RenderProps object
 * and leaves the HTML to a renderer chosen per browser. During OnPreRender it picks the renderer,
 * derives client and post names from UniqueID, asks the page for postback processing and registers
 * the renderer's script blocks. Render then delegates to that renderer. On postback, LoadPostData
 * copies the posted text into Text. View state is saved as a two-slot array holding the base state
 * and the RenderProps state. ExpandEffects keeps its settings in a lazily created StateBag with
 * fixed fallback values, and DropDownPanel is the one child control, filled from PanelTemplate.
 */
using System;
using System.Collections.Specialized;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Web.UI.Design;
using System.Globalization;

using Infragistics.WebUI.Shared;
using Infragistics.WebUI.Design;

namespace Infragistics.WebUI.WebDropDown
{
	[ToolboxBitmap(typeof(WebDropDown))]
	[DefaultProperty("Panel")]
	[ValidationProperty("Text")]
	[ToolboxData("<{0}:WebDropDown runat=server></{0}:WebDropDown>")]
	[ToolboxItem(false)]
	public class WebDropDown : WebControl, IPostBackDataHandler, IPostBackEventHandler, INamingContainer, IGetClientSideEvents
	{
		#region Private Fields

		/// <summary>
		/// Read by CreateChildControls and instantiated into the panel there.
		/// </summary>
		internal  ITemplate				_panelTemplate;
		/// <summary>
		/// Backing store for most public properties; getRenderer hands this same instance to the
		/// renderer it builds.
		/// </summary>
		internal  RenderProps			rp = null;

		/// <summary>
		/// Last value read in LoadPostData; null when the post had no field named by UniqueID.
		/// </summary>
		private	string					_value = "";

		/// <summary>
		/// Replaced with a new panel each time CreateChildControls runs.
		/// </summary>
		internal DropDownPanel _panel = null;

		/// <summary>
		/// Cached renderer, created on first need in OnPreRender or Render.
		/// </summary>
		ComboRendererBase				renderer = null;
		internal System.Web.UI.Design.ControlDesigner designer = null;

		#endregion
		
		#region Internal Constants

		internal const string DefDropDownJavaScript			=	"/ig_common/20043/scripts/ig_webdropdown.js";
		#endregion
		
		#region Constructor

		/// <summary>
		/// CreateControlStyle returns rp.Style, so the Width and Height assignments below go
		/// through ControlStyle into that same object. The control style and rp.Style stay one
		/// instance, which starts out 200px by 22px with a 2px inset border.
		/// </summary>
		internal WebDropDown()
		{
			rp = new RenderProps();
			rp.combo = this;
			rp.Style.Width =								new Unit("200px");
			rp.Style.Height =								new Unit("22px");
			rp.Style.BorderStyle =							BorderStyle.Inset;
			rp.Style.BorderWidth =							2;
			rp.Style.BackColor =							Color.White;
			rp.Style.ForeColor =							Color.Black;

			Width =											rp.Style.Width;
			Height =										rp.Style.Height;



		}

		#endregion

        #region Properties

		#region Wrappering


		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override ControlCollection Controls
		{
			get
			{
				this.EnsureChildControls();
				return base.Controls;
			}
		}

		/// <summary>
		/// Makes every WebControl style property, such as Width, BackColor and BorderWidth, read
		/// and write rp.Style.
		/// </summary>
		protected override System.Web.UI.WebControls.Style CreateControlStyle() 
		{ 
			return this.rp.Style;
		}

		#endregion

		#region Behavior

		/// <summary>
		/// Editable, ShowDropDown and ReadOnly keep their values in the RenderProps object that
		/// getRenderer passes to whichever renderer it builds.
		/// </summary>
		[Description("Determines if the combo is editable")]
		[Category("Behavior")]
		[DefaultValue(true)]
		public bool Editable
		{
			get
			{
				return this.rp.Editable;
			}
			set
			{
				this.rp.Editable = value;
			}
		}

		[Description("Determines if the combo is dropped down by default.")]
		[Category("Appearance")]
		[DefaultValue(false)]
		public bool ShowDropDown
		{
			get
			{
				return this.rp.ShowDropDown;
			}
			set
			{
				this.rp.ShowDropDown = value;
			}
		}

		[Description("Determines if the combo is ReadOnly")]
		[Category("Behavior")]
		[DefaultValue(false)]
		public bool ReadOnly
		{
			get
			{
				return this.rp.ReadOnly;
			}
			set
			{
				this.rp.ReadOnly = value;
			}
		}


		/// <summary>
		/// A Template that defines the contents of dropdown panel. 
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>WebDropDown</b> control allows you to create your own dropdown panel by defining 
		/// the <b>PanelTemplate</b> property. The PanelTemplate property contains an ITemplate 
		/// that defines the UI of a default panel. User can edit these template by providing the 
		/// ITemplate object.
		/// </p>
		/// </remarks>
		[TemplateContainer(typeof(DropDownPanel))]
		[DefaultValue((string)null)]
		[Browsable(false)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public ITemplate PanelTemplate
		{
			// Only read when CreateChildControls runs, so a template set after the children exist
			// takes effect on the next rebuild, such as DataBind.
			get
			{
				return this._panelTemplate;
			}
			set
			{
				this._panelTemplate = value;
			}
		}

		/// <summary>
		/// Custom styling for the edit portion of this control.
		/// </summary>
		[Description("The style applied to the input portion of this control.")]
		[DefaultValue((string)null)]
		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public Infragistics.WebUI.Shared.Style EditStyle 
		{
			// Has no setter: markup persisted as an inner property fills in the existing
			// RenderProps style object.
			get
			{
				return rp.EditStyle;
			}
		}

		[Description("Determines the panel's appearance")]
		[Category("Appearance")]
		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Infragistics.WebUI.Shared.Style PanelStyle
		{
			get
			{
				return this.rp.PanelStyle;
			}
		}

		[Category("Behavior")]
		[DefaultValue(true)]
		public bool CompactRendering
		{
			get
			{
				return this.rp.CompactRendering;
			}
			set
			{
				this.rp.CompactRendering = value;
			}
		}
		#endregion

		#region Display

		[Description("The button used to drop down this control")]
		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public DropButton DropButton
		{
			// Also getter-only, so settings are made on the DropButton object that rp already
			// holds.
			get
			{
				return rp.DropButton;
			}
		}

		[Description("PanelLayout")]
		[Category("Style")]
		[DefaultValue(PanelLayout.Auto)]
		public PanelLayout PanelLayout
		{
			get
			{
				return this.rp.PanelLayout;
			}
			set
			{
				this.rp.PanelLayout = value;
			}
		}

		[Description("DropDownAlignment")]
		[Category("Style")]
		[DefaultValue(DropDownAlignment.Left)]
		public DropDownAlignment DropDownAlignment
		{
			get
			{
				return this.rp.DropDownAlignment;
			}
			set
			{
				this.rp.DropDownAlignment = value;
			}
		}

	
		#endregion

		#region Misc

		[Description("The path and name for the JavaScript file")]
		[Category("Behavior")]
		[Editor( typeof(System.Web.UI.Design.UrlEditor), typeof(UITypeEditor) )]		
		[DefaultValue("/ig_common/20043/scripts/ig_webdropdown.js")]
		public string JavaScriptFileName
		{
			get
			{
				return this.rp.JavaScriptFileName;
			}
			set
			{
				this.rp.JavaScriptFileName = value;
			}
		}

		/// <summary>
		/// Substituted into the {0} placeholder of the renderer's common-script format string
		/// during OnPreRender.
		/// </summary>
		[Description("The path and name for the common JavaScript file")]
		[Category("Behavior")]
		[Editor( typeof(System.Web.UI.Design.UrlEditor), typeof(UITypeEditor) )]		
		[DefaultValue("/ig_common/20043/scripts/ig_csom.js")]
		public string JavaScriptFileNameCommon
		{
			get
			{
				return this.rp.JavaScriptFileNameCommon;
			}
			set
			{
				this.rp.JavaScriptFileNameCommon = value;
			}
		}

		[Category("Behavior")]
		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public ExpandEffects ExpandEffects
		{
			get
			{
				return rp.ExpandEffects;
			}
		}

		[Description("ClientSideEvents")]
		[Category("Behavior")]
		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public ClientSideEvents ClientSideEvents
		{
			get
			{
				return rp.ClientSideEvents;
			}
		}

		[Description("Close the Calendar after a date has been selected")]
		[Category("Behavior")]
		[DefaultValue(true)]
		public bool AutoCloseUp
		{
			get
			{
				return this.rp.AutoCloseUp;
			}
			set
			{
				this.rp.AutoCloseUp = value;
			}
		}

		/// <summary>
		/// Overwritten by LoadPostData on postback whenever the posted field is present; validators
		/// read this property.
		/// </summary>
		[DefaultValue("")]
		[Description("The text displayed in the edit portion of this control")]
		public string Text
		{
			get
			{
				return rp.Text;
			}
			set
			{
				rp.Text = value;
			}
		}

		/// <summary>
		/// Stored on rp and hidden from designer serialization, so it is only set from code.
		/// </summary>
		[Description("The object value associated with this control")]
		[DefaultValue((string)null)]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public object Value
		{
			get
			{
				return rp.Value;
			}
			set
			{
				rp.Value = value;
			}
		}

		[Description("Dropdown panel")]
		[Category("Layout")]
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[NotifyParentProperty(true)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public Panel DropDownPanel
		{
			// EnsureChildControls runs CreateChildControls when needed, so the returned panel
			// exists.
			get
			{
				this.EnsureChildControls();
				return  _panel;
			}
		}

		#endregion
		
		// IGetClientSideEvents
		object IGetClientSideEvents.GetClientSideEvents() { return ClientSideEvents; }
		/// <summary>
		/// Returns the name OnPreRender derives from UniqueID; before OnPreRender it is whatever
		/// rp.Name already holds.
		/// </summary>
		string IGetClientSideEvents.GetClientSideControlName() { return rp.Name; }


		#endregion
		

		#region RaisePostBackEvent

		/// <summary>
		/// Splitting on ':' turns "a:b" into two parts, "a" into one and "a:b:c" into three; any
		/// count other than two returns at once.
		/// </summary>
		public void RaisePostBackEvent(string eventArgument)
		{
			char[] delim = {':'};
			string[] args = eventArgument.Split( delim );
			if (args == null)
			{
				return;
			}
			if (args.Length != 2)
			{
				return;
			}
		}
		#endregion
		
		#region IPostBackDataHandler methods
		/// <summary>
		/// Looks up the value under UniqueID rather than postDataKey, which is the name the
		/// down-level text box posts. An absent field (null) leaves Text unchanged. An empty string
		/// sets Text to "" and returns false. Any non-empty value returns true, even when it
		/// matches the old text, so ASP.NET then calls RaisePostDataChangedEvent.
		/// </summary>
		public bool LoadPostData(string postDataKey, NameValueCollection values)
		{
			this._value = values[this.UniqueID];
			if (_value != null)
				rp.Text = _value;

			if (_value != null && _value.Length > 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Empty; ASP.NET calls it after LoadPostData returns true, and subclasses can override it
		/// to react to a posted value.
		/// </summary>
		public virtual void RaisePostDataChangedEvent()
		{
		}

		#endregion
		#region ChildContols/DataBind

		/// <summary>
		/// Clearing first means repeated calls, for example from DataBind, leave exactly one panel
		/// in the collection. Without a template the panel stays empty.
		/// </summary>
		protected override void CreateChildControls()
		{
			this.Controls.Clear();

			_panel = new DropDownPanel();

			ITemplate t = this.PanelTemplate;

			if (t != null)
			{
				t.InstantiateIn(_panel);
			}

			this.Controls.Add( _panel );
		}
		/// <summary>
		/// Rebuilds the children so template content exists before base.DataBind binds it. Setting
		/// ChildControlsCreated stops a later EnsureChildControls from rebuilding the children and
		/// losing the bound controls.
		/// </summary>
		public override void DataBind()
		{
			this.CreateChildControls();
			this.ChildControlsCreated = true;

			base.DataBind();
		}
		#endregion
	

		#region HideDropDowns
		[Category("LC_Behavior")]
		[DefaultValue(false)]
		public bool HideDropDowns
		{
			get
			{
				return this.rp.HideDropDowns;
			}
			set
			{
				this.rp.HideDropDowns = value;
			}
		}
		#endregion


		#region AddAttributesToRender
		/// <summary>
		/// Left empty so that a call through RenderBeginTag adds none of the WebControl attributes.
		/// </summary>
		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
		}
		#endregion
		
		#region OnPreRender
		/// <summary>
		/// Order matters here. The renderer must exist before its scripts are requested, and
		/// rp.Name must be set before it keys the control-specific script block.
		/// </summary>
		protected override void OnPreRender(EventArgs e)
		{
			if ( renderer == null )
				renderer = getRenderer();

			// do other stuff to get renderer ready to output
			rp.combo = this;
			// Derives a client name from UniqueID by turning ':' and '_' into 'x'; for example
			// "Form1:dd_1" becomes "Form1xddx1".
			rp.Name	= this.UniqueID;
			rp.Name = rp.Name.Replace(":", "x");
			rp.Name = rp.Name.Replace("_", "x");
			rp.UniqueID = this.UniqueID;

			// Makes the page call LoadPostData on every postback, even when the post has no field
			// keyed by UniqueID.
			this.Page.RegisterRequiresPostBack(this);
			// The returned reference is discarded; the call only makes the page emit its postback
			// script.
			this.Page.GetPostBackEventReference(this);

			string js = renderer.RenderGeneralJavaScript();
			// The fixed key means the page registers this block once, however many drop-downs are
			// on it.
			this.Page.RegisterClientScriptBlock("IGWebJS", js);

			js = renderer.RenderSpecificJavaScript();
			// Keyed by the client name, so each control instance gets its own block.
			this.Page.RegisterClientScriptBlock(rp.Name + "JavaScript", js);

			js = renderer.RenderCommonJavaScript();
			this.Page.RegisterClientScriptBlock("IGCSOM", String.Format(js, JavaScriptFileNameCommon));

			base.OnPreRender( e );
		}
		#endregion

		#region Render
		/// <summary>
		/// Raises any height whose numeric value is under 22 to 22 pixels: "10px" or an unset
		/// height (value 0) becomes 22px, while "50%" is left alone. Setting Height writes through
		/// to rp.Style.
		/// </summary>
		protected override void Render(HtmlTextWriter output)
		{
			if (Height.Value < 22)
			{
				// This forces the button to fit in larger viewing sizes
				Height = Unit.Pixel(22);
			}
			this.EnsureChildControls();
			this.rp.combo = this;
			// Covers rendering without OnPreRender, such as in a designer, by creating the
			// renderer here.
			if (this.renderer	==	null)
				this.renderer	= getRenderer();

			this.renderer.Render(output);
		}
		#endregion

		#region getRenderer
		/// <summary>
		/// Chooses by browser name and major version: IE 6 or Netscape 6 gets RenderDHTMLCombo, IE
		/// 3 or Netscape 4 gets RenderDownLevelCombo, and any other browser name gets the
		/// down-level renderer. The result is also stored in the renderer field, except in design
		/// mode, where a new DHTML renderer is returned directly.
		/// </summary>
		internal	ComboRendererBase				getRenderer()
		{
			if ( this.Page != null && this.Page.Site != null && this.Page.Site.DesignMode )
				// When this is in Design mode, the page is not fully parsed and the dynamicly 
				// inserted scripts do not have the right information, so we will always render
				// the client script code that gets embedded in the page.
				return new RenderDHTMLCombo(rp);


			string	browser =	this.Page.Request.Browser.Browser;

			int		iVersionMajor = this.Page.Request.Browser.MajorVersion;

			if (browser == "IE")
			{
				if (iVersionMajor >= 4)
				{
					renderer =	new RenderDHTMLCombo(rp);
				}
				else
				{
					renderer =	new RenderDownLevelCombo(rp);
				}
			}
			else if (browser == "Netscape")
			{
				if (iVersionMajor >= 5)
				{
					renderer = new RenderDHTMLCombo(rp);
				}
				else
				{
					renderer =	new RenderDownLevelCombo(rp);
				}
			}
			else
			{
				renderer = new RenderDownLevelCombo(rp);
			}

			return renderer;
		}
		#endregion	


		#region State serialization methods
		/// <summary>
		/// Accepts null or the two-element array built by SaveViewState; any other length throws
		/// ArgumentException. base.LoadViewState is called in every case, with null when nothing
		/// was saved, and slot 1 goes to rp only when it holds state.
		/// </summary>
		protected override void LoadViewState(object savedState)
		{
			object	baseState	=	null;
			object	[]myState	=	null;

			if (savedState != null)
			{
				myState	=	(object [])savedState;

				if (myState.Length != 2)
					throw new ArgumentException("Invalid view state");

				baseState	=	myState[0];
			}

			base.LoadViewState(baseState);
	
			if (myState != null && myState[1] != null)
				((IStateManager)rp).LoadViewState(myState[1]);
		}

		/// <summary>
		/// Returns null when neither the base control nor rp has anything to save, so nothing is
		/// persisted for this control.
		/// </summary>
		protected override object SaveViewState()
		{
			object baseState	=	base.SaveViewState();
			object rpState		=	null;

			if (rp != null)
				rpState	=	((IStateManager)rp).SaveViewState();


			if (baseState != null || rpState != null)
			{
				object[] myState	=	new object[2];
				myState[0]	=	baseState;
				myState[1]	=	rpState;

				return myState;
			}
			else
				return null;
		}

		/// <summary>
		/// Starts tracking on rp too, so changes made to rp after this point are included in
		/// SaveViewState.
		/// </summary>
		protected override void TrackViewState()
		{
			base.TrackViewState();
			if (rp != null)
				((IStateManager)rp).TrackViewState();
		}
		#endregion



	}

	#region ExpandEffects
	/// <summary>
	/// Represents the visual effects when expanding the drop down.
	/// </summary>
	public class ExpandEffects : IStateManager
	{
		/// <summary>
		/// Created on first access through ViewState. _isTrackingViewState is kept so that a bag
		/// created after TrackViewState starts tracking at once.
		/// </summary>
		private StateBag _viewState = null;
		private bool	_isTrackingViewState = false;

		public ExpandEffects() : base ()
		{
		}

		/// <summary>
		/// The type of visual effect.
		/// </summary>
		[LocalizedDescription("LD_ExpandEffects_Type")]
		[DefaultValue(ExpandEffectType.NotSet)]
		[NotifyParentProperty(true)]
		public ExpandEffectType Type
		{
			get
			{
				// A missing key means the value was never set, and the getter returns the fallback
				// that matches DefaultValue.
				object oVal = this.ViewState["Type"];
				if (oVal == null)
				{
					return ExpandEffectType.NotSet;
				}
				else
				{
					return (ExpandEffectType)oVal;
				}
			}
			set
			{
				this.ViewState["Type"] = value;
			}
		}

		/// <summary>
		/// The duration of the visual effect.
		/// </summary>
		[LocalizedDescription("LD_ExpandEffects_Duration")]
		[DefaultValue(300)]
		[NotifyParentProperty(true)]
		public int Duration
		{
			get
			{
				object oVal = this.ViewState["Duration"];
				if (oVal == null)
				{
					// Duration falls back to 300 when never set.
					return 300;
				}
				else
				{
					return (int)oVal;
				}
			}
			set
			{
				this.ViewState["Duration"] = value;
			}
		}

		/// <summary>
		/// The opacity of the dropdown panel, in percent (0-100%).
		/// </summary>
		[LocalizedDescription("LD_ExpandEffects_Opacity")]
		[DefaultValue(100)]
		[NotifyParentProperty(true)]
		public int Opacity
		{
			get
			{
				object oVal = this.ViewState["Opacity"];
				if (oVal == null)
				{
					// Opacity falls back to 100 when never set.
					return 100;

				}
				else
				{
					return (int)oVal;
				}
			}
			set
			{
				this.ViewState["Opacity"] = value;
			}
		}

		/// <summary>
		/// The color of the shadow off of the edge of the drop down panel.
		/// </summary>
		[LocalizedDescription("LD_ExpandEffects_ShadowColor")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public Color ShadowColor
		{
			get
			{
				object oVal = this.ViewState["ShadowColor"];
				if (oVal == null)
				{
					// ShadowColor falls back to LightGray when never set.
					return Color.LightGray;
				}
				else
				{
					return (Color)oVal;
				}
			}
			set
			{
				this.ViewState["ShadowColor"] = value;
			}
		}

		/// <summary>
		/// The width of the shadow on the edge of the drop down panel.
		/// </summary>
		[LocalizedDescription("LD_ExpandEffects_ShadowWidth")]
		[DefaultValue(0)]
		[NotifyParentProperty(true)]
		public int ShadowWidth
		{
			get
			{
				object oVal = this.ViewState["ShadowWidth"];
				if (oVal == null)
				{
					return 0;
				}
				else
				{
					return (int)oVal;
				}
			}
			set
			{
				this.ViewState["ShadowWidth"] = value;
			}
		}

		/// <summary>
		/// Returns empty text, so a string conversion of this object, such as in a property grid
		/// entry, shows nothing.
		/// </summary>
		public override string ToString()
		{
			return "";
		}

		#region ViewState
		/// <summary>
		/// Collection of items in the _viewState
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable(false)]
		protected StateBag	ViewState
		{
			get
			{
				if (_viewState == null)
				{
					// Creates a case-sensitive bag and starts tracking it at once if tracking was
					// already requested.
					_viewState = new StateBag(false);
					if(_isTrackingViewState)
						((IStateManager)_viewState).TrackViewState();
				}

				return _viewState;
			}
		}
		#endregion


		#region IStateManager Implementation

		bool IStateManager.IsTrackingViewState
		{
			get
			{
				return _isTrackingViewState;
			}
		}

		void IStateManager.LoadViewState(object savedState)
		{
			// Goes through the ViewState property so the bag is created before the saved state is
			// loaded into it.
			if (savedState != null)
			{
				((IStateManager)ViewState).LoadViewState(savedState);
			}
		}

		/// <summary>
		/// Returns null when no property was ever read or set, because the bag was never created.
		/// </summary>
		object IStateManager.SaveViewState()
		{
			if (_viewState != null)
			{
				return ((IStateManager)_viewState).SaveViewState();
			}
			else
			{
				return null;
			}
		}

		void IStateManager.TrackViewState()
		{
			// The flag is set first, so a bag created later by the ViewState getter also begins
			// tracking.
			this._isTrackingViewState = true;

			if (_viewState != null)
			{
				((IStateManager)_viewState).TrackViewState();
			}
		}
		#endregion


	}
	#endregion

	#region DropDownPanel

	[ToolboxItem(false)]
	public class DropDownPanel : Panel, INamingContainer
	{
		public DropDownPanel()
		{
		}

		/// <summary>
		/// Returns a new Style when none is stored, so changes to that returned object are lost
		/// unless the object is assigned back through the setter.
		/// </summary>
		public Infragistics.WebUI.Shared.Style Style
		{
			get
			{
				object oVal = this.ViewState["Style"];
				if (oVal == null)
				{
					return new Infragistics.WebUI.Shared.Style();
				}
				else
				{
					return (Infragistics.WebUI.Shared.Style)oVal;
				}
			}
			set
			{
				this.ViewState["Style"] = value;
			}
		}

		protected override void Render(HtmlTextWriter o)
		{
			// Ensures child controls exist before Panel renders them.
			this.EnsureChildControls();
			base.Render (o);
		}
	}
	#endregion // DropDownPanel

	#region DefaultDropDownPanelTemplate
	public class DefaultDropDownPanelTemplate : ITemplate
	{
		/// <summary>
		/// Adds one empty LiteralControl to the container, so the panel has a child but no visible
		/// content.
		/// </summary>
		void ITemplate.InstantiateIn(Control container)
		{
			container.Controls.Add(new LiteralControl());
		}
	}
	#endregion

}
