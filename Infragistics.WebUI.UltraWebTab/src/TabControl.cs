#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.WebUI.Shared;
using Style = Infragistics.WebUI.Shared.Style;

#endregion // Using directives

namespace Infragistics.WebUI.UltraWebTab
{
	#region ScrollButtons class
	/// <summary>
	/// ScrollButtons class is a container to control scrolling of tabs inside UltraWebTab
	/// scrollable pageView.
	/// </summary>
	public class ScrollButtons : IStateManager
	{
		/// <summary>
		/// Single-letter keys keep the serialized view state small. The left button, the right
		/// button and MoreTabs all write into one shared StateBag, so every key here must be
		/// unique.
		/// </summary>
		internal const string ImageLeftID = "A";
		internal const string HoverImageLeftID = "B";
		internal const string PressedImageLeftID = "C";
		internal const string DisabledImageLeftID = "D";
		internal const string ImageRightID = "E";
		internal const string HoverImageRightID = "F";
		/// <summary>
		/// PressedImageRightID and DisabledImageRightID use "H" and "G", not the alphabetical
		/// order. These keys are stored in view state, so changing a letter breaks state that has
		/// already been saved.
		/// </summary>
		internal const string PressedImageRightID = "H";
		internal const string DisabledImageRightID = "G";
		internal const string StretchRightID = "I";
		internal const string StretchLeftID = "J";
		internal const string OuterBorderColorID = "K";
		internal const string MoreTabsImageOnRightID = "O";
		internal const string MoreTabsImageOnLeftID = "P";
		internal const string MoreTabsVisibilityID = "R";

		const string ShowPartialTabsID = "S";
		const string AllowScrollToLastTabID = "T";
		const string UseBrowserDefaultsID = "U";
		const string VisibilityID = "V";
		const string DelayID = "W";
		const string VerticalAlignID = "Y";

		/// <summary>
		/// Milliseconds. This value must stay equal to the DefaultValue attribute on Delay and to
		/// the comparison in IsEmpty.
		/// </summary>
		const int DefDelay = 300;
		const ScrollButtonsVisibility DefVisibility = ScrollButtonsVisibility.OnRight;
		internal const ScrollButtonsVisibility DefMoreTabsVisibility = ScrollButtonsVisibility.None;
		
		Style style;
		Style hoverStyle;
		Style pressedStyle;
		Style disabledStyle;
		ScrollButton leftButton;
		ScrollButton rightButton;
		MoreTabs moreTabs;
		/// <summary>
		/// Shared with the ScrollButton and MoreTabs children through their owner references. They
		/// hold no state of their own.
		/// </summary>
		internal StateBag viewState;
		bool isTrackingViewState = false;
		RenderProps owner;

		/// <summary>
		/// If the owner is already tracking, tracking starts at once so that changes made after
		/// construction are recorded as dirty.
		/// </summary>
		internal ScrollButtons(RenderProps owner)
		{
			this.owner = owner;
			if (owner.IsTrackingViewState)
			{
				((IStateManager)this).TrackViewState();
			}
		}
		/// <summary>
		/// This property sets or gets the ScrollButton Style for the UltraWebTab. 
		/// </summary>
		/// <value>
		/// An instance of style class
		/// </value>
		/// <remarks>
		/// Style object is reference type property of ScrollButtons.
		/// Use this property to set the style of ScrollButtons.
		/// UltraWebTab control exposes a collection of styles.
		/// Style objects  in this collection can be used to set style of ScrollButtons.
		/// <para>For example:
		/// <code>
		/// C#
		/// UltraWebTab1.ScrollButtons.Style.BackColor = System.Drawing.Color.Orange;
		/// VB
		/// UltraWebTab1.ScrollButtons.Style.BackColor = System.Drawing.Color.Orange</code></para>
		/// </remarks>
		
