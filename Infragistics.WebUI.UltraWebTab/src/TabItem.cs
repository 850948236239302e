/*
 * Abstract base for items in the tab strip. Each item keeps simple values in a lazily created
 * StateBag under short string keys and its look in a Style, and it implements IStateManager over
 * both. TrackViewState, SetDirty, SaveViewState and LoadViewState work on a two-slot array of bag
 * state and style state, which Tab extends to six slots. ToString builds the item's label and, in
 * design mode on a multi-row owner, adds a row suffix.
 */
using System;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using Infragistics.WebUI.Shared;
using Style = Infragistics.WebUI.Shared.Style;

namespace Infragistics.WebUI.UltraWebTab
{
	public abstract class TabItem : IStateManager
	{
		/// <summary>
		/// Keys into the StateBag. Each property reads and writes one key, and Tab uses several of
		/// them as well, so every key must stay distinct.
		/// </summary>
		internal const string Default_Image				= "T_A"; 
		internal const string Hover_Image				= "T_B";
		internal const string Selected_Image			= "T_C";
		internal const string Disabled_Image			= "T_D";
		internal const string Tag_						= "T_E";
		internal const string Text_						= "T_F";
		internal const string Key_						= "T_G";
		internal const string Visible_					= "T_K";
		internal const string Enabled_					= "T_L";
		internal const string Url_						= "T_U";
		internal const string Border_Style				= "T_Q";
		internal const string Border_Width				= "T_W";
		internal const string Border_Color				= "T_Y";
		internal const string Tool_Tip					= "T_T";
		internal const string Image_Alignment			= "T_I";
		internal const string UserControl_Url			= "T_J";
		internal const string ContentPaneID				= "T_M";
		internal const string NextRowID					= "T_O";
		internal const string ScrollableID				= "T_P";
		internal const string AccessKeyID               = "T_R";

		/// <summary>
		/// Null until the Style getter first runs; once set, it is saved and tracked with the bag.
		/// </summary>
		internal Style			style;
		internal StateBag		viewState;
		/// <summary>
		/// Assigned outside this class and read by ToString and by Tab.
		/// </summary>
		internal UltraWebTab	owner;
		/// <summary>
		/// Once true, bags and styles created afterwards start tracking when they are created.
		/// </summary>
		internal bool			isTrackingViewState = false;
		internal bool			isTab = false;
		internal bool			edge = false;

		internal TabItem () {}
		/// <summary>
		/// A null text leaves Text unset, and the text is stored before tracking begins.
		/// </summary>
		internal TabItem (string text, bool isTrack)
		{
			if ( text != null )	{	Text = text; }
			if ( isTrack )		TrackViewState();
		}

		[ LocalizedDescription("LD_TabItem_P_DefaultImage")]
		[ LocalizedCategory("LC_Appearance")]
		[ EditorAttribute(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(UITypeEditor) )]
		[ DefaultValue("")]
		[ NotifyParentProperty(true) ] 
        public string DefaultImage
		{
			get	{ return StyleHelper.GetProp( this.ViewState, Default_Image, String.Empty ); }
			set	{ StyleHelper.SetProp( this.ViewState, Default_Image, value, String.Empty ); }
		}

