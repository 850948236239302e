/*
 * Renders a tab control as nested HTML tables, preceded by a per-control CSS style block and
 * followed by a client script call that hands the tab state to igtab_init. RenderControl drives
 * the whole pass. It picks the tab index, fills the scroll-button styles when rows is an empty
 * array, writes the style classes, lays out the tab strip for the orientation (a single row, a
 * scrolling strip or multiple rows) together with the content cell, and finally emits the script.
 * Fields such as hoverClass, roundedCss, buttonStyles, buttonImages and tabIndex are set while
 * styles and markup are written and are read later by RenderScriptMain, so the order of calls
 * inside RenderControl matters. The shared sBuf style buffer is overwritten by each merge, so
 * every merge directly precedes the write that consumes it.
 */
using System;
using System.Drawing.Design;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Globalization;
using System.ComponentModel.Design;
using System.Resources;
using System.Text;
using Infragistics.WebUI.Shared;
using Style = Infragistics.WebUI.Shared.Style;

namespace Infragistics.WebUI.UltraWebTab
{
/// <summary>
/// Relies on members not declared in this class (rp, sBuf, rows, selected, style, width, height,
/// the w/iw/wi writers and the class-name suffixes), which it inherits through RendererBase.
/// </summary>
internal class DhtmlRenderer : RendererBase
{
	/// <summary>
	/// Separates fields inside the quoted script strings. Sep2 stands in for a double quote inside
	/// text so the JavaScript string literal is not ended early. Both characters are passed to
	/// igtab_init as its third argument.
	/// </summary>
	internal const char Sep1 = (char) 1;
	internal const char Sep2 = (char) 2;
	/// <summary>
	/// Written into the content area in design mode, only when rp.oldPane is set.
	/// </summary>
	internal const string OldPaneWarning = "<div style='color:red; text-align:center'>" +
		"<strong>Warning: UltraWebTab has child controls within ContentPane tags. These controls will be lost on any change to page. In order to prevent that,- " +
		"open page in <HTML> mode and manually replace the <ContentPane> tags by the <ContentTemplate> tags. The TargetURL=\"\" of effected tabs should be also removed." +
		"</strong></div>";

	/// <summary>
	/// Set by RenderScrollTabs to "16px" or to the scroll-button style width. Used for the width of
	/// both the button cell and its inner table.
	/// </summary>
	private string buttonWidth;
	/// <summary>
	/// Inline CSS text for the four scroll-button states, computed by FillButtonStyles. It is used
	/// for the button classes and, in design mode, as inline style.
	/// </summary>
	private string buttonStyleString;
	private string buttonHoverStyleString;
	private string buttonPressedStyleString;
	private string buttonDisabledStyleString;
	/// <summary>
	/// CSS class names taken from the merged style of each button state. They are joined with '+'
	/// in the script data.
	/// </summary>
	private string buttonCssString;
	private string buttonHoverCssString;
	private string buttonPressedCssString;
	private string buttonDisabledCssString;
	/// <summary>
	/// Eight image slots: 0–3 hold the left button's default, hover, pressed and disabled images,
	/// and 4–7 hold the same for the right button. The array is allocated only when
	/// RenderScrollButton outputs an image.
	/// </summary>
	private string[] buttonImages;

	/// <summary>
	/// True when a shared hover class was written. This happens either because the rounded image
	/// has a hover image or because HoverTabStyle has data.
	/// </summary>
	private bool hoverClass = false;
	/// <summary>
	/// Bit flags set by RenderStyleClasses: 1 means left edge classes exist, 2 means right edge
	/// classes exist, and 4 means disabled edge classes were requested.
	/// </summary>
	private int roundedCss = 0;
	/// <summary>
	/// A value of -1 means the layout has no scroll buttons. A value of 0 means a scrolling strip
	/// whose buttons are hidden. Otherwise bit 1 is the base style, and bits 2, 4 and 8 mark hover,
	/// pressed and disabled styles that differ.
	/// </summary>
	private int buttonStyles = 0;
	private Color outerBorderColor = Color.Empty;
	/// <summary>
	/// Holds -1 when tab indexes are not used, the owner's TabIndex on IE, or -2 once RenderTab
	/// meets a one-character access key while the value is -1.
	/// </summary>
	private int tabIndex = -1;

	public DhtmlRenderer(RenderProps props)
		: base (props)
	{
	}

	/// <summary>
	/// Fills rows through the owner and marks them filled. Returns true only for an empty row
	/// array, which is the case in which RenderControl draws the scrolling strip.
	/// </summary>
	internal bool ShouldRegisterStartupScript ()
	{
		rows = rp.owner.FillRows ();
		rowsFilled = true;

		return rows != null && rows.Length == 0;
	}

	/// <summary>
	/// Emits igtab_init(id, selected, separators, [control fields, tab fields...], "events") inside
	/// try/catch, so any client error is swallowed. This runs last in RenderControl because it
	/// reads values set while the markup was rendered.
	/// </summary>
	private void RenderSpecificJavaScript ()
	{
		if (!rp.hasScript)
			return;

		StringBuilder str = new StringBuilder("<script type=\"text/javascript\">try{igtab_init(\"");
		str.Append(rp.htmlID).Append("\", ").Append(selected).Append(", \"").Append(Sep1).Append(Sep2).Append("\", ");

		RenderScriptMain(str);
		RenderClientSideEvents(str);

		str.Append(");}catch(e){}</script>");

		iwl(str.ToString());
	}

	/// <summary>
	/// The first array element is a single quoted string of control-wide fields separated by Sep1.
	/// Each boolean is written as '1' or left empty. Each tab then adds its own quoted string.
	/// </summary>
	private void RenderScriptMain (StringBuilder str)
	{
		str.Append("[\"");
		str.Append(rp.owner.UniqueID).Append(Sep1);

		if (rp.owner.Enabled)
			str.Append ('1');
		str.Append(Sep1);
		if (rp.doPostBack)
			str.Append ('1');
		str.Append (Sep1);
		if (rp.LoadAllTargetUrls)
			str.Append ('1');

		// Writes the control-level CSS list, followed by the roundedCss bits, which are left empty
		// when the value is zero.
		str.Append(Sep1).Append(GetAllCss (null)).Append(Sep1);
		if (roundedCss != 0)
			str.Append(roundedCss);

		str.Append(Sep1);
		// Inverted flag: '1' means no shared hover class exists.
		if (!hoverClass)
			str.Append('1');

		str.Append(Sep1).Append(rp.owner.DummyTargetUrl);
		str.Append(Sep1).Append(tabIndex);

		// The multi-row branch is used only for more than one row with DynamicTabs, and never for
		// IE on the Mac. It sends the orientation value divided by two (integer division) and, if
		// one is set, the multi-row back color.
		if (rows != null && rows.Length > 1 && rp.DynamicTabs && 
			(!rp.client.IsMac || !rp.client.IsIE)	// still incomplete or causes improper layout
			)
		{
			str.Append(Sep1).Append((int) rp.TabOrientation / 2);
			if (backColorMultiRow.Length > 0)
				str.Append (Sep1).Append(backColorMultiRow);
		}
		else
		if (buttonStyles >= 0)
		{
			str.Append(Sep1).Append(buttonStyles);
			str.Append(Sep1).Append(rp.ScrollButtons.Delay);
			str.Append(Sep1);
			if (!rp.ScrollButtons.ShowPartialTabs)
				str.Append('1');
			str.Append(Sep1);
			if (rp.ScrollButtons.AllowScrollToLastTab)
				str.Append('1');
			str.Append(Sep1).Append(buttonCssString);
			str.Append('+').Append(buttonHoverCssString);
			str.Append('+').Append(buttonPressedCssString);
			str.Append('+').Append(buttonDisabledCssString);
			str.Append(Sep1);
			// The left image slots are written, separated by ';', only when at least one hover,
			// pressed or disabled image exists. A lone default image leaves the field empty.
			if (buttonImages != null)
			{
				if (buttonImages[1] != null || buttonImages[2] != null || buttonImages[3] != null)
				{
					for (int i = 0; i < 4; i++)
					{
						str.Append(StyleHelper.String0 (buttonImages[i]));
						if (i < 3)
							str.Append (';');
					}
				}
			}

			str.Append(Sep1);
			// The right button uses the same rule, applied to slots 4–7.
			if (buttonImages != null)
			{
				if (buttonImages[5] != null || buttonImages[6] != null || buttonImages[7] != null)
				{
					for (int i = 4; i < 8; i++)
					{
						str.Append(StyleHelper.String0 (buttonImages[i]));
						if (i < 7)
							str.Append (';');
					}
				}
			}
		}

		str.Append('\"');

		int index = -1;
		Tab tab;
		// The index starts at -1 so that the first lookup is 0. The loop stops at the first index
		// for which GetTab returns null.
		while ((tab = GetTab (++index)) != null)
		{
			str.Append(",\"");
			RenderScriptTab (str, tab);
			str.Append('\"');
		}

		str.Append("], ");
	}

