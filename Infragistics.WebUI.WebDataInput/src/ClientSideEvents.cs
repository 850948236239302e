using System;
using System.Web.UI;
using System.ComponentModel;
using System.Drawing.Design;
using Infragistics.WebUI.Design;

namespace Infragistics.WebUI.WebDataInput
{
	/// <summary>
	/// Client side events object.
	/// Each event is represented by a script string that is
	/// invoked on the client with the arguments listed for that event.
	/// </summary>
	public class ClientSideEvents : IStateManager
	{
		#region IDs

		/// <summary>
		/// Each ID is a one-letter key in the shared view state bag, so every event needs its own
		/// distinct letter. Changing a letter means state saved under the old key is no longer read
		/// back.
		/// </summary>
		private const string InitializeID = "A";

		private const string CustomButtonPressID = "B",
							CustomButtonClickID = "C";

		private const string BeforeValueChangeID = "D",
							ValueChangeID = "E",
							TextChangedID = "F";

		private const string KeyDownID = "G",
							KeyPressID = "H";

		private const string BlurID = "K",
							FocusID = "L";

		private const string SpinID = "M";

		private const string InvalidValueID = "O";

		private const string MouseDownID = "P";
		private const string MouseUpID = "R";
		private const string MouseMoveID = "S";
		private const string MouseOutID = "T";

		#endregion //IDs

		/// <summary>
		/// Assembly-qualified name so the designer can load the script editor by name without a
		/// compile-time reference.
		/// </summary>
		private const string ClientSideEventEditor = "Infragistics.WebUI.Design.ClientSideEventEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.27, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";

		private StateBag						viewState;
		private bool							isTrackingViewState = false;

		/// <summary>
		/// Initializes new instance of the <see cref="ClientSideEvents"/> class.
		/// </summary>
		public ClientSideEvents()
		{
		}

		/// <summary>
		/// Lets the owner create an instance that records changes from the start, so values set
		/// before the first save are persisted.
		/// </summary>
		internal ClientSideEvents(bool isTrack)
		{
			if (isTrack)
				((IStateManager)this).TrackViewState();
		}

