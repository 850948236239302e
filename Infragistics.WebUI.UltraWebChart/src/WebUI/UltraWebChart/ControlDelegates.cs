using System;
using System.Web.UI;
using Infragistics.UltraChart.Core.Layout;

// Implemented to allow delegation of chart data formating to the .NET controls to
// propery wire object models with windows ones.
namespace Infragistics.WebUI.UltraWebChart
{
	using Infragistics.UltraChart.Shared.Styles;
	using Infragistics.UltraChart.Resources;
	using Infragistics.UltraChart.Resources.Appearance;
	using Infragistics.UltraChart.Resources.Serialization;
	using Infragistics.UltraChart.Core.Primitives;

	#region Chart Delegators

	/// <summary>
	/// Internal class delegate used to access the Chart Type.
	/// </summary>
	internal delegate ChartType ChartTypeAccessor();

	/// <summary>
	/// Internal Event handler for c# events.
	/// </summary>
	internal delegate void ChartTypeChangedEventHandler( Object sender, EventArgs e );

	#endregion
}
