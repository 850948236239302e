using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.WebDropDown
{
	/// <summary>
	/// Output for browsers without DHTML support. All script methods return "", so no client script
	/// is registered.
	/// </summary>
	internal class RenderDownLevelCombo : ComboRendererBase
	{
		public RenderDownLevelCombo(RenderProps rp) : base (rp)
		{
		}

		public override void VisitObjects(HtmlTextWriter output)
		{
			// Here VisitObjects writes the full output instead of doing nothing.
			Render(output);
		}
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
