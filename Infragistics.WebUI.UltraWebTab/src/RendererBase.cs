/*
 * Renders a tab control as HTML markup and inline CSS from a set of render properties.
 * VisitObjects is the entry point: it refreshes the row layout, resets per-pass state, resolves
 * the tab background colour and the merged base tab style, derives padding and iframe sizes in
 * FixPadding, writes the hidden selected-index field, and then calls the overridable
 * RenderControl. Derived renderers fill in RenderControl, RenderTab and RenderSeparator. They use
 * the helpers here, such as RenderTabs, RenderMultirow, WriteBorder, WriteEdge, WriteExtraStyle,
 * RenderURL and GetCss, which read the shared fields VisitObjects sets up: padding, iframe sizes,
 * rounded-image bit fields and the lazily loaded line border.
 */
using System;
using System.Text;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
using System.Drawing.Design;
using Infragistics.WebUI.Shared;
using System.Resources;
using Style = Infragistics.WebUI.Shared.Style;
using Rectangle = Infragistics.WebUI.Shared.Rectangle;

namespace Infragistics.WebUI.UltraWebTab 
{
	/// <summary>
	/// Holds per-render state in fields that each VisitObjects pass resets or recomputes, so one
	/// instance can render repeatedly.
	/// </summary>
	internal abstract class RendererBase : Infragistics.WebUI.Shared.RendererBase
	{
		internal RendererBase(RenderProps rp)
		{ 
			this.rp = rp; 
		}

		internal const string defTab = "DefT";
		internal const string selTab = "SelT";
		internal const string hovTab = "HovT";
		internal const string disTab = "DisT";
		internal const string sepTab = "SepT";
		internal const string button = "But";

		/// <summary>
		/// Border flags for WriteBorder. NORMAL and NoBORDER produce no CSS, NoBORDER_LINE draws
		/// only the edge facing the content, and BORDER_NoLINE is the extra row that borrows the
		/// opposite side's border.
		/// </summary>
		internal const int NORMAL = 0;
		internal const int NoBORDER = 1;
		internal const int BORDER_LINE = 2;
		internal const int BORDER_NoLINE = 4;
		internal const int NoBORDER_LINE = 8;
		internal const int DISABLED = 16;
		internal const int BORDER_DISABLED = BORDER_LINE | DISABLED;	// 0x12

		internal const int LEFT = 128;
		internal const int RIGHT = 256;
		/// <summary>
		/// Byte indexes for GetRounded: 0 is the left-edge byte, 1 the centre byte and 2 the
		/// right-edge byte of the packed rounded field.
		/// </summary>
		internal const int ROUND_LEFT = 0;
		internal const int ROUND_CENTER = 1;
		internal const int ROUND_RIGHT = 2;

		/// <summary>
		/// Bits within one byte of rounded. GetRoundedPosition reads 1 (no position), 4 (left
		/// instead of right) and 8 (top instead of bottom). FixRoundPadding reads 16 and 32 on the
		/// centre byte, and WriteEdge reads 64 to skip the border.
		/// </summary>
		internal const int ROUND_NONE = 0;
		internal const int ROUND_EMPTY = 1;
		internal const int ROUND_RIGHT_BOTT = 2;
		internal const int ROUND_LEFT_ALIGN = 4;
		internal const int ROUND_TOP_ALIGN = 8;
		internal const int ROUND_LEFT_PADDING = 16;
		internal const int ROUND_RIGHT_PADDING = 32;
		internal const int ROUND_NOBORDER = 64;

		/// <summary>
		/// Bits of extraCell, tested by IsExtraRow, IsRotateEdge and IsRotatePadding.
		/// </summary>
		internal const int ROUND_TR = 1;
		internal const int ROUND_ROTATE_EDGE = 2;
		internal const int ROUND_ROTATE_PADDING = 4;


		// RenderProps and RenderData
		internal RenderProps rp;
		/// <summary>
		/// Tab index, counting Tab items only, taken from rp.SelectedIndex and written to the
		/// hidden input by RenderData.
		/// </summary>
		internal int selected = 0;
		/// <summary>
		/// Padding used for the side facing the tab strip when custom rules give none; negative
		/// values from rp.BarHeight are clamped to 0.
		/// </summary>
		internal int barHeight = 3;
		/// <summary>
		/// Collection index where each tab row starts; RenderMultirow renders rows[i] up to
		/// rows[i+1], and the last row up to the end of the collection.
		/// </summary>
		internal int[] rows;
		/// <summary>
		/// Padding in CSS order: top, right, bottom, left. FixPadding uses -1 for unset while
		/// parsing and leaves every entry 0 or greater.
		/// </summary>
		internal int[] padding = new int[4]; 
		internal string width = String.Empty;
		internal string height = String.Empty;
		internal string contentWidth = String.Empty;
		internal string contentHeight = String.Empty;
		/// <summary>
		/// Pixel sizes for a content iframe; 0 means unknown, and RenderURL then falls back to
		/// percentages. WriteBorder can reduce them by the extra row's border widths.
		/// </summary>
		internal int widthIframe = 0;
		internal int heightIframe = 0;
		/// <summary>
		/// Three packed bytes (left, centre, right) of rounding flags built by InitRounded; 0 means
		/// no rounded images.
		/// </summary>
		internal int rounded = 0;
		internal int extraCell = 0;			// IsExtraRow | IsRotateEdge | IsRotatePadding
		/// <summary>
		/// Default image name used by GetImage to build a file name when no rounded image is
		/// configured.
		/// </summary>
		internal string roundDef = String.Empty;
		/// <summary>
		/// Copy of the centre byte of rounded. Value 1 marks LeftRightOnly, and bits 16 and 32
		/// request left or right padding.
		/// </summary>
		internal int roundCenter = 0;
		/// <summary>
		/// Pixel offset replacing one background-position keyword for non-selected tabs in
		/// GetRoundedPosition.
		/// </summary>
		internal int roundShift = 0;
		/// <summary>
		/// True only for vertical text on a client whose IsIE flag is set and IsIE4 flag is clear;
		/// set in InitRounded.
		/// </summary>
		internal bool vertical = false;
		internal bool upLevel = true;
		/// <summary>
		/// While false, VisitObjects recomputes rows on every pass.
		/// </summary>
		internal bool rowsFilled = false;
		/// <summary>
		/// Scratch style created once and kept for reuse by derived renderers.
		/// </summary>
		internal Style sBuf;
		internal Style style;	// current focused tab
		/// <summary>
		/// CSS that RenderMultirow sets for each row it renders, removing the border on the content
		/// side of rows other than the selected one.
		/// </summary>
		internal string eraseBorderEdge = String.Empty;
		/// <summary>
		/// Control back colour as an HTML string for multi-row rendering; empty when the control
		/// has no back colour.
		/// </summary>
		internal string backColorMultiRow = String.Empty;
		internal bool isBackColor = false;
		private Style controlStyle;
		internal Color backColor = Color.Empty; // backColor = 1: selectedStyle, 2: styles group, 3: predefined GRAY

		/// <summary>
		/// Caches rp.ControlStyle on first access. Nothing in this class clears the cache, so the
		/// same Style object is used for the instance's lifetime.
		/// </summary>
		internal Style ControlStyle
		{
			get
			{
				if (controlStyle == null) 
					controlStyle = rp.ControlStyle;
				return controlStyle;
			}
		}

		/// <summary>
		/// Border for the line that tabs rest on, loaded lazily by InitLine. An empty colour means
		/// not yet loaded, which is why VisitObjects clears only the colour.
		/// </summary>
		private Color lineBorderColor = Color.Empty;
		private Unit lineBorderWidth = Unit.Empty;
		private BorderStyle lineBorderStyle = BorderStyle.NotSet;
		/// <summary>
		/// Set by InitRounded for horizontal rounded layouts outside design mode when the client's
		/// IsIE flag is set.
		/// </summary>
		internal bool extraTable = false;
		/// <summary>
		/// True only when extraTable is set and the merged base tab style has no height; it makes
		/// WriteEdge draw the selected tab's edge line in backColor.
		/// </summary>
		internal bool selBorderFix = false;




		/// <summary>
		/// Last step of VisitObjects; the base does nothing, and derived renderers write the
		/// control here.
		/// </summary>
		protected virtual void RenderControl()
		{
		}