	/// <summary>
	/// Writes the fields of one tab in a fixed order: visible, enabled, css bits, class list,
	/// target URL, images, text, back color, key and image alignment. The css bits mirror t.css
	/// from RenderStyleClasses. A tab's own Style gives 13 (1|4|8), or 15 when a hover class
	/// exists. Otherwise SelectedStyle adds 4, DisabledStyle adds 8, and HoverStyle adds 2. For
	/// example, a tab that has only a hover style and a selected style gets 6.
	/// </summary>
	private void RenderScriptTab (StringBuilder str, Tab t)
	{
		if (t.Visible)
			str.Append('1');
		str.Append(Sep1);
		if (t.Enabled)
			str.Append('1');
		int css = 0;
		if (Style.HasData (t.Style))
			css = (hoverClass) ? 15 : 13;
		else
		{
			if (Style.HasData (t.SelectedStyle))
				css |= 4;
			if (Style.HasData (t.DisabledStyle))
				css |= 8;
		}
		if (Style.HasData (t.HoverStyle))
			css |= 2;
		str.Append(Sep1).Append(css).Append(Sep1);
		str.Append(GetAllCss (t)).Append(Sep1);
		ContentPane cp = t.ContentPane;
		string s = cp.TargetUrl;
		// A target URL of two characters or fewer is treated as absent, which matches the
		// url.Length < 3 rule in RenderContent.
		if (s.Length > 2)
			str.Append (s);
		str.Append(Sep1);
		string imgP0 = ImagePath (t.DefaultImage, null);
		string imgP1 = ImagePath (t.HoverImage, null);
		string imgP2 = ImagePath (t.SelectedImage, null);
		string imgP3 = ImagePath (t.DisabledImage, null);
		// The four image paths are written only if any of them exists, each formatted by String0
		// and joined with ';'.
		if (imgP0 != null || imgP1 != null || imgP2 != null || imgP3 != null)
		{
			str.Append(StyleHelper.String0 (imgP0));
			str.Append(';').Append(StyleHelper.String0 (imgP1));
			str.Append(';').Append(StyleHelper.String0 (imgP2));
			str.Append(';').Append(StyleHelper.String0 (imgP3));
		}

		str.Append(Sep1).Append(FixText (t.Text)).Append(Sep1);
		if ((s = GetTabBackColor (t)) != null)
			str.Append (s);
		str.Append(Sep1).Append(FixText (t.Key)).Append(Sep1);
		// Left alignment is the default, so it is left empty.
		if (t.ImageAlign != ImageAlign.Left)
			str.Append (t.ImageAlign.ToString ());
	}

	/// <summary>
	/// Replaces Sep1 with a space so the text cannot split a field, and replaces double quotes with
	/// Sep2 so it cannot close the JavaScript string. For example, a"b becomes a, then Sep2, then
	/// b. Null or empty input yields an empty string.
	/// </summary>
	private string FixText (string s)
	{
		if (s != null && s.Length > 0)
			return s.Replace (Sep1, ' ').Replace ('\"', Sep2);

		return String.Empty;
	}

	/// <summary>
	/// Event handler names are sent as one quoted, Sep1-separated string in fixed order: after
	/// change, before change, initialize, mouse out, mouse over, click.
	/// </summary>
	private void RenderClientSideEvents (StringBuilder str)
	{
		str.Append('\"');
		
		str.Append(rp.ClientSideEvents.AfterSelectedTabChange).Append(Sep1);
		str.Append(rp.ClientSideEvents.BeforeSelectedTabChange).Append(Sep1);
		str.Append(rp.ClientSideEvents.InitializeTabs).Append(Sep1);
		str.Append(rp.ClientSideEvents.MouseOut).Append(Sep1);
		str.Append(rp.ClientSideEvents.MouseOver).Append(Sep1);
		str.Append(rp.ClientSideEvents.Click);

		str.Append ('\"');
	}

	/// <summary>
	/// Writes one rule of the form ".name{...}". The name gets an L or R suffix for edge classes,
	/// and WriteStyle then hands those classes to WriteEdge. A flag below -2 writes nothing.
	/// </summary>
	private void RenderTabClass (StringBuilder str, Infragistics.WebUI.Shared.Style s, string sName, int flag, int state)
	{
		if (flag < -2)
			return;

		str.Append("\r\n\t.").Append(sName);

		if (flag == LEFT)
			str.Append ('L');
		if (flag == RIGHT)
			str.Append ('R');

		str.Append ('{').Append(WriteStyle (s, flag, state)).Append ('}');
	}

	/// <summary>
	/// Returns null when NoCSS is true, because tabs then carry inline styles. Otherwise it writes
	/// the shared default, hover, disabled and selected classes, the rounded-edge classes, the
	/// per-tab classes, the separator class and the scroll-button classes. sBuf is reused
	/// throughout, so each Merge call sits directly before the RenderTabClass call that reads it.
	/// </summary>
	private string RenderStyleClasses ()
	{
		if (NoCSS)
			return null;

		StringBuilder str = new StringBuilder("\r<style type=text/css>");

		sBuf.Merge (style, true);

		bool hasStyle = Style.HasData (style);
		RenderTabClass (str, sBuf, rp.htmlID + defTab, BORDER_LINE, 0);

		// Must be computed before the per-tab loop and before RenderScriptMain, because both read
		// it.
		hoverClass = rounded != 0 && rp.RoundedImage.HoverImage.Length > 0;
		if (!hoverClass)
			hoverClass = Style.HasData (rp.HoverTabStyle);

		if (hoverClass)
		{
			// The hover class is built by merging HoverTabStyle onto the buffer that already holds
			// the default style, so any value the hover style leaves unset comes from the default.
			sBuf.Merge (rp.HoverTabStyle, false);
			RenderTabClass (str, sBuf, rp.htmlID + hovTab, BORDER_LINE, 1);
		}

		Merge (sBuf, null, 3);
		RenderTabClass (str, sBuf, rp.htmlID + disTab, BORDER_DISABLED, 3);
		Merge (sBuf, null, 2);
		RenderTabClass (str, sBuf, rp.htmlID + selTab, BORDER_NoLINE, 2);

		// Reset on every render. Each bit is added only when the matching edge classes are
		// written. GetRounded(0) refers to the left edge and GetRounded(2) to the right, the same
		// as RenderRoundEdge's leftRight values.
		roundedCss = 0;
		if (rounded != 0)
		{
			if (GetRounded(0) > 0)
			{
				RenderTabClass(str, rp.DefaultTabSeparatorStyle, rp.htmlID + defTab, LEFT, 0);
				if (hoverClass)
					RenderTabClass(str, rp.DefaultTabSeparatorStyle, rp.htmlID + hovTab, LEFT, 1);
				RenderTabClass(str, rp.DefaultTabSeparatorStyle, rp.htmlID + selTab, LEFT, 2);
				roundedCss |= 1;
			}
			if (GetRounded(2) > 0)
			{
				RenderTabClass(str, rp.DefaultTabSeparatorStyle, rp.htmlID + defTab, RIGHT, 0);
				if (hoverClass)
					RenderTabClass(str, rp.DefaultTabSeparatorStyle, rp.htmlID + hovTab, RIGHT, 1);
				RenderTabClass(str, rp.DefaultTabSeparatorStyle, rp.htmlID + selTab, RIGHT, 2);
				roundedCss |= 2;
			}
			// Disabled edge classes are written only when a disabled rounded image exists. Bit 4
			// is set in that case even if neither edge is rounded.
			if (rp.RoundedImage.DisabledImage.Length > 0)
			{
				if (GetRounded(0) > 0)
				{
					RenderTabClass(str, rp.DefaultTabSeparatorStyle, rp.htmlID + disTab, LEFT, 3);
				}
				if (GetRounded(2) > 0)
				{
					RenderTabClass(str, rp.DefaultTabSeparatorStyle, rp.htmlID + disTab, RIGHT, 3);
				}
				roundedCss |= 4;
			}
		}

		// Separator styling is needed for a multi-row layout (a non-empty rows array), whenever
		// any item is not a Tab, or when scroll buttons exist.
		bool hasSep = rows != null && rows.Length > 0;
		int count = 0;
		// Per-tab class names are suffixed with count, which counts only Tab items. t.css records
		// which of these classes exist so that RenderTab can pick them. For example, a tab with
		// its own Style while hoverClass is true gets all four classes and css 15.
		for (int index = -1; ++index < Tabs.Count; )
		{
			TabItem ti = Tabs [index];
			hasStyle = Style.HasData (ti.Style);
			if (ti is Tab)
			{
				Tab  t = (Tab) ti;
				t.css = 0;
				if (hasStyle)
				{
					Merge (sBuf, t, 0);
					RenderTabClass (str, sBuf, rp.htmlID + defTab + count, BORDER_LINE, 0);
					t.css |= 1;
				}
				if (Style.HasData (t.HoverStyle) || (hasStyle && hoverClass))
				{
					Merge (sBuf, t, 1);
					RenderTabClass (str, sBuf, rp.htmlID + hovTab + count, BORDER_LINE, 1);
					t.css |= 2;
				}
				if (hasStyle || Style.HasData (t.SelectedStyle))
				{
					Merge (sBuf, t, 2);
					RenderTabClass (str, sBuf, rp.htmlID + selTab + count, BORDER_NoLINE, 2);
					t.css |= 4;
				}
				if (hasStyle || Style.HasData (t.DisabledStyle))
				{
					Merge (sBuf, t, 3);
					RenderTabClass (str, sBuf, rp.htmlID + disTab + count, BORDER_DISABLED, 3);
					t.css |= 8;
				}
				count++;
			}
			else
				hasSep = true;
		}

		if (hasSep || buttonStyles >= 0)
			RenderTabClass (str, rp.DefaultTabSeparatorStyle, rp.htmlID + sepTab, NoBORDER_LINE, -1);

		// Class 0 is written whenever buttonStyles is positive. Classes 1–3 are written only when
		// their bit shows that the state's style differs.
		if (buttonStyles > 0)
		{
			str.Append("\r\n\t.").Append(rp.htmlID).Append(button).Append('0');
			str.Append('{').Append(buttonStyleString).Append('}');
			if ((buttonStyles & 2) != 0)
			{
				str.Append("\r\n\t.").Append(rp.htmlID).Append(button).Append('1');
				str.Append('{').Append(buttonHoverStyleString).Append('}');
			}
			if ((buttonStyles & 4) != 0)
			{
				str.Append("\r\n\t.").Append(rp.htmlID).Append(button).Append('2');
				str.Append('{').Append(buttonPressedStyleString).Append('}');
			}
			if ((buttonStyles & 8) != 0)
			{
				str.Append("\r\n\t.").Append(rp.htmlID).Append(button).Append('3');
				str.Append('{').Append(buttonDisabledStyleString).Append('}');
			}
		}
		return str.Append ("\r\n</style>\r").ToString ();
	}