		[ TypeConverter(typeof( ExpandableObjectConverter ) )]
		[ PersistenceMode( PersistenceMode.InnerProperty ) ]	
		[ LocalizedCategory("LC_Appearance")]
		[ LocalizedDescription("LD_TabItem_P_Style")]
		[ EditorAttribute("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.27, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		[ NotifyParentProperty(true) ] 
        public Style Style	
		{
			get	
			{ 
				// Stored back in the field so SaveViewState and TrackViewState see the same
				// instance.
				return this.style = StyleHelper.GetProp( this.style, isTrackingViewState );
			}
			set { StyleHelper.SetProp( this.Style, value ); }
		}

		
		[ LocalizedCategory("LC_Data")]
		[ LocalizedDescription("LD_TabItem_P_Tag")]
		[ TypeConverter(typeof(TagConverter)) ]
		[ NotifyParentProperty(true) ] 
        [ DefaultValue( null )]
		public object Tag	
		{
			// Read straight from the bag, so an unset Tag returns null.
			get 	{ return this.ViewState[ Tag_ ]; }
			set	{ StyleHelper.SetProp( this.ViewState, Tag_, value, null ); }
		}

	
		[ LocalizedCategory("LC_Data")]
		[ DefaultValue( null )]
		[ LocalizedDescription("LD_TabItem_P_Key")]
		[ NotifyParentProperty(true) ] 
        public string Key	
		{
			// Defaults to null, unlike Text, which defaults to an empty string.
			get 	{ return StyleHelper.GetProp( this.ViewState, Key_, null ); }
			set	{ StyleHelper.SetProp( this.ViewState, Key_, value, null ); }
		}

	
		[ NotifyParentProperty(true) ] 
        [ DefaultValue( "" )]
		[ LocalizedCategory("LC_Appearance")]
		[ LocalizedDescription("LD_TabItem_P_Text")]
		public string Text	
		{
			get 
			{ 
				return StyleHelper.GetProp( this.ViewState, Text_, String.Empty ); 
			} 
			set
			{ 
				// Only the exact, case-sensitive string "NotSet" is changed: it is stored as
				// "NotSet " with a trailing space, and other values are stored unchanged.
				if ( "NotSet".Equals( value ) )
				{
					value += " ";
				}

				StyleHelper.SetProp( this.ViewState, Text_, value, String.Empty ); 
			}
		}


		[ DefaultValue( ImageAlign.Left)]
		[ NotifyParentProperty(true) ] 
		[ LocalizedCategory("LC_Appearance")]
		[ LocalizedDescription("LD_TabItem_P_ImageAlignment")]
		public ImageAlign ImageAlign	
		{
			get	{ return StyleHelper.GetProp( this.ViewState, Image_Alignment, ImageAlign.Left ); }
			set	{ StyleHelper.SetProp( this.ViewState, Image_Alignment, value, ImageAlign.Left ); }
		}

		
		[ DefaultValue( true )]
		[ NotifyParentProperty(true) ] 
		[ LocalizedCategory("LC_Appearance")]
		[ LocalizedDescription("LD_TabItem_P_Visible")]
		public bool Visible	
		{
			get	{ return StyleHelper.GetProp( this.ViewState, Visible_, true ); }
			set	{ StyleHelper.SetProp( this.ViewState, Visible_, value, true ); }
		}


		[ DefaultValue( false )]
		[ LocalizedCategory("LC_Appearance")]
		[ LocalizedDescription("LD_TabItem_P_NextRow")]
		[ NotifyParentProperty(true) ] 
        public bool NextRow	
		{
			get	{ return StyleHelper.GetProp( this.ViewState, NextRowID, false ); }
			set	{ StyleHelper.SetProp( this.ViewState, NextRowID, value, false ); }
		}
		
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ Browsable( false ) ]
		public UltraWebTab Owner	{	get {	return this.owner;}	}

		public override string ToString()
		{
			string tabText = this.Text;
			// Fallback order is Text, then Key, then "[Tab]" or "[Separator]" depending on isTab.
			if ( StyleHelper.String0( tabText ).Length == 0 )
			{
				tabText = this.Key;

				if ( StyleHelper.String0( tabText ).Length == 0 )
				{
                    tabText = this.isTab ? "[Tab]" : "[Separator]";
                }
			}

			// Row suffixes are added only in design mode on a multi-row owner. The loop walks the
			// owner's Tabs in order and counts rows up to this item.
			if ( this.owner != null && this.owner.rp.designMode && this.owner.DisplayMode == DisplayMode.MultiRow )
			{
				int rowNumber = 0;
				for ( int i = 0 ; i < this.owner.Tabs.Count ; i++ )
				{
					TabItem ti = this.owner.Tabs[i];

                    // The first item gets "[1st Row]", and any other item whose NextRow is false
                    // leaves here with no suffix.
                    if ( i == 0)
                    {
                        if( ti == this )
                        {
                            tabText += "[1st Row]";
                            break;
                        }
                        else
                        {
                            if ( this.NextRow )
                                continue;
                            else
                                break;
                        }
                    }

                    TabItem lastTabItem = this.owner.Tabs[i-1];

                    // Items without NextRow add nothing. A NextRow item raises the count unless it
                    // is a Tab right after a NextRow separator, so such a pair counts as one row;
                    // at index 1 it counts only if the first item is a Tab.
                    if ( ti.NextRow )
					{
                        // Always count the first row
						if ( ( ! ( ti is Tab ) || ( lastTabItem is Tab ) || ! lastTabItem.NextRow ) )
						{
							if ( i > 1 || lastTabItem is Tab )
							{
								rowNumber += 1;
							}
						}
						
						if ( ti == this )
						{

							// A count still at 0 gives no suffix, and otherwise the post-increment
							// raises it by one; an item right after a NextRow separator also gets
							// none. Example: for [A, B with NextRow] with this = B, at i = 1 the
							// count becomes 1, and the test sees 1 and raises it to 2, giving "
							// [2nd Row]".
							if ( rowNumber++ <= 0 || ( lastTabItem.NextRow && ( lastTabItem is TabSeparator ) ) )
							{
								// No additional line # info required
								break;
							}

							string lineNumberDescription = String.Empty;
							if ( rowNumber == 2 )
							{
								lineNumberDescription = " [2nd Row]";
							}
							else if ( rowNumber == 3 )
							{
								lineNumberDescription = " [3rd Row]";
							}
							else 
							{
								// Counts above 3 use "th", e.g. " [4th Row]".
								lineNumberDescription = " [" + rowNumber + "th Row]";
							}
				    
							tabText += lineNumberDescription;
							break;
						}
					}
				}
			}
			
			return tabText;
		}

#region CopyFrom

        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        [ Browsable( false ) ]
        public virtual void CopyFrom(TabItem source)
        {
            // Copies the members every item shares; Tab overrides this method and calls it first.
            this.Style.CopyFrom(source.Style);
            this.Text = source.Text;
            this.DefaultImage = source.DefaultImage;
            this.Tag = source.Tag;
            this.Visible = source.Visible;
            this.Key = source.Key;
        }

#endregion //CopyFrom

#region IStateManager
	
		internal StateBag ViewState 
		{
			get
			{
				// Created on first read. If tracking is already on, the new bag tracks at once so
				// later changes are recorded.
				if ( this.viewState == null )
				{
					this.viewState = new StateBag();

					if ( this.isTrackingViewState )
					{
						((IStateManager)this.viewState).TrackViewState();
					}
				}
				return this.viewState;
			}
		}
		
		bool IStateManager.IsTrackingViewState {	get {	return this.isTrackingViewState;	}	}
		
		[EditorBrowsable( EditorBrowsableState.Advanced ) ]
		[Browsable( false ) ]
		public virtual void SetDirty() 
		{
			// Tracking is switched on before SetItemDirty, and every stored key is marked so that
			// SaveViewState emits all values, not only changed ones.
			this.TrackViewState();

			if ( this.viewState != null )
			{
				foreach ( string k in this.viewState.Keys )
				{
					this.viewState.SetItemDirty( k, true);
				}
			}

			StyleHelper.DirtyState( this.style );
		}

		[EditorBrowsable( EditorBrowsableState.Advanced ) ]
		[Browsable( false ) ]
		public virtual object SaveViewState() 
		{
			// Slot 0 holds the bag's state and slot 1 the Style's, and null is returned when both
			// are null.
			object[] savedState		= new object[2];

			if ( this.viewState != null )
				savedState[0]			= ((IStateManager)this.viewState).SaveViewState();

			if ( this.style != null )
				savedState[1]			= ((IStateManager)this.style).SaveViewState();
			
			return savedState[0] == null && savedState[1] == null ? null : savedState;
		}

		[EditorBrowsable( EditorBrowsableState.Advanced ) ]
		[Browsable( false ) ]
		public virtual void LoadViewState( object savedState)	
		{ 
			// Non-array input is ignored. The ViewState and Style properties create their objects
			// before the saved state is loaded into them.
			if (!( savedState is object[] )) return; 

			object[] saved = (object[])savedState;
			if ( saved.Length > 0 && saved[0] != null )
				((IStateManager)this.ViewState).LoadViewState( saved[0] );
			if (saved.Length > 1 && saved[1] != null )
				((IStateManager)this.Style).LoadViewState( saved[1] );
		}

		[EditorBrowsable( EditorBrowsableState.Advanced ) ]
		[Browsable( false ) ]
		public virtual void TrackViewState()
		{
			// The flag is set first so that a bag or style created later starts tracking through
			// its getter; only the objects that exist now are tracked here.
			if ( this.isTrackingViewState ) return;

			this.isTrackingViewState = true;

			if ( this.viewState != null )
				((IStateManager)this.viewState).TrackViewState();
			
			StyleHelper.TrackState( this.style );
		}

#endregion //IStateManager
	}
}