		// used with PropertChanged
		protected virtual void RenderTab(StringBuilder str, Tab tab, int index)
		{
		}

		/// <summary>
		/// Called for visible separators and for the filler separators made by RenderMultiRowSpace.
		/// </summary>
		protected virtual void RenderSeparator(StringBuilder str, TabItem sep)
		{
		}

		/// <summary>
		/// Runs one full render pass. The order matters: InitRounded must run before the
		/// back-colour fallback, which tests roundCenter. The merged style must exist before
		/// FixPadding reads its height, width, padding and font. RenderData and RenderControl come
		/// last.
		/// </summary>
		public override void VisitObjects(HtmlTextWriter output)
		{  
			// A null writer keeps the one stored by an earlier call, so a pass can rerun without
			// passing output again.
			if (output != null)  o = output;
			if (rp == null || o == null) return;
			
			// Rows are refilled on every design-mode pass and on every pass while rowsFilled is
			// false.
			if( rp.designMode || !rowsFilled)
				rows = rp.owner.FillRows();

			eraseBorderEdge = String.Empty;
			backColorMultiRow = String.Empty;
			isBackColor = false;
			extraTable = selBorderFix = false;
			barHeight = rp.BarHeight;
			if (barHeight < 0) barHeight = 0;
			// Clearing only the colour is enough to make InitLine reload all three line-border
			// values on first use this pass.
			lineBorderColor = Color.Empty;

			InitRounded();

			// [FIELD] tabBackColor
			backColor = rp.SelectedTabStyle.BackColor;
			// The fallback order is selected style, then default tab style, then the control's
			// colour (also used when the colour so far is transparent), then a fixed colour, but
			// only when roundCenter is 1 (LeftRightOnly rounding).
			if ( backColor.IsEmpty) backColor = rp.DefaultTabStyle.BackColor;
			if( backColor .IsEmpty || backColor.Equals( System.Drawing.Color.Transparent)){
				backColor = ControlStyle.BackColor;
				if (backColor.IsEmpty && roundCenter == 1)
					backColor = System.Drawing.Color.FromArgb(0xc0c0c0);
			}
			
			// Both styles are created once and reused across passes; Merge and Reset below refresh
			// the contents of style.
			if ( style == null) style = new Style();
			if ( sBuf == null) sBuf = new Style();
			
			// [PROP] UltraWebTab.Style
			// This style includes the following CSS style properties: border, background,
			// color, text-align, width, height, font-weight,
			// font-size, font-family, font-style, vertical-align, text-decoration. 
			try{
				// If merging the control style throws NullReferenceException, the base style
				// starts from a reset state instead.
				style.Merge(ControlStyle, true);
			}catch( System.NullReferenceException){
				style.Reset();
			}
			
			// Control size and custom rules are cleared so tab cells do not inherit the control's
			// dimensions or raw CSS.
			style.Width = style.Height = Unit.Empty;
			style.CustomRules = String.Empty;

			/*** Get current Styles ***/
			// Populate the Default, Hover and Selected Tab Styles
			StyleHelper.MergeWith( style, rp.DefaultTabStyle, false);
			StyleHelper.MergeSize( style, rp.HoverTabStyle, true);
			StyleHelper.MergeSize( style, rp.SelectedTabStyle, true);
			// The selected edge fix applies only when extraTable is set and no height came from
			// the merged tab styles.
			selBorderFix = extraTable;
			if( selBorderFix){
				Unit y = style.Height;
				if( !y.IsEmpty) selBorderFix = false; 
				}
			
			// Get width and height from Style or from PROP
			Unit w;
			Unit h;
			width = height = String.Empty;
			// Width always yields a string, possibly empty. Design mode defaults to 200px wide and
			// 100px high; outside design mode a missing height leaves height empty.
			w = ControlStyle.Width;
			if( w.IsEmpty && rp.designMode) w = Unit.Pixel(200);
			width = w.ToString(System.Globalization.CultureInfo.InvariantCulture);
			h = ControlStyle.Height;
			if( h.IsEmpty && rp.designMode) h = Unit.Pixel(100);
			if( !h.IsEmpty) height = h.ToString(System.Globalization.CultureInfo.InvariantCulture);

			// The iframe sizes stay 0 unless FixPadding finds a pixel control size.
			widthIframe = heightIframe = 0;
			FixPadding( w, h);
			selected = rp.SelectedIndex;
			// The hidden field is written before the control markup; RenderData writes nothing in
			// design mode.
			RenderData();
			RenderControl();
		}

		/// <summary>
		/// Parses padding from the control's custom rules (up-level only), fills missing sides next
		/// to the tab strip with barHeight, and works out content and iframe sizes. Example: the
		/// rules "padding-left:5px;padding:3px" first set left to 5. The shorthand part changes no
		/// side-specific value, so the sum test passes and all four sides become 3. In "padding:3
		/// 4", only the first number is read.
		/// </summary>
		private void FixPadding( Unit ww, Unit hh){
			int left = -1, right = -1, top = -1, bottom = -1;
			string s = ControlStyle.CustomRules.ToLower(CultureInfo.InvariantCulture);
			int h,w;
			if( upLevel && s.Length > 0){
				foreach( string p in s.Split( ';')){
					s = p;
					// The sum before and after the side lookups tells whether this rule named a
					// specific side. If not, it is read as the padding shorthand and the loop
					// stops.
					int tmp = left + right + top + bottom;
					if( s.Length > 8 && s.IndexOf( "padding") >= 0){
						left = ToInt( s, "-left", left);
						right = ToInt( s, "-right", right);
						top = ToInt( s, "-top", top);
						bottom = ToInt( s, "-bottom", bottom);
						if( tmp == left + right + top + bottom){
							tmp = ToInt( s, ":", -1);
							if( tmp >= 0){
								bottom = top = right = left = tmp;
								break;
								}
							}
						}
					}
				}
	
			padding[0] = top;
			padding[1] = right;
			padding[2] = bottom;	
			padding[3] = left;	

			// Adding .7 before truncating rounds up any fraction of .3 or more, e.g. 99.3 becomes
			// 100.
			h = hh.IsEmpty ? 0 : (int)(hh.Value + .7);
			w = ww.IsEmpty ? 0 : (int)(ww.Value + .7);

			// The height branch applies only to a pixel height; orientations up to BottomRight lay
			// tabs in a horizontal strip whose height is subtracted.
			if( hh.Type == UnitType.Pixel && h > 0){
				if( rp.TabOrientation <= TabOrientation.BottomRight){
					int num = (int)(style.Height.Value+.7);
					// When the tab style has no usable pixel height (below 6 or another unit), the
					// strip height is estimated as top padding+1, bottom padding+1 and font
					// size+1, with a minimum of 12. Example: 4px padding on both sides and a 10pt
					// font give 5+5+11=21.
					if (num < 6 || style.Height.Type != UnitType.Pixel){
						num = 0;
						if (style.Padding.Top.Type == UnitType.Pixel)
							num += (int)style.Padding.Top.Value + 1;
						if (style.Padding.Bottom.Type == UnitType.Pixel)
							num += (int)style.Padding.Bottom.Value + 1;
						if (!style.Font.Size.IsEmpty)
							num += (int)style.Font.Size.Unit.Value + 1;
						if (num < 12)
							num = 12;
						}
					h -= num;
					if ( rp.TabOrientation <= TabOrientation.TopRight) {
						// The default is also copied to the local top so the subtraction below
						// includes it.
						if( padding[0] < 0) padding[0] = top = barHeight;
						}
					else {
						if( padding[2] < 0) padding[2] = bottom = barHeight;
						}
					}
				// The content height keeps padding and line border, while the iframe height below
				// removes them. Example: 300px with a 21px strip and barHeight 3 gives a content
				// height of 279px and heightIframe 276.
				hh = Unit.Pixel( h);
				if (!lineBorderWidth.IsEmpty)
					h -= (int)(lineBorderWidth.Value*2);
				if (top > 0)
					h -= top; 
				if (bottom > 0)
					h -= bottom; 
				heightIframe = h;
				}
			else{
				// Without a pixel height, only the default padding next to the strip is set, and
				// heightIframe stays 0.
				if( rp.TabOrientation <= TabOrientation.TopRight) {
					if( padding[0] < 0) padding[0] = barHeight;
					}
				else {
					if( padding[2] < 0) padding[2] = barHeight;
					}
				}

			// Mirrors the height branch for the width of left and right orientations, where the
			// tab column's width is estimated from left/right padding and font size.
			if( ww.Type == UnitType.Pixel && w > 0){
				if( rp.TabOrientation > TabOrientation.BottomRight){
					int num = (int)(style.Width.Value+.7);
					if ( num < 6 || style.Width.Type != UnitType.Pixel){
						num = 0;
						if (style.Padding.Left.Type == UnitType.Pixel)
							num += (int)style.Padding.Left.Value + 1;
						if (style.Padding.Right.Type == UnitType.Pixel)
							num += (int)style.Padding.Right.Value + 1;
						if (!style.Font.Size.IsEmpty)
							num += (int)style.Font.Size.Unit.Value + 1;
						if (num < 12)
							num = 12;
						}
					w -= num;
					if ( rp.TabOrientation <= TabOrientation.LeftBottom) {
						if( padding[3] < 0) padding[3] = left = barHeight;
						}
					else {
						if( padding[1] < 0) padding[1] = right = barHeight;
						}
					}
				if (!lineBorderWidth.IsEmpty)
					w -= (int)(lineBorderWidth.Value*2);
				if (left > 0)
					w -= left; 
				if (right > 0)
					w -= right; 
				// Unlike the height branch, ww is replaced after borders and padding are taken
				// off, so contentWidth equals widthIframe.
				ww = Unit.Pixel( w);
				widthIframe = w;
				}
			else{
				if( rp.TabOrientation <= TabOrientation.LeftBottom) {
					if( padding[3] < 0) padding[3] = barHeight;
					}
				else {
					if( padding[1] < 0) padding[1] = barHeight;
					}
				}
			// Any side still unset becomes 0, so later code can add padding values directly.
			for( int i=0; i < 4; i++)
				if( padding[i] < 0) padding[i] = 0;

			// Sizes that are missing or below 1 produce empty strings, leaving the size to the
			// markup's defaults.
			contentWidth = ww.IsEmpty || ww.Value < 1 ? String.Empty : ww.ToString(System.Globalization.CultureInfo.InvariantCulture);
			contentHeight = hh.IsEmpty || hh.Value < 1 ? String.Empty : hh.ToString(System.Globalization.CultureInfo.InvariantCulture);
			}

