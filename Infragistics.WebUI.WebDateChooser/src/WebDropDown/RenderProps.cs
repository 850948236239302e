using System;
using System.Web.UI;

namespace Infragistics.WebUI.WebDropDown
{
	/// <summary>
	/// The settings of a WebDropDown that its renderers read. The control's properties write
	/// straight into this object; the plain settings live in one StateBag, the styles and the
	/// sub-objects keep their own state, and all of it is saved as one array.
	/// </summary>
	internal class RenderProps : IStateManager
	{
		#region Members

		internal WebDropDown	combo = null;

		/// <summary>
		/// The client name (UniqueID with ':' and '_' changed to 'x') and the UniqueID; both are
		/// set by the owner before it renders and are not kept in view state.
		/// </summary>
		internal string			Name = "";
		internal string			UniqueID = "";

		/// <summary>
		/// Trial alert flag; nothing sets it.
		/// </summary>
		internal bool			demo = false;
		internal bool			_showDesignTimeDropDown = false;

		private Shared.Style		style = null;
		private Shared.Style		editStyle = null;
		private Shared.Style		panelStyle = null;
		private DropButton			dropButton = null;
		private ExpandEffects		expandEffects = null;
		private ClientSideEvents	clientSideEvents = null;

		private StateBag			_viewState = null;
		private bool				_isTrackingViewState = false;

		#endregion

		#region Constructor

		internal RenderProps()
		{
		}

		#endregion

		#region Styles

		internal Shared.Style Style
		{
			get { return this.style = GetStyle(this.style); }
		}

		internal Shared.Style EditStyle
		{
			get { return this.editStyle = GetStyle(this.editStyle); }
		}

		internal Shared.Style PanelStyle
		{
			get { return this.panelStyle = GetStyle(this.panelStyle); }
		}

		/// <summary>
		/// Creates the style on first use; it tracks at once when this object already tracks.
		/// </summary>
		private Shared.Style GetStyle(Shared.Style s)
		{
			if (s == null)
			{
				s = new Shared.Style();
				if (_isTrackingViewState)
					((IStateManager)s).TrackViewState();
			}
			return s;
		}

		#endregion

		#region Objects

		internal DropButton DropButton
		{
			get
			{
				if (dropButton == null)
				{
					dropButton = new DropButton();
					if (_isTrackingViewState)
						((IStateManager)dropButton).TrackViewState();
				}
				return dropButton;
			}
		}

		internal ExpandEffects ExpandEffects
		{
			get
			{
				if (expandEffects == null)
				{
					expandEffects = new ExpandEffects();
					if (_isTrackingViewState)
						((IStateManager)expandEffects).TrackViewState();
				}
				return expandEffects;
			}
		}

		internal ClientSideEvents ClientSideEvents
		{
			get
			{
				if (clientSideEvents == null)
				{
					clientSideEvents = new ClientSideEvents();
					if (_isTrackingViewState)
						((IStateManager)clientSideEvents).TrackViewState();
				}
				return clientSideEvents;
			}
		}

		#endregion

		#region Settings

		internal bool Editable
		{
			get { return GetBool("Editable", true); }
			set { ViewState["Editable"] = value; }
		}

		internal bool ShowDropDown
		{
			get { return GetBool("ShowDropDown", false); }
			set { ViewState["ShowDropDown"] = value; }
		}

		internal bool ReadOnly
		{
			get { return GetBool("ReadOnly", false); }
			set { ViewState["ReadOnly"] = value; }
		}

		internal bool CompactRendering
		{
			get { return GetBool("CompactRendering", true); }
			set { ViewState["CompactRendering"] = value; }
		}

		internal bool AutoCloseUp
		{
			get { return GetBool("AutoCloseUp", true); }
			set { ViewState["AutoCloseUp"] = value; }
		}

		internal bool HideDropDowns
		{
			get { return GetBool("HideDropDowns", false); }
			set { ViewState["HideDropDowns"] = value; }
		}

		internal PanelLayout PanelLayout
		{
			get
			{
				object o = ViewState["PanelLayout"];
				return o == null ? PanelLayout.Auto : (PanelLayout)o;
			}
			set { ViewState["PanelLayout"] = value; }
		}

