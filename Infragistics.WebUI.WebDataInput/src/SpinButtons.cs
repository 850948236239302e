/*
 * Holds the settings of an editor's up and down spin buttons: image URLs for each button state,
 * tooltips, display mode, repeat timing, step size and keyboard behavior. They are kept in a
 * StateBag under one-letter keys, so only values that were set take part in viewstate. Each getter
 * reads its key and falls back to a fixed default when nothing is stored or the stored value has
 * another type, and HasData compares every property against those defaults. The IStateManager
 * members let a caller track, save and restore the bag. Tracking must start before changes are
 * made, or those changes are not saved.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;

namespace Infragistics.WebUI.WebDataInput
{
	/// <summary>
	/// A class that wraps up all the properties of the up/down triangle buttons and their behavior.
	/// </summary>
    public class SpinButtons : IStateManager
    {
		// IDs used to write properties compactly into the viewstate
		private const string LowerButtonImageUrlID			= "A";
		/// <summary>
		/// Each key must stay distinct and unchanged. Saved viewstate is restored by key, so a
		/// renamed key would leave its stored value under a name no getter reads.
		/// </summary>
		private const string LowerButtonHoverImageUrlID		= "B";
		private const string LowerButtonPressedImageUrlID	= "C";
		private const string LowerButtonDisabledImageUrlID	= "D";
		private const string UpperButtonImageUrlID			= "E";
		private const string UpperButtonHoverImageUrlID		= "F";
		private const string UpperButtonPressedImageUrlID	= "G";
		private const string UpperButtonDisabledImageUrlID	= "H";
		private const string DefaultTriangleImagesID		= "K";
		private const string DisplayID						= "L";
		private const string WidthID						= "M";
		private const string DeltaID						= "N";
		private const string SpinOnArrowKeysID				= "O";
		private const string DelayID						= "P";
		private const string SpeedUpRateID					= "R";
		private const string SpinOnReadOnlyID				= "S";
		private const string LowerButtonTooltipID			= "T";
		private const string UpperButtonTooltipID			= "U";
		private const string SpinOnlyOneFieldID				= "W";
		private const string EnsureFocusID					= "X";

		/// <summary>
		/// Used by the Delay getter and by HasData, so changing this value also changes which Delay
		/// values count as set.
		/// </summary>
		private const int DefDelay = 200;		// in milliseconds.  How long the user must click the arrow before we start repeating
		                                        // (to avoid repeating if the user makes a quick little click)

		private WebTextEdit owner;
		private System.Web.UI.StateBag viewState;				// Used to save on the viewstate any properties that are different from their defaults
		/// <summary>
		/// Also decides whether a StateBag created later by the ViewState getter starts tracking at
		/// once.
		/// </summary>
		private bool isTrackingViewState = false;				// if we should write down any changes we make to a property into the viewstate.

		/// <summary>
		/// With trackViewState true, tracking starts immediately, so values set right after
		/// construction are marked dirty and saved. Otherwise tracking waits for an
		/// IStateManager.TrackViewState call.
		/// </summary>
		internal SpinButtons( WebTextEdit owner, bool trackViewState )
		{
			this.owner = owner;
			if ( trackViewState != false )
			{
				((IStateManager)this).TrackViewState();
			}
		}

		
		#region [-- BEGIN | PROPERTIES -- ]
		[Browsable(false), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		private WebTextEdit Owner
		{
			get { return this.owner; }
		}

		/// <summary>
		/// Like the other string properties here, the getter returns an empty string both when
		/// nothing is stored and when the stored value is not a non-empty string, so callers never
		/// get null.
		/// </summary>
		[
		DefaultValue(""),
		LocalizedDescription("LD_SpinButtons_LowerButtonImageUrl"),
		NotifyParentProperty(true),
		Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))
		]
		public string LowerButtonImageUrl
		{
			get
			{
				object val = ViewState[LowerButtonImageUrlID];
				if ( (val is string) && ((string)val).Length > 0 ) return (string)val;
				else return "";
			}
			set { ViewState[LowerButtonImageUrlID] = value; }
		}

		[
		DefaultValue(""),
		LocalizedDescription("LD_SpinButtons_LowerButtonHoverImageUrl"),
		NotifyParentProperty(true),
		Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))
		]
		public string LowerButtonHoverImageUrl
		{
			get
			{
				object val = ViewState[LowerButtonHoverImageUrlID];
				if ( (val is string) && ((string)val).Length > 0 ) return (string)val;
				else return "";
			}
			set { ViewState[LowerButtonHoverImageUrlID] = value; }
		}

		[
		DefaultValue(""),
		LocalizedDescription("LD_SpinButtons_LowerButtonPressedImageUrl"),
		NotifyParentProperty(true),
		Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))
		]
		public string LowerButtonPressedImageUrl
		{
			get
			{
				object val = ViewState[LowerButtonPressedImageUrlID];
				if ( (val is string) && ((string)val).Length > 0 ) return (string)val;
				else return "";
			}
			set { ViewState[LowerButtonPressedImageUrlID] = value; }
		}

		[
		DefaultValue(""),
		LocalizedDescription("LD_SpinButtons_LowerButtonDisabledImageUrl"),
		NotifyParentProperty(true),
		Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))
		]
		public string LowerButtonDisabledImageUrl
		{
			get
			{
				object val = ViewState[LowerButtonDisabledImageUrlID];
				if ( (val is string) && ((string)val).Length > 0 ) return (string)val;
				else return "";
			}
			set { ViewState[LowerButtonDisabledImageUrlID] = value; }
		}

		[
		DefaultValue(""),
		LocalizedDescription("LD_SpinButtons_UpperButtonImageUrl"),
		NotifyParentProperty(true),
		Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))
		]
		public string UpperButtonImageUrl
		{
			get
			{
				object val = ViewState[UpperButtonImageUrlID];
				if ( (val is string) && ((string)val).Length > 0 ) return (string)val;
				else return "";
			}
			set { ViewState[UpperButtonImageUrlID] = value; }
		}
		
		[
		DefaultValue(""),
		LocalizedDescription("LD_SpinButtons_UpperButtonHoverImageUrl"),
		NotifyParentProperty(true),
		Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))
		]
		public string UpperButtonHoverImageUrl
		{
			get
			{
				object val = ViewState[UpperButtonHoverImageUrlID];
				if ( (val is string) && ((string)val).Length > 0 ) return (string)val;
				else return "";
			}
			set { ViewState[UpperButtonHoverImageUrlID] = value; }
		}
		
		[
		DefaultValue(""),
		LocalizedDescription("LD_SpinButtons_UpperButtonPressedImageUrl"),
		NotifyParentProperty(true),
		Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))
		]
		public string UpperButtonPressedImageUrl
		{
			get
			{
				object val = ViewState[UpperButtonPressedImageUrlID];
				if ( (val is string) && ((string)val).Length > 0 ) return (string)val;
				else return "";
			}
			set { ViewState[UpperButtonPressedImageUrlID] = value; }
		}

		[
		DefaultValue(""),
		LocalizedDescription("LD_SpinButtons_UpperButtonDisabledImageUrl"),
		NotifyParentProperty(true),
		Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))
		]
		public string UpperButtonDisabledImageUrl
		{
			get
			{
				object val = ViewState[UpperButtonDisabledImageUrlID];
				if ( (val is string) && ((string)val).Length > 0 ) return (string)val;
				else return "";
			}
			set { ViewState[UpperButtonDisabledImageUrlID] = value; }
		}

		[
		DefaultValue(""),
		LocalizedDescription("LD_SpinButtons_LowerButtonTooltip"),
		NotifyParentProperty(true),
		]
		public string LowerButtonTooltip
		{
			get
			{
				object val = ViewState[LowerButtonTooltipID];
				if ( (val is string) && ((string)val).Length > 0 ) return (string)val;
				else return "";
			}
			set { ViewState[LowerButtonTooltipID] = value; }
		}

		[
		DefaultValue(""),
		LocalizedDescription("LD_SpinButtons_UpperButtonTooltip"),
		NotifyParentProperty(true),
		]
		public string UpperButtonTooltip
		{
			get
			{
				object val = ViewState[UpperButtonTooltipID];
				if ( (val is string) && ((string)val).Length > 0 ) return (string)val;
				else return "";
			}
			set { ViewState[UpperButtonTooltipID] = value; }
		}

		/// <summary>
		/// The getter checks the stored type, so a missing or mistyped entry gives Normal, the same
		/// value the DefaultValue attribute declares.
		/// </summary>
		[
		DefaultValue(DefaultTriangleImages.Normal),
		LocalizedDescription("LD_SpinButtons_DefaultTriangleImages"),
		NotifyParentProperty(true),
		]
		public DefaultTriangleImages DefaultTriangleImages
		{
			get
			{
				object val = ViewState[DefaultTriangleImagesID];
				if ( val is DefaultTriangleImages ) return (DefaultTriangleImages)val;
				else return DefaultTriangleImages.Normal;
			}
			set { ViewState[DefaultTriangleImagesID] = value; }
		}
		
		/// <summary>
		/// Falls back to None when unset; HasData counts any other value as data.
		/// </summary>
		[
		DefaultValue(ButtonDisplay.None),
		LocalizedDescription("LD_SpinButtons_Display"),
		NotifyParentProperty(true),
		]
		public ButtonDisplay Display
		{
			get
			{
				object val = ViewState[DisplayID];
				if ( val is ButtonDisplay ) return (ButtonDisplay)val;
				else return ButtonDisplay.None;
			}
			set { ViewState[DisplayID] = value; }
		}

		/// <summary>
		/// No range check is applied, so any int, including zero or a negative, is stored as given.
		/// </summary>
		[
		DefaultValue(DefDelay),
		LocalizedDescription("LD_SpinButtons_Delay"),
		NotifyParentProperty(true),
		]
		public int Delay
		{
			get
			{
				object val = ViewState[DelayID];
				if ( val is int ) return (int)val;
				else return DefDelay;
			}
			set { ViewState[DelayID] = value; }
		}
		
		/// <summary>
		/// Step size, 1 when unset. The getter accepts only a stored double, so a value of another
		/// numeric type in the bag reads back as 1.
		/// </summary>
		[
		DefaultValue(1d),
		LocalizedDescription("LD_SpinButtons_Delta"),
		NotifyParentProperty(true),
		]
		public double Delta
		{
			get
			{
				object val = ViewState[DeltaID];
				if ( val is double ) return (double)val;
				else return 1;
			}
			set { ViewState[DeltaID] = value; }
		}

		[
		DefaultValue(3),
		LocalizedDescription("LD_SpinButtons_SpeedUpRate"),
		NotifyParentProperty(true),
		]
		public int SpeedUpRate
		{
			get
			{
				object val = ViewState[SpeedUpRateID];
				if ( val is int ) return (int)val;
				else return 3;
			}
			set 
			{ 
				// The setter clamps to the range -3 to 6 before storing: setting 10 stores 6, and
				// setting -5 stores -3. Values restored through LoadViewState bypass this setter.
				if ( value < -3) value = -3;
				if ( value > 6 ) value = 6;
				ViewState[SpeedUpRateID] = value; 
			}
		}

		/// <summary>
		/// The only bool here whose fallback is true, which is why HasData compares it with true
		/// rather than false.
		/// </summary>
		[
		DefaultValue(true),
		LocalizedDescription("LD_SpinButtons_SpinOnArrowKeys"),
		NotifyParentProperty(true),
		]
		public bool SpinOnArrowKeys
		{
			get
			{
				object val = ViewState[SpinOnArrowKeysID];
				if ( val is bool ) return (bool)val;
				else return true;
			}
			set { ViewState[SpinOnArrowKeysID] = value; }
		}

		[
		DefaultValue(false),
		LocalizedDescription("LD_SpinButtons_SpinOnReadOnly"),
		NotifyParentProperty(true), 
		]
		public bool SpinOnReadOnly
		{
			get
			{
				object val = ViewState[SpinOnReadOnlyID];
				if ( val is bool ) return (bool)val;
				else return false;
			}
			set { ViewState[SpinOnReadOnlyID] = value; }
		}

		[
		DefaultValue(false),
		LocalizedDescription("LD_SpinButtons_SpinOnlyOneField"),
		NotifyParentProperty(true),
		]
		public bool SpinOnlyOneField
		{
			get
			{
				object val = ViewState[SpinOnlyOneFieldID];
				if ( val is bool ) return (bool)val;
				else return false;
			}
			set { ViewState[SpinOnlyOneFieldID] = value; }
		}

		[
		DefaultValue(false),
		LocalizedDescription("LD_SpinButtons_EnsureFocus"),
		NotifyParentProperty(true),
		]
		public bool EnsureFocus
		{
			get
			{
				object val = ViewState[EnsureFocusID];
				if ( val is bool ) return (bool)val;
				else return false;
			}
			set { ViewState[EnsureFocusID] = value; }
		}

		/// <summary>
		/// Unit.Empty when unset; HasData counts any non-empty Unit as data.
		/// </summary>
		[
		DefaultValue(typeof(Unit), ""),
		LocalizedDescription("LD_SpinButtons_Width"),
		NotifyParentProperty(true),
		]
		public Unit Width
		{
			get
			{
				object val = ViewState[WidthID];
				if ( val is Unit ) return (Unit)val;
				else return Unit.Empty;
			}
			set { ViewState[WidthID] = value; }
		}
		#endregion // PROPERTIES 


		#region [-- BEGIN | GENERAL -- ]
		/// <summary>
		/// Returns an empty string when every property is at its default, and otherwise the
		/// localized ToString_HasData text. A missing resource set is swallowed and leaves the
		/// empty string instead of throwing.
		/// </summary>
		public override string ToString()
		{
			string retVal = string.Empty;
			if ( HasData() )
			{
				// try to add a nice message indicating that this property has data although its empty
				try { retVal = SR.GetString( "ToString_HasData" ); }
				catch ( System.Resources.MissingManifestResourceException )
				{
				}
			}
			return retVal;
		}

		/// <summary>
		/// Returns false only when every property equals its getter's fallback; any single
		/// difference returns true. A new property needs its own clause here, or it will not count.
		/// Because the getters go through ViewState, this call creates the StateBag if it does not
		/// exist yet.
		/// </summary>
		internal bool HasData()
		{
			if ( LowerButtonImageUrl.Length <= 0 && LowerButtonHoverImageUrl.Length <= 0 && LowerButtonPressedImageUrl.Length <= 0 &&
				LowerButtonDisabledImageUrl.Length <= 0 && UpperButtonImageUrl.Length <= 0 && UpperButtonHoverImageUrl.Length <= 0 && 
				UpperButtonPressedImageUrl.Length <= 0 && UpperButtonDisabledImageUrl.Length <= 0 && UpperButtonTooltip.Length <= 0 &&
				LowerButtonTooltip.Length <= 0 &&
				this.Delay == DefDelay && this.Delta == 1 && this.SpeedUpRate == 3 && this.SpinOnArrowKeys == true &&
				this.SpinOnReadOnly == false && this.SpinOnlyOneField == false &&
				Width.IsEmpty && this.DefaultTriangleImages == DefaultTriangleImages.Normal &&
				this.EnsureFocus == false &&
				this.Display == ButtonDisplay.None ) return false;

			return true;
		}

		/// <summary>
		///  Wipes out anything in the viewstate.
		/// </summary>
		public void Reset()
		{
			// No bag means nothing was ever stored or read, so there is nothing to clear.
			if ( this.viewState == null )
				return;

			// After clearing, every getter returns its default and HasData returns false.
			this.viewState.Clear();
		}
		#endregion [-- END | Misc methods -- ]

		#region [-- BEGIN | State Manager implementation -- ]
		/// <summary>
		/// Created on first use, whether from a getter, a setter or LoadViewState, so the other
		/// members never see a null bag through this property.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		internal System.Web.UI.StateBag ViewState
		{
			get
			{
				if ( this.viewState == null )
				{
					this.viewState = new StateBag(false); // no case sensitivity
					// If tracking began before the bag existed, the new bag starts tracking too,
					// so later sets are marked dirty and saved.
					if ( this.isTrackingViewState )
						((IStateManager)this.viewState).TrackViewState();
				}
				return this.viewState;
			}
		}

		bool IStateManager.IsTrackingViewState 
		{ 
			get	{ return this.isTrackingViewState; }
		}

		/// <summary>
		/// A null saved state leaves the bag untouched. Otherwise the bag is created if needed and
		/// the saved entries are loaded into it without passing through the property setters.
		/// </summary>
		void IStateManager.LoadViewState( object savedState )
		{
			if ( savedState != null )
			{
				((IStateManager)this.ViewState).LoadViewState(savedState);
			}
		}
		
		/// <summary>
		/// Returns null when no bag was ever created. Otherwise it returns the StateBag's own saved
		/// form, which holds the entries marked dirty while tracking.
		/// </summary>
		object IStateManager.SaveViewState()
		{
			if ( this.viewState != null )
			{
				return ((IStateManager)this.viewState).SaveViewState();
			}
			return null;
		}
		/// <summary>
		/// The flag is set first so that a bag created later by the ViewState getter also tracks.
		/// The call is then passed on to a bag that already exists.
		/// </summary>
		void IStateManager.TrackViewState()
		{
			this.isTrackingViewState = true;
			if ( this.viewState != null )
			{
				((IStateManager)this.viewState).TrackViewState();
			}
		}
		#endregion [-- END | State Manager implementation -- ]


	}
}