		/// <summary>
		/// Returns val unchanged when it is already set (0 or more) or when prop is not found at
		/// position 6 or later in the rule. Otherwise it reads the leading digits after the first
		/// colon. Example: "padding-top:7px" with prop "-top" gives 7, and "padding:auto" leaves
		/// val as it was.
		/// </summary>
		private int ToInt( string pad, string prop, int val){
			if( pad.IndexOf( prop) < 6 || val >= 0) return val;
			int ind = pad.IndexOf( ':');
			if( ind < 0 || ind + 1 >= pad.Length) return val;
			pad = pad.Substring( ind + 1).Trim();
			char[] c = pad.ToCharArray();
			ind = -1;
			while( ++ind < c.Length){
				int i = c[ind] - 48;
				if( i < 0 || i > 9) break;
				if( val < 0) val = 0;
				val = val * 10 + i;
				}
			return val;
			}


		/// <summary>
		/// An empty tab collection is replaced by the shared demo collection, so the control still
		/// renders placeholder tabs.
		/// </summary>
		internal Tabs Tabs { 
			get {
				Tabs tabs = rp.Tabs;
				if ( tabs.Count >= 1) return tabs;
				return Demo();
				}
			}

		
		/// <summary>
		/// Static, so one demo collection is built on first use and shared by all renderers.
		/// </summary>
		internal static Tabs demo;
	
		internal static Tabs Demo() {
			if (demo == null) {
				Tabs tabs = new Tabs();
				// Uses the localized name if one exists, otherwise a literal, and adds three tabs
				// numbered 1 to 3.
				string Name = SR.GetString("LD_UltraWebTab_DemoTab");//"DemoTab";
				if (Name == null || Name.Length == 0) Name = "DemoTab";
				for (int i = 1; i < 4; i++ ) 
					tabs.Add( new Tab( Name + i));
				demo = tabs;
				}
			return demo;
			}

		/// <summary>
		/// Writes a hidden input named and identified by htmlID whose value is the selected tab
		/// index, so the selection is carried in the page.
		/// </summary>
		internal void RenderData() {
			if( rp.designMode) return;
			wl();
			wl("<input type=\"hidden\" name=\"" + rp.htmlID + "\" id=\"" + rp.htmlID + "\" value=\"" + selected + "\"/>");
			}

		/// <summary>
		/// Writes the owner's CSS attributes as key:value; pairs. The style flag wraps them in a
		/// style attribute; without it they are appended to an attribute already open. Nothing is
		/// written when there are no CSS attributes.
		/// </summary>
		internal void RenderAttributes( bool style){
			System.Web.UI.CssStyleCollection css = null;
			if( rp.owner.Attributes != null) css = rp.owner.Attributes.CssStyle;
			if( css != null && css.Count > 0){
				if( style) w(" style=\"");
				foreach( string s in css.Keys){
					w(s);
					w(":");
					w(css[s]);
					w(";");
					}
				if( style) w("\"");
				}
			}

		/// <summary>
		/// The index counts only Tab items and skips separators. For example, in [Tab, separator,
		/// Tab], index 1 returns the third item; an index out of range returns null.
		/// </summary>
		internal Tab GetTab( int index){
			int ind = 0;
			foreach( TabItem t in this.Tabs){
				if( t is Tab){
					if( ind++ == index) return (Tab)t;
					}
				}
			return null;
			}

		internal string ImagePath( string img, Tab t){
			return ImagePath( img, t, false);
			}

		/// <summary>
		/// An image name shorter than 2 characters falls back to the tab's disabled image (for
		/// disabled tabs), then its default image. Names shorter than 4 characters return null.
		/// Backslashes become slashes. Paths starting with '.' or '/', or containing ':' after the
		/// first character, are returned as they are. Any other name is prefixed with
		/// ImageDirectory, which is resolved first when it equals the shared default directory.
		/// </summary>
		internal string ImagePath( string img, Tab t, bool res){
			if( img == null) img = String.Empty;
			if( img.Length < 2 && t != null){
				if( !t.Enabled) img = t.DisabledImage;
				if( img.Length < 2) img = t.DefaultImage;
				}
			if( img.Length < 4) return null;
			img = img.Replace("\\", "/");
			if( img[0] == '.' || img[0] == '/' || img.IndexOf(':') > 0) return img;
			
			string s = rp.ImageDirectory;
			if( "/ig_common/images/".Equals( s)){
				s = Infragistics.WebUI.Shared.Util.ClientScript.ResolveImageDirectory(s, rp.owner);
				}
			return s+img;
			}
		
		/// <summary>
		/// Colour for 3D edges: a fixed colour without ThreeDEffect; otherwise the control back
		/// colour when it is set, and a second fixed colour when it is not.
		/// </summary>
		internal string Color3D(){
			if( !rp.ThreeDEffect) return "#808080";
			if( !ControlStyle.BackColor.IsEmpty) return ToHtmlColor( ControlStyle.BackColor);
			return "#C0C0C0";
			}

		/// <summary>
		/// A null tab means the selected tab. The order is the tab's selected style, then its
		/// normal style, then the pass-wide backColor, and an empty string when all are empty.
		/// </summary>
		internal string GetTabBackColor( Tab t){
			Color c = Color.Empty;
			if( t == null) t = GetTab( selected);
			if( t != null){
				c = t.SelectedStyle.BackColor;
				if( c.IsEmpty) c = t.Style.BackColor;
				}
			if( c.IsEmpty) c = backColor;
			if( !c.IsEmpty)
				return ToHtmlColor( c);
			return String.Empty;
			}