	/// <summary>
	/// Builds the CSS text for the four scroll-button states from the ScrollButtons styles. When
	/// UseBrowserDefaults is set and no CssClass is present, missing colors and borders are filled
	/// per browser. A Visibility of None leaves buttonStyles at 0, so RenderScrollButton writes
	/// hidden placeholder cells instead.
	/// </summary>
	private void FillButtonStyles ()
	{
		buttonStyles = 0;
		if (rp.ScrollButtons.Visibility == ScrollButtonsVisibility.None)
			return;

		// xp selects one set of default colors. Netscape and XP (xpNav) use solid borders, while
		// other browsers get outset or inset borders with ridged bottom and right edges.
		bool xp = rp.client.IsXP;
		bool xpNav = rp.client.IsNetscape || xp;
		bool std = rp.ScrollButtons.UseBrowserDefaults;
		outerBorderColor = rp.ScrollButtons.OuterBorderColor;
		buttonImages = null;

		// On XP an unset outer border color becomes white. Transparent means no outer border,
		// which removes the cellspacing frame in RenderScrollButton.
		if (xp && outerBorderColor.IsEmpty)
			outerBorderColor = Color.White;
		else
		if (outerBorderColor.Equals (Color.Transparent))
			outerBorderColor = Color.Empty;

		sBuf.Merge(rp.ScrollButtons.Style, true);
		sBuf.Font.MergeWith(ControlStyle.Font);
		buttonStyles = 1; 		// include base (overall button) style
		buttonStyleString = buttonHoverStyleString = buttonPressedStyleString = buttonDisabledStyleString = string.Empty;

		// Defaults apply only while the style has no CssClass, so a supplied class keeps full
		// control of the look.
		if (std && sBuf.CssClass.Length == 0)
		{
			if (xp && sBuf.ForeColor.IsEmpty)
				sBuf.ForeColor = Color.FromArgb (5267584);
			if (sBuf.BackColor.IsEmpty)
				sBuf.BackColor = (xp) ? Color.FromArgb (197, 213, 252) : SystemColors.Control;

			if (sBuf.BorderWidth.IsEmpty)
				sBuf.BorderWidth = Unit.Pixel ((xp) ? 1 : 2);
			if (sBuf.BorderStyle == BorderStyle.NotSet)
			{
				sBuf.BorderStyle = (xpNav) ? BorderStyle.Solid : BorderStyle.Outset;
				if (!xpNav && !xp)
				{
					if (sBuf.BorderDetails.StyleBottom == BorderStyle.NotSet)
						sBuf.BorderDetails.StyleBottom = BorderStyle.Ridge;
					if (sBuf.BorderDetails.StyleRight == BorderStyle.NotSet)
						sBuf.BorderDetails.StyleRight = BorderStyle.Ridge;
				}
			}

			if (sBuf.BorderColor.IsEmpty)
			{
				if (xp)
					sBuf.BorderColor = Color.FromArgb (171, 193, 244);
				else
				{
					sBuf.BorderColor = (xpNav) ? Color.FromArgb (15790320) : Color.White;
					if (sBuf.BorderDetails.ColorBottom.IsEmpty)
						sBuf.BorderDetails.ColorBottom = (xpNav) ? Color.FromArgb (7895160) : Color.FromArgb (10526880);
					if (sBuf.BorderDetails.ColorRight.IsEmpty)
						sBuf.BorderDetails.ColorRight = (xpNav) ? Color.FromArgb (7895160) : Color.FromArgb (10526880);
				}
			}
		}

		buttonStyleString = WriteButtonStyle (null, sBuf);
		buttonCssString = sBuf.CssClass;
	
		// Hover is merged onto the finished base buffer, so it inherits the base values and filled
		// defaults. Only the XP background default is added, and only when HoverStyle sets no back
		// color.
		sBuf.Merge (rp.ScrollButtons.HoverStyle, false);
		if (std && sBuf.CssClass.Length == 0)
		{
			if (xp && rp.ScrollButtons.HoverStyle.BackColor.IsEmpty)
				sBuf.BackColor =  Color.FromArgb (220, 237, 253);	
		}

		buttonHoverStyleString = WriteButtonStyle (null, sBuf);
		// Bit 2 is set only if the hover text differs from the base text. Otherwise the client can
		// keep using class 0.
		if (!buttonStyleString.Equals (buttonHoverStyleString))
			buttonStyles |= 2;
		buttonHoverCssString = sBuf.CssClass;
	
		// Pressed is rebuilt from ScrollButtons.Style with the same flag used at the base step,
		// and PressedStyle and the control font are then layered on top.
		sBuf.Merge(rp.ScrollButtons.Style, true);
		sBuf.Merge(rp.ScrollButtons.PressedStyle, false);
		sBuf.Font.MergeWith(ControlStyle.Font);
		if (std && sBuf.CssClass.Length == 0)
		{
			if (xp && sBuf.ForeColor.IsEmpty)
				sBuf.ForeColor = Color.FromArgb (5267584);
			if (sBuf.BackColor.IsEmpty)
				sBuf.BackColor = (xp) ? Color.FromArgb (131, 166, 244) : SystemColors.Control; 

			if (sBuf.BorderWidth.IsEmpty)
				sBuf.BorderWidth = Unit.Pixel ((xp) ? 1 : 2);
			if (sBuf.BorderStyle == BorderStyle.NotSet)
			{
				sBuf.BorderStyle = (xpNav) ? BorderStyle.Solid : BorderStyle.Inset;
				if (!xpNav && !xp)
				{
					if (sBuf.BorderDetails.StyleBottom == BorderStyle.NotSet)
						sBuf.BorderDetails.StyleBottom = BorderStyle.Ridge;
					if (sBuf.BorderDetails.StyleRight == BorderStyle.NotSet)
						sBuf.BorderDetails.StyleRight = BorderStyle.Ridge;
				}
			}

			if (sBuf.BorderColor.IsEmpty)
			{
				if (xp)
					sBuf.BorderColor = Color.FromArgb (171, 193, 244);
				else
				{
					sBuf.BorderColor = (xpNav) ? Color.FromArgb (15790320) : Color.White;
					if (xpNav)
					{
						if (sBuf.BorderDetails.ColorTop.IsEmpty)
							sBuf.BorderDetails.ColorTop = Color.FromArgb (7895160);
						if (sBuf.BorderDetails.ColorLeft.IsEmpty)
							sBuf.BorderDetails.ColorLeft = Color.FromArgb (7895160);
					}
				}
			}
		}

		buttonPressedStyleString = WriteButtonStyle (null, sBuf);
		// Pressed is compared with the hover text, not the base text.
		if (!buttonPressedStyleString.Equals (buttonHoverStyleString))
			buttonStyles |= 4;
		buttonPressedCssString = sBuf.CssClass;		

		// Disabled is rebuilt in the same way as pressed. Its defaults also force a gray fore
		// color when none is set.
		sBuf.Merge(rp.ScrollButtons.Style, true);
		sBuf.Merge(rp.ScrollButtons.DisabledStyle, false);
		sBuf.Font.MergeWith(ControlStyle.Font);
		if (std && sBuf.CssClass.Length == 0)
		{
			if (sBuf.BackColor.IsEmpty)
				sBuf.BackColor = (xp) ? Color.FromArgb (15658734) : SystemColors.Control;
			if (sBuf.ForeColor.IsEmpty)
				sBuf.ForeColor = Color.Gray;

			if (sBuf.BorderWidth.IsEmpty)
				sBuf.BorderWidth = Unit.Pixel ((xp) ? 1 : 2);
			if (sBuf.BorderStyle == BorderStyle.NotSet)
			{
				sBuf.BorderStyle = (xpNav) ? BorderStyle.Solid : BorderStyle.Outset;
				if (!xpNav && !xp)
				{
					if (sBuf.BorderDetails.StyleBottom == BorderStyle.NotSet)
						sBuf.BorderDetails.StyleBottom = BorderStyle.Ridge;
					if (sBuf.BorderDetails.StyleRight == BorderStyle.NotSet)
						sBuf.BorderDetails.StyleRight = BorderStyle.Ridge;
				}
			}

			if (sBuf.BorderColor.IsEmpty)
			{
				if (xp)				
					sBuf.BorderColor = Color.FromArgb (192, 192, 192);
				else
				{
					sBuf.BorderColor = (xpNav) ? Color.FromArgb (15790320) : Color.White;
					if (sBuf.BorderDetails.ColorBottom.IsEmpty)
						sBuf.BorderDetails.ColorBottom = (xpNav) ? Color.FromArgb (10000536) : Color.White;
					if (sBuf.BorderDetails.ColorRight.IsEmpty)
						sBuf.BorderDetails.ColorRight = (xpNav) ? Color.FromArgb (10000536) : Color.White;
				}
			}
		}
		buttonDisabledStyleString = WriteButtonStyle (null, sBuf);
		// Disabled is compared with the base text. Bit 8 also decides, in RenderScrollButton,
		// whether a disabled control uses class 3.
		if (!buttonStyleString.Equals (buttonDisabledStyleString))
			buttonStyles |= 8;
		buttonDisabledCssString = sBuf.CssClass;
	}

