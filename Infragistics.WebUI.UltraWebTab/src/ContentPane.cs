/*
 * A child control that holds one tab's content and mirrors that tab's URLs, border settings,
 * scrolling and ID. While a Tab owns the pane, every such getter reads the Tab, and every setter
 * writes both the Tab and a local field; with no owner, only the local fields are used. SetOwner
 * moves values between the two when the owner changes. Reading Controls may add the pane to the
 * Controls of the Tab's own owner. TrackState, LoadState and SaveState expose the protected
 * view-state calls to other classes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Xml.Serialization;
using System.Web;
using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.UltraWebTab
{
	#region ContentPane

	/// <summary>
	/// This the content pane which holds the content for each Tab. 
	/// It is not shown in the toolbox.
	/// </summary>
	[ParseChildren( false )]
	[ PersistChildren( false )]
	[ToolboxItem( false )]
	public class ContentPane : Control, INamingContainer
	{
		/// <summary>
		/// Initial value of the scrollable field; it matches the DefaultValue on Scrollable and the
		/// Visible check in HasData.
		/// </summary>
		internal const OverflowType DefOverflowType = OverflowType.Visible;

		#region Private Members

		/// <summary>
		/// The owning Tab, or null; while it is set, getters return the Tab's values rather than
		/// the fields below.
		/// </summary>
		internal Tab	owner;

		/// <summary>
		/// Local copies used when there is no owner. Setters refresh them even while owned, and
		/// SetOwner reloads them from the old owner on a change.
		/// </summary>
		string			targetUrl = string.Empty;
		string			userControlUrl = string.Empty;

		Color			borderColor = Color.Empty;
		Unit			borderWidth = Unit.Empty;
		BorderStyle		borderStyle = BorderStyle.NotSet;
		OverflowType	scrollable = DefOverflowType;
		#endregion Private Members

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public ContentPane()
		{
		}
		#endregion Constructor

		/// <summary>
		/// Used internally
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="init"></param>
		internal void SetOwner( Tab owner, bool init )
		{
			// Copies the old owner's current values into the local fields first, so the pane keeps
			// them after the switch. The ID goes to base.ID directly so that the ID setter does
			// not write back to the old owner.
			if ( this.owner != null )
			{
				targetUrl			= this.owner.TargetUrl;
				userControlUrl		= this.owner.UserControlUrl;
				borderColor			= this.owner.BorderColor;
				borderStyle			= this.owner.BorderStyle;
				borderWidth			= this.owner.BorderWidth;
				scrollable			= this.owner.Scrollable;
				base.ID				= this.owner.ID;
			}

			this.owner = owner;

			// When detaching, or when init is true, the new owner keeps its own values. Otherwise
			// the local values are pushed onto it: a pane moved from a tab with TargetUrl "a.aspx"
			// gives its new tab TargetUrl "a.aspx".
			if ( owner == null || init )
				return;

			owner.TargetUrl			= targetUrl;
			owner.UserControlUrl	= userControlUrl;
			owner.BorderColor		= borderColor;
			owner.BorderStyle		= borderStyle;
			owner.BorderWidth		= borderWidth;
			owner.Scrollable		= scrollable;
			owner.ID				= base.ID;
		}
		#region Properties

		/// <summary>
		/// ID
		/// </summary>
		[ DefaultValue("") ]
		public override string ID
		{
			get
			{
				if ( owner != null )
					return owner.ID;
				else
					return base.ID;
			}
			set
			{
				// base.ID is set even while owned, so the underlying control ID matches the tab's.
				base.ID = value;
				if ( owner != null )
					owner.ID = value;
			}
		}

		/// <summary>
		/// Reads and writes the control's own ID, bypassing the owner that ID forwards to.
		/// </summary>
		internal string BaseID
		{
			get
			{
				return base.ID;
			}
			set
			{
				base.ID = value;
			}
		}
		
		/// <summary>
		/// TargetUrl
		/// </summary>
		[ DefaultValue("") ]
		[ LocalizedDescription("LD_ContentPane_P_TargetUrl") ]
		public string TargetUrl
		{
			get
			{
				if ( owner != null )
					return owner.TargetUrl;
				else
					return targetUrl;
			}
			set
			{
				if ( owner != null )
					owner.TargetUrl = value;

				// The owner receives the raw value, while the local copy is passed through
				// String0.
				targetUrl = StyleHelper.String0( value );
			}
		}

		/// <summary>
		/// UserControlUrl
		/// </summary>
		[ DefaultValue("")]
		[ LocalizedDescription("LD_ContentPane_P_UserControlUrl") ]
		public string UserControlUrl
		{
			get
			{
				if ( owner != null )
					return owner.UserControlUrl;
				else
					return userControlUrl;
			}
			set
			{
				if ( owner != null )
					owner.UserControlUrl = value;

				userControlUrl = StyleHelper.String0( value );
			}
		}

		/// <summary>
		/// UserControl
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[ Browsable( false ) ]
		public UserControl UserControl
		{
			get
			{
				if ( owner != null )
				{
					// EnsureChildren runs on the Tab's owner before the search, so the search
					// happens after that owner's child setup.
					if ( owner.owner != null )
						owner.owner.EnsureChildren();
				}

				if( HasControls() )
				{
					// Returns the first UserControl among the direct children, or null if there is
					// none.
					foreach( object control in Controls )
					{
						if ( control is UserControl )
							return (UserControl)control;
					}
				}

				return null;
			}
		}

		/// <summary>
		/// Visible
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		[ Browsable( false ) ]
		public override bool Visible
		{
			get{ return base.Visible; }
			set{ base.Visible = value; }
		}

		// Content Pane Appearance Properties ( similar to tab )
		/// <summary>
		/// BorderColor
		/// </summary>
		[ DefaultValue( typeof( Color ), "" ) ]
		[ LocalizedDescription("LD_ContentPane_P_BorderColor") ]
		public Color BorderColor
		{
			get
			{
				if ( owner != null )
					return owner.BorderColor;
				return borderColor;
			}
			set
			{
				if ( owner != null )
					owner.BorderColor = value;

				borderColor = value;
			}
		}
		/// <summary>
		/// BorderWidth
		/// </summary>
		[ DefaultValue( typeof( Unit ), "" ) ]
		[ LocalizedDescription("LD_ContentPane_P_BorderWidth") ]
		public Unit BorderWidth
		{
			get
			{
				if ( owner != null )
					return owner.BorderWidth;
				return borderWidth;
			}
			set
			{
				if ( owner != null )
					owner.BorderWidth = value;

				borderWidth = value;
			}
		}

		/// <summary>
		/// BorderStyle
		/// </summary>
		[ DefaultValue( BorderStyle.NotSet) ]
		[ LocalizedDescription("LD_ContentPane_P_BorderStyle") ]
		public BorderStyle BorderStyle
		{
			get
			{
				if ( owner != null )
					return owner.BorderStyle;
				return borderStyle;
			}
			set
			{
				if ( owner != null )
					owner.BorderStyle = value;

				borderStyle = value;
			}
		}

		/// <summary>
		/// Scrollable
		/// </summary>
		[ DefaultValue( OverflowType.Visible  ) ]
		[ LocalizedDescription("LD_ContentPane_P_Scrollable") ]
		public OverflowType Scrollable
		{
			get
			{
				if ( owner != null )
					return owner.Scrollable;
				return scrollable;
			}
			set
			{
				if ( owner != null )
					owner.Scrollable = value;

				scrollable = value;
			}
		}

		/// <summary>
		/// Children
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[ Browsable( false ) ]
		public ControlCollection Children
		{
			get
			{
				// Uses base.Controls directly, which avoids the auto-add side effect of the
				// Controls getter.
				return base.Controls;
			}
		}

		/// <summary>
		/// Controls
		/// </summary>
		public override ControlCollection Controls
		{
			get
			{
				// On first read, attaches the pane to the Controls of the Tab's owner, only if
				// that owner's allowAutoAdd is set; the Contains check prevents adding it twice.
				if( owner != null && owner.owner != null && owner.owner.allowAutoAdd
					&& !owner.owner.Controls.Contains( this ) )
				{
					// An HttpException from Add is swallowed, so the pane stays unattached and its
					// own children are still returned.
					try
					{
						owner.owner.Controls.Add( this );
					}
					catch ( HttpException ) // occurs when page has been unloaded
					{ }
				}
				return base.Controls;
			}
		}
		#endregion Properties

		#region overrides
		/// <summary>
		/// ToString
		/// </summary>
		public override string ToString()
		{
			// HasData returns null when nothing is set and a URL when one is set. It returns ""
			// when only appearance settings or child controls exist, and in that case the message
			// depends on whether there are children.
			string ret = HasData();
			if ( ret == null ) return string.Empty;
			
			if ( ret.Length > 0 )
				return ret;

			return SR.GetString( base.Controls.Count > 0 
				? "UltraWebTab_ContentPane_HasControls"
				: "UltraWebTab_HasData" );
		}
		#endregion overrides

		#region Props

		internal string HasData()
		{

			string res = this.TargetUrl;
			if( StyleHelper.String0( res ).Length > 0 )
				return res;
			
			res = UserControlUrl;
			// UserControlUrl counts only when it is longer than four characters: "abcd" is
			// ignored, while "a.ascx", with six, is returned.
			if ( StyleHelper.String0( res ).Length > 4 )
				return res;

			// Counts children through base.Controls so the check does not trigger the auto-add.
			if ( !BorderColor.IsEmpty
				|| !BorderWidth.IsEmpty
				|| BorderStyle != BorderStyle.NotSet 
				|| Scrollable != OverflowType.Visible 
				|| base.Controls.Count != 0 
			)
				return string.Empty;

			return null;
		}
		#endregion Props

		/// <summary>
		/// Tracking starts only once; these wrappers let owning code call the protected view-state
		/// methods.
		/// </summary>
		internal void TrackState()
		{
			if ( !IsTrackingViewState )
				TrackViewState();
		}

		internal void LoadState( object savedState )
		{
			LoadViewState( savedState );
		}

		internal object SaveState()
		{
			return SaveViewState();
		}
	}



	#endregion ContentPane
}