		/// <summary>
		/// Builds border-width, border-color and border-style CSS for one cell, based on the flag,
		/// the tab orientation and the style's per-side details.
		/// </summary>
		internal string WriteBorder( Infragistics.WebUI.Shared.Style style, int flag, bool borderFix){
			if( flag <= NoBORDER) return String.Empty;

			/*** render border ***/
			int orient = (int)rp.TabOrientation / 2;

			// orient is the orientation enum value divided by 2; InitLine maps 0 to 3 to the
			// control's top, bottom, left or right border detail.
			InitLine( orient);
			bool threeD = rp.ThreeDEffect;

			int[] border = null;
			// With rounded images active, a normal bordered cell is drawn as a line-only edge
			// (NoBORDER_LINE).
			if( style != null && (flag & (BORDER_LINE | BORDER_NoLINE)) != 0 && rounded != 0) flag = NoBORDER_LINE;

			if( style == null || flag == NoBORDER_LINE){
				style = ControlStyle;
				// BORDER_NoLINE is the extra row. It takes the border of the opposite side, and it
				// is the only case where border widths are tracked so they can be taken off the
				// iframe size.
				if( flag == BORDER_NoLINE){  // extra row, change orientation
					if( widthIframe > 0 || heightIframe > 0) border = new int[4];
					if( orient == 0) orient = 1;
					else if( orient == 1) orient = 0;
					else if( orient == 2) orient = 3;
					else if( orient == 3) orient = 2;
					}
			}

			// sides is a mask (1 = top, 2 = right, 4 = bottom, 8 = left) of the sides that are
			// drawn. lineSide is the one side that uses the line border from InitLine instead of
			// the style's own side details.
			int sides = 0x0F;
			int lineSide = 0;
			// Example: orient 0 with NORMAL draws all four sides and takes the bottom from the
			// line border. NoBORDER_LINE draws only the bottom. An extra row on orient 0 is
			// flipped to 1 above and draws right, bottom and left (0x0E).
			switch( orient){
				case 0:
					if( flag == NoBORDER_LINE) sides = lineSide = 0x04;
					else if( flag == BORDER_NoLINE) sides = 0x0B;
					else lineSide = 0x04;
					break;
				case 1:
					if( flag == NoBORDER_LINE) sides = lineSide = 0x01;
					else if( flag == BORDER_NoLINE) sides = 0x0E;
					else lineSide = 0x01;
					break;
				case 3:
					if( flag == NoBORDER_LINE) sides = lineSide = 0x08;
					else if( flag == BORDER_NoLINE) sides = 0x07;
					else lineSide = 0x08;
					break;
				case 2:
					if( flag == NoBORDER_LINE) sides = lineSide = 0x02;
					else if( flag == BORDER_NoLINE) sides = 0x0D;
					else lineSide = 0x02;
					break;
				}

			// A line-only edge keeps the line border; every other flag starts from the style's
			// shorthand border, with defaults that depend on ThreeDEffect.
			Color l = lineBorderColor;
			Unit w = lineBorderWidth;
			BorderStyle st = lineBorderStyle;
			if( flag != NoBORDER_LINE){
				 l = style.BorderColor;
				 w = style.BorderWidth;
				 st = style.BorderStyle;

				if( l.IsEmpty) l = threeD ? Color.LightGray : Color.Gray;
				if( w.IsEmpty) w = Unit.Pixel(threeD ? 2 : 0);
				if( st == BorderStyle.NotSet) st = threeD ? BorderStyle.Outset : BorderStyle.None;
				}
			else{
				// A line-only edge is dropped when its width is 0 or its style is None. borderFix
				// paints it solid in backColor, so the selected tab's edge blends into the tab.
				if( w.Value == 0 || st == BorderStyle.None) return String.Empty;
				if( borderFix){
					l = backColor;
					st = BorderStyle.Solid;
					}
				}

			Color[] color = new Color[]{l, l, l, l};
			BorderStyle[] borderStyle = new BorderStyle[]{st, st, st, st};
			Unit[] width = new Unit[]{w, w, w, w};

			// overload
			BorderDetails details = style.BorderDetails;
			// Sides outside the mask get width 0. The line side takes the line border, and the
			// other sides use per-side details only where those are set. For a line-only edge the
			// uniform line values are kept.
			if( (sides & 0x01) == 0)
				width[0] = Unit.Pixel(0);
			else if( flag != NoBORDER_LINE){
				if( lineSide == 1){
					color[0] = lineBorderColor;
					width[0] = lineBorderWidth;
					borderStyle[0] = lineBorderStyle;
					}
				else{
					l = details.ColorTop;
					w = details.WidthTop;
					st = details.StyleTop;
					if( !l.IsEmpty) color[0] = l;
					if( !w.IsEmpty) width[0] = w;
					if( st != BorderStyle.NotSet) borderStyle[0] =st;
					}
				}

			if( (sides & 0x02) == 0)
				width[1] = Unit.Pixel(0);
			else if( flag != NoBORDER_LINE){
				if( lineSide == 2){
					color[1] = lineBorderColor;
					width[1] = lineBorderWidth;
					borderStyle[1] = lineBorderStyle;
					}
				else{
					l = details.ColorRight;
					w = details.WidthRight;
					st = details.StyleRight;
					if( !l.IsEmpty) color[1] = l;
					if( !w.IsEmpty) width[1] = w;
					if( st != BorderStyle.NotSet) borderStyle[1] = st;
					}
				}

			if( (sides & 0x04) == 0)
				width[2] = Unit.Pixel(0);
			else if( flag != NoBORDER_LINE){
				if( lineSide == 4){
					color[2] = lineBorderColor;
					width[2] = lineBorderWidth;
					borderStyle[2] = lineBorderStyle;
					}
				else{
					l = details.ColorBottom;
					w = details.WidthBottom;
					st = details.StyleBottom;
					if( !l.IsEmpty) color[2] = l;
					if( !w.IsEmpty) width[2] = w;
					if( st != BorderStyle.NotSet) borderStyle[2] = st;
					}
				}

			if( (sides & 0x08) == 0)
				width[3] = Unit.Pixel(0);
			else if( flag != NoBORDER_LINE){
				if( lineSide == 8){
					color[3] = lineBorderColor;
					width[3] = lineBorderWidth;
					borderStyle[3] = lineBorderStyle;
					}
				else{
					l = details.ColorLeft;
					w = details.WidthLeft;
					st = details.StyleLeft;
					if( !l.IsEmpty) color[3] = l;
					if( !w.IsEmpty) width[3] = w;
					if( st != BorderStyle.NotSet) borderStyle[3] = st;
					}
				}

			// simplify borders
			int cl = 0; 
			int flWi = 0;
			int flBor = 0;
			BorderStyle d = borderStyle[0];
			l = color[0];
			int i;

			// A line-only edge has one non-zero side, so it always writes four width values.
			if( flag == NoBORDER_LINE){
				flWi = 5; 
				}
			else for( i=0; i < 4; i++){
				if( !l.Equals( color[i])) cl++;
				w = width[i];
				if( !w.IsEmpty && (int)w.Value > 0){
					flWi++;
					if( !w.Equals( width[0])) flWi = 5;
					}
				if( d != borderStyle[i]) flBor++;
				}

			// Returns nothing when no side has width, or when all sides share the style None.
			if( flWi == 0 || (flBor == 0 && d == BorderStyle.None)) return String.Empty;

			StringBuilder str = new StringBuilder();
			// Example: widths 2,2,2,2 give "border-width:2px;", while 0,0,1,0 give
			// "border-width:0px 0px 1px 0px;".
			if( flWi == 4){
				str.Append("border-width:").Append( width[0].ToString(System.Globalization.CultureInfo.InvariantCulture)).Append( ";");
				/*** Iframe ***/
				if (border != null) border[0] = border[1] = border[2] = border[3] = (int)width[0].Value; 
				/*** Iframe ***/
				}
			else { 
				str.Append("border-width:");
				for( i=0; i < 4; i++){
					str.Append( width[i].ToString(System.Globalization.CultureInfo.InvariantCulture));
					if( i < 3) str.Append( ' ');
					/*** Iframe ***/
					if (border != null) border[i] = (int)width[i].Value; 
					/*** Iframe ***/
					}
				str.Append( ";");
				}
			
			str.Append("border-color:");
			// With matching colours, the first non-empty one is written; with different colours,
			// all four are listed in top, right, bottom, left order.
			if( cl == 0){
				for( i=0; i < 4; i++){
					l = color[i];
					if( !l.IsEmpty){
						str.Append( ToHtmlColor(l));
						break;
						}
					}
				}
			else {
				for( i=0; i < 4; i++){
					str.Append( ToHtmlColor(color[i]));
					if( i < 3) str.Append( ' ');
					}
				}
			str.Append( ";");
			
			str.Append("border-style:");
			// With matching styles, the first style that is not None is written; otherwise all
			// four enum names are listed.
			if( flBor == 0){
				for( i=0; i < 4; i++){
					d = borderStyle[i];
					if( d != BorderStyle.None){
						str.Append( d.ToString());
						break;
						}
					}
				}
			else {
				for( i=0; i < 4; i++){
					d = borderStyle[i];
					str.Append( d.ToString());
					if( i < 3) str.Append( ' ');
						
					// A side whose style is None adds no width to the iframe reduction.
					if( border != null && d == BorderStyle.None) border[i] = 0;
					}
				}
			str.Append( ";");		
			// Only the extra row with a known iframe size reaches this point. Example: 1px borders
			// on right, bottom and left reduce widthIframe by 2 and heightIframe by 1.
			if( border != null){
				heightIframe -= border[0] + border[2];
				widthIframe -=  border[1] + border[3];
				}
			return str.ToString();
			}

