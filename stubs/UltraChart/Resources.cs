// Stand-in for the chart engine (plain, draws the bound data into a bitmap): the component contract,
// the defaults and the editors the web chart control names.
using System;
using System.Drawing;
using System.Drawing.Design;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared.Events;
using Infragistics.UltraChart.Shared.Styles;

namespace Infragistics.UltraChart.Resources
{
	/// <summary>
	/// What the engine asks of the control that hosts it.
	/// </summary>
	public interface IChartComponent
	{
		void ResetDemoData();
		object GetProperty( string propName );
		object SetProperty( string propName, object newValue );
		void OnAppearanceChanged();
		void Invalidate( CacheLevel cacheLevel );
		ChartType ChartType { get; }
		ChartAppearance GetChartAppearance( ChartAppearanceTypes appearanceType );
		void ResizeAll();
		void Subscribe( string evtName, EventHandler handler );
		object GetComponentInfo();
		ChartDataEventArgs GetChartInfoFromPoint( Point point );
		void DataValidity( bool validity, ChartDataInvalidEventArgs invalidArgs );
	}

	/// <summary>
	/// Marks a scene that holds the drawn primitives.
	/// </summary>
	public interface IProvidePrimitives
	{
	}

	/// <summary>
	/// Default values of the chart and the keywords of tooltip and label formats.
	/// </summary>
	public sealed class DefaultConstants
	{
		private DefaultConstants()
		{
		}

		public const string D_ImagePipeName = "ImagePipe.aspx";
		public static readonly Size D_ChartSize = new Size( 400, 300 );
		public const string D_JavaScriptDirectory = "/ig_common/20043/scripts/";
		public const string D_JavaScriptFileName4 = D_JavaScriptDirectory + "ig_webchart.js";
		public const bool D_JavaScriptEnabled = true;
		public const ChartType D_ChartType = ChartType.ColumnChart;
		public static readonly Color D_TitleLayerBackgroundColor = Color.White;
		public const ImageFitStyle D_BackImageFitStyle = ImageFitStyle.Stretched;
		public const SupportedImageType D_PipedImageType = SupportedImageType.PNG;
		public const SupportedImageType DefImageType = SupportedImageType.PNG;
		public const bool D_PipedImageNoCache = true;

		public const string ENV_DATA_VALUE = "DATA_VALUE";
		public const string ENV_DATA_VALUE_X = "DATA_VALUE_X";
		public const string ENV_DATA_VALUE_Y = "DATA_VALUE_Y";
		public const string ENV_DATA_VALUE_RADIUS = "DATA_VALUE_RADIUS";
		public const string ENV_DATA_VALUE_LEFT = "DATA_VALUE_LEFT";
		public const string ENV_DATA_VALUE_RIGHT = "DATA_VALUE_RIGHT";
		public const string ENV_DATA_VALUE_TOPLEFT = "DATA_VALUE_TOPLEFT";
		public const string ENV_DATA_VALUE_TOPRIGHT = "DATA_VALUE_TOPRIGHT";
		public const string ENV_DATA_VALUE_BOTTOMLEFT = "DATA_VALUE_BOTTOMLEFT";
		public const string ENV_DATA_VALUE_BOTTOMRIGHT = "DATA_VALUE_BOTTOMRIGHT";
		public const string ENV_DATA_VALUE_INNERRIGHT = "DATA_VALUE_INNERRIGHT";
		public const string ENV_DATA_VALUE_OUTERRIGHT = "DATA_VALUE_OUTERRIGHT";
		public const string ENV_DATA_VALUE_INNERLEFT = "DATA_VALUE_INNERLEFT";
		public const string ENV_DATA_VALUE_OUTERLEFT = "DATA_VALUE_OUTERLEFT";
		public const string ENV_PERCENT_VALUE = "PERCENT_VALUE";

		/// <summary>
		/// Text shown in place of the data until data is bound.
		/// </summary>
		internal const string D_DataBindNotCalledMessage = "Data Not Available. Please call UltraChart.Data.DataBind() after setting valid Data.DataSource";
	}
}

namespace Infragistics.UltraChart.Resources.Editor
{
	/// <summary>
	/// Property-grid editor of the chart type (named by the control's attributes only).
	/// </summary>
	public class ChartTypeEditor : UITypeEditor
	{
	}

	/// <summary>
	/// Property-grid editor of the 3D view (named by the control's attributes only).
	/// </summary>
	public class View3DEditor : UITypeEditor
	{
	}
}