		internal DropDownAlignment DropDownAlignment
		{
			get
			{
				object o = ViewState["DropDownAlignment"];
				return o == null ? DropDownAlignment.Left : (DropDownAlignment)o;
			}
			set { ViewState["DropDownAlignment"] = value; }
		}

		internal string JavaScriptFileName
		{
			get { return GetString("JavaScriptFileName", WebDropDown.DefDropDownJavaScript); }
			set { ViewState["JavaScriptFileName"] = value; }
		}

		internal string JavaScriptFileNameCommon
		{
			get { return GetString("JavaScriptFileNameCommon", "/ig_common/20043/scripts/ig_csom.js"); }
			set { ViewState["JavaScriptFileNameCommon"] = value; }
		}

		/// <summary>
		/// The text of the edit portion; never null.
		/// </summary>
		internal string Text
		{
			get { return GetString("Text", ""); }
			set { ViewState["Text"] = value; }
		}

		internal object Value
		{
			get { return ViewState["Value"]; }
			set { ViewState["Value"] = value; }
		}

		private bool GetBool(string key, bool def)
		{
			object o = ViewState[key];
			return o == null ? def : (bool)o;
		}

		private string GetString(string key, string def)
		{
			object o = ViewState[key];
			return o == null ? def : (string)o;
		}

		#endregion

		#region ViewState

		private StateBag ViewState
		{
			get
			{
				if (_viewState == null)
				{
					_viewState = new StateBag(false);
					if (_isTrackingViewState)
						((IStateManager)_viewState).TrackViewState();
				}
				return _viewState;
			}
		}

		bool IStateManager.IsTrackingViewState
		{
			get { return _isTrackingViewState; }
		}

		/// <summary>
		/// The state is [bag, Style, EditStyle, PanelStyle, DropButton, ExpandEffects,
		/// ClientSideEvents]; SaveViewState writes the same order.
		/// </summary>
		void IStateManager.LoadViewState(object savedState)
		{
			object[] state = savedState as object[];
			if (state == null || state.Length != 7)
				return;

			if (state[0] != null)
				((IStateManager)ViewState).LoadViewState(state[0]);
			if (state[1] != null)
				((IStateManager)Style).LoadViewState(state[1]);
			if (state[2] != null)
				((IStateManager)EditStyle).LoadViewState(state[2]);
			if (state[3] != null)
				((IStateManager)PanelStyle).LoadViewState(state[3]);
			if (state[4] != null)
				((IStateManager)DropButton).LoadViewState(state[4]);
			if (state[5] != null)
				((IStateManager)ExpandEffects).LoadViewState(state[5]);
			if (state[6] != null)
				((IStateManager)ClientSideEvents).LoadViewState(state[6]);
		}

		/// <summary>
		/// Returns null when no part has state to save.
		/// </summary>
		object IStateManager.SaveViewState()
		{
			object[] state = new object[7];
			if (_viewState != null)
				state[0] = ((IStateManager)_viewState).SaveViewState();
			if (style != null)
				state[1] = ((IStateManager)style).SaveViewState();
			if (editStyle != null)
				state[2] = ((IStateManager)editStyle).SaveViewState();
			if (panelStyle != null)
				state[3] = ((IStateManager)panelStyle).SaveViewState();
			if (dropButton != null)
				state[4] = ((IStateManager)dropButton).SaveViewState();
			if (expandEffects != null)
				state[5] = ((IStateManager)expandEffects).SaveViewState();
			if (clientSideEvents != null)
				state[6] = ((IStateManager)clientSideEvents).SaveViewState();

			foreach (object o in state)
			{
				if (o != null)
					return state;
			}
			return null;
		}

		void IStateManager.TrackViewState()
		{
			_isTrackingViewState = true;

			if (_viewState != null)
				((IStateManager)_viewState).TrackViewState();
			if (style != null)
				((IStateManager)style).TrackViewState();
			if (editStyle != null)
				((IStateManager)editStyle).TrackViewState();
			if (panelStyle != null)
				((IStateManager)panelStyle).TrackViewState();
			if (dropButton != null)
				((IStateManager)dropButton).TrackViewState();
			if (expandEffects != null)
				((IStateManager)expandEffects).TrackViewState();
			if (clientSideEvents != null)
				((IStateManager)clientSideEvents).TrackViewState();
		}

		#endregion
	}
}