		/// <summary>
		/// Loads the line border once per pass, and does nothing while lineBorderColor is set. Each
		/// value comes from the per-side detail for orient, then the control's shorthand, then a
		/// ThreeDEffect default.
		/// </summary>
		private void InitLine( int orient){
			if( !lineBorderColor.IsEmpty) return;
			bool threeD = rp.ThreeDEffect;

			// from Break|Current | Current|Break
			BorderDetails details = ControlStyle.BorderDetails;
			switch( orient){
				case 0: 
					lineBorderColor = details.ColorTop;
					lineBorderWidth = details.WidthTop;
					lineBorderStyle = details.StyleTop;
					break;
				case 1: 
					lineBorderColor = details.ColorBottom;
					lineBorderWidth = details.WidthBottom;
					lineBorderStyle = details.StyleBottom;
					break;
				case 2: 
					lineBorderColor = details.ColorLeft;
					lineBorderWidth = details.WidthLeft;
					lineBorderStyle = details.StyleLeft;
					break;
				case 3:
					lineBorderColor = details.ColorRight;
					lineBorderWidth = details.WidthRight;
					lineBorderStyle = details.StyleRight;
					break;
				}

			if( lineBorderColor.IsEmpty){
				lineBorderColor = ControlStyle.BorderColor;
				if( lineBorderColor.IsEmpty){
					lineBorderColor = threeD ? Color.LightGray : Color.Gray;
					}
				}
			if( lineBorderWidth.IsEmpty){
				lineBorderWidth = ControlStyle.BorderWidth;
				if( lineBorderWidth.IsEmpty){
					lineBorderWidth = Unit.Pixel(threeD ? 2 : 0);
					}
				}
			if (lineBorderStyle == BorderStyle.NotSet){
				lineBorderStyle = ControlStyle.BorderStyle;
				if( lineBorderStyle == BorderStyle.NotSet)
					lineBorderStyle = threeD ? BorderStyle.Outset : BorderStyle.None;
				// Inset and Outset are swapped only when the style came from the shorthand or the
				// default. For example, an Outset control border gives an Inset line.
				if( lineBorderStyle == BorderStyle.Inset)
					lineBorderStyle = BorderStyle.Outset;
				else if( lineBorderStyle == BorderStyle.Outset)
					lineBorderStyle = BorderStyle.Inset;
				}
			}

		/// <summary>
		/// CSS for a rounded edge cell: side 0 is the left edge. state is 0 normal, 1 hover, 2
		/// selected or 3 disabled. Up-level output sets size, cursor and a positioned background
		/// image; down-level output sets only the image.
		/// </summary>
		internal string WriteEdge( int side, int state){
			StringBuilder str = new StringBuilder();
			if( upLevel){
				// The selected tab's edge gets no line unless selBorderFix is set, and then it is
				// painted in the background colour. Edges flagged ROUND_NOBORDER never get one.
				bool corner = state == 2 && selBorderFix;
				if( corner || state != 2)
					if( (GetRounded( side) & ROUND_NOBORDER) == 0)
 		                str.Append( WriteBorder( null, NoBORDER_LINE, corner));
				// Rotated layouts use the image side width as the cell height instead of its
				// width.
				str.Append( IsRotateEdge() ? "height:" : "width:");
				str.Append( side == 0 ? rp.RoundedImage.LeftSideWidth : rp.RoundedImage.RightSideWidth).Append("px;");
				Cursors cur = 0;
				if( state == 1)
					cur = rp.HoverTabStyle.Cursor;
				else if( state == 2)
					cur = rp.SelectedTabStyle.Cursor;
				else if( state == 3)
					cur = rp.DisabledTabStyle.Cursor;

				// Cursor fallback: the state's style, then the default tab style, then Hand for
				// normal and hover and Default for selected and disabled. Hand is written as
				// "pointer" when the client's IsIE flag is clear.
				if( cur == Cursors.Auto)
					cur = rp.DefaultTabStyle.Cursor;
				if( cur == Cursors.Auto)
					cur = state == 0 || state == 1 ? Cursors.Hand : Cursors.Default;
				string cursor = !rp.client.IsIE && cur == Cursors.Hand ? "pointer" : cur.ToString();
				str.Append("cursor:").Append( cursor).Append(';');
				str.Append("font-size:2px;");
				str.Append("background:url(").Append( GetImage( state, side)).Append(") no-repeat ").Append( GetRoundedPosition( side, state == 2) ).Append(";");
				}
			else{
				str.Append("background-image:url(").Append( GetImage( state, side)).Append(");");
				str.Append("background-repeat:no-repeat;");
				}
			return str.ToString();
			}

		/// <summary>
		/// Appends a style's custom rules (lowercased), then a background image. state -2 drops
		/// border and padding rules, and a negative state suppresses the centre rounded image.
		/// Returns the string only when str was null; otherwise it appends to str and returns null.
		/// </summary>
		internal string WriteExtraStyle( Style style, int state, int flag, StringBuilder str){
			bool collapseCSS = state >= 0;
			bool noBack = true;
			bool showStr = str == null;
			if( showStr) str = new StringBuilder();
			string s = style.CustomRules.ToLower(CultureInfo.InvariantCulture);
			if( s.Length > 0){
				foreach( string d in s.Split( ';')){
					s = d;
					if( s.Length >= 2){
						// Any background rule stops the centre rounded image, and one that
						// contains url( also stops BackgroundImage. Example:
						// "Color:Red;Background-Color:#fff" is copied as
						// "color:red;background-color:#fff;" with no centre image.
						if( s.IndexOf("background") >= 0){
							collapseCSS = false;
							if( s.IndexOf("url(") >= 0)
								noBack = false;
							}

						if( state != -2 || (s.IndexOf("border") < 0 && s.IndexOf("padding") < 0))
							str.Append( s).Append(";");
						}
					}
				}
			if( noBack){ // ignore scheme for url
				s = style.BackgroundImage;
				if( s.Length > 0)
					str.Append("background-image:url(").Append( ImagePath( s, null)).Append(");");
				else if( collapseCSS && roundCenter > 1 && flag != NoBORDER_LINE && flag != NoBORDER){
					if( upLevel)
						str.Append( "background:url(").Append( GetImage( state, 1))
							.Append(") no-repeat ").Append( GetRoundedPosition(1, state == 2) ).Append(";");
					else{
						str.Append( "background-image:url(").Append( GetImage( state, 1)).Append(");");
						str.Append( "background-repeat:no-repeat;");
						}
					}
				}
			if( showStr) return str.ToString();
			return null;
			}

		/// <summary>
		/// Picks the rounded image for a state and side. The down-level right side uses its own
		/// selected/normal images; any other case uses the state image, falling back to the normal
		/// image.
		/// </summary>
		internal string GetImage( int state, int side) 
		{
			string s = String.Empty;
			
			if( !upLevel && side == 2){
				s = state == 2 ? rp.RoundedImage.DownLevelSelectedRightImage : rp.RoundedImage.DownLevelNormalRightImage;
				}
			else {
				if( state == 1)
					s = rp.RoundedImage.HoverImage;
				else if( state == 2)
					s = rp.RoundedImage.SelectedImage;
				else if( state == 3)
					s = rp.RoundedImage.DisabledImage;
				if( s.Length == 0)
					s = rp.RoundedImage.NormalImage;
				}

			// With no configured image, the name is built from roundDef. For default name N, this
			// gives N1.gif when selected and N2.gif otherwise. For a down-level right side, 'c' is
			// replaced by 'r' when roundCenter is 1, and 'r' is appended otherwise (Nr1.gif).
			if( s.Length == 0) {
				System.Text.StringBuilder d = new System.Text.StringBuilder( roundDef);
				if( !upLevel && side == 2) {
					if (roundCenter == 1)
						d.Replace('c','r');
					else
						d.Append('r');
				}
				d.Append( state == 2 ? '1' : '2').Append(".gif");
				s = d.ToString();
			}
			return ImagePath(s, null);
		}


