using System;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// Base of the controls' renderers. Render sets the writer and calls VisitObjects, which a
	/// subclass overrides to write the control's markup with the helpers below; they write to the
	/// writer o with the renderer's own indentation (indent/outdent) and build CSS declarations.
	/// </summary>
	public class RendererBase
	{
		/// <summary>
		/// The writer of the current Render call.
		/// </summary>
		protected HtmlTextWriter o;

		/// <summary>
		/// The line break the renderer writes between generated lines and declarations.
		/// </summary>
		protected string newLine;

		private int indentLevel = 0;

		/// <summary>
		/// Sets newLine.
		/// </summary>
		protected RendererBase()
		{
			this.newLine = Environment.NewLine;
		}

		/// <summary>
		/// Writes the control's markup to o. The base writes nothing.
		/// </summary>
		public virtual void VisitObjects(HtmlTextWriter output)
		{
		}

		/// <summary>
		/// Renders to output: sets o and calls VisitObjects.
		/// </summary>
		public void Render(HtmlTextWriter output)
		{
			this.o = output;
			this.indentLevel = 0;
			VisitObjects(output);
		}

		#region Writers

		/// <summary>Writes s.</summary>
		protected void w(string s)
		{
			o.Write(s);
		}

		/// <summary>Ends the line.</summary>
		protected void wl()
		{
			o.WriteLine();
		}

		/// <summary>Writes s and ends the line.</summary>
		protected void wl(string s)
		{
			o.WriteLine(s);
		}

		/// <summary>Writes the indentation, then s.</summary>
		protected void iw(string s)
		{
			wi();
			o.Write(s);
		}

		/// <summary>Writes the indentation, then s, and ends the line.</summary>
		protected void iwl(string s)
		{
			wi();
			o.WriteLine(s);
		}

		/// <summary>Writes the indentation.</summary>
		protected void wi()
		{
			for (int i = 0; i < this.indentLevel; i++)
				o.Write('\t');
		}

		/// <summary>Appends the indentation to str.</summary>
		protected void wi(StringBuilder str)
		{
			str.Append('\t', this.indentLevel);
		}

		/// <summary>Indents the following lines one step more.</summary>
		protected void indent()
		{
			this.indentLevel++;
		}

		/// <summary>Indents the following lines one step less.</summary>
		protected void outdent()
		{
			if (this.indentLevel > 0)
				this.indentLevel--;
		}

		/// <summary>Writes the format filled with args (invariant culture).</summary>
		protected void wf(string format, params object[] args)
		{
			o.Write(String.Format(CultureInfo.InvariantCulture, format, args));
		}

		#endregion

		#region CSS

		/// <summary>
		/// Appends the CSS declarations of the font's set values to str.
		/// </summary>
		protected void WriteFont(StringBuilder str, FontInfo font)
		{
			str.Append(WriteFont(font, String.Empty));
		}

		/// <summary>
		/// The CSS declarations of the font's set values (font-family, font-size, font-weight,
		/// font-style, text-decoration), each followed by nl.
		/// </summary>
		protected string WriteFont(FontInfo font, string nl)
		{
			StringBuilder str = new StringBuilder();
			if (font == null)
				return String.Empty;
			if (nl == null)
				nl = String.Empty;
			string[] names = font.Names;
			if (names != null && names.Length > 0)
				str.Append("font-family:").Append(String.Join(",", names)).Append(';').Append(nl);
			if (!font.Size.IsEmpty)
				str.Append("font-size:").Append(FontSizeToString(font.Size)).Append(';').Append(nl);
			if (font.Bold)
				str.Append("font-weight:bold;").Append(nl);
			if (font.Italic)
				str.Append("font-style:italic;").Append(nl);
			if (font.Underline || font.Overline || font.Strikeout)
			{
				str.Append("text-decoration:");
				if (font.Underline)
					str.Append("underline ");
				if (font.Overline)
					str.Append("overline ");
				if (font.Strikeout)
					str.Append("line-through ");
				str.Length--;
				str.Append(';').Append(nl);
			}
			return str.ToString();
		}

		private static string FontSizeToString(FontUnit size)
		{
			switch (size.Type)
			{
				case FontSize.AsUnit:
					return size.Unit.ToString(CultureInfo.InvariantCulture);
				case FontSize.XXSmall:
					return "xx-small";
				case FontSize.XSmall:
					return "x-small";
				case FontSize.XLarge:
					return "x-large";
				case FontSize.XXLarge:
					return "xx-large";
				default:
					return size.Type.ToString().ToLower(CultureInfo.InvariantCulture);
			}
		}

		/// <summary>
		/// Appends the set sides of a padding or margin rectangle ("padding-top:2px;") to str.
		/// </summary>
		protected void WriteRect(StringBuilder str, Rectangle rect)
		{
			if (rect == null || rect.IsEmpty())
				return;
			WriteSide(str, rect.Name, "top", rect.Top);
			WriteSide(str, rect.Name, "right", rect.Right);
			WriteSide(str, rect.Name, "bottom", rect.Bottom);
			WriteSide(str, rect.Name, "left", rect.Left);
		}

		private static void WriteSide(StringBuilder str, string name, string side, Unit value)
		{
			if (value.IsEmpty)
				return;
			str.Append(name).Append('-').Append(side).Append(':').Append(value.ToString(CultureInfo.InvariantCulture)).Append(';');
		}

		/// <summary>
		/// Appends the border of style to str: its overall colour, width and style, then the sides
		/// that details set (details null: the style's own BorderDetails when it has them).
		/// With newLines every declaration is followed by newLine.
		/// </summary>
		protected void WriteBorder(StringBuilder str, System.Web.UI.WebControls.Style style, BorderDetails details, bool newLines)
		{
			if (style == null)
				return;
			string nl = newLines ? newLine : String.Empty;
			if (details == null && style is Style)
				details = ((Style)style).BorderDetails;

			if (!style.BorderColor.IsEmpty)
				str.Append("border-color:").Append(ColorTranslator.ToHtml(style.BorderColor)).Append(';').Append(nl);
			if (!style.BorderWidth.IsEmpty)
				str.Append("border-width:").Append(style.BorderWidth.ToString(CultureInfo.InvariantCulture)).Append(';').Append(nl);
			if (style.BorderStyle != BorderStyle.NotSet)
				str.Append("border-style:").Append(borderStyleToString(style.BorderStyle)).Append(';').Append(nl);

			if (details == null || details.IsEmpty())
				return;
			foreach (string side in BorderDetails.Sides)
			{
				Color color;
				Unit width;
				BorderStyle borderStyle;
				details.GetSide(side, out color, out width, out borderStyle);
				string name = "border-" + side.ToLower(CultureInfo.InvariantCulture);
				if (!color.IsEmpty)
					str.Append(name).Append("-color:").Append(ColorTranslator.ToHtml(color)).Append(';').Append(nl);
				if (!width.IsEmpty)
					str.Append(name).Append("-width:").Append(width.ToString(CultureInfo.InvariantCulture)).Append(';').Append(nl);
				if (borderStyle != BorderStyle.NotSet)
					str.Append(name).Append("-style:").Append(borderStyleToString(borderStyle)).Append(';').Append(nl);
			}
		}

		/// <summary>
		/// Appends the control's own CSS attributes (Attributes.CssStyle, e.g. set by extenders)
		/// to str as declarations.
		/// </summary>
		protected void RenderAttributes(StringBuilder str, WebControl control)
		{
			if (control == null)
				return;
			CssStyleCollection css = control.Attributes.CssStyle;
			if (css == null || css.Count == 0)
				return;
			foreach (string key in css.Keys)
				str.Append(key).Append(':').Append(css[key]).Append(';');
		}

		/// <summary>
		/// The CSS keyword of a border style ("" for NotSet).
		/// </summary>
		protected string borderStyleToString(BorderStyle style)
		{
			if (style == BorderStyle.NotSet)
				return String.Empty;
			return style.ToString().ToLower(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The CSS declarations of every set value of style (font, colours, border, size, padding,
		/// margin, cursor, background image, custom rules), each followed by nl. Null gives "".
		/// </summary>
		protected string writeStyles(Style style, string nl)
		{
			if (style == null)
				return String.Empty;
			if (nl == null)
				nl = String.Empty;
			StringBuilder str = new StringBuilder();
			str.Append(WriteFont(style.Font, nl));
			if (!style.ForeColor.IsEmpty)
				str.Append("color:").Append(ColorTranslator.ToHtml(style.ForeColor)).Append(';').Append(nl);
			if (!style.BackColor.IsEmpty)
				str.Append("background-color:").Append(ColorTranslator.ToHtml(style.BackColor)).Append(';').Append(nl);

			StringBuilder border = new StringBuilder();
			WriteBorder(border, style, null, false);
			AppendDeclarations(str, border.ToString(), nl);

			if (!style.Width.IsEmpty)
				str.Append("width:").Append(style.Width.ToString(CultureInfo.InvariantCulture)).Append(';').Append(nl);
			if (!style.Height.IsEmpty)
				str.Append("height:").Append(style.Height.ToString(CultureInfo.InvariantCulture)).Append(';').Append(nl);

			StringBuilder rect = new StringBuilder();
			WriteRect(rect, style.Padding);
			WriteRect(rect, style.Margin);
			AppendDeclarations(str, rect.ToString(), nl);

			if (style.Cursor != Cursors.Auto)
				str.Append("cursor:").Append(style.Cursor == Cursors.Hand ? "pointer" : "default").Append(';').Append(nl);
			if (style.BackgroundImage.Length > 0)
				str.Append("background-image:url(").Append(style.BackgroundImage).Append(");").Append(nl);
			AppendDeclarations(str, style.CustomRules, nl);
			return str.ToString();
		}

		private static void AppendDeclarations(StringBuilder str, string declarations, string nl)
		{
			foreach (string d in declarations.Split(';'))
			{
				string s = d.Trim();
				if (s.Length > 0)
					str.Append(s).Append(';').Append(nl);
			}
		}

		#endregion
	}
}
