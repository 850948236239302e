/*
 * Renderer used for browsers that getRenderer does not treat as DHTML-capable: it writes a single
 * text box and supplies no script at all.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.WebDropDown
{
	internal class RenderDownLevelCombo : ComboRendererBase
	{
		public RenderDownLevelCombo(RenderProps rp) : base (rp)
		{
		}

		public override void VisitObjects(HtmlTextWriter output)
		{
			// A plain text input named UniqueID, the field WebDropDown.LoadPostData reads back.
			this.w("<input type=\"text\" id=\"" + rp.Name + "\" name=\"" + rp.UniqueID + "\" value=\"" + System.Web.HttpUtility.HtmlAttributeEncode(rp.Text) + "\">");
		}
		/// <summary>
		/// An empty format string stays empty after String.Format in OnPreRender, so the "IGCSOM"
		/// block registered for this renderer contains nothing.
		/// </summary>
		public override string RenderCommonJavaScript()
		{
			return "";
		}
		public override string RenderGeneralJavaScript()
		{
			return "";
		}
		public override string RenderSpecificJavaScript()
		{
			return "";
		}
	}
}