		/// <summary>
		/// Centre flags 16 and 32 reserve room for the left and right edge images as padding,
		/// applied only to sides with no padding. Rotated layouts use top and bottom instead.
		/// </summary>
		internal void FixRoundPadding( Style style) {
			if( (roundCenter & 16) != 0) {
				if( IsRotatePadding()) {
					if (style.Padding.Top.IsEmpty)
						style.Padding.Top = Unit.Pixel( rp.RoundedImage.LeftSideWidth); 
				}
				else if (style.Padding.Left.IsEmpty)
					style.Padding.Left = Unit.Pixel( rp.RoundedImage.LeftSideWidth); 
			}

			if( (roundCenter & 32) != 0) {
				if( IsRotatePadding()) {
					if (style.Padding.Bottom.IsEmpty)
						style.Padding.Bottom = Unit.Pixel( rp.RoundedImage.RightSideWidth); 
				}
				else if (style.Padding.Right.IsEmpty)
					style.Padding.Right = Unit.Pixel( rp.RoundedImage.RightSideWidth); 
			}
			}

		/// <summary>
		/// Derives the three rounding bytes from the image fill style, the orientation and the
		/// client. Any early return leaves rounded 0, which turns rounded images off. Example:
		/// TopLeft with LeftMergedWithCenter gives left 0, centre 2|20|8=30 and right 2|8=10, so
		/// rounded is 30&lt;&lt;8 | 10&lt;&lt;16 = 663040.
		/// </summary>
		private void InitRounded() {
			extraCell = rounded = 0;
			vertical = false;
			roundCenter = 0;
			roundShift = 0;

			// Vertical text allows rounding only when the client's IsIE flag is set and IsIE4 is
			// clear.
			if (rp.TextOrientation == TextOrientation.Vertical) {
				if( !rp.client.IsIE || rp.client.IsIE4) return;
				vertical = true;
			}

			RoundedImageStyle imStyle = rp.RoundedImage.FillStyle;
			if (imStyle == RoundedImageStyle.None )
				return;

			roundDef = rp.RoundedImage.GetDefaultImage();

			TabOrientation o = rp.TabOrientation;
			// Down-level rendering handles right-merged images as left-merged.
			if( !upLevel && imStyle == RoundedImageStyle.RightMergedWithCenter)
				imStyle = RoundedImageStyle.LeftMergedWithCenter;
			int pat = 0;		// top and bottom
			int pat2 = 0;		// right or bottom
			// LeftRightOnly starts the centre byte at 1, so the centre cell gets no image
			// position.
			int center = imStyle == RoundedImageStyle.LeftRightOnly ? 1 : 0;
			// Horizontal strips: orientations up to TopRight also set the top-align bit 8 on the
			// edges or centre.
			if( o <= TabOrientation.BottomRight){ 
				if (imStyle == RoundedImageStyle.LeftRightOnly){
					// horizontal: skip left and right roundings
					pat |= 4;
					pat2 |= 2;
					if( o <= TabOrientation.TopRight){
						//vertical
						pat |= 8;
						pat2 |= 8;
						}
					}
				else {
					if(vertical && ( o >= TabOrientation.BottomLeft ||  imStyle == RoundedImageStyle.RightMergedWithCenter))
						return; //unsupported 
					// horizontal
					if (upLevel)
						roundShift = rp.RoundedImage.ShiftOfImages;
					center |= 2;

					if(imStyle == RoundedImageStyle.RightMergedWithCenter){
						pat |= 4;
						center |= 32;
						if( o <= TabOrientation.TopRight){
							//vertical
							pat |= 8;
							center |= 8;
							}
						}
					else {
						center |= 20;
						pat2 |= 2;
						if( o <= TabOrientation.TopRight){
							pat2 |= 8;
							center |= 8;
							}
						}
					} // else
				}
			else { // vertical
				// Left and right orientations: the shift applies only up-level, only to merged
				// styles, and only below RightTop.
				if (upLevel && imStyle != RoundedImageStyle.LeftRightOnly && o < TabOrientation.RightTop) 
					roundShift = rp.RoundedImage.ShiftOfImages;
				
				if( vertical){ // Netscape is not supported
					if( o >= TabOrientation.RightTop && imStyle != RoundedImageStyle.LeftRightOnly)
						return; //unsupported 
					if(imStyle == RoundedImageStyle.RightMergedWithCenter)
						return; //unsupported 
					// vertical
					if( center == 0){
						// center page area
						center = 24;
						pat2 = 2;
						}
					else
						pat = 8;
					pat2 = 2;
					if( o < TabOrientation.RightTop){
						if( pat2 != 0) pat2 |= 4;
						if( pat != 0) pat |= 4; // bottom
						if( center != 1) center |= 4;
						}
					}
				else if (imStyle == RoundedImageStyle.LeftRightOnly){
					// vertical
					pat |= 8;
					pat2 |= 2;
					// Netscape does not support filters and rotation:
					//   skip left and right in Up orientations
					if( o < TabOrientation.RightTop){
						pat |= 4;
						pat2 |= 4;
						}
					}
				else { 
					// vertical
					center |= 2;
					if(imStyle == RoundedImageStyle.RightMergedWithCenter){
						pat |= 8;
						center |= 32;
						if( o < TabOrientation.RightTop){
							pat |= 4;
							center |= 4;
							}
						}
						else {
							center |= 24;
							pat2 |= 2;
							if( o < TabOrientation.RightTop){
								pat2 |= 4;
								center |= 4;
								}
							}
					}
				// Left and right orientations always set all three extraCell bits: extra row,
				// rotated edges and rotated padding.
				extraCell = ROUND_TR | ROUND_ROTATE_EDGE | ROUND_ROTATE_PADDING;
				}
			rounded = pat | (center << 8) | (pat2 << 16);
			// extraTable depends on rounded, so it must be computed after the packing above.
			if( o <= TabOrientation.BottomRight && !rp.designMode && rounded != 0 && rp.client.IsIE)
				extraTable = true;
			roundCenter = center;
			}

		/// <summary>
		/// Extracts byte i of rounded: 0 left, 1 centre, 2 right.
		/// </summary>
		internal int GetRounded( int i) {
			return (rounded >> (i*8)) & 255; //flags in byte
			}

		/// <summary>
		/// Turns a rounding byte into a background-position. Example: 30 gives "left top", and 1
		/// gives an empty string. Non-selected tabs with a shift replace the vertical keyword in
		/// top orientations, or the horizontal one in left orientations, with the pixel shift. This
		/// does not happen when the client's IsNetscape flag is set.
		/// </summary>
		private string GetRoundedPosition( int i, bool selected) {
			i = GetRounded( i);
			if( (i & 1) != 0) return "";
			
			string v = (i & 8) != 0 ? "top" : "bottom";
			string h = (i & 4) != 0 ? "left" : "right";

			if( !selected && roundShift > 0  && !rp.client.IsNetscape){
				TabOrientation o = rp.TabOrientation;
				if( o <= TabOrientation.TopRight){
					v = Unit.Pixel( roundShift).ToString(System.Globalization.CultureInfo.InvariantCulture);
					}
				else if( o == TabOrientation.LeftTop || o == TabOrientation.LeftBottom){
					h = Unit.Pixel( roundShift).ToString(System.Globalization.CultureInfo.InvariantCulture);
					}
				}
			return h + ' ' + v;
			}

		internal  bool IsExtraRow() {
			return (extraCell & ROUND_TR) != 0; 
			}

		internal  bool IsRotateEdge() {
			return (extraCell & ROUND_ROTATE_EDGE) != 0; 
			}

		internal  bool IsRotatePadding() {
			return (extraCell & ROUND_ROTATE_PADDING) != 0; 
			}

