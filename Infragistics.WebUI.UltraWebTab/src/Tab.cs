/*
 * Models one tab of the tab control. Simple values live in the inherited StateBag, and three extra
 * styles plus a ContentPane hold the rest, with a template or user-control URL supplying the
 * pane's content. Border, URL and scroll values are kept in the tab's own view state: Restore
 * pushes them onto the pane, and CopyFrom pulls them from another tab's pane. SaveViewState writes
 * a six-slot array whose first two slots match the base layout, so base.LoadViewState reads those
 * before the tab loads slots 2 to 5. Setting the template or the user-control URL flags both the
 * tab and its owner as modified.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using Infragistics.WebUI.Shared;
using Style = Infragistics.WebUI.Shared.Style;


namespace Infragistics.WebUI.UltraWebTab
{
	public class Tab : TabItem
	{
		/// <summary>
		/// Style fields start null and are filled through their property getters. SaveViewState
		/// skips any that were never read, so an untouched style adds nothing to the saved state.
		/// </summary>
		private Style				selectedStyle	= null;
		private Style				hoverStyle		= null;
		private Style				disabledStyle	= null;
		/// <summary>
		/// Filled lazily by the ContentPane getter. FindControl, Controls and SaveViewState read
		/// the field directly, so they see null until the property is read or a pane is assigned.
		/// </summary>
		private ContentPane			contentPane		= null;
		private ITemplate			template		= null;
		internal int				css				=0;
		/// <summary>
		/// Starts true, so a new tab counts as changed. The ContentTemplate and UserControlUrl
		/// setters raise it again, together with the owner's flag.
		/// </summary>
		internal bool				templateModified=true;
		
		/// <summary>
		/// isTab makes ToString fall back to "[Tab]" rather than "[Separator]" when neither Text
		/// nor Key is set.
		/// </summary>
		public Tab() { this.isTab = true; }
		/// <summary>
		/// Passing true starts view-state tracking at once, after the text has been stored.
		/// </summary>
		public Tab(string text):base( text, true ) { this.isTab = true; }
		internal Tab(string text, bool isTrack):base( text, isTrack) { this.isTab = true; }
		
		[ PersistenceMode( PersistenceMode.InnerProperty ) ]	
		[ LocalizedCategory("LC_Appearance")]
		[ LocalizedDescription("LD_Tab_P_SelectedStyle")]
		[ TypeConverter( typeof( ExpandableObjectConverter ) ) ]
		[ EditorAttribute("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.27, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		[ NotifyParentProperty(true) ] 
        public Style SelectedStyle	
		{ 
			get	
			{ 
				// The result is stored back in the field, so later reads, SaveViewState and
				// TrackViewState all work with the same instance.
				return this.selectedStyle = StyleHelper.GetProp( this.selectedStyle, this.isTrackingViewState );
            }
			// The setter reads the property, not the field, so the target style passes through
			// GetProp before SetProp receives it.
			set	{ StyleHelper.SetProp( this.SelectedStyle, value ); }
		}


		[ PersistenceMode( PersistenceMode.InnerProperty ) ]	
		[ LocalizedCategory("LC_Appearance")]
		[ LocalizedDescription("LD_Tab_P_HoverStyle")]
		[ TypeConverter( typeof( ExpandableObjectConverter ) ) ]
		[ EditorAttribute("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.27, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		[ NotifyParentProperty(true) ] 
		public Style HoverStyle	
		{
			get	{ 
				return this.hoverStyle = StyleHelper.GetProp( this.hoverStyle, this.isTrackingViewState );
			}
			set	{ StyleHelper.SetProp( this.HoverStyle, value ); }
		}

		[ PersistenceMode( PersistenceMode.InnerProperty ) ]			
		[ LocalizedCategory("LC_Appearance")]
		[ LocalizedDescription("LD_Tab_P_DisabledStyle")]
		[ TypeConverter( typeof( ExpandableObjectConverter ) ) ]
		[ EditorAttribute("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.27, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		[ NotifyParentProperty(true) ] 
        public Style DisabledStyle	
		{
			get { return this.disabledStyle = StyleHelper.GetProp( this.disabledStyle, this.isTrackingViewState );}
			set	{ StyleHelper.SetProp( this.DisabledStyle, value ); }
		}

		[ LocalizedCategory("LC_Appearance")]
		[ LocalizedDescription( "LD_Tab_P_HoverImage" )]
		[ EditorAttribute(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(UITypeEditor) )]
		[ DefaultValue("")]
        public string HoverImage
		{
			// Image URLs are kept in the StateBag under their key constants, and the default
			// passed here matches the DefaultValue attribute.
			get	{ return StyleHelper.GetProp( this.ViewState, Hover_Image, String.Empty ); }
			set	{ StyleHelper.SetProp( this.ViewState, Hover_Image, value, String.Empty ); }
		}

		[ LocalizedCategory("LC_Appearance")]
		[ LocalizedDescription( "LD_Tab_P_SelectedImage" )]
		[ EditorAttribute(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(UITypeEditor) )]
		[ DefaultValue("")]
        public string SelectedImage
		{
			get	{ return StyleHelper.GetProp( this.ViewState, Selected_Image, String.Empty ); }
			set	{ StyleHelper.SetProp( this.ViewState, Selected_Image, value, String.Empty ); }
		}
		
		
		[ LocalizedCategory("LC_Appearance")]
		[ LocalizedDescription( "LD_Tab_P_DisabledImage" )]
		[ EditorAttribute(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(UITypeEditor) )]
		[ DefaultValue("")]
        public string DisabledImage
		{
			get	{ return StyleHelper.GetProp( this.ViewState, Disabled_Image, String.Empty ); }
			set	{ StyleHelper.SetProp( this.ViewState, Disabled_Image, value, String.Empty ); }
		}

		
		[ LocalizedCategory("LC_Behavior")]
		[ LocalizedDescription("LD_Tab_P_Enabled")]
		[ DefaultValue( true )]
		public bool Enabled	
		{
			// Returns true when no value has been stored.
			get	{ return StyleHelper.GetProp( this.ViewState, Enabled_, true ); }
			set	{ StyleHelper.SetProp( this.ViewState, Enabled_, value, true ); }
		}
		
		
		[ LocalizedCategory("LC_Behavior")]
		[ LocalizedDescription("LD_Tab_P_Tooltip")]
		[ DefaultValue("")]
		public string Tooltip
		{
			get { return StyleHelper.GetProp( this.ViewState, Tool_Tip, String.Empty ); }
			set	{ StyleHelper.SetProp( this.ViewState, Tool_Tip, value, String.Empty ); }
		}
		
		[ EditorBrowsable( EditorBrowsableState.Advanced) ]
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public string ID
		{
			// Stored under the ContentPaneID key and hidden from the property grid and from
			// designer serialization.
			get { return StyleHelper.GetProp( this.ViewState, ContentPaneID, String.Empty );}
			set { StyleHelper.SetProp( ViewState, ContentPaneID, value, String.Empty );}
		}

		[ LocalizedCategory("LC_Behavior")]
		[ LocalizedDescription("LD_Tab_P_AccessKey")]
		[ DefaultValue("")]
		public string AccessKey
		{
			get { return StyleHelper.GetProp( this.ViewState, AccessKeyID, String.Empty );}
			set 
			{
				// Null, empty and single-character values pass, while a value such as "ab" throws
				// ArgumentException before anything is stored.
				if (  value != null && value.Length > 1 )
				{
					throw new System.ArgumentException("Value should contain no more than 1 letter.");
				}
				
				StyleHelper.SetProp( ViewState, AccessKeyID, value, String.Empty );
			}
		}

	
		[ LocalizedCategory("LC_Appearance")]
		[ LocalizedDescription("LD_Tab_P_ContentPane")]
		[ TypeConverter(typeof(ExpandableObjectConverter)) ]
		[ PersistenceMode( PersistenceMode.InnerProperty ) ]		
		[ NotifyParentProperty(true) ] 
        public ContentPane ContentPane	
		{
			get	
			{
				// The first read creates the pane and attaches it with SetOwner(this, true), and
				// later reads return the same pane.
				if ( this.contentPane == null )
				{
					this.contentPane = new ContentPane();
					this.contentPane.SetOwner( this, true );
				}
				
				// Every read while tracking calls TrackState, so a pane created or assigned after
				// tracking began still records its changes.
				if ( this.isTrackingViewState ) this.contentPane.TrackState();

				return this.contentPane;
			}
			set
			{
				// The incoming pane and the current pane are detached first. Then the new value is
				// attached to this tab.
				if( value!=null )
				{
					value.SetOwner( null, false );
				}
				if( this.contentPane!=null )
				{
					this.contentPane.SetOwner( null, false );
				}

				// A null value leaves the tab without a pane, and the next getter read then
				// creates a fresh one.
				if ( ( this.contentPane = value ) != null )
				{
					this.contentPane.SetOwner( this, false );
				}
			}
		}
		
		[ Browsable( false ) ]
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public string TargetUrl
		{
			get	{ return StyleHelper.GetProp( this.ViewState, Url_, String.Empty );	}
			set	{ StyleHelper.SetProp( this.ViewState, Url_, value, String.Empty ); }
		}
		
		internal string UserControlUrl
		{
			get	{ return StyleHelper.GetProp( this.ViewState, UserControl_Url, String.Empty );	}
			set	{
				// Both flags are raised before the value is stored, so the owner sees that this
				// tab's content source changed.
				this.templateModified = true;
				if ( this.owner != null )
					this.owner.templateModified = true;
				
				StyleHelper.SetProp( this.ViewState, UserControl_Url, value, String.Empty ); 
			}
		}

		internal Color BorderColor 
		{
			get { return StyleHelper.GetProp( this.ViewState, Border_Color, Color.Empty );}
			set { StyleHelper.SetProp( this.ViewState, Border_Color, value, Color.Empty );}
		}

		internal Unit BorderWidth
		{
			get { return StyleHelper.GetProp( this.ViewState, Border_Width, Unit.Empty );}
			set { StyleHelper.SetProp( this.ViewState, Border_Width, value, Unit.Empty );}
		}
		
		internal BorderStyle BorderStyle
		{
			// The enum is stored as an int, with NotSet as the default.
			get { return (BorderStyle)StyleHelper.GetProp( this.ViewState, Border_Style, (int)BorderStyle.NotSet );}
			set { StyleHelper.SetProp( this.ViewState, Border_Style, (int)value, (int)BorderStyle.NotSet );}
		}

		internal OverflowType Scrollable
		{
			// Stored as an int, and with nothing stored the getter returns the OverflowType whose
			// value is 0.
			get { return (OverflowType)StyleHelper.GetProp( ViewState, ScrollableID, 0 );}
			set { StyleHelper.SetProp( ViewState, ScrollableID, (int)value, 0 );}
		}


		/// <summary>
		/// Retrieves a Control object with the specified identifier from this Tab.
		/// </summary>
		/// <returns>
		/// The Control object with the specified id. If no matching Control object is found, this method returns null.
		/// </returns>
		public Control FindControl( string id ) 
		{
			
			// EnsureChildren runs first so the pane's child controls exist before the search.
			if ( owner != null )
			{
				owner.EnsureChildren();
			}

			// The field is searched, not the property, so a tab whose pane was never created
			// returns null.
			return FindControlRecursive( contentPane, id );
		}


		/// <summary>
		/// Depth-first search: each direct child is asked through Control.FindControl. A hit is
		/// accepted only if its ID matches the requested id case-insensitively, either exactly or
		/// as the part after a colon; otherwise the child's own subtree is searched next.
		/// </summary>
		private Control FindControlRecursive( Control cc , string id)
		{
			if ( cc != null && cc.HasControls() )
			{
				Control child;
				foreach( Control c in cc.Controls )
				{
					child = c.FindControl( id );
					if( child != null )
					{
						// The lowered id is also what the later recursive calls receive.
						id = id.ToLower();
						string childId = child.ID.ToLower();
						// Example: for id "Panel1:Box1", a found control with ID "box1" matches
						// through the ":box1" suffix, while one with ID "box" does not.
						if ( id.Equals( childId ) || id.EndsWith( ":" + childId ) )
						{
							return child;
						}
					}

					if ( ( child = FindControlRecursive( c, id ) ) != null )
					{
						return child;
					}
				}
			}
			
			return null;
		}

		internal ControlCollection Controls()
		{
			// Returns null, not an empty collection, when there is no pane or the pane has no
			// children.
			if( this.contentPane != null && contentPane.HasControls() )
			{
				return this.contentPane.Controls;
			}
			
			return null;
		}

#region CopyFrom

        [ EditorBrowsable( EditorBrowsableState.Advanced )]
        public override void CopyFrom( TabItem source )
        {
            // The base copies Style, Text, DefaultImage, Tag, Visible and Key, and a source that
            // is not a Tab contributes nothing more.
            base.CopyFrom( source );

            if ( !(source is Tab) )
                return;

            Tab tab = (Tab)source;

            this.Tooltip = tab.Tooltip;
            this.Enabled = tab.Enabled;
            this.HoverImage = tab.HoverImage;
            this.SelectedImage = tab.SelectedImage;
            this.DisabledImage = tab.DisabledImage;
            this.HoverStyle.CopyFrom(tab.HoverStyle);
            this.SelectedStyle.CopyFrom(tab.SelectedStyle);
            this.DisabledStyle.CopyFrom(tab.DisabledStyle);

            // These values are read from the source's ContentPane, which the getter creates there
            // if missing, but they are written to this tab's own view state. Restore later moves
            // them onto this tab's pane.
            this.BorderColor = tab.ContentPane.BorderColor;
            this.BorderWidth = tab.ContentPane.BorderWidth;
            this.TargetUrl = tab.ContentPane.TargetUrl;
            this.UserControlUrl = tab.ContentPane.UserControlUrl;
            this.BorderStyle = tab.ContentPane.BorderStyle;
            this.Scrollable = tab.ContentPane.Scrollable;
            // The pane and template are assigned by reference, so both tabs then hold the same
            // ContentPane and ITemplate objects.
            this.contentPane = tab.contentPane;
            this.template = tab.template;
        }

#endregion //CopyFrom


#region Restore
        internal void Restore()
        {
            // Moves the values that CopyFrom collected into view state onto the pane. The getter
            // creates a pane here if none exists, and the owner field is set directly rather than
            // through SetOwner.
            this.ContentPane.owner=this;
            this.ContentPane.TargetUrl=this.TargetUrl;
            this.ContentPane.UserControlUrl = this.UserControlUrl;
            this.ContentPane.BorderColor = this.BorderColor;
            this.ContentPane.BorderStyle = this.BorderStyle;
            this.ContentPane.BorderWidth = this.BorderWidth;
            this.ContentPane.Scrollable = this.Scrollable;
        }
#endregion  //Restore

#region StateManagement

		public override object SaveViewState()
		{
			// Slots are 0 for view state, 1 for Style, 2 for selected, 3 for hover, 4 for disabled
			// and 5 for the content pane. Slots 0 and 1 follow TabItem's layout, so
			// base.LoadViewState reads them unchanged.
			object[] savedState = new object[6];

			if ( this.viewState != null )
				savedState[0] = ((IStateManager)this.viewState).SaveViewState();
			if (this.style != null)
				savedState[1] = ((IStateManager)this.style).SaveViewState();
			if ( this.selectedStyle != null )
				savedState[2] = ((IStateManager)this.selectedStyle).SaveViewState();
			if ( this.hoverStyle != null )
				savedState[3] = ((IStateManager)this.hoverStyle).SaveViewState();
			if ( this.disabledStyle != null )
				savedState[4] = ((IStateManager)this.disabledStyle).SaveViewState();
			// The pane is saved only when it exists and HasData returns a non-null value.
			if ( this.contentPane != null && this.contentPane.HasData() != null ) 
				savedState[5] = this.contentPane.SaveState();

			// Scans backward for the last non-null slot, and if none is found, i ends at -1 and
			// null is returned. Otherwise the whole array is returned, so a state with only slot 3
			// set still yields six entries.
			int i = savedState.Length;
			while( i-- > 0 )
			{
				if ( savedState[i] != null )
					break;
			}
			return i < 0 ? null : savedState;
		}


		public override void LoadViewState(object savedState)	
		{ 
			// Anything other than an object array is ignored.
			if (!( savedState is object[] )) return;
			// The base restores slots 0 and 1.
			base.LoadViewState(savedState);
			object[] saved = (object[])savedState;
			
			// The length checks let shorter arrays, such as TabItem's two-slot array, load without
			// indexing errors. The property getters create the styles or the pane before state is
			// loaded into them.
			if ( saved.Length > 2 && saved[2] != null )
				((IStateManager)this.SelectedStyle).LoadViewState( saved[2] );
			if ( saved.Length > 3 && saved[3] != null )
				((IStateManager)this.HoverStyle).LoadViewState( saved[3] );
			if ( saved.Length > 4 && saved[4] != null )
				((IStateManager)this.DisabledStyle).LoadViewState( saved[4] );
			if ( saved.Length > 5 && saved[5] != null )
				this.ContentPane.LoadState( saved[5] );
		}
		
		public override void TrackViewState()
		{
			// After this guard, base sets the flag and tracks the StateBag and Style, and then the
			// tab's own styles and any existing pane start tracking.
			if ( this.isTrackingViewState ) return;

			
			base.TrackViewState();
			
			StyleHelper.TrackState( this.selectedStyle );
			StyleHelper.TrackState( this.hoverStyle );
			StyleHelper.TrackState( this.disabledStyle );
			if ( this.contentPane != null )
			{
				this.contentPane.TrackState();
			}
		}
		
		public override void SetDirty() 
		{
			// base.SetDirty first calls TrackViewState, which dispatches to this class's override,
			// then marks every stored key and the Style dirty. The three tab styles are marked
			// afterwards.
			base.SetDirty();

			StyleHelper.DirtyState( this.selectedStyle );
			StyleHelper.DirtyState( this.hoverStyle );
			StyleHelper.DirtyState( this.disabledStyle );
		}

#endregion //StateManagement
	

		[ DefaultValue( null )]
		[ TemplateContainer( typeof( ContentPane ) )]
		[ Browsable( false ) ]
		[ PersistenceMode( PersistenceMode.InnerProperty ) ]
        public ITemplate ContentTemplate 
		{
			// The getter only returns the stored template and does not instantiate it.
			get	{ return this.template; }
			set
			{
				// The tab and owner flags are raised the same way as in UserControlUrl.
				this.templateModified = true;
				if ( this.owner != null )
					this.owner.templateModified = true;

				this.template = value;

			}
		}
		
		
		
	}
}