	/// <summary>
	/// Tab indexes are used only on IE. An index of 0 is kept only when Section508Compliant is set,
	/// and any negative value becomes -1. For example, TabIndex 0 without 508 compliance gives -1,
	/// and TabIndex 5 on a non-IE browser gives -1.
	/// </summary>
	protected override void RenderControl ()
	{
		tabIndex = (rp.client.IsIE) ? rp.owner.TabIndex : -1;
		if (tabIndex == 0 && !rp.Section508Compliant)
			tabIndex = -1;
		
		if (tabIndex < 0)
			tabIndex = -1;

		// Button styles are needed only for the scrolling strip (an empty rows array). They must
		// be filled before RenderStyleClasses, which writes the button classes.
		buttonStyles = -1;
		if (rows != null && rows.Length == 0)
			FillButtonStyles ();

		w (RenderStyleClasses ());

		iw ("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" id=\"igtab");
		w (rp.htmlID);
		w ("\"");
		if (width.Length > 0)
		{
			w (" width=\"");
			w (width);
			w ("\"");
		}
		if (height.Length > 0)
		{
			w (" height=\"");
			w (height);
			w ("\"");
		}
		
		string cssString = ControlStyle.CssClass;
		if (cssString != null && cssString.Length > 0)
		{
			w (" class=\"");
			w (cssString);
			w ("\"");
		}

		cssString = rp.owner.ToolTip;
		if (cssString.Length > 0)
		{
			w (" title=\"");
			w (ToElementValue (cssString));
			w ("\"");
		}

		StringBuilder str = new StringBuilder ();

		// Collects the extender attributes and the fixed layout into one style attribute. The
		// attribute is written only if str holds more than one character.
		RenderAttributes (str, rp.owner);		// AJAX extenders support

		if (rp.FixedLayout)
			str.Append ("table-layout:fixed;");
		if (str.Length > 1)
		{
			str.Insert (0, " style=\"").Append ("\"");
			w (str.ToString ());
		}
		
		wl (">");
		indent ();

		// Horizontal strips. The code depends on TopLeft and TopRight ordering before BottomLeft
		// and BottomRight: bottom orientations write the content row before the tabs, top
		// orientations after. A height starting with "0" suppresses content entirely.
		switch (rp.TabOrientation)
		{
			case TabOrientation.TopLeft:	
			case TabOrientation.BottomLeft:
			case TabOrientation.TopRight:
			case TabOrientation.BottomRight:
				if (rp.TabOrientation >= TabOrientation.BottomLeft && !height.StartsWith("0"))
					RenderContent(true);
				
				// A null rows value means a simple single row. A blank filler cell goes before the
				// tabs for right-aligned orientations and after them for left-aligned ones.
				if (rows == null)
				{
					iwl ("<tr><td>");
					indent ();
					RenderTableID ("width=\"100%\"");
					indent ();
					iwl ("<tr valign=\"center\">");
					indent ();

					if (rp.TabOrientation == TabOrientation.TopRight || rp.TabOrientation == TabOrientation.BottomRight)
						RenderBlankTab (false);

					str.Length = 0;
					RenderTabs (str, false);
					w (str.ToString ());

					if (rp.TabOrientation == TabOrientation.TopLeft || rp.TabOrientation == TabOrientation.BottomLeft)
						RenderBlankTab (false);

					outdent ();
					iwl ("</tr>");
					outdent ();
					iwl ("</table>");

					outdent ();
					iwl ("</td></tr>");
				}
				else
				if (rows.Length == 0)
				{
					RenderScrollTabs (rp.TabOrientation < TabOrientation.BottomLeft);
				}
				else
				{
					RenderMultirow (rp.TabOrientation < TabOrientation.BottomLeft);
				}

				if (rp.TabOrientation <= TabOrientation.TopRight && !height.StartsWith("0"))
					RenderContent(true);
				
				break;
			// Vertical strips. The Right orientations write content before the tab column (they
			// order at or above RightTop), and the Left orientations write it after. The local
			// named left is true for the two Top orientations, which gives valign top and places
			// the filler after the tabs.
			case TabOrientation.LeftTop:
			case TabOrientation.RightTop:

			case TabOrientation.LeftBottom:
			case TabOrientation.RightBottom:
				bool left = (rp.TabOrientation == TabOrientation.LeftTop || rp.TabOrientation == TabOrientation.RightTop);

				iwl ("<tr>");
				if (rp.TabOrientation >= TabOrientation.RightTop && !width.StartsWith("0"))
					RenderContent(false);

				iw ("<td");
				if (contentHeight.Length > 0)
				{
					w (" height=\"");
					w (contentHeight);
					w ("\"");
				}

				w (" valign=\"");
				w (left ? "top" : "bottom");
				w ("\">");

				indent ();
				// A percentage contentHeight is not copied onto the inner table.
				RenderTableID (contentHeight.EndsWith ("%") ? string.Empty : "height=\"" + contentHeight + "\"");
				indent ();
				
				if (!left)
					RenderBlankTab (true);
				str.Length = 0;
				RenderTabs (str, true);
				w (str.ToString ());
				if (left)
					RenderBlankTab (true);
				
				outdent ();
				iwl ("</table>");

				outdent ();
				iwl ("</td>");

				if (rp.TabOrientation <= TabOrientation.LeftBottom && !width.StartsWith("0"))
					RenderContent(false);

				iwl ("</tr>");
				break;
		}

		outdent ();
		iwl ("</table>");

		// Runs after all markup, so it sees the tabIndex, buttonImages and css values that
		// rendering produced.
		RenderSpecificJavaScript ();
	}

	/// <summary>
	/// Writes a filler cell through RenderSpace with no item. The tr argument is passed through for
	/// the vertical layout.
	/// </summary>
	private void RenderBlankTab (bool tr)
	{
		RenderSpace (null, false, tr);
	}