		/// <summary>
		/// Renders collection items from i up to (but not including) end as one row and returns the
		/// next tab index. Row space is added before a leading tab and after a trailing tab. A
		/// leading separator is marked as the row edge.
		/// </summary>
		internal int RenderTabs( StringBuilder str, int iTab, int i, int end)
		{
			TabItem t;
			bool afterTab = true;
			int j = i;

			for( ; i < end; i++){
				t = this.Tabs[i];
				// Items are reused between passes, so edge is cleared before it is set again.
				t.edge = false;
				if( t is Tab){
					// Left space is added only when the range starts with a tab. A leading visible
					// separator is flagged as the edge instead. Example: for [separator, Tab,
					// Tab], the separator is the edge and only right space is added.
					if( i == j)
						RenderMultiRowSpace( str, rp.SpaceOnLeft);
					afterTab = true;
					RenderTab( str, (Tab)t, iTab);
					iTab++;
					}
				else if( t.Visible){
					if( i == j)
						t.edge = true;
					RenderSeparator( str, t);
					afterTab = false;
					}
				}
				
			// afterTab starts true, so an empty range or one ending in a tab gets right space; one
			// ending in a visible separator does not.
			if( afterTab)
				RenderMultiRowSpace( str, rp.SpaceOnRight);
			return iTab;
			}


		/// <summary>
		/// Renders every item in one row, or one table row per item when vert is true. Hidden
		/// separators are skipped, while tabs render whatever their Visible value.
		/// </summary>
		internal void RenderTabs( StringBuilder str, bool vert)
		{
			int iTab = 0;
			TabOrientation orient = rp.TabOrientation;
			TabItem t;
			bool tab;
			bool afterTab = false;
			for( int i = 0; i < this.Tabs.Count; i++){
				t = this.Tabs[i];
				t.edge = false;
				tab = t is Tab;
				// Leading space is written only when the TopRight bit is clear in the orientation,
				// and trailing space only when it is set, so the two conditions are complementary.
				if( tab && i == 0 && (orient & TabOrientation.TopRight) == 0)
					RenderSpace( str, true, vert);
				if( vert){
					wi( str);
					str.Append("<tr>").Append(o.NewLine);
					indent();
					}
				if( tab){
					RenderTab( str, (Tab)t, iTab);
					iTab++;
					afterTab = true;
					}
				else if( t.Visible){
					RenderSeparator( str, t);
					afterTab = false;
					}
				if( vert){
					outdent();
					wi( str);
					str.Append("</tr>").Append(o.NewLine);
					}
				}
			if( afterTab && (orient & TabOrientation.TopRight) != 0)
				RenderSpace( str, false, vert);
			}

		/***********/
		internal void RenderMultiRowSpace(StringBuilder str, int space) {
			if (space <= 0)
				return;
			TabSeparator sep = new TabSeparator(null, false);
			sep.Style.Width = Unit.Pixel(space);
			sep.edge = true;
			RenderSeparator(str, sep);
			}

		/***********/
		internal void RenderSpace( StringBuilder str, bool left, bool vert)
		{
			int space = 0;
			int vHeight = 0;
			bool showStr = str == null;
			if( showStr){
				str = new StringBuilder();
				if( vert) vHeight = 95; else space = 90;
				}
			else{
				space = left ? rp.SpaceOnLeft : rp.SpaceOnRight;
				if( space <= 0) return;
				if( vert){ 
					vHeight = space; 
					space = 0;
					}
				}

			wi(str);
			if( vert) str.Append("<tr>");
			str.Append("<td nowrap style=\"font-size:2px;cursor:default;");
			str.Append( WriteBorder( null, NoBORDER_LINE, false));
			if( space > 0)
				str.Append("width:") .Append(space).Append( showStr || vert ? "%;" : "px;");
			if( vHeight > 0)
				str.Append("height:").Append(vHeight).Append( showStr || !vert ? "%;" : "px;");
			str.Append("\"");
			str.Append(">&nbsp;</td>");
			if( vert) str.Append("</tr>");
			str.Append(o.NewLine);
			if( showStr) w(str.ToString());
			}

		/// <summary>
		/// Renders each tab row as its own table and reorders them so the selected row sits next to
		/// the content: last when top is true, first otherwise.
		/// </summary>
		internal void RenderMultirow(bool top)
		{
			Color c = rp.ControlStyle.BackColor;
			if( !c.IsEmpty)
				backColorMultiRow = ToHtmlColor(c);

			StringBuilder b = new StringBuilder();
			int len = rows.Length;
			int iTab = 0;
			string[] s = new string[len];
			int i = -1;
			int chSelected = 0;
			bool dyn = rp.DynamicTabs;
			// Finds the row that holds the selected tab, only with DynamicTabs and a selected
			// index above 0. Example: rows {0,3,6} with the selected tab at collection index 4
			// stop at i=2, so chSelected is 1.
			if( dyn && selected > 0){
				chSelected = rp.Tabs.ConvertTabIndexToCollectionIndex(selected);
				for( i = 0; ++i < len;)
					if( chSelected < rows[i])
						break;
				chSelected = i-1;
				}

			for( i = -1; ++i < len;){
				// Rows other than the selected one lose their border on the side facing the
				// content.
				eraseBorderEdge = i == chSelected ? String.Empty : 
					top ? "border-bottom-width:0px;" : "border-top-width:0px;";
				// If the selected row is not last, every row but the last gets the back colour; if
				// it is last, every row but the first does.
				if( backColorMultiRow.Length > 0)
					isBackColor = i+1 < len &&  chSelected + 1 != len || 
						i > 0 &&  chSelected + 1 == len;
				b.Length = 0;
				b.Append("<table cellspacing=\"0\" cellpadding=\"0\" border=\"0\" width=\"100%\">"); 
				b.Append("<tr valign=\"center\">").Append(o.NewLine);
				indent();
				// iTab carries the running tab index from row to row, so each RenderTab call gets
				// its global Tab index.
				iTab = RenderTabs( b, iTab, rows[i], 
					i+1 < len ? rows[i+1] : rp.Tabs.Count);
				outdent();
				wi(b);
				b.Append("</tr></table>");
				s[i] = b.ToString();
				}

			// Swaps the selected row into slot 0. Example: with 3 rows and chSelected 2, the order
			// becomes row2, row1, row0.
			if( chSelected != 0){
				string h = s[0];
				s[0] = s[chSelected];
				s[chSelected] = h;
				}

			// For top, slots are written from last to first, so slot 0 (the selected row) ends up
			// last, next to the content. The dynamic id uses the slot number, not the original row
			// number.
			for( i = top ? len : -1; true;){
				if( top){
					if( --i < 0) break;
					}
				else {
					if( ++i >= len) break;
					}
				b.Length = 0;
				wi(b);
				b.Append("<tr><td");

				if( dyn){
					b.Append(" id=\"").Append( rp.htmlID).Append(  "_r").Append( i).Append("\"");
					}
				b.Append(">");
				b.Append(s[i]);
				b.Append("</td></tr>").Append(o.NewLine);
				w(b.ToString());
				}
			}

		/// <summary>
		/// Writes a rectangle as a CSS shorthand in top, right, bottom, left order, with "0" for
		/// empty sides; an empty rectangle writes nothing.
		/// </summary>
		internal void WriteRect0(StringBuilder str, Rectangle r, string name)
		{
			if( r.IsEmpty()) return;
			str.Append( name).Append(':');
			str.Append( r.Top.IsEmpty ? "0" : r.Top.ToString(System.Globalization.CultureInfo.InvariantCulture)).Append( ' ');
			str.Append( r.Right.IsEmpty ? "0" : r.Right.ToString(System.Globalization.CultureInfo.InvariantCulture)).Append( ' ');
			str.Append( r.Bottom.IsEmpty ? "0" : r.Bottom.ToString(System.Globalization.CultureInfo.InvariantCulture)).Append( ' ');
			str.Append( r.Left.IsEmpty ? "0" : r.Left.ToString(System.Globalization.CultureInfo.InvariantCulture)).Append( ';');
			}

		/// <summary>
		/// ColorTranslator.ToHtml gives a name for named colours, #RRGGBB otherwise, and an empty
		/// string for Color.Empty.
		/// </summary>
		internal string ToHtmlColor( Color clr){
			return System.Drawing.ColorTranslator.ToHtml(clr);
			}