		#region Style
		[ LocalizedDescription ( "LD_ScrollButtons_Style" ) ]
		[ TypeConverter ( typeof ( ExpandableObjectConverter ) ) ]
		[ NotifyParentProperty ( true ) ]
		[ Editor ( "Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.27, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof ( System.Drawing.Design.UITypeEditor ) ) ]
		[ PersistenceMode ( PersistenceMode.InnerProperty ) ]
		public Style Style 
		{
			get 
			{
				if ( style == null )
				{
					style = CreateStyle ( );
				}
				return style;
			}
		}

		[ EditorBrowsable ( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeStyle ( )
		{
			// The static Style.HasData is called with the field rather than the property, so the
			// check never creates a style just to test it.
			return Style.HasData(style);
		}

		[ EditorBrowsable ( EditorBrowsableState.Never ) ]
		public void ResetStyle ( )
		{
			if (style != null )
			{
				style.Reset();
				UpdateDesigner();
			}
		}
		#endregion //Style

		/// <summary>
		/// This property sets or gets the ScrollButton HoverStyle for the UltraWebTab. 
		/// </summary>
		/// <value>
		/// An instance of style class
		/// </value>
		/// <remarks>
		/// Style object is reference type property of ScrollButtons.
		/// Use this property to set the HoverStyle of ScrollButtons.
		/// UltraWebTab control exposes a collection of styles.
		/// Style objects  in this collection can be used to set HoverStyle of ScrollButtons.
		/// <para>For example:
		/// <code>
		/// C#
		/// UltraWebTab1.ScrollButtons.HoverStyle.BackColor = System.Drawing.Color.Orange;
		/// VB
		/// UltraWebTab1.ScrollButtons.HoverStyle.BackColor = System.Drawing.Color.Orange</code></para>
		/// </remarks>
		#region HoverStyle
		[ TypeConverter ( typeof ( ExpandableObjectConverter ) ) ]
		[ LocalizedDescription ( "LD_ScrollButtons_HoverStyle" ) ]
		[ NotifyParentProperty ( true ) ]
		[ Editor ( "Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.27, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof ( System.Drawing.Design.UITypeEditor ) ) ]
		[ PersistenceMode ( PersistenceMode.InnerProperty ) ]
		public Style HoverStyle 
		{
			get 
			{
				if ( hoverStyle == null )
				{
					hoverStyle = CreateStyle ( );
				}
				return hoverStyle;
			}
		}

		[ EditorBrowsable ( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeHoverStyle ( )
		{
			return Style.HasData( hoverStyle );
		}

		[ EditorBrowsable ( EditorBrowsableState.Never ) ]
		public void ResetHoverStyle ( )
		{
			if ( hoverStyle != null )
			{
				hoverStyle.Reset ( );
				UpdateDesigner();
			}
		}
		#endregion //HoverStyle
		
		/// <summary>
		/// This property sets or gets the ScrollButton PressedStyle for the UltraWebTab. 
		/// </summary>
		/// <value>
		/// An instance of style class
		/// </value>
		/// <remarks>
		/// Style object is reference type property of ScrollButtons.
		/// Use this property to set the PressedStyle of ScrollButtons.
		/// UltraWebTab control exposes a collection of styles.
		/// Style objects  in this collection can be used to set PressedStyle of ScrollButtons.
		/// <para>For example:
		/// <code>
		/// C#
		/// UltraWebTab1.ScrollButtons.PressedStyle.BackColor = System.Drawing.Color.Orange;
		/// VB
		/// UltraWebTab1.ScrollButtons.PressedStyle.BackColor = System.Drawing.Color.Orange</code></para>
		/// </remarks>
		#region PressedStyle
		[ LocalizedDescription ( "LD_ScrollButtons_PressedStyle" ) ]
		[ TypeConverter ( typeof ( ExpandableObjectConverter ) ) ]
		[ NotifyParentProperty ( true ) ]
		[ Editor ( "Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.27, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof ( System.Drawing.Design.UITypeEditor ) ) ]
		[ PersistenceMode ( PersistenceMode.InnerProperty ) ]
		public Style PressedStyle 
		{
			get 
			{
				if ( pressedStyle == null )
				{
					pressedStyle = CreateStyle ( );
				}
				return pressedStyle;
			}
		}

		[ EditorBrowsable ( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializePressedStyle ( )
		{
			return Style.HasData( pressedStyle );
		}

		[ EditorBrowsable ( EditorBrowsableState.Never ) ]
		public void ResetPressedStyle ( )
		{
			if ( pressedStyle != null )
			{
				pressedStyle.Reset ( );
				UpdateDesigner();
			}
		}
		#endregion //PressedStyle

		/// <summary>
		/// This property sets or gets the ScrollButton DisabledStyle for the UltraWebTab. 
		/// </summary>
		/// <value>
		/// An instance of style class
		/// </value>
		/// <remarks>
		/// Style object is reference type property of ScrollButtons.
		/// Use this property to set the DisabledStyle of ScrollButtons.
		/// UltraWebTab control exposes a collection of styles.
		/// Style objects  in this collection can be used to set DisabledStyle of ScrollButtons.
		/// <para>For example:
		/// <code>
		/// C#
		/// UltraWebTab1.ScrollButtons.DisabledStyle.BackColor = System.Drawing.Color.Orange;
		/// VB
		/// UltraWebTab1.ScrollButtons.DisabledStyle.BackColor = System.Drawing.Color.Orange</code></para>
		/// </remarks>
		#region DisabledStyle
		[ LocalizedDescription ( "LD_ScrollButtons_DisabledStyle" ) ]
		[ TypeConverter ( typeof ( ExpandableObjectConverter ) ) ]
		[ NotifyParentProperty ( true ) ]
		[ Editor ( "Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.27, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof ( System.Drawing.Design.UITypeEditor ) ) ]
		[ PersistenceMode ( PersistenceMode.InnerProperty ) ]
		public Style DisabledStyle 
		{
			get 
			{
				if ( disabledStyle == null )
				{
					disabledStyle = CreateStyle ( );
				}
				return disabledStyle;
			}
		}

		[ EditorBrowsable ( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeDisabledStyle ( )
		{
			return Style.HasData( disabledStyle );
		}

		[ EditorBrowsable ( EditorBrowsableState.Never ) ]
		public void ResetDisabledStyle ( )
		{
			if ( disabledStyle != null )
			{
				disabledStyle.Reset ( );
				UpdateDesigner();
			}
		}
		#endregion //DisabledStyle

		/// <summary>
		/// This property sets or gets the LeftButton object for the UltraWebTab. 
		/// </summary>
		/// <value> None </value>
		/// <remarks> LeftButton object is reference type property of ScrollButtons.
		/// LeftButton object is of type ScrollButton.
		/// It exposes properties which can be used to set LeftButton's images used in ScrollButtons.
		/// </remarks>
		#region LeftButton
		[ NotifyParentProperty ( true ) ]
		[ LocalizedDescription ( "LD_ScrollButtons_LeftButton" ) ]
		[ TypeConverter ( typeof ( ExpandableObjectConverter ) ) ]
		[ DesignerSerializationVisibility ( DesignerSerializationVisibility.Content ) ]
		public ScrollButton LeftButton
		{
			get 
			{
				if ( leftButton == null )
				{
					// The flag picks the left-side set of view state keys. The right button passes
					// false and so uses a different set.
					leftButton = new ScrollButton ( true );
				}
				// The owner is set again on every get, so a button always writes into this
				// instance's view state. Without an owner its ViewState is null.
				leftButton.owner = this;
				return leftButton;
			}
		}

		[ EditorBrowsable ( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeLeftButton ( )
		{
			return leftButton != null && !leftButton.IsEmpty ( ) ;
		}

		[ EditorBrowsable ( EditorBrowsableState.Never ) ]
		public void ResetLeftButton ( )
		{
			if ( leftButton != null )
			{
				leftButton.Reset ( );
				UpdateDesigner();
			}
		}
		#endregion //LeftButton

		/// <summary>
		/// This property sets or gets the RightButton object for the UltraWebTab. 
		/// </summary>
		/// <value> None </value>
		/// <remarks> RightButton object is reference type property of ScrollButtons.
		/// RightButton object is of type ScrollButton.
		/// It exposes properties which can be used to set RightButton's images used in ScrollButtons.
		/// </remarks>
		#region RightButton
		[ LocalizedDescription ( "LD_ScrollButtons_RightButton" ) ]
		[ TypeConverter ( typeof ( ExpandableObjectConverter ) ) ]
		[ NotifyParentProperty ( true ) ]
		[ DesignerSerializationVisibility ( DesignerSerializationVisibility.Content ) ]
		public ScrollButton RightButton
		{
			get 
			{
				if ( rightButton == null )
				{
					rightButton = new ScrollButton ( false );
				}
				rightButton.owner = this;
				return rightButton;
			}
		}

		[ EditorBrowsable ( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeRightButton ( )
		{
			return rightButton != null && !rightButton.IsEmpty ( ) ;
		}

		[ EditorBrowsable ( EditorBrowsableState.Never ) ]
		public void ResetRightButton ( )
		{
			if ( rightButton != null )
			{
				rightButton.Reset ( );
				UpdateDesigner();
			}
		}
		#endregion //RightButton

		/// <summary>
		/// This property sets or gets the MoreTabs object for the UltraWebTab. 
		/// </summary>
		/// <value> None </value>
		/// <remarks> MoreTabs object is reference type property of ScrollButtons.
		/// MoreTabs object is of type MoreTabs.
		/// It exposes properties which can be used to set appearance of indicator used when PageView Tabs flow over the edge of component.
		/// </remarks>
		#region MoreTabs
		[ LocalizedDescription ( "LD_ScrollButtons_MoreTabs" ) ]
		[ TypeConverter ( typeof ( ExpandableObjectConverter ) ) ]
		[ NotifyParentProperty ( true ) ]
		[ DesignerSerializationVisibility ( DesignerSerializationVisibility.Content ) ]
		public MoreTabs MoreTabs
		{
			get 
			{
				if ( moreTabs == null )
				{
					moreTabs = new MoreTabs ( );
				}
				moreTabs.owner = this;
				return moreTabs;
			}
		}

		[ EditorBrowsable ( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeMoreTabs ( )
		{
			return moreTabs != null && !moreTabs.IsEmpty ( ) ;
		}

		[ EditorBrowsable ( EditorBrowsableState.Never ) ]
		public void ResetMoreTabs ( )
		{
			if ( moreTabs != null )
			{
				moreTabs.Reset ( );
				UpdateDesigner();
			}
		}
		#endregion //MoreTabs

		/// <summary>
		/// This property sets or gets determines if to use browser defaults when rendering ScrollButtons.
		/// </summary>
		/// <value> default is true </value>
		#region UseBrowserDefaults
		[ DefaultValue ( true ) ]
		[ LocalizedDescription ( "LD_ScrollButtons_UseBrowserDefaults" ) ]
		[ NotifyParentProperty ( true ) ]
		public bool UseBrowserDefaults
		{
			get
			{
				return StyleHelper.GetProp(ViewState, UseBrowserDefaultsID, true );
			}
			set 
			{
				StyleHelper.SetProp(ViewState, UseBrowserDefaultsID, value, true );
			}
		}
		#endregion //UseBrowserDefaults

		/// <summary>
		/// This property sets or gets the delay in milliseconds between successive tab scrolling events.
		/// </summary>
		/// <value> default value is 300 </value>
		#region Delay
		[ NotifyParentProperty ( true ) ]
		[ LocalizedDescription ( "LD_ScrollButtons_Delay" ) ]
		[ DefaultValue ( DefDelay ) ]
		public int Delay
		{
			get
			{
				return StyleHelper.GetProp( ViewState, DelayID, DefDelay );
			}
			set 
			{
				StyleHelper.SetProp(ViewState, DelayID, value, DefDelay );
			}
		}
		#endregion //Delay

		/// <summary>
		/// This property sets or gets the visibility of scrolling buttons.
		/// </summary>
		/// <value> default value is OnRight</value>
		#region Visibility
		[ NotifyParentProperty ( true ) ]
		[ DefaultValue ( DefVisibility ) ]
		[ LocalizedDescription ( "LD_ScrollButtons_Visibility" ) ]
		public ScrollButtonsVisibility Visibility
		{
			get
			{
				return (ScrollButtonsVisibility)StyleHelper.GetProp( ViewState, VisibilityID, (int)DefVisibility );
			}
			set 
			{
				StyleHelper.SetProp( ViewState, VisibilityID, (int)value, (int)DefVisibility );
			}
		}
		#endregion //Visibility

		/// <summary>
		/// This property sets or gets the vertical alignment of scrolling buttons.
		/// </summary>
		/// <value> default value is NotSet</value>
		#region VerticalAlign
		[ NotifyParentProperty ( true ) ]
		[ DefaultValue ( VerticalAlign.NotSet ) ]
		[ LocalizedDescription ( "LD_ScrollButtons_VerticalAlign") ]
		public VerticalAlign VerticalAlign
		{
			get
			{
				return (VerticalAlign)StyleHelper.GetProp( ViewState, VerticalAlignID, (int)VerticalAlign.NotSet );
			}
			set 
			{
				StyleHelper.SetProp( ViewState, VerticalAlignID, (int)value, (int)VerticalAlign.NotSet );
			}
		}
		#endregion //VerticalAlign

		/// <summary>
		/// This property sets or gets determines if the last tab should be partially visible if there is not enough space to fit all tabs.
		/// </summary>
		/// <value> default is true </value>
		#region ShowPartialTabs
		[ NotifyParentProperty ( true ) ]
		[ DefaultValue ( true ) ]
		[ LocalizedDescription ( "LD_ScrollButtons_ShowPartialTabs" ) ]
		public bool ShowPartialTabs
		{
			get
			{
				return StyleHelper.GetProp(ViewState, ShowPartialTabsID, true );
			}
			set 
			{
				StyleHelper.SetProp(ViewState, ShowPartialTabsID, value, true );
			}
		}
		#endregion //ShowPartialTabs

		/// <summary>
		/// This property sets or gets determines if the  scrolling should continue when all tabs are visible, so that last tab is on the left of first tab.
		/// </summary>
		/// <remarks> <P> This property is similar to the LoopPage properties of most windows based paging style controls.</P> </remarks>
		/// <value> default is false </value>
		#region AllowScrollToLastTab
		[ DefaultValue ( false ) ]
		[ LocalizedDescription ( "LD_ScrollButtons_AllowScrollToLastTab" ) ]
		[ NotifyParentProperty ( true ) ]
		public bool AllowScrollToLastTab
		{
			get
			{
				return StyleHelper.GetProp(ViewState, AllowScrollToLastTabID, false );
			}
			set 
			{
				StyleHelper.SetProp(ViewState, AllowScrollToLastTabID, value, false );
			}
		}
		#endregion //AllowScrollToLastTab

		/// <summary>
		/// This property sets or get the OuterBorderColor  for the UltraWebTab. 
		/// </summary>
		/// <value> Color.Empty</value>
		#region OuterBorderColor
		[ NotifyParentProperty ( true ) ]
		[ DefaultValue ( typeof ( Color ), "" ) ]
		[ LocalizedDescription ( "LD_ScrollButtons_OuterBorderColor" ) ]
		public Color OuterBorderColor
		{
			get
			{
				return StyleHelper.GetProp(ViewState, OuterBorderColorID, Color.Empty );
			}
			set 
			{
				StyleHelper.SetProp ( ViewState, OuterBorderColorID, value, Color.Empty );
			}
		}
		#endregion //OuterBorderColor
		
		/// <summary>
		/// This does nothing when there is no owner. It tells the design surface that the
		/// ScrollButtons property of the owning control has changed.
		/// </summary>
		internal void UpdateDesigner()
		{
			if(owner!=null)
				Infragistics.WebUI.Shared.Style.UpdateDesigner(owner.owner, "ScrollButtons" );
		}

		private Style CreateStyle()
		{
			// A new style takes its tracking flag from this instance's current flag.
			// TrackViewState later turns on tracking for any styles that already exist.
			Style s = new Style(isTrackingViewState);
			if(owner!=null)
				s.SetDesignerOwner(owner.owner, "ScrollButtons" );
			return s;
		}

		/// <summary>
		/// Returns the string representation of the ScrollButtons.
		/// </summary>
		/// <returns>A string represention of ScrollButtons</returns>
		public override string ToString()
		{
			return Visibility.ToString();
		}

		/// <summary>
		/// This method is used to reset the property values.
		/// </summary>
		/// <remarks> Resets styles, buttons, MoreTabs and the scrolling properties to their defaults.</remarks>
		public void Reset ( )
		{
			ResetStyle();
			ResetHoverStyle();
			ResetPressedStyle();
			ResetDisabledStyle();
			ResetLeftButton();
			ResetRightButton();
			ResetMoreTabs ( );
			// The style and button resets above change nothing when those objects were never
			// created. The scalar values below are always written back to their defaults.
			Visibility = DefVisibility;
			Delay = DefDelay;
			UseBrowserDefaults = true;
			AllowScrollToLastTab = false;
			ShowPartialTabs = true;
			VerticalAlign = VerticalAlign.NotSet;
			OuterBorderColor = Color.Empty;
		}

		/// <summary>
		/// Copies the properties of the specified , <b>ScrollButtons</b>, into this instance .
		/// </summary>
		/// <param name="source"><b>ScrollButtons</b> to copy from. </param>
		public void CopyFrom(ScrollButtons source)
		{
			if (source == null)
			{
				Reset ( );
				return;
			}
			Visibility = source.Visibility;
			UseBrowserDefaults = source.UseBrowserDefaults;
			Delay = source.Delay;
			VerticalAlign = source.VerticalAlign;
			ShowPartialTabs = source.ShowPartialTabs;
			AllowScrollToLastTab = source.AllowScrollToLastTab;
			OuterBorderColor = source.OuterBorderColor;
			// Reading the private fields of the source, rather than its properties, avoids
			// creating empty children on the source. A null child resets the matching child on
			// this instance.
			LeftButton.CopyFrom(source.leftButton);
			RightButton.CopyFrom ( source.rightButton );
			this.MoreTabs.CopyFrom ( source.moreTabs );
			// Merging with true is expected to carry the source style's values over. A null source
			// style is passed through as it is.
			Style.Merge ( source.style, true );
			HoverStyle.Merge(source.hoverStyle, true );
			PressedStyle.Merge ( source.pressedStyle, true );
			DisabledStyle.Merge ( source.disabledStyle, true );
		}

		/// <summary>
		/// Returns a boolean indicating whether any properties have non-default values.
		/// </summary>
		/// <returns>A boolean value representing whether any property is empty.</returns>
		public bool IsEmpty ( )
		{
			// This is true only when no style, button or MoreTabs would be serialized and every
			// scalar value still equals its default.
			return ( ! ShouldSerializeStyle ( ) && ! ShouldSerializeHoverStyle ( ) && 
				! ShouldSerializePressedStyle ( ) && ! ShouldSerializeDisabledStyle ( ) && 
				! ShouldSerializeLeftButton ( ) && ! ShouldSerializeRightButton ( ) && 
				! ShouldSerializeMoreTabs ( ) && Delay == DefDelay && 
				UseBrowserDefaults && ShowPartialTabs && !AllowScrollToLastTab &&
				Visibility == DefVisibility && VerticalAlign == VerticalAlign.NotSet && OuterBorderColor.IsEmpty );
		}

		internal StateBag ViewState
		{
			get 
			{
				if (viewState == null)
				{
					// The bag is created lazily. When it is created after tracking has begun, it
					// starts tracking straight away so that later changes are saved.
					viewState = new StateBag(false );
					if (isTrackingViewState)
					{
						((IStateManager)viewState).TrackViewState ( );
					}
				}
				return viewState;
			}
		}

		#region IStateManager Implementation

		bool IStateManager.IsTrackingViewState
		{
			get
			{
				return isTrackingViewState;
			}
		}

		void IStateManager.LoadViewState(object savedState)
		{
			// A non-array value is the trimmed form produced by SaveViewState when only the view
			// state bag had data, so it goes straight to that bag.
			if ( ! ( savedState is object [ ] ) )
			{
				if (savedState != null )
				{
					((IStateManager)ViewState).LoadViewState(savedState);
				}
				return;
			}
			object[] state = (object[]) savedState;
			object o;
			int i = 0;
			// Each slot is read only if the array is long enough, because SaveViewState drops
			// trailing empty slots. Reading a style slot creates that style through its getter.
			if (state .Length > i && (o = state[i])  != null)
			{
				((IStateManager)ViewState).LoadViewState ( o );
			}
			i++;
			if (state.Length > i && ( o = state[i] ) != null )
			{
				((IStateManager)Style).LoadViewState ( o );
			}
			i++;
			if (state.Length > i && ( o = state[i] ) != null )
			{
				((IStateManager)HoverStyle).LoadViewState ( o );
			}
			i++;
			if (state.Length > i && ( o = state[i] ) != null )
			{
				((IStateManager)PressedStyle).LoadViewState ( o );
			}
			i++;
			if (state.Length > i && ( o = state[i] ) != null )
			{
				((IStateManager)DisabledStyle).LoadViewState ( o );
			}
		}

		object IStateManager.SaveViewState()
		{
			// The slot order (view state, then Style, HoverStyle, PressedStyle and DisabledStyle)
			// must match the order LoadViewState reads them in.
			object[] state = new object[5];
			int i = 0;
			state[i++] = viewState == null ? null : ((IStateManager)viewState).SaveViewState ( );
			state[i++] = style == null ? null : ( (IStateManager)style ).SaveViewState ( );
			state[i++] = hoverStyle == null ? null : ( (IStateManager)hoverStyle ).SaveViewState ( );
			state[i++] = pressedStyle == null ? null : ( (IStateManager)pressedStyle ).SaveViewState ( );
			state[i++] = disabledStyle == null ? null : ( (IStateManager)disabledStyle ).SaveViewState ( );
			// Walk back from the end to find the last slot that holds data, so trailing nulls are
			// not written to the page.
			while (i-- > 0)
			{
				if (state[i] != null)
					break;
			}
			// When nothing past the first slot holds data, the bare view state result (possibly
			// null) is returned instead of an array. LoadViewState accepts this by treating any
			// non-array state as the view state bag's own.
			if (i <= 0)
				return state[0];
			// Rebuild the array with only the leading slots up to the last non-null one. Example:
			// if only the view state and the hover style saved data, i ends at 2 and a
			// three-element array is returned.
			object[] objState = new object [ i = checked ( i + 1 ) ];
			while (i-- > 0)
			{
				objState[i] = state[i];
			}
			return objState;
		}

		void IStateManager.TrackViewState()
		{
			// Calling this more than once has no further effect. Only the parts that already exist
			// are switched to tracking; parts created later pick up the flag when they are made.
			if ( isTrackingViewState )
				return;
			isTrackingViewState = true;
			if (viewState != null)
			{
				((IStateManager)viewState).TrackViewState ( );
			}
			if ( style != null )
			{
				( (IStateManager)style ).TrackViewState ( );
			}
			if ( hoverStyle != null )
			{
				( (IStateManager)hoverStyle ).TrackViewState ( );
			}
			if ( pressedStyle != null )
			{
				( (IStateManager)pressedStyle ).TrackViewState ( );
			}
			if ( disabledStyle != null )
			{
				( (IStateManager)disabledStyle ).TrackViewState ( );
			}
		}

		#endregion
	}
	#endregion // ScrollButtons class

	#region ScrollButton class
	/// <summary>
	/// This class is used to specify ScrollButtons images.
	/// </summary>
	public class ScrollButton 
	{
		internal ScrollButtons owner;

		bool left = true;

		/// <summary>
		/// Left and right buttons store their values under different keys in the same bag, which is
		/// why each button has to know its side.
		/// </summary>
		internal ScrollButton(bool left)
		{
			this.left = left;
		}
		/// <summary>
		/// Use this property to set the Image associated with the button.
		/// </summary>
		/// <value> None</value>
		/// <remarks>
		/// <p>This property is used to set Image associated with the associated button.
		/// This property should be set to a image url.</p></remarks>
		#region Image
		[ DefaultValue ( "" ) ]
		[ NotifyParentProperty ( true ) ]
		[ Editor ( typeof ( Infragistics.WebUI.Design.FilePathUIEditor ), typeof ( System.Drawing.Design.UITypeEditor ) ) ]
		[ LocalizedDescription ( "LD_ScrollButtons_Image" ) ]
		public string Image
		{
			get
			{
				// If the button has no owner, ViewState is null. What happens then depends on
				// StyleHelper.
				return StyleHelper.GetProp(ViewState, left?ScrollButtons.ImageLeftID:ScrollButtons.ImageRightID, string.Empty );
			}
			set 
			{
				StyleHelper.SetProp ( ViewState, left?ScrollButtons.ImageLeftID:ScrollButtons.ImageRightID, value, string.Empty );
			}
		}
		#endregion //Image

		/// <summary>
		/// Use this property to set the Image associated with the button when mouse is over.
		/// </summary>
		/// <value> None</value>
		/// <remarks><p>This property is used to set Image associated with the associated button when mouse is over.
		/// This property should be set to a image url.</p></remarks>
		#region HoverImage
		[ DefaultValue ( "" ) ]
		[ Editor ( typeof ( Infragistics.WebUI.Design.FilePathUIEditor ), typeof ( System.Drawing.Design.UITypeEditor ) ) ]
		[ LocalizedDescription ( "LD_ScrollButtons_HoverImage" ) ]
		[ NotifyParentProperty ( true ) ]
		public string HoverImage
		{
			get
			{
				return StyleHelper.GetProp(ViewState, left ? ScrollButtons.HoverImageLeftID : ScrollButtons.HoverImageRightID, string.Empty );
			}
			set 
			{
				StyleHelper.SetProp ( ViewState, left ? ScrollButtons.HoverImageLeftID : ScrollButtons.HoverImageRightID, value, string.Empty );
			}
		}
		#endregion //HoverImage
		
		/// <summary>
		/// Use this property to set the Image associated with the button when Scroll Button is pressed.
		/// </summary>
		/// <value> None</value>
		/// <remarks><p>This property is used to set Image associated with the button when Scroll Button is pressed and scrolling is occuring.
		/// This property should be set to a image url.</p></remarks>
		#region PressedImage
		[ NotifyParentProperty ( true ) ]
		[ DefaultValue ( "" ) ]
		[ Editor ( typeof ( Infragistics.WebUI.Design.FilePathUIEditor ), typeof ( System.Drawing.Design.UITypeEditor ) ) ]
		[ LocalizedDescription ( "LD_ScrollButtons_PressedImage" ) ]
		public string PressedImage
		{
			get
			{
				return StyleHelper.GetProp(ViewState, left ? ScrollButtons.PressedImageLeftID : ScrollButtons.PressedImageRightID, string.Empty );
			}
			set 
			{
				StyleHelper.SetProp ( ViewState, left ? ScrollButtons.PressedImageLeftID : ScrollButtons.PressedImageRightID, value, string.Empty );
			}
		}
		#endregion //PressedImage
		
		/// <summary>
		/// Use this property to set the Image associated with the button when Scroll Button is disabled.
		/// </summary>
		/// <value> None</value>
		/// <remarks><p>This property is used to set Image associated with the button when Scroll Button is disabled.
		/// for example there are no more tabs to scroll to.
		/// This property should be set to a image url.</p></remarks>
		#region DisabledImage
		[ DefaultValue ( "" ) ]
		[ NotifyParentProperty ( true ) ]
		[ Editor ( typeof ( Infragistics.WebUI.Design.FilePathUIEditor ), typeof ( System.Drawing.Design.UITypeEditor ) ) ]
		[ LocalizedDescription ( "LD_ScrollButtons_DisabledImage" ) ]
		public string DisabledImage
		{
			get
			{
				return StyleHelper.GetProp ( ViewState, left ? ScrollButtons.DisabledImageLeftID : ScrollButtons.DisabledImageRightID, string.Empty );
			}
			set 
			{
				StyleHelper.SetProp ( ViewState, left ? ScrollButtons.DisabledImageLeftID : ScrollButtons.DisabledImageRightID, value, string.Empty );
			}
		}
		#endregion //DisabledImage
		
		/// <summary>
		/// Use this property to set if the scroll button image will be streched or keept as is.
		/// </summary>
		/// <value> default is false</value>
		/// <remarks><p>This property is used to set if the scroll button image will be streched or kept as-is,
		/// i.e. if they will take the same size as the associated button.</p></remarks>
		#region Stretch
		[ NotifyParentProperty ( true ) ]
		[ DefaultValue ( false ) ]
		[ LocalizedDescription ( "LD_ScrollButtons_Stretch" ) ]
		public bool Stretch
		{
			get
			{
				return StyleHelper.GetProp ( ViewState, left ? ScrollButtons.StretchLeftID : ScrollButtons.StretchRightID, false );
			}
			set 
			{
				StyleHelper.SetProp ( ViewState, left ? ScrollButtons.StretchLeftID : ScrollButtons.StretchRightID, value, false );
			}
		}
		#endregion //Stretch

		/// <summary>
		/// Returns the string representation of the ScrollButton.
		/// </summary>
		/// <returns>A string represention of ScrollButton</returns>
		public override string ToString()
		{
			if (IsEmpty())
				return string.Empty;
			return SR.GetString ( "UltraWebTab_HasData" );
		}

		/// <summary>
		/// This method is used to reset the property values.
		/// </summary>
		/// <remarks> Resets image properties with string.empty and Stretch with false.</remarks>
		public void Reset ( )
		{
			Image = string.Empty;
			HoverImage = string.Empty;
			PressedImage = string.Empty;
			DisabledImage = string.Empty;
			Stretch = false;
		}
		
		/// <summary>
		/// Copies the properties of the specified , <b>ScrollButton</b>, into this instance .
		/// </summary>
		/// <param name="source"><b>ScrollButton</b> to copy from. </param>
		public void CopyFrom(ScrollButton source)
		{
			if (source == null)
			{
				Reset ( );
				return;
			}
			Image = source.Image;
			HoverImage = source.HoverImage;
			PressedImage = source.PressedImage;
			DisabledImage = source.DisabledImage;
			Stretch = source.Stretch;
		}

		/// <summary>
		/// Returns a boolean indicating whether any properties have non-default values.
		/// </summary>
		/// <returns>A boolean value representing whether any property is empty.</returns>
		public bool IsEmpty ( )
		{
			return Image.Length == 0 && HoverImage.Length == 0 && PressedImage.Length == 0 && DisabledImage.Length == 0 && !Stretch;

		}
		
		internal StateBag ViewState
		{
			get 
			{
				if (owner != null)
					return owner.ViewState;
				return null;
			}
		}
	}
	#endregion // ScrollButton class
	
	#region MoreTabs class
	/// <summary>
	/// This class is used to specify MoreTabs indicator appearance.
	/// </summary>
	public class MoreTabs
	{
		/// <summary>
		/// The "..." text is the default for both indicator images. IsEmpty compares against it, so
		/// an empty string counts as a non-default value.
		/// </summary>
		const string DefMoreTabs = "...";
		internal ScrollButtons owner;

		/// <summary>
		/// Use this property to set the Image associated with the More Tabs Indicator.
		/// </summary>
		/// <value> default is "..."</value>
		/// <remarks><p>This property is used to set Image associated with the UltraWebTab More Tabs Indicator.
		/// This property should be set to a image url.</p></remarks>
		#region ImageOnRight
		[ DefaultValue ( "..." ) ]
		[ Editor ( typeof ( Infragistics.WebUI.Design.FilePathUIEditor ), typeof ( System.Drawing.Design.UITypeEditor ) ) ]
		[ NotifyParentProperty ( true ) ]
		[ LocalizedDescription ( "LD_ScrollButtons_MoreTabsImageOnRight" ) ]
		public string ImageOnRight
		{
			get
			{
				return StyleHelper.GetProp(ViewState, ScrollButtons.MoreTabsImageOnRightID, DefMoreTabs );
			}
			set 
			{
				StyleHelper.SetProp ( ViewState, ScrollButtons.MoreTabsImageOnRightID, value, DefMoreTabs);
			}
		}
		#endregion //ImageOnRight

		/// <summary>
		/// Use this property to set the Image associated with the More Tabs Indicator when More Tabs are on the left side.
		/// </summary>
		/// <value> default "..."</value>
		/// <remarks><p>This property is used to set Image associated with the UltraWebTab More Tabs Indicator for tabs beyond left edge.
		/// This property should be set to a image url.</p></remarks>
		#region ImageOnLeft
		[ Editor ( typeof ( Infragistics.WebUI.Design.FilePathUIEditor ), typeof ( System.Drawing.Design.UITypeEditor ) ) ]
		[ LocalizedDescription ( "LD_ScrollButtons_MoreTabsImageOnLeft" ) ]
		[ NotifyParentProperty ( true ) ]
		[ DefaultValue ( "..." ) ]
		public string ImageOnLeft
		{
			get
			{
				return StyleHelper.GetProp(ViewState, ScrollButtons.MoreTabsImageOnLeftID, DefMoreTabs );
			}
			set 
			{
				StyleHelper.SetProp ( ViewState, ScrollButtons.MoreTabsImageOnLeftID, value, DefMoreTabs );
			}
		}
		#endregion //ImageOnLeft
		
		/// <summary>
		/// This property sets or gets the visibility of MoreTabs indicator.
		/// </summary>
		/// <value> default value is ScrollButtonsVisibility.None</value>
		#region Visibility
		[ DefaultValue ( ScrollButtonsVisibility.None ) ]
		[ NotifyParentProperty ( true ) ]
		[ LocalizedDescription ( "LD_ScrollButtons_MoreTabsVisibility" ) ]
		public ScrollButtonsVisibility Visibility
		{
			get
			{
				return (ScrollButtonsVisibility)StyleHelper.GetProp(ViewState, ScrollButtons.MoreTabsVisibilityID,
					(int)ScrollButtons.DefMoreTabsVisibility);
			}
			set 
			{
				StyleHelper.SetProp(ViewState, ScrollButtons.MoreTabsVisibilityID, (int)value,
					(int)ScrollButtons.DefMoreTabsVisibility );
			}
		}
		#endregion //Visibility

		/// <summary>
		/// Returns the string representation of the MoreTabs.
		/// </summary>
		/// <returns>A string represention of MoreTabs</returns>
		public override string ToString()
		{
			return Visibility.ToString();
		}
		
		/// <summary>
		/// This method is used to reset the property values.
		/// </summary>
		/// <remarks> Resets image properties with "..." and visibility with ScrollButtonsVisibility.None .</remarks>
		public void Reset ( )
		{
			// All three are written back to their defaults. When the value equals the default,
			// SetProp is given that default, which presumably clears the stored entry.
			ImageOnLeft = DefMoreTabs;
			ImageOnRight = DefMoreTabs;
			Visibility = ScrollButtons.DefMoreTabsVisibility;
		}
		
		/// <summary>
		/// Copies the properties of the specified , <b>MoreTabs</b>, into this instance .
		/// </summary>
		/// <param name="source"><b>MoreTabs</b> to copy from. </param>
		public void CopyFrom ( MoreTabs source )
		{
			if (source == null)
			{
				Reset ( );
				return;
			}
			ImageOnLeft = source.ImageOnLeft;
			ImageOnRight = source.ImageOnRight;
			Visibility = source.Visibility;
		}

		/// <summary>
		/// Returns a boolean indicating whether any properties have non-default values.
		/// </summary>
		/// <returns>A boolean value representing whether any property is empty.</returns>
		public bool IsEmpty ( )
		{
			// The button's IsEmpty checks the string length, but this one compares against the
			// "..." default.
			return DefMoreTabs.Equals(ImageOnLeft) && DefMoreTabs.Equals(ImageOnRight) && Visibility == ScrollButtons.DefMoreTabsVisibility ;
		}
		
		internal StateBag ViewState
		{
			get 
			{
				if (owner != null)
					return owner.ViewState;
				return null;
			}
		}
	}
	#endregion // MoreTabs class
}
