/*
 * Abstract base for the drop-down renderers, each built around the RenderProps object that
 * WebDropDown passes in. WebDropDown's OnPreRender asks a renderer for three script blocks, and
 * Render later has it produce the markup. The helpers build inline CSS text from a Style and emit
 * a hidden input named after the control's unique ID.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Drawing;
using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.WebDropDown
{
	internal abstract class ComboRendererBase : RendererBase
	{
		#region Members

		/// <summary>
		/// Holds the same RenderProps reference the owning control keeps, so property values set on
		/// the control before rendering are seen here.
		/// </summary>
		internal				RenderProps			rp		=		null;

		#endregion

		#region Constructors

		internal ComboRendererBase(RenderProps rp)
		{
			this.rp = rp;
		}

		#endregion

		#region Overrides

		public override void VisitObjects(HtmlTextWriter o){}

		/// <summary>
		/// Returns a format string, not finished markup: OnPreRender fills {0} with
		/// JavaScriptFileNameCommon before registering it under the "IGCSOM" key.
		/// </summary>
		public virtual string RenderCommonJavaScript()		
		{
			return "<script type=text/javascript src='{0}'></script>";
		}

		public abstract	string RenderGeneralJavaScript();
		public abstract	string RenderSpecificJavaScript();

		#endregion

		#region APIs

		/// <summary>
		/// Builds one CSS declaration per style property that is set and skips the rest, so a null
		/// or blank style gives "". For example, the control's default BorderWidth of 2 appends "
		/// border-width:2px;" followed by newLine.
		/// </summary>
		protected string writeStyles(System.Web.UI.WebControls.Style style)
		{
			StringBuilder sb = new StringBuilder();

			if (style == null)
				return sb.ToString();

			sb.Append(WriteFont(style.Font, newLine));

			if (style.BackColor != Color.Empty)
			{
				string backColor = System.Drawing.ColorTranslator.ToHtml(style.BackColor);

				sb.Append(" background:");
				sb.Append(backColor);
				sb.Append(";");
				sb.Append(newLine);
			}

			if (style.BorderColor != Color.Empty)
			{
				string borderColor = System.Drawing.ColorTranslator.ToHtml(style.BorderColor);
				sb.Append(" border-color:");
				sb.Append(borderColor);
				sb.Append(";");
				sb.Append(newLine);
			}

			if (style.ForeColor != Color.Empty)
			{
				string foreColor = System.Drawing.ColorTranslator.ToHtml(style.ForeColor);
				sb.Append(" color:");
				sb.Append(foreColor);
				sb.Append(";");
				sb.Append(newLine);
			}

			if (style.BorderStyle != BorderStyle.NotSet)
			{
				string borderStyle = borderStyleToString(style.BorderStyle);
				sb.Append(" border-style:");
				sb.Append(borderStyle);
				sb.Append(";");
				sb.Append(newLine);
			}

			// A Unit is appended through its string form, so Unit.Pixel(2) is written as "2px" and
			// a percentage keeps its "%" sign.
			if (style.BorderWidth != Unit.Empty)
			{
				sb.Append(" border-width:");
				sb.Append(style.BorderWidth);
				sb.Append(";");
				sb.Append(newLine);
			}

			if (style.Width != Unit.Empty)
			{
				sb.Append(" width:");
				sb.Append(style.Width);
				sb.Append(";");
				sb.Append(newLine);
			}

			if (style.Height != Unit.Empty)
			{
				sb.Append(" height:");
				sb.Append(style.Height);
				sb.Append(";");
				sb.Append(newLine);
			}

			return sb.ToString();
		}

		/// <summary>
		/// Writes an empty hidden input whose id and name are the unique ID plus "_hidden".
		/// </summary>
		internal void writeHiddenDataField()
		{
			iw("<input type=\"hidden\" id=\"" + rp.UniqueID + "_hidden\" name=\"" + rp.UniqueID + "_hidden\" value=\"\">");
		}

		/// <summary>
		/// Returns the image path unchanged; a subclass can override this to change how image paths
		/// are built.
		/// </summary>
		protected virtual string ImagePath(string img)
		{
			return img;
		}

		#endregion APIs

	}
}