		/// <summary>
		/// Merge order: control style, then hover or selected group style, then the tab's own
		/// style, then its hover, selected or disabled style. For disabled tabs (state 3) the fore
		/// colour is cleared, and the tab style cannot override the group's disabled colour.
		/// </summary>
		internal void Merge(Style merged, Tab tab, int state){
			// Starts from the base style prepared in VisitObjects, which carries the control
			// style, the default tab style and the hover/selected sizes.
			merged.Merge(style, true);
			if( state == 1 && Style.HasData(rp.HoverTabStyle))
				StyleHelper.MergeWith(merged, rp.HoverTabStyle, false);
			if( state == 2 && Style.HasData(rp.SelectedTabStyle))
				StyleHelper.MergeWith(merged, rp.SelectedTabStyle, false);
			Color fColor = Color.Empty;
			if( state == 3){
				// Disabled tabs lose the inherited fore colour; fColor keeps only what the group's
				// disabled style sets.
				merged.ForeColor = fColor;
				if( Style.HasData(rp.DisabledTabStyle)){
					StyleHelper.MergeWith(merged, rp.DisabledTabStyle, false);
					fColor = merged.ForeColor;
					}
				}

			if( tab == null) return;
			
			if( Style.HasData(tab.Style))
				StyleHelper.MergeWith(merged, tab.Style, true);
			if( state == 1 && Style.HasData(tab.HoverStyle))
				StyleHelper.MergeWith(merged, tab.HoverStyle, true);
			if( state == 2 && Style.HasData(tab.SelectedStyle))
				StyleHelper.MergeWith(merged, tab.SelectedStyle, true);
			if( state == 3){
				// The group's disabled fore colour is restored after tab.Style has merged; only
				// the tab's own disabled style can then change it.
				merged.ForeColor = fColor;
				if( Style.HasData(tab.DisabledStyle))
					StyleHelper.MergeWith(merged, tab.DisabledStyle, true);
				}
			}

		/// <summary>
		/// Renders the pane's target URL as the first iframe, visible.
		/// </summary>
		internal void RenderURL(ContentPane cont){
			RenderURL(cont, 0, true, cont.TargetUrl);
			}

		/// <summary>
		/// Writes an iframe with id htmlID_frameN. A border is drawn only when the style is not
		/// None and a width is set; twice that width is taken off both pixel sizes. Example:
		/// widthIframe 400 with a 2px border gives 396px.
		/// </summary>
		internal void RenderURL(ContentPane cont, int index, bool display, string url){
			StringBuilder b = new StringBuilder("<iframe id=\"");
			
			b.Append( rp.htmlID).Append("_frame").Append(index).Append("\" src=\"").Append(url).Append('"');
			b.Append(" style=\"");

			if (!display) b.Append("display:none;");
			/*** Iframe ***/
			int wi = widthIframe;
			int h = heightIframe; 
			int i;
			BorderStyle st;
			Color c;
			if( !cont.BorderColor.IsEmpty || cont.BorderStyle != BorderStyle.NotSet || !cont.BorderWidth.IsEmpty){
				i = 0;
				st = cont.BorderStyle;
				if( st == BorderStyle.NotSet) st = BorderStyle.None;
				if( st != BorderStyle.None){
					if( !cont.BorderWidth.IsEmpty){
						i = (int)(cont.BorderWidth.Value*2);
						}
					}
				if( i > 0){
					wi -= i;
					h -= i;
					b.Append( "border-style:").Append(st.ToString()).Append(";");
					b.Append( "border-width:").Append(cont.BorderWidth.ToString(System.Globalization.CultureInfo.InvariantCulture)).Append(";");
					c = cont.BorderColor;
					b.Append( "border-color:").Append(ToHtmlColor(c.IsEmpty ? Color.LightGray : c)).Append(";");
					}
				// frameborder="0" is added whenever any border property is set, even if no border
				// ends up drawn.
				b.Append("\" frameborder=\"0\"");
				}
			else{
				b.Append('"');
				}
			/*** Iframe. ***/
			b.Append(" width=\"");
			// Without a known pixel size, the iframe uses percentages chosen from the client's
			// IsNetscape and IsMac flags and the orientation.
			if( wi > 0)
				b.Append( wi).Append( "px");
			else if (rp.client.IsNetscape)
				b.Append("99%"); 
			else 
				b.Append("99.5%"); 
			b.Append("\" height=\""); 
			if( h > 0)
				b.Append( h).Append( "px");
			else if (rp.client.IsNetscape) 
				b.Append("98.5%"); 
			else if (!rp.client.IsMac)
				b.Append("99.2%");  
			else if( rp.TabOrientation <= TabOrientation.BottomRight)
				b.Append("91%"); 
			else 
				b.Append("98%");
			b.Append("\">");
			// Section508Compliant adds fallback text with the URL inside the iframe; the text
			// comes from resources, or from a literal when the resource is missing.
			if (rp.Section508Compliant) 
			{
				string strSec508 = String.Empty;
				try
				{
					strSec508 = SR.GetString("Section508Compliant_TargetUrl_Content");
				}
				catch (MissingManifestResourceException)
				{
					strSec508 = "Your browser does not support frames. Source page:";
				}
				b.Append(strSec508).Append(" \"").Append(url).Append('"');
			}
			
			b.Append("</iframe>");
			iwl(b.ToString());
			}

		/// <summary>
		/// Escapes only double quotes, for use inside a double-quoted attribute value.
		/// </summary>
		internal string ToElementValue( string s){
			return s.Replace("\"", "&quot;");
			}

		/// <summary>
		/// Returns the first non-empty CSS class in this order: the tab's selected style (if sel),
		/// its disabled style (if disabled), its own style, then the same three group styles. A
		/// null tab means the selected tab, and an empty string is returned when there is none.
		/// Example: an enabled tab with no classes and sel false gets DefaultTabStyle's class.
		/// </summary>
		internal string GetCss( Tab t, bool sel){
			string s = String.Empty;
			if( t == null)
				if(( t = rp.SelectedTabReference) == null) return s;

			if( sel){
				s = t.SelectedStyle.CssClass; // sel
				if( s != null && s.Length > 0) return s;
				}
			if( !t.Enabled){
				s = t.DisabledStyle.CssClass; // dis
				if( s != null && s.Length > 0) return s;
				}

			s = t.Style.CssClass;
			if( s != null && s.Length > 0) return s;

			if( sel){
				s = rp.SelectedTabStyle.CssClass; // sel
				if( s != null && s.Length > 0) return s;
				}

			if( !t.Enabled){
				s = rp.DisabledTabStyle.CssClass; // dis
				if( s != null && s.Length > 0) return s;
				}

			s = rp.DefaultTabStyle.CssClass;
			if( s != null) return s;
			return String.Empty;
			}

		/// <summary>
		/// Uses the separator's own class, then the default separator style's class, and an empty
		/// string when neither is set.
		/// </summary>
		internal string GetSepCss( TabItem t){
			string s = t.Style.CssClass;
			if( s==null || s.Length == 0)
				s = rp.DefaultTabSeparatorStyle.CssClass;
			if( s != null) return s;
			return String.Empty;
			}

		/// <summary>
		/// Joins the default, hover, selected and disabled classes with '+', taken from the tab or,
		/// for null, from the group styles. Example: default "a" and selected "b" give "a++b+"; all
		/// empty give an empty string.
		/// </summary>
		internal string GetAllCss( Tab t){
			System.Web.UI.WebControls.Style st;
			string s1, s2, s3, s4;
			st = t == null ? rp.DefaultTabStyle : t.Style;
			s1 = st == null ? null : st.CssClass;

			st = t == null ? rp.HoverTabStyle : t.HoverStyle;
			s2 = st == null ? null : st.CssClass;
			
			st = t == null ? rp.SelectedTabStyle : t.SelectedStyle;
			s3 = st == null ? null : st.CssClass;
			
			st = t == null ? rp.DisabledTabStyle : t.DisabledStyle;
			s4 = st == null ? null : st.CssClass;
			
			if( s1 == null) s1 = String.Empty;
			if( s2 == null) s2 = String.Empty;
			if( s3 == null) s3 = String.Empty;
			if( s4 == null) s4 = String.Empty;
			if( s1.Length == 0 && s2.Length == 0 && s3.Length == 0 && s4.Length == 0)
				return s1;
			return  s1 + '+' + s2 +  '+' + s3 +  '+' + s4;
			}


	}
}
