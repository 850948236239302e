#region using directives

using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

#endregion

namespace Infragistics.WebUI.UltraWebTab
{
	#region BrowserTarget Enumeration

	/// <remarks>
	/// Identifies a browser capability to the browser detection algorithm.
	/// </remarks>
	public enum BrowserTarget
	{
		/// <summary>
		/// Auto browser target.
		/// </summary>
		Auto,
		/// <summary>
		/// Down level browser target.
		/// </summary>
		DownLevel,
		/// <summary>
		/// Up level browser target.
		/// </summary>
		UpLevel
	}

	#endregion

	#region DisplayMode Enumeration

	/// <summary>
	/// Determines how Tabs are rendered if there are not enough space
	/// to fit all Tab on a single line.
	/// </summary>
	public enum DisplayMode
	{
		/// <summary>
		/// Tabs are rendered on a single line and wrapping is disabled.
		/// WebTab will display the horizontal scroll bars when Tabs don't
		/// fit into the view port.
		/// </summary>
		SingleRow,

		/// <summary>
		/// Wrap the Tab to next line if there is not enough space to fit
		/// all the Tab on a single line.
		/// </summary>
		MultiRow,

		/// <summary>
		/// Does not wrap Tab. The Tab are rendered on a single line and
		/// WebTab will display the scroll buttons on the left and right
		/// when Tab don't fit into the view port.
		/// </summary>
		Scrollable
	}

	#endregion

	#region OverflowType Enumeration

	/// <summary>
	/// Determine how vertial scroll bars are displayed in the Tab Group
	/// area and the image areas. 
	/// </summary>
	public enum OverflowType
	{
		/// <summary>
		/// Sets the Tab Group, Tab and Page Image area vertical 
		/// overflow settings to be visible.
		/// </summary>
		Visible,

		/// <summary>
		/// Sets the Tab Group, Tab and Page Image area vertical 
		/// overflow settings to scroll. 
		/// </summary>
		Scroll,

		/// <summary>
		/// Sets the Tab Group, Tab and Page Image area vertical 
		/// overflow settings to hidden. 
		/// </summary>
		Hidden,

		/// <summary>
		/// Sets the Tab Group, Tab and Page Image area vertical 
		/// overflow settings to auto.
		/// </summary>
		Auto
	} 

	#endregion

	#region PostChange Enumeration

	/// <summary>
	/// Indicates whether a property has been set to the default, "on", or "off"
	/// as well as when a page's post back string is required to be checked. Accessible
	/// from the outside as a Boolean through an extremely straightforward conversion.
	/// </summary>
	internal enum PostChange
	{
		/// <summary>
		/// No default value has been set.
		/// </summary>
		None, 
		/// <summary>
		/// Designates "true".
		/// </summary>
		On, 
		/// <summary>
		/// Designates "false".
		/// </summary>
		Off
	} 

	#endregion

	#region ScrollButtonsVisibility Enumeration

	/// <summary>
	/// Determins how the scroll buttons are displayed when rendering in the 
	/// Scrollable mode.
	/// </summary>
	public enum ScrollButtonsVisibility
	{
		/// <summary >
		/// No Scroll buttons will be rendered.
		/// </summary>
		None,

		/// <summary >
		/// the Scroll buttons(&lt;, &lt;&lt;) will be rendered on the left.
		/// </summary>
		OnLeft,

		/// <summary >
		/// the Scroll buttons(&gt;, &gt;&gt;) will be rendered on the right.
		/// </summary>
		OnRight,

		/// <summary >
		/// the Scroll buttons will be rendered on the both left &amp; rigth.
		/// </summary>
		OnBothSides
	}

	#endregion

	#region StylePreset Enumeration

	/// <summary>
	/// StylePreset is a set of predefined styles that can be used with UltraWebTab.
	/// </summary>
	public enum StylePreset
	{
		/// <summary>
		/// Formatting for all Tab has been defined individually.
		/// </summary>
		NoChange,
		/// <summary>
		/// Sets the style to Default.
		/// </summary>
		Default,

		/// <summary>
		/// Sets the style to Default Rounded.
		/// </summary>
		DefaultRounded,

		/// <summary>
		/// Sets the style to Win2000.
		/// </summary>
		Windows2000,

		/// <summary>
		/// Sets the style to Windows XP.
		/// </summary>
		WindowsXP,

		/// <summary>
		/// Sets the style to Windows XP Olive.
		/// </summary>
		WindowsXPOlive,

		/// <summary>
		/// Sets the style to Windows XP Silver.
		/// </summary>
		WindowsXPSilver,

		/// <summary>
		/// Sets the style to Light.
		/// </summary>
		Light,

		/// <summary>
		/// Sets the style to Blue.
		/// </summary>
		Blue,

		/// <summary>
		/// Sets the style to LightBorder.
		/// </summary>
		LightBorder,

		/// <summary>
		/// Sets the style to BlueBorder.
		/// </summary>
		BlueBorder,

		/// <summary>
		/// Sets the style to Msn.
		/// </summary>
		Msn
	}

	#endregion

	#region TabOrientation Enumeration

	/// <remarks>
	/// Determines the orientation of the Tab relative to the content area.
	/// </remarks>
	public enum TabOrientation
	{
		/// <summary>
		/// Tab will be on the top and left.
		/// </summary>
		TopLeft,
		/// <summary>
		/// Tab will be on the top and right.
		/// </summary>
		TopRight,
		/// <summary>
		/// Tab will be on the bottom and left.
		/// </summary>
		BottomLeft,
		/// <summary>
		/// Tab will be on the bottom and right.
		/// </summary>
		BottomRight,
		/// <summary>
		/// Tab will be on the left and top.
		/// </summary>
		LeftTop,
		/// <summary>
		/// Tab will be on the left and bottom.
		/// </summary>
		LeftBottom,
		/// <summary>
		/// Tab will be on the right and top.
		/// </summary>
		RightTop,
		/// <summary>
		/// Tab will be on the right and bottom.
		/// </summary>
		RightBottom
	}

	#endregion

	#region TextOrientation Enumeration

	/// <remarks>
	/// Determine the orientation of the text for the UltraWebTab text label
	/// </remarks>
	public enum TextOrientation
	{
		/// <summary>
		/// Text is rendered with horizontal orientation
		/// </summary>
		Horizontal,
		/// <summary>
		/// Text is rendered with vertical orientation
		/// </summary>
		Vertical
	}

	#endregion

	#region RoundedImageStyle Enumeration
	
	/// <summary>
	/// Specifies the tab style for when RoundedTabImages has been set.
	/// The rounded image for a tab can caontain three distinct sections: the left section, the right 
	/// section and the center section. This enumeration specifies what sections will be merged together.
	/// If the center section is not merged with either the left or right side, then it will be stretched 
	/// accordingly to fit the width of the tab. 
	/// </summary>
	public enum RoundedImageStyle
	{
		/// <summary>
		/// Indicates that no rounded tab has been specified.
		/// </summary>
		None,

		/// <summary>
		/// Indicates that the center section will be stretched to fit the size of the tab. This style 
		/// implements three distinct sections.
		/// </summary>
		LeftRightOnly,

		/// <summary>
		/// Indicates that the center section will be mergeded with the left section and the right section 
		/// will be stretched to fit the size of the tab.
		/// </summary>
		LeftMergedWithCenter,

		/// <summary>
		/// Indicates that the center section will be mergeded with the right section and the left section
		/// will be stretched to fit the size of the tab.		
		/// </summary>
		RightMergedWithCenter
	}
	
	#endregion
}
