using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Infragistics.WebUI.UltraWebChart;

namespace Infragistics.WebUI.UltraWebChart.WebChartHelper
{
	#region UltraWebChartBuilder

	/// <summary>
	/// Page parser builder for the chart's markup; child tags resolve to control types the standard
	/// ASP.NET way.
	/// </summary>
	public class UltraWebChartBuilder : ControlBuilder
	{
		/// <summary>
		/// Delegates to the base builder, so tag names map through registered prefixes with no
		/// custom lookup.
		/// </summary>
		public override Type GetChildControlType (string tagName, IDictionary attributes)
		{
			return base.GetChildControlType(tagName, attributes);
		}
	}
	#endregion
}