		/// <summary>
		/// Gets or sets a value indicating script
		/// that is invoked when the control is 
		/// initialized on the client.
		/// </summary>
		[DefaultValue("")]
		[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
		[ClientSideEventArguments("oEdit, text")]
		[LocalizedDescription("LD_ClientSideEvents_Initialize")]
		[NotifyParentProperty(true)]
		public string Initialize
		{
			get 
			{
				// Anything missing or not a string reads as empty, so callers never get null.
				object tmp = ViewState[InitializeID];
				
				if (!(tmp is string))
					return String.Empty;

				return (string)tmp;
			}
			set
			{
				SetVal(InitializeID, value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating script
		/// that is invoked when the value is changed on the client.
		/// </summary>
		[DefaultValue("")]
		[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
		[ClientSideEventArguments("oEdit, oldValue, oEvent")]
		[LocalizedDescription("LD_ClientSideEvents_ValueChange")]
		[NotifyParentProperty(true)]
		public string ValueChange
		{
			get 
			{
				object tmp = ViewState[ValueChangeID];
				
				if (!(tmp is string))
					return String.Empty;

				return (string)tmp;
			}
			set
			{
				SetVal(ValueChangeID, value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating script
		/// that is invoked when the text value has been modified.
		/// </summary>
		[DefaultValue("")]
		[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
		[ClientSideEventArguments("oEdit, newText, oEvent")]
		[LocalizedDescription("LD_ClientSideEvents_TextChanged")]
		[NotifyParentProperty(true)]
		public string TextChanged
		{
			get 
			{
				object tmp = ViewState[TextChangedID];
				
				if (!(tmp is string))
					return String.Empty;

				return (string)tmp;
			}
			set
			{
				SetVal(TextChangedID, value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating script
		/// that is invoked when a value check that occurs when 
		/// ValueChange is called, the new value is invalid.
		/// </summary>
		[DefaultValue("")]
		[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
		[ClientSideEventArguments("oEdit, fields, oEvent")]
		[LocalizedDescription("LD_ClientSideEvents_InvalidValue")]
		[NotifyParentProperty(true)]
		public string InvalidValue
		{
			get 
			{
				object tmp = ViewState[InvalidValueID];
				
				if (!(tmp is string))
					return String.Empty;

				return (string)tmp;
			}
			set
			{
				SetVal(InvalidValueID, value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating script
		/// that is invoked when the custom 
		/// button is pressed.
		/// </summary>
		[DefaultValue("")]
		[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
		[ClientSideEventArguments("oEdit, text, oEvent")]
		[LocalizedDescription("LD_ClientSideEvents_CustomButtonPress")]
		[NotifyParentProperty(true)]
		public string CustomButtonPress
		{
			get 
			{
				object tmp = ViewState[CustomButtonPressID];
				
				if (!(tmp is string))
					return String.Empty;

				return (string)tmp;
			}
			set
			{
				SetVal(CustomButtonPressID, value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating script
		/// that is invoked when a key goes down
		/// </summary>
		[DefaultValue("")]
		[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
		[ClientSideEventArguments("oEdit, keyCode, oEvent")]
		[LocalizedDescription("LD_ClientSideEvents_KeyDown")]
		[NotifyParentProperty(true)]
		public string KeyDown
		{
			get 
			{
				object tmp = ViewState[KeyDownID];
				
				if (!(tmp is string))
					return String.Empty;

				return (string)tmp;
			}
			set
			{
				SetVal(KeyDownID, value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating script
		/// that is invoked when a key has been pressed
		/// </summary>
		[DefaultValue("")]
		[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
		[ClientSideEventArguments("oEdit, keyCode, oEvent")]
		[LocalizedDescription("LD_ClientSideEvents_KeyPress")]
		[NotifyParentProperty(true)]
		public string KeyPress
		{
			get 
			{
				object tmp = ViewState[KeyPressID];
				
				if (!(tmp is string))
					return String.Empty;

				return (string)tmp;
			}
			set
			{
				SetVal(KeyPressID, value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating script
		/// that is invoked when element receives focus.
		/// </summary>
		[DefaultValue("")]
		[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
		[ClientSideEventArguments("oEdit, text, oEvent")]
		[LocalizedDescription("LD_ClientSideEvents_Focus")]
		[NotifyParentProperty(true)]
		public string Focus
		{
			get 
			{
				object tmp = ViewState[FocusID];
				
				if (!(tmp is string))
					return String.Empty;

				return (string)tmp;
			}
			set
			{
				SetVal(FocusID, value);
			}
		}


		/// <summary>
		/// Gets or sets a value indicating script
		/// that is invoked when element loses focus.
		/// </summary>
		[DefaultValue("")]
		[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
		[ClientSideEventArguments("oEdit, text, oEvent")]
		[LocalizedDescription("LD_ClientSideEvents_Blur")]
		[NotifyParentProperty(true)]
		public string Blur
		{
			get 
			{
				object tmp = ViewState[BlurID];
				
				if (!(tmp is string))
					return String.Empty;

				return (string)tmp;
			}
			set
			{
				SetVal(BlurID, value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating script
		/// that is invoked when the spin buttons are clicked.
		/// </summary>
		[DefaultValue("")]
		[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
		[ClientSideEventArguments("oEdit, delta, oEvent")]
		[LocalizedDescription("LD_ClientSideEvents_Spin")]
		[NotifyParentProperty(true)]
		public string Spin
		{
			get 
			{
				object tmp = ViewState[SpinID];
				
				if (!(tmp is string))
					return String.Empty;

				return (string)tmp;
			}
			set
			{
				SetVal(SpinID, value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating script
		/// that is invoked when mouse button down.
		/// </summary>
		[DefaultValue("")]
		[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
		[ClientSideEventArguments("oEdit, text, oEvent")]
		[LocalizedDescription("LD_ClientSideEvents_MouseDown")]
		[NotifyParentProperty(true)]
		public string MouseDown
		{
			get 
			{
				object tmp = ViewState[MouseDownID];
				
				if (!(tmp is string))
					return String.Empty;

				return (string)tmp;
			}
			set
			{
				SetVal(MouseDownID, value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating script
		/// that is invoked when mouse button up.
		/// </summary>
		[DefaultValue("")]
		[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
		[ClientSideEventArguments("oEdit, text, oEvent")]
		[LocalizedDescription("LD_ClientSideEvents_MouseUp")]
		[NotifyParentProperty(true)]
		public string MouseUp
		{
			get 
			{
				object tmp = ViewState[MouseUpID];
				
				if (!(tmp is string))
					return String.Empty;

				return (string)tmp;
			}
			set
			{
				SetVal(MouseUpID, value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating script
		/// that is invoked when mouse move.
		/// </summary>
		[DefaultValue("")]
		[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
		[ClientSideEventArguments("oEdit, text, oEvent")]
		[LocalizedDescription("LD_ClientSideEvents_MouseMove")]
		[NotifyParentProperty(true)]
		public string MouseMove
		{
			get 
			{
				object tmp = ViewState[MouseMoveID];
				
				if (!(tmp is string))
					return String.Empty;

				return (string)tmp;
			}
			set
			{
				SetVal(MouseMoveID, value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating script
		/// that is invoked when mouse out.
		/// </summary>
		[DefaultValue("")]
		[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
		[ClientSideEventArguments("oEdit, text, oEvent")]
		[LocalizedDescription("LD_ClientSideEvents_MouseOut")]
		[NotifyParentProperty(true)]
		public string MouseOut
		{
			get 
			{
				object tmp = ViewState[MouseOutID];
				
				if (!(tmp is string))
					return String.Empty;

				return (string)tmp;
			}
			set
			{
				SetVal(MouseOutID, value);
			}
		}


		private void SetVal(string id, string val)
		{
			if (val != null)
			{
				val = val.Trim();
				int i = val.Length;

				// Trailing commas and spaces are cut; inner ones stay.
				while (0 < i && (val[i - 1] == ',' || val[i - 1] == ' '))
					val = val.Substring(0, --i);
			}
			// Assigning null to a StateBag entry removes the key, so the getter then returns an
			// empty string.
			ViewState[id] = val;
		}

		/// <summary>
		/// For internal use.
		/// Gets the text representation of this instance.
		/// <see cref="Object.ToString"/>
		/// </summary>
		/// <returns>Represents the text representation of this instance.</returns>
		public override string ToString()
		{
			string text = String.Empty;
			
			// The text is empty unless some script is set; a missing resource also leaves it empty
			// instead of failing.
			if (HasData())
			{
				try
				{
					text = Shared.SR.GetString("ToString_HasData");
				}
				catch (System.Resources.MissingManifestResourceException)
				{
				}
			}

			return text;
		}

		/// <summary>
		/// For internal use.
		/// Resets this instance.
		/// </summary>
		public void Reset()
		{
			// Only clears entries that exist; it does not create a bag just to clear it.
			if (this.viewState != null)
				this.viewState.Clear();
		}

		/// <summary>
		/// For internal use.
		/// Determines whether any event script is set.
		/// </summary>
		/// <returns><c>true</c> if any event script is set; otherwise, <c>false</c>.</returns>
		internal bool HasData()
		{
			// Checking first avoids the getters, which would otherwise create an empty bag through
			// ViewState.
			if (!IsDataPossible(this))
				return false;

			return Initialize.Length > 0 ||
					InvalidValue.Length > 0 ||
					TextChanged.Length > 0 ||
					ValueChange.Length > 0 ||
					CustomButtonPress.Length > 0 ||
					KeyDown.Length > 0 || 
					Blur.Length > 0 || 
					Focus.Length > 0 || 
					KeyPress.Length > 0 ||
					Spin.Length > 0 || 
					MouseDown.Length > 0 || 
					MouseMove.Length > 0 || 
					MouseOut.Length > 0 || 
					MouseUp.Length > 0;
		}

		/// <summary>
		/// Copies the specified evts.
		/// </summary>
		/// <param name="evts">The evts.</param>
		public void Copy(ClientSideEvents evts)
		{
			// An empty or null source leaves this instance unchanged rather than clearing it.
			if (!IsDataPossible(evts))
				return;

			Initialize			= evts.Initialize;
			InvalidValue		= evts.InvalidValue;
			TextChanged			= evts.TextChanged;
			ValueChange			= evts.ValueChange;
			CustomButtonPress		= evts.CustomButtonPress;
			KeyPress			= evts.KeyPress;
			KeyDown				= evts.KeyDown;
			Blur				= evts.Blur;
			Focus				= evts.Focus;
			Spin				= evts.Spin;
			MouseDown			= evts.MouseDown;
			MouseMove			= evts.MouseMove;
			MouseOut			= evts.MouseOut;
			MouseUp				= evts.MouseUp;
		}

		/// <summary>
		/// Determines whether the specified evts may hold data.
		/// </summary>
		/// <param name="evts">The evts.</param>
		/// <returns><c>true</c> if the specified evts have a non-empty state; otherwise, <c>false</c>.</returns>
		internal static bool IsDataPossible(ClientSideEvents evts)
		{
			return evts != null && evts.viewState != null && evts.viewState.Count > 0;
		}

		#region ViewState
		/// <summary>
		/// The bag is created on first use and starts tracking only if tracking was already turned
		/// on, so the order of TrackViewState and first access does not matter.
		/// </summary>
		internal StateBag ViewState
		{
			get
			{
				if (viewState == null)
				{
					viewState = new StateBag();
					
					if (isTrackingViewState)
						((IStateManager)viewState).TrackViewState();
				}

				return viewState;
			}
		}

		#region IStateManager Members

		bool IStateManager.IsTrackingViewState
		{
			get { return isTrackingViewState; }
		}

		void IStateManager.LoadViewState(object savedState)
		{
			((IStateManager)ViewState).LoadViewState(savedState);
		}

		/// <summary>
		/// Returns null when nothing was ever set, so no state is written to the page.
		/// </summary>
		object IStateManager.SaveViewState()
		{
			if (viewState != null)
				return ((IStateManager)viewState).SaveViewState();

			return null;
		}

		/// <summary>
		/// Repeated calls are ignored; a bag that already exists is switched to tracking at once.
		/// </summary>
		void IStateManager.TrackViewState()
		{
			if (isTrackingViewState)
				return;

			isTrackingViewState = true;
			
			if (viewState != null)
				((IStateManager)viewState).TrackViewState();
		}
		#endregion //IStateManager Members
		#endregion //ViewState
	}
}
