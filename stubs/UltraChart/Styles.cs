// Stand-in for the chart engine (plain, draws the bound data into a bitmap): the style enumerations
// the web chart control uses.
namespace Infragistics.UltraChart.Shared.Styles
{
	/// <summary>
	/// The chart types, in the order the control's appearance slots rely on.
	/// </summary>
	public enum ChartType
	{
		ColumnChart,
		BarChart,
		AreaChart,
		LineChart,
		PieChart,
		BubbleChart,
		ScatterChart,
		HeatMapChart,
		BarChart3D,
		ColumnChart3D,
		AreaChart3D,
		LineChart3D,
		HeatMapChart3D,
		PieChart3D,
		CandleChart,
		StackBarChart,
		StackColumnChart,
		Stack3DColumnChart,
		Stack3DBarChart,
		RadarChart,
		DoughnutChart,
		SplineChart,
		SplineAreaChart,
		ColumnLineChart,
		ScatterLineChart,
		StackAreaChart,
		StackLineChart
	}

	/// <summary>
	/// How much of the cached drawing an invalidation throws away.
	/// </summary>
	public enum CacheLevel
	{
		LIGHT,
		MEDIUM,
		HEAVY
	}

	/// <summary>
	/// Image formats the image pipe can stream.
	/// </summary>
	public enum SupportedImageType
	{
		JPEG,
		BMP,
		PNG,
		TIFF
	}

	/// <summary>
	/// Where a rendered chart image is kept for the browser.
	/// </summary>
	public enum ImageDeploymentScenario
	{
		ASPPage,
		FileSystem,
		Session
	}

	/// <summary>
	/// Side of the chart a title sits on.
	/// </summary>
	public enum TitleLocation
	{
		Top = 0,
		Left,
		Right,
		Bottom
	}

	/// <summary>
	/// Direction text is drawn in.
	/// </summary>
	public enum TextOrientation
	{
		Horizontal,
		VerticalLeftFacing,
		VerticalRightFacing
	}

	/// <summary>
	/// When tooltips show.
	/// </summary>
	public enum TooltipDisplay
	{
		Never,
		MouseMove,
		MouseClick
	}

	/// <summary>
	/// Whether tooltips are shown, with the value or with a custom format.
	/// </summary>
	public enum TooltipStyle
	{
		None,
		DataValue,
		Custom
	}

	/// <summary>
	/// Where a tooltip may extend to.
	/// </summary>
	public enum TooltipOverflow
	{
		None,
		ChartArea,
		ClientArea
	}

	/// <summary>
	/// How a background image fills the chart.
	/// </summary>
	public enum ImageFitStyle
	{
		Centered,
		Stretched,
		Tiled
	}

	/// <summary>
	/// The appearances a chart component hands out.
	/// </summary>
	public enum ChartAppearanceTypes
	{
		Area,
		ChartGridX,
		ChartGridY,
		ChartGridX2,
		ChartGridY2,
		ChartGridZ,
		ChartGridZ2,
		Bar,
		Border,
		Bubble,
		Color,
		Column3D,
		Bar3D,
		Column,
		Data,
		HeatMap,
		Legend,
		Line,
		Pie,
		Radar,
		Scatter,
		TitleBottom,
		TitleLeft,
		TitleRight,
		TitleTop,
		Tooltip,
		Candle,
		View3D,
		ChartGrid,
		StackChart,
		Doughnut,
		Spline,
		SplineArea,
		ColumnLineChart,
		ScatterLineChart,
		Skin
	}
}