	/// <summary>
	/// The inner tab table always gets the id htmlID + "_tbl". Any extra attributes are written as
	/// given.
	/// </summary>
	private void RenderTableID (string extra)
	{
		iw ("<table id=\"");
		w (rp.htmlID);
		w ("_tbl\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" ");
		w (extra);
		wl (">");
	}

	/// <summary>
	/// Builds a fixed-layout row in this order: buttons, then a clipping div containing the left
	/// more-indicator, the tabs, the right more-indicator and a filler cell, then buttons. A
	/// Visibility equal to OnLeft puts both buttons on the left, and one equal to OnRight puts both
	/// on the right. When both bits are set, each button takes its own side. None still writes both
	/// cells at the right, as hidden placeholders because buttonStyles is 0.
	/// </summary>
	private void RenderScrollTabs (bool onTop)
	{
		int visibility = (int) rp.ScrollButtons.Visibility;

		StringBuilder str = new StringBuilder ();

		buttonWidth = "16px";
		Unit bw = rp.ScrollButtons.Style.Width;
		if (!bw.IsEmpty)
			buttonWidth = bw.ToString (CultureInfo.InvariantCulture);

		wi (str);
		str.Append("<tr><td><table cellspacing=\"0\" cellpadding=\"0\" border=\"0\"");
		str.Append (" style=\"table-layout:fixed;width:100%;\"");
		str.Append (">");
		str.Append (o.NewLine);

		wi (str);
		str.Append ("<tr>").Append (o.NewLine);

		if ((visibility & (int) ScrollButtonsVisibility.OnLeft) != 0)
		{
			RenderScrollButton (str, true);
			if (visibility == (int) ScrollButtonsVisibility.OnLeft)
				RenderScrollButton (str, false);
		}

		wi (str);
		// On IE (not Mac) only horizontal overflow is clipped. Other browsers clip overflow in
		// both directions.
		str.Append ("<td><div style=\"width:100%;height:100%;overflow").Append (rp.client.IsIE && !rp.client.IsMac ? "-x" : string.Empty).Append (":hidden;\">");
		str.Append ("<table cellspacing=\"0\" cellpadding=\"0\" border=\"0\"><tr>");
		str.Append (o.NewLine);

		indent ();
		RenderScrollMore (str, 1, onTop);
		RenderTabs (str, false);
		RenderScrollMore (str, 2, onTop);
		RenderScrollEnd (str);
		outdent ();

		wi (str);
		str.Append ("</tr></table></div></td>").Append (o.NewLine);

		if ((visibility & (int) ScrollButtonsVisibility.OnRight) != 0 || visibility == (int) ScrollButtonsVisibility.None)
		{
			if (visibility == (int) ScrollButtonsVisibility.OnRight || visibility == (int) ScrollButtonsVisibility.None)
				RenderScrollButton (str, true);
			RenderScrollButton (str, false);
		}

		wi (str);
		str.Append ("</tr>");
		str.Append (o.NewLine);

		wi (str);
		str.Append ("</table></td></tr>");
		str.Append (o.NewLine);

		w (str.ToString ());
	}

	/// <summary>
	/// Writes one button cell with the id htmlID_b0 (left) or htmlID_b1 (right). When buttonStyles
	/// is 0, only an empty hidden cell with that id is written.
	/// </summary>
	private void RenderScrollButton (StringBuilder str, bool left)
	{
		wi (str);
		
		if (buttonStyles == 0)
		{
			str.Append ("<td style=\"display:none;\" id=\"");
			str.Append (rp.htmlID).Append ("_b").Append (left ? '0' : '1').Append ("\"></td>").Append (o.NewLine);
			return;
		}

		str.Append ("<td height=\"100%\" width=\"").Append (buttonWidth).Append ("\" style=\"");
		str.Append (WriteStyle (rp.DefaultTabSeparatorStyle, NoBORDER_LINE, -1, true));
		str.Append ("\"");
		if (rp.ScrollButtons.VerticalAlign != VerticalAlign.NotSet)
			str.Append(" valign=\"").Append(rp.ScrollButtons.VerticalAlign.ToString()).Append("\"");
		str.Append(">");

		str.Append ("<table width=\"").Append (buttonWidth).Append ("\" height=\"");
		Unit h = rp.ScrollButtons.Style.Height;
		str.Append (h.IsEmpty ? "100%" : h.ToString (CultureInfo.InvariantCulture));
		str.Append ("\" cellpadding=\"0\" border=\"0\" cellspacing=\"");
		// A visible outer border is drawn by giving the inner table cellspacing 1 and a bgcolor,
		// so the color shows between the cell and the table edge.
		str.Append ((outerBorderColor.IsEmpty) ? "0\"" : "1\"");
		if (!outerBorderColor.IsEmpty)
			str.Append (" bgcolor=\"").Append (ToHtmlColor (outerBorderColor)).Append ("\"");
		str.Append ("><tr>");

		str.Append ("<td align=\"center\" valign=\"middle\"");
		string alt = string.Empty;
		if (rp.Section508Compliant)
		{
			try
			{
				// The title text comes from resources, falling back to fixed English text when the
				// resource is missing.
				alt = SR.GetString ((left) ? "Section508Compliant_ScrollLeft" : "Section508Compliant_ScrollRight");
			}
			catch (MissingManifestResourceException)
			{
				alt = (left) ? "Scroll left" : "Scroll right";
			}
			str.Append (" title=\"").Append (alt).Append ("\"");
		}

		string cssString = rp.owner.Enabled ? buttonCssString : buttonDisabledCssString;
		// Design mode has no style block because NoCSS is true, so the state style is written
		// inline. At run time class 0 is used, or class 3 when the control is disabled and a
		// distinct disabled style exists.
		if (rp.designMode)
		{
			str.Append (" style=\"");
			str.Append ((rp.owner.Enabled || buttonDisabledStyleString.Length == 0) ? buttonStyleString : buttonDisabledStyleString);
			str.Append ("\"");
			if (cssString.Length > 0)
			{
				str.Append (" class=\"");
				str.Append (cssString);
				str.Append ("\"");
			}
		}
		else
		{
			str.Append (" class=\"");
			str.Append (rp.htmlID).Append (RendererBase.button);
			str.Append ((rp.owner.Enabled || (buttonStyles & 8) == 0) ? "0" : "3");
			if (cssString.Length > 0)
			{
				str.Append (" ");
				str.Append (cssString);
			}
			str.Append ("\"");
		}
			
		str.Append (" id=\"").Append (rp.htmlID).Append ("_b").Append (left ? '0' : '1').Append ("\"");
		str.Append (">");

		ScrollButton button = (left ? rp.ScrollButtons.LeftButton : rp.ScrollButtons.RightButton);
		string imagePath = null;
		// An empty Image gives the stock "ig_tab_scroll" gif (with an XP variant and 0/1 suffixes)
		// when UseBrowserDefaults is set, or the text &lt; or &gt; otherwise. A non-empty Image is
		// trimmed, and whitespace alone becomes &nbsp;.
		string text = button.Image;
		int n = text.Length;
		if (n == 0)
		{
			if (rp.ScrollButtons.UseBrowserDefaults)
			{
				imagePath = "ig_tab_scroll";
				if (rp.client.IsXP)
					imagePath += "XP";
				imagePath += (left) ? "0.gif" : "1.gif";
				imagePath = ImagePath (imagePath, null, true);
			}
			else
				text = (left) ? "&lt;" : "&gt;";
		}
		else
		{
			text = text.Trim ();		// cleanup a little bit
			n = text.Length;
			if (n == 0)
				text = "&nbsp;";
			else
			if (n > 4)					// possibly file
			{
				// The text counts as a file when it is longer than four characters and has a dot,
				// below its last position, that is flanked by letters or digits. For example,
				// "left.gif" finds the dot at 4 between 't' and 'g', so it is treated as an image.
				// Starting the search at n-2 ignores a trailing dot and keeps x+1 in range.
				int x = text.LastIndexOf ('.', n - 2);

				if (x > 0 && char.IsLetterOrDigit (text, x - 1) && char.IsLetterOrDigit (text, x + 1))
					imagePath = ImagePath (text, null);
			}
		}

		if (imagePath != null)
		{
			str.Append ("<img src=\"").Append (imagePath).Append ("\" border=\"0\" align=\"middle\" unselectable=\"on\"");
			if (button.Stretch)				// this gives more chance to use completely custom image
				str.Append (" style=\"width:100%;height:100%;\"");
			if (alt.Length > 0)
				str.Append (" alt=\"").Append (alt).Append ("\"");
			str.Append (">");

			// Records the button images for the script: the default in slot 0 or 4, and hover and
			// pressed when their paths are longer than four characters. The disabled image falls
			// back to the stock 2/3 gif under UseBrowserDefaults. A text button leaves
			// buttonImages untouched.
			if (buttonImages == null)
				buttonImages = new string[8];
			buttonImages[(left) ? 0 : 4] = imagePath;
			imagePath = button.HoverImage;
			if (imagePath.Length > 4)
				buttonImages[(left) ? 1 : 5] = ImagePath (imagePath, null);
			imagePath = button.PressedImage;
			if (imagePath.Length > 4)
				buttonImages[(left) ? 2 : 6] = ImagePath (imagePath, null);
			
			imagePath = button.DisabledImage;
			bool std = false;
			if (imagePath.Length < 5 && rp.ScrollButtons.UseBrowserDefaults)
			{
				imagePath = "ig_tab_scroll";
				if (rp.client.IsXP)
					imagePath += "XP";
				imagePath += (left) ? "2.gif" : "3.gif";
				std = true;
			}
			if (imagePath.Length > 4)
				buttonImages[(left) ? 3 : 7] = ImagePath (imagePath, null, std);
		}
		else
		{
			str.Append (text);
		}

		str.Append ("</td></tr></table></td>").Append (o.NewLine);
	}

	/// <summary>
	/// side 1 is the left indicator and side 2 the right one, tested as bits against
	/// MoreTabs.Visibility. An empty image property writes nothing. At run time the cell id is
	/// htmlID + "more" + (side+1), giving more2 or more3.
	/// </summary>
	private void RenderScrollMore (StringBuilder str, int side, bool onTop)
	{
		if ((side & (int) rp.ScrollButtons.MoreTabs.Visibility) == 0)
			return;
		string imagePath = null;
		string text = (side == 1) ? rp.ScrollButtons.MoreTabs.ImageOnLeft : rp.ScrollButtons.MoreTabs.ImageOnRight;
		int n  = text.Length;
		if (n == 0)
			return;
		text = text.Trim ();		// cleanup a little bit
		n = text.Length;
		if (n == 0)
			text = "&nbsp;";
		else
		if (n > 4)					// possibly file
		{
			int x = text.LastIndexOf ('.', n - 2);

			if (x > 0 && char.IsLetterOrDigit (text, x - 1) && char.IsLetterOrDigit (text, x + 1))
				imagePath = ImagePath (text, null);
		}
		
		wi (str);

		str.Append ("<td nowrap");
		string alt = string.Empty;
		if (rp.Section508Compliant)
		{
			try
			{
				alt = SR.GetString ("Section508Compliant_MoreTabs");
			}
			catch (MissingManifestResourceException)
			{
				alt = "More tabs";
			}
			str.Append (" title=\"").Append (alt).Append ("\"");
		}
		

		if (rp.designMode)
		{
			str.Append (" style=\"").Append (WriteStyle (rp.DefaultTabSeparatorStyle, NoBORDER_LINE, -1, true)).Append ("\"");
		}
		else
		{
			str.Append (" class=\"").Append (rp.htmlID).Append (sepTab).Append ("\"");
			str.Append (" id=\"").Append (rp.htmlID).Append ("more").Append (side + 1).Append ("\"");
			str.Append (" style=\"cursor:").Append (rp.client.IsIE ? "hand" : "pointer").Append (";\"");
		}

		// The indicator is aligned toward the tabs, with vertical alignment toward the strip edge:
		// bottom when the tabs are on top.
		str.Append (" align=\"").Append ((side == 1) ? "right" : "left").Append ("\" valign=\"").Append (onTop ? "bottom" : "top").Append ("\"");

		str.Append (">");
		if (imagePath != null)
		{
			str.Append ("<img src=\"").Append (imagePath).Append ("\" border=\"0\"");
			if (alt.Length > 0)
				str.Append (" alt=\"").Append (alt).Append ("\"");
			str.Append (">");
		}
		else
			str.Append (text);
	
		str.Append ("</td>").Append (o.NewLine);
	}

	/// <summary>
	/// A filler cell with 100% width takes up the remaining strip width after the last tab.
	/// </summary>
	private void RenderScrollEnd (StringBuilder str)
	{
		wi (str);
		str.Append ("<td width=\"100%\"");
		if (rp.designMode)
			str.Append (" style=\"").Append (WriteStyle (rp.DefaultTabSeparatorStyle, NoBORDER_LINE, -1, true));
		else
			str.Append (" class=\"").Append (rp.htmlID).Append (sepTab);
		str.Append("\">&nbsp;</td>").Append (o.NewLine);
	}

	/// <summary>
	/// The cell id is "edge" for edge items and "sep" otherwise. A separator with its own Style, or
	/// any separator under NoCSS, gets inline style and only the default separator class. Otherwise
	/// GetSepCss is appended after the default separator class, and inline style is added only for
	/// empty text, erased border edges or the multi-row background.
	/// </summary>
	protected override void RenderSeparator (StringBuilder str, TabItem t)
	{
		sBuf.Merge (rp.DefaultTabSeparatorStyle, true);
		if (Style.HasData (t.Style))
			sBuf.Merge (t.Style, false);

		string tx = ToElementValue (t.Text);

		wi (str);
		str.Append("<td nowrap align=\"center\"");

		// 2/7/06 - for better CSS compat
		str.Append (" id=\"").Append (t.edge ? "edge\"" : "sep\"");

		if (!sBuf.Width.IsEmpty)
			str.Append (" width=\"").Append (sBuf.Width.ToString (CultureInfo.InvariantCulture)).Append ("\"");
		if (!sBuf.Height.IsEmpty)
			str.Append (" height=\"").Append (sBuf.Height.ToString (CultureInfo.InvariantCulture)).Append ("\"");

		string s = GetSepCss (t);
		if (Style.HasData (t.Style) || NoCSS)
		{
			str.Append (" style=\"");
			// An empty separator gets a 2px font so its &nbsp; filler does not widen the row.
			if (tx.Length == 0)
				str.Append ("font-size:2px;");
			str.Append(WriteStyle (sBuf, NoBORDER_LINE, -1, NoCSS));

			str.Append(eraseBorderEdge);
			if (isBackColor && !t.edge)
				str.Append ("background-color:").Append(backColorMultiRow).Append (';');

			str.Append ("\"");
			// if no CSS allow custom styling and change class to defalt one
			s = rp.htmlID + sepTab;
		}
		else
		{
			if (tx.Length == 0 || eraseBorderEdge.Length > 0 || isBackColor)
			{
				str.Append (" style=\"").Append (eraseBorderEdge);
				if (tx.Length == 0)
					str.Append ("font-size:2px;");
				if (isBackColor && !t.edge)
					str.Append ("background-color:").Append(backColorMultiRow).Append (';');

				str.Append ("\"");
			}
			if (s.Length > 0)
				s = " " + s;
			s = rp.htmlID + sepTab + s;
		}

		if (s.Length > 0)
			str.Append (" class=\"").Append (s).Append ("\"");

		str.Append (">");

		if (tx.Length > 0)
			tx = ToElementValue (tx);

		// The image's alt text comes from resources, with an English fallback, only when
		// Section508Compliant is set.
		string imgP0 = ImagePath (t.DefaultImage, null);
		if (imgP0 != null)
		{
			str.Append("<img src=\"").Append (imgP0).Append ("\" border=\"0\"");
			if (t.ImageAlign != ImageAlign.Left && !rp.client.IsMac)
				str.Append (" align=\"").Append (t.ImageAlign.ToString ()).Append ("\"");
			if (rp.Section508Compliant)
			{
				s = string.Empty;
				try
				{
					s = SR.GetString ("Section508Compliant_TabSeparator");
				}
				catch (MissingManifestResourceException)
				{
					s = "Tab Separator";
				}
				str.Append (" alt=\"").Append (s).Append ("\"");
			}
			str.Append (">");
		}
		else if (tx.Length == 0)
			tx = "&nbsp;";

		if (tx.Length > 0)
			str.Append (ToElementValue (tx));

		str.Append("</td>");
		str.Append (o.NewLine);
	}

	/// <summary>
	/// Access keys are used only on IE. The first one-character key turns tabIndex from -1 into -2,
	/// and that value reaches the client because the script is written after all tabs.
	/// </summary>
	protected override void RenderTab (StringBuilder str, Tab tab, int index)
	{
		string key = (rp.client.IsIE) ? tab.AccessKey : string.Empty;
		if (tabIndex == -1 && key.Length == 1)
			tabIndex = -2;

		// With extraTable, an outer cell carries tabindex and accesskey and wraps an inner table.
		// Otherwise these attributes go on the text cell. The tabindex attribute is written as the
		// literal -3 whenever tabIndex is non-negative.
		if (extraTable)
		{
			wi (str);
			str.Append ("<td");
			
			if (tabIndex >= 0)
				str.Append (" tabindex=\"-3\"");
			if (key.Length == 1)
				str.Append (" accesskey=\"").Append (key).Append ("\"");
			
			str.Append ("><table cellspacing=\"0\" cellpadding=\"0\" border=\"0\" height=\"100%\" width=\"100%\"><tr>").Append (o.NewLine);
		}

		bool selectedTab = (selected == index);
		// A tab also counts as disabled when the owning control is disabled.
		bool disabledTab = !tab.Enabled || (rp.owner != null && !rp.owner.Enabled);

		RenderRoundEdge (str, tab, index, 0);

		string text = tab.Text;
		wi (str);
		str.Append ("<td nowrap id=\"");
		str.Append (rp.htmlID).Append ("td").Append (index).Append ("\" align=\"center\"");
		string toolTip = tab.Tooltip;
		// The tooltip falls back first to the tab text, then to a resource "Tab" label plus the
		// 1-based index. For example, a third tab with no text gets "Tab 3".
		if (toolTip.Length > 0 || rp.Section508Compliant)
		{
			if (toolTip.Length == 0)
				toolTip = text;
			if (toolTip.Length == 0)
			{
				try
				{
					toolTip = SR.GetString ("Section508Compliant_Tab");
				}
				catch (MissingManifestResourceException)
				{
					toolTip = "Tab";
				}
				toolTip += " " + (index + 1);
			}
			toolTip = ToElementValue (toolTip);
			str.Append (" title=\"").Append (toolTip).Append ("\"");
		}

		// Without script, a click on an enabled, unselected tab stores its index in the form field
		// named htmlID (when a form id is known) and then calls rp.postMethod with the index.
		if (!rp.designMode && !rp.hasScript && !selectedTab && tab.Enabled)	// not using script and not selected - post back
		{
			str.Append (" onclick=\"javascript:");
			if (rp.formID.Length > 0)
				str.Append ("document.forms['").Append (rp.formID).Append ("'].").Append (rp.htmlID).Append (".value='" + index).Append ("';");
			str.Append (rp.postMethod).Append ("'" + index).Append ("');\"");
		}

		string extra = GetCss (tab, selectedTab);

		// Inline style is chosen by state: selected first, then enabled, then disabled. Hidden
		// tabs also get display:none.
		if (NoCSS)
		{
			if (extra.Length > 0)
				str.Append (" class=\"").Append (extra).Append ("\"");
			str.Append (" style=\"");
			if (selectedTab)
			{
				Merge (sBuf, tab, 2);
				str.Append (WriteStyle (sBuf, BORDER_NoLINE, 2));
			}
			else
			if (!disabledTab)
			{
				Merge (sBuf, tab, 0);
				str.Append (WriteStyle (sBuf, BORDER_LINE, 0));
			}
			else
			{
				Merge (sBuf, tab, 3);
				str.Append (WriteStyle (sBuf, BORDER_DISABLED, 3));
			}
			if (!tab.Visible)
				str.Append ("display:none;");
			str.Append (eraseBorderEdge);

			if (isBackColor)
				str.Append ("background-color:").Append(backColorMultiRow).Append(';');
		
			str.Append ("\"");
		}
		else
		{
			str.Append (" class=\"");

			// Picks the shared class, or the per-tab class with the index suffix when the matching
			// t.css bit was set by RenderStyleClasses. For example, selected tab 2 with bit 4 set
			// gets htmlID + selTab + "2".
			string s0 = defTab;
			if (selectedTab)
			{
				s0 = selTab;
				if ((tab.css & 4) != 0)
					s0 += index;
			}
			else
			if (disabledTab)
			{
				s0 = disTab;
				if ((tab.css & 8) != 0)
					s0 += index;
			}
			else
			if ((tab.css & 1) != 0)
				s0 += index;

			str.Append (rp.htmlID).Append(s0);
			if (extra.Length > 0)
				str.Append (' ').Append (extra);

			str.Append ('\"');

			// needed for UTG interaction and AutoPostBack on netscape
			sBuf.Reset ();
			// Sizes are taken from all four tab state styles, then from the control style, and
			// written as plain attributes.
			StyleHelper.MergeSize (sBuf, tab.Style, true);
			StyleHelper.MergeSize (sBuf, tab.HoverStyle, true);
			StyleHelper.MergeSize (sBuf, tab.SelectedStyle, true);
			StyleHelper.MergeSize (sBuf, tab.DisabledStyle, true);
			StyleHelper.MergeSize (sBuf, style, false);

			if (!sBuf.Height.IsEmpty)
				str.Append (" height=\"").Append (sBuf.Height.ToString (CultureInfo.InvariantCulture)).Append ("\"");
			if (!sBuf.Width.IsEmpty)
				str.Append (" width=\"").Append (sBuf.Width.ToString (CultureInfo.InvariantCulture)).Append ("\"");
		
			if (!tab.Visible || eraseBorderEdge.Length > 0 || isBackColor)
			{
				str.Append (" style=\"").Append (eraseBorderEdge);

				if (isBackColor)
					str.Append ("background-color:").Append(backColorMultiRow).Append (';');
				if (!tab.Visible)
					str.Append ("display:none;");

				str.Append ("\"");
			}
		}

		if (extraTable)
		{
			str.Append (" unselectable=\"on\"");
		}
		else
		{
			if (tabIndex >= 0)
				str.Append (" tabindex=\"-3\"");
			if (key.Length == 1)
				str.Append (" accesskey=\"").Append (key).Append ("\"");
		}
		

		str.Append ('>');

		string imgP2 = ImagePath (selectedTab ? tab.SelectedImage : null, tab);

		if (imgP2 != null)
		{
			str.Append ("<img border=\"0\" src=\"").Append (imgP2).Append ("\"");
			if (tab.ImageAlign != ImageAlign.Left && !rp.client.IsMac)
				str.Append (" align=\"").Append (tab.ImageAlign.ToString ()).Append ("\"");

			if (rp.Section508Compliant)
				str.Append (" alt=\"").Append (toolTip).Append ("\"");

			str.Append(" unselectable=\"on\">");
		}
		else 
		if (text.Length == 0)
			text = "&nbsp;";
		
		// The text is encoded and then passed to FilterText, which may underline the access key
		// letter.
		FilterText (str, ToElementValue (text), key);

		str.Append("</td>");
		str.Append (o.NewLine);

		RenderRoundEdge (str, tab, index, 2);

		if (extraTable)
		{
			wi (str);
			str.Append ("</tr></table></td>").Append (o.NewLine);
		}
	}

	/// <summary>
	/// Underlines the first occurrence of the access key letter outside tags and entities. The text
	/// is returned unchanged when the key is not a single character, has no case difference
	/// (digits, punctuation) or the text already contains &lt;u&gt;.
	/// </summary>
	private void FilterText (StringBuilder str, string txt, string key)
	{
		if (key.Length != 1)
		{
			str.Append (txt);
			return;
		}

		char k = char.ToLower (key [0], CultureInfo.InvariantCulture);
		if (k == char.ToUpper (key [0], CultureInfo.InvariantCulture))
		{
			str.Append (txt);
			return;
		}
		string t = txt.ToLower (CultureInfo.InvariantCulture);
		if (t.IndexOf ("<u>") >= 0)		// app may had encoded it
		{
			str.Append (txt);
			return;
		}
		
		bool amp = false;
		bool inTag = false;

		int n = -1;
		// Scans the lowercased copy, skipping from '&' to ';' and from '<' to '>'. For example,
		// with "Files &amp; Data" and key 'd', the entity is skipped and 'D' at index 12 matches,
		// giving "Files &amp; <u>D</u>ata".
		while (++n < t.Length)
		{
			char ch = t [n];
			if (amp)
			{
				if (ch == ';')
					amp = false;
			}
			else
			if (inTag)
			{
				if (ch == '>')
					inTag = false;
			}
			else
				if (ch == '&')
				amp = true;
			else
				if (ch == '<')
				inTag = true;
			else
				if (ch == k)
				break;
		}

		if (n >= t.Length)
		{
			str.Append (txt);
			return;
		}
		str.Append (txt.Substring (0, n)).Append ("<u>")
			.Append (txt[n]).Append ("</u>")
			.Append (txt.Substring (n + 1));
	}

	/// <summary>
	/// Writes the left (leftRight 0) or right (2) rounded edge cell with the id htmlID + "td" +
	/// index + L or R. Nothing is written unless GetRounded reports a positive value for that side.
	/// </summary>
	private void RenderRoundEdge (StringBuilder str, Tab tab, int index, int leftRight)
	{
		if (GetRounded (leftRight) <= 0)
			return;
		bool selectedTab = (selected == index);
		wi (str);
		string css = string.Empty;
		if (IsExtraRow ())
			str.Append ("<tr>");

		str.Append ("<td nowrap id=\"");
		str.Append (rp.htmlID).Append ("td").Append (index).Append ((leftRight == 0) ? 'L' : 'R').Append ("\"");
		// Under NoCSS the edge style is inline, using state 2 for selected, 0 for enabled and 3
		// for disabled. Otherwise the class is selected, disabled (only if a disabled rounded
		// image exists) or default, with an L/R suffix.
		if (NoCSS)
		{
			str.Append (" style=\"").Append (WriteEdge (leftRight, selectedTab ? 2 : (tab.Enabled ? 0 : 3)));
			
			if (!tab.Visible)
				str.Append ("display:none;");
			str.Append (eraseBorderEdge);

			str.Append ("\"");
		}
		else
		{
			str.Append (" class=\"").Append (rp.htmlID);
			
			if (selectedTab)
				css = selTab;
			else
			if (!tab.Enabled && rp.RoundedImage.DisabledImage.Length > 0)
				css = disTab;

			if (css.Length == 0)
				css = defTab;
			str.Append (css).Append ((leftRight == 0) ? 'L' : 'R').Append ("\"");
			
			if (!tab.Visible || eraseBorderEdge.Length > 0 || isBackColor)
			{
				str.Append(" style=\"").Append (eraseBorderEdge);

				if (isBackColor)
					str.Append ("background-color:").Append(backColorMultiRow).Append (';');
				if (!tab.Visible)
					str.Append ("display:none;");

				str.Append ("\"");
			}
		}
		// Rotated edges size the cell's height; otherwise its width.
		str.Append ((IsRotateEdge ()) ? " height=\"" : " width=\"");

		int w = (leftRight == 0) ? rp.RoundedImage.LeftSideWidth : rp.RoundedImage.RightSideWidth;
		str.Append (w).Append ("px");

		str.Append ("\"");
		str.Append (" unselectable=\"on\">&nbsp;");

		// For Netscape 6 with horizontal orientations, one extra &nbsp; is added per pixel beyond
		// the first. A width of 5 therefore gives five &nbsp; in total.
		if (rp.client.IsNetscape6 && rp.TabOrientation <= TabOrientation.BottomRight)
		{
			while (w-- > 1)
				str.Append ("&nbsp;");
		}
		str.Append ("</td>");
		if (IsExtraRow ())
			str.Append ("</tr>");
		str.Append (o.NewLine);
	}

	/// <summary>
	/// Writes the content cell (id htmlID_cp) and one div per tab pane. In design mode only the
	/// selected tab is processed. At run time panes outside the selected one are hidden, and
	/// RenderURL is called for URL-backed tabs. A final htmlID_empty div is always written at run
	/// time and is visible when nothing is shown for the selection.
	/// </summary>
	private void RenderContent(bool tr)
	{
		iw ("");

		if (tr)
			w ("<tr>");
		w ("<td id=\"");
		w (rp.htmlID);
		w ("_cp\"");
		string bc = GetTabBackColor (null);
		if (bc.Length > 1)
		{
			w (" bgcolor=\"");
			w (bc);
			w ("\"");
		}
		bc = GetCss (null, true);
		if (bc.Length > 0)
		{
			w (" class=\"");
			w (bc);
			w ("\"");
		}
		w (" style=\"");
		w (WriteBorder (null, BORDER_NoLINE, false));

		w (WriteBar ());
		w (WriteStyle (ControlStyle, NoBORDER, -2));
		wl ("\">");
		indent ();

		int index = -1;
		// The empty placeholder starts visible when no tab is selected.
		bool empty = (selected < 0);
		string dummyUrl = rp.owner.DummyTargetUrl;
		// A dummy URL shorter than two characters counts as none.
		if (dummyUrl.Length < 2)
			dummyUrl = string.Empty;

		Tab t;
		while ((t = GetTab (++index)) != null)
		{
			bool sel = (index == selected);
			if (sel || !rp.designMode)
			{
				string url = t.ContentPane.TargetUrl;
				// 2/28/06 - corrected detection logic according to UTWT description
				bool targUrl = true;
				bool hasCP;
				// A URL under three characters counts as absent, and the pane then counts only if
				// it has child controls. A real URL counts as a pane only in design mode.
				if (url.Length < 3)
				{
					url = string.Empty;
					hasCP = t.ContentPane.HasControls ();	
				}
				else
					hasCP = rp.designMode;
				
				if (hasCP)
				{
					iw ("<div");
					if (!rp.designMode)
					{
						w (" id=\"");
						w (rp.htmlID);
						w ("_div" + index);
						w ("\"");
					}
					w (" width=\"100%\" style=\"height:100%;");
					// A div is hidden when its tab is not selected, and also at run time when the
					// tab has a URL, because the URL is then shown through RenderURL.
					if (!sel || (url.Length > 0 && !rp.designMode))
					{
						w ("display:none;");
					}
					if (t.Scrollable != OverflowType.Visible)
					{
						w ("overflow:");
						w (t.Scrollable.ToString ());
						w (";");
					}
					if (t.BorderStyle != BorderStyle.NotSet)
					{
						w ("border-style:");
						w (t.BorderStyle.ToString ());
						w (";");
					}

					if (!t.BorderWidth.IsEmpty)
					{
						w ("border-width:");
						w (t.BorderWidth.ToString (CultureInfo.InvariantCulture));
						w (";");
					}
					if (!t.BorderColor.IsEmpty)
					{
						w ("border-color:");
						w (ToHtmlColor (t.BorderColor));
						w (";");
					}

					w ("\">");
					if (rp.designMode)	// just inform user that url is in use (and that jus balnk div will be out)
					{
						if (rp.oldPane)
						{
							w (OldPaneWarning);
							targUrl = false;
						}
						else
						if (url.Length > 1)
						{
							w ("TargetUrl: <strong>");
							w (url);
							w ("</strong>");
							targUrl = false;
						}
						else
							if (t.UserControlUrl.Length > 4)
						{
							w ("UserControlUrl: <strong>");
							w (t.UserControlUrl);
							w ("</strong>");
							targUrl = false;
						}
					}
					
					// Child controls are rendered unless a design-time message has already been
					// written. NullReferenceException and HttpException from that rendering are
					// swallowed, so the div is written without the content.
					if (t.ContentPane.HasControls ())
					{
						if (targUrl)	// 3/13/06
						{
							try 
							{
								t.ContentPane.RenderControl (o);
								w ("\r");		// first w\l after is ignored somehow??
								wi ();
								targUrl = false;
							}
							catch (NullReferenceException)	// 3/13/06	
							{
								// Could not determine the update status of control 'UltraWebTab1$ctl10'. 
								// Confirm it is of type System.Web.UI.UpdatePanel and is visible.
							}
							catch (HttpException)	// 3/13/06 - not registered user control or other misreferences
							{
							}
						}
					}
			
					if (targUrl)
						w ("");		// otherwise could be like leftover focus rectangle??
					
					wl ("</div>");
				}
				else 
				if (rp.designMode)
					empty = true;

				// At run time a tab without a URL uses the dummy URL. Unselected tabs also use it
				// unless LoadAllTargetUrls is set. For example, an unselected "page.aspx" with an
				// empty dummy URL becomes empty and is sent with showUrl false.
				if (!rp.designMode)
				{
					if (url.Length == 0)
						url = dummyUrl;
					if (url.Length > 0)
					{
						if (!sel && !rp.LoadAllTargetUrls)
							url = dummyUrl;

						if (url.Length < 3)
							url = string.Empty;
						
						bool showUrl = sel && url.Length > 0 && !url.Equals (dummyUrl);
						hasCP |= showUrl;

						RenderURL (t.ContentPane, index, showUrl, url);
					}
					
					// When the selected tab has neither a pane nor a shown URL, the empty
					// placeholder is made visible.
					if (sel && !hasCP)
						empty = true;
				}
			}
		}

		if (empty || !rp.designMode)
		{
			iw ("<div width=\"100%\" height=\"100%\"");
			if (!rp.designMode)
			{
				w (" id=\"");
				w (rp.htmlID);
				w ("_empty\"");
			}
			if (!empty)
				w (" style=\"display:none\"");
			wl ("></div>");
		}
	
		outdent ();
		iw ("</td>");
		if (tr)
			w ("</tr>");

		wl ();
	}

	/// <summary>
	/// True in design mode or when there is no client script. Styles are then written inline, and
	/// RenderStyleClasses returns null.
	/// </summary>
	private bool NoCSS
	{
		get { return rp.designMode || !rp.hasScript; }
	}

	/// <summary>
	/// Returns the background color and, only when any of the four padding values is positive, a
	/// padding shorthand. For example, padding values 2,0,0,0 give "padding:2px 0px 0px 0px;".
	/// </summary>
	private string WriteBar ()
	{
		StringBuilder str = new StringBuilder (GetTabBackColor (null));

		if (str.Length > 0)	// to be on the safe side, bgcolor attribute might be retained
			str.Insert (0, "background-color:").Append (';');

		// to avoid Netscape 6.2 bug
		int n = -1;
		while (++n < 4)
		{
			if (padding [n] > 0)
				break;
		}
		if (n >= 4)
			return str.ToString ();	// return bgcolor only
	
		str.Append ("padding:");
		n = -1;
		while (++n < 4)
		{
			str.Append (padding [n]).Append ("px");
			if (n < 3)							// do not close string
				str.Append (' ');
		}

		return str.Append (';').ToString ();
	}

	private string WriteStyle (Infragistics.WebUI.Shared.Style style, int flag, int state)
	{
		return WriteStyle (style, flag, state, true);
	}

	/// <summary>
	/// The state values used by callers are 0 default, 1 hover, 2 selected, 3 disabled, -1
	/// separator or button, and -2 content cell. LEFT or RIGHT flags are handed to WriteEdge. The
	/// DISABLED bit is read from the low five bits and then dropped, leaving four bits for
	/// WriteBorder.
	/// </summary>
	private string WriteStyle (Infragistics.WebUI.Shared.Style style, int flag, int state, bool border)
	{
		if (style == null)
			return "";
		if ((flag & (LEFT | RIGHT)) != 0)
		{
			return WriteEdge ((flag == LEFT) ? 0 : 2, state);
		}

		flag &= 31;
		bool disabled = ((flag & DISABLED) > 0);	// do not autoset font color if not disabled
		flag &= 15;
		
		StringBuilder str = new StringBuilder ();
		if (border)
		{
			// A selected rounded tab gets its border only when selBorderFix is set.
			bool selFix = (state == 2 && selBorderFix);
			if (selFix || rounded == 0 || state != 2)
				str.Append (WriteBorder (style, flag, selFix));

		}
		string value = string.Empty;
		// For the content cell, a control height with '%' after the first character gives 100%,
		// and otherwise contentHeight is used. For example, "80%" gives 100% and "300px" gives
		// contentHeight. Width follows the same rule below.
		if (state == -2)
		{
			int n = height.IndexOf ('%');
			if (n < 1)
				value = contentHeight;
			else
				value = "100%";
		}
		else if (!style.Height.IsEmpty)
			value = style.Height.ToString (CultureInfo.InvariantCulture);
		else
		if (extraTable)
			value = "100%";
		if (value.Length > 0)
			str.Append ("height:").Append (value).Append (";");

		value = string.Empty;
		if (state == -2)
		{
			int n = width.IndexOf ('%');
			if (n < 1)
				value = contentWidth;
			else
				value = "100%";
		}
		else if (!style.Width.IsEmpty)
			value = style.Width.ToString (CultureInfo.InvariantCulture);
		if (value.Length > 0)
			str.Append ("width:").Append (value).Append (";");

		WriteFont (str, style.Font);

		Color c = style.ForeColor;
		// Only disabled styles get a gray fore color when none is set.
		if (c.IsEmpty)
		{
			if (disabled)
				c = Color.Gray;
		}
		if (!c.IsEmpty)
			str.Append ("color:").Append (ToHtmlColor (c)).Append (";");
	
		if (state > -2)
		{
			if (vertical)
				str.Append ("writing-mode:tb-rl;");
			WriteRect0 (str, style.Margin, "margin");
			if (state >= 0)
				FixRoundPadding (style);
			WriteRect0 (str, style.Padding, "padding");
			if (border)
			{
				Cursors cur = style.Cursor;
				// An Auto cursor becomes a hand for default and hover states and the default
				// cursor otherwise. Non-IE browsers get "pointer" in place of hand.
				if (cur == Cursors.Auto)
					cur = ((state == 0 || state == 1) ? Cursors.Hand : Cursors.Default);

				value = (!rp.client.IsIE && cur == Cursors.Hand) ? "pointer" : cur.ToString ();

				str.Append("cursor:").Append(value).Append(';'); 
			}
		}

		// A background is written only when roundCenter is at most 1 and the flag allows a border
		// line. Transparent writes nothing. With roundCenter 1 and no color, a fixed gray is used,
		// with a different shade for the selected state.
		if (roundCenter <= 1 && flag != NoBORDER_LINE && flag != NoBORDER)
		{
			value = string.Empty;
			c = style.BackColor;
			if (!c.IsEmpty)
			{
				if (!c.Equals (Color.Transparent))
					value = ToHtmlColor (c);
			}
			else
			if (roundCenter == 1 && roundDef != null)
				value = (state == 2) ? "#C0C0C0" : "#808080";
		
			if (value.Length > 0)
				str.Append ("background-color:").Append (value).Append (";");
		}
		WriteExtraStyle (style, state, flag, str);
		
		return str.ToString ();		// css values only
	}

	/// <summary>
	/// With a null builder it builds and returns its own string. With a caller's builder it appends
	/// to that builder and returns an empty string. A missing back color becomes LightGray, and
	/// Transparent writes no background.
	/// </summary>
	private string WriteButtonStyle (StringBuilder str, Infragistics.WebUI.Shared.Style style)
	{
		if (style == null)
			return string.Empty;

		bool simple = (str == null);
		if (simple)
			str = new StringBuilder ();

		// background color
		Color c = style.BackColor;
		if (c.Equals (Color.Transparent))
			c = Color.Empty;
		else if (c.IsEmpty)
			c = Color.LightGray;
		
		if (!c.IsEmpty)
		{
			str.Append ("background-color:").Append (ColorTranslator.ToHtml (c)).Append (';');
		}

		// font color
		c = style.ForeColor;
		if (!c.IsEmpty && !c.Equals (Color.Transparent))
			str.Append ("color:").Append (ColorTranslator.ToHtml (c)).Append (';');

		WriteBorder (str, style, null, false);
		WriteFont (str, style.Font);
		WriteRect (str, style.Padding);
		WriteRect (str, style.Margin);

		Cursors cur = style.Cursor;
		if (cur == Cursors.Auto)
			cur = Cursors.Default;

		string value = (!rp.client.IsIE && cur == Cursors.Hand) ? "pointer" : cur.ToString ();		

		str.Append("cursor:").Append(value).Append(';'); 

		value = ImagePath (style.BackgroundImage, null);
		if (value != null)
		{
			str.Append ("background-image:url(").Append (value).Append (");");
		}

		value = style.CustomRules;
		if (value != null && value.Length > 0)
		{
			// Custom rules are lowercased and split on ';', and any piece shorter than three
			// characters is dropped. For example, "Color:Red;;x" yields only "color:red;".
			foreach (string s0 in value.ToLower (CultureInfo.InvariantCulture).Split (new char [] {';'}))
			{
				value = s0;
				if (value.Length > 2)
					str.Append (value).Append (';');
			}
		}

		return (simple) ? str.ToString () : string.Empty;		// css values only
	}
}
}
