// Stand-in for the chart engine (plain, draws the bound data into a bitmap): the layers of a chart.
using System;
using System.Collections;
using System.Drawing;
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Shared.Styles;

namespace Infragistics.UltraChart.Core.Layers
{
	/// <summary>
	/// A layer of the chart, bound to its core and component.
	/// </summary>
	public interface ILayer
	{
		string LayerID { get; }
		ChartCore ChartCore { get; set; }
		IChartComponent ChartComponent { get; set; }
	}

	/// <summary>
	/// The layer that draws the data of one chart type; its id is the chart type's number.
	/// </summary>
	public class ChartLayer : ILayer
	{
		private string layerID;
		private ChartCore core;
		private IChartComponent component;

		internal ChartLayer( string layerID, ChartCore core, IChartComponent component )
		{
			this.layerID = layerID;
			this.core = core;
			this.component = component;
		}

		public string LayerID { get { return layerID; } }

		public ChartCore ChartCore { get { return core; } set { core = value; } }

		public IChartComponent ChartComponent { get { return component; } set { component = value; } }
	}

	/// <summary>
	/// The pie layer. Slices under OthersPercent of the total are drawn as one "others" slice.
	/// </summary>
	public class PieLayer : ChartLayer
	{
		internal const double OthersPercent = 3.0;
		internal ArrayList othersList = new ArrayList();
		internal double othersValue = double.NaN;

		internal PieLayer( string layerID, ChartCore core, IChartComponent component ) : base( layerID, core, component )
		{
		}

		/// <summary>
		/// The values merged into the others slice of the last drawing.
		/// </summary>
		public ArrayList GetOthersListValue()
		{
			return othersList;
		}

		/// <summary>
		/// The value of the others slice of the last drawing (NaN when there is none).
		/// </summary>
		public double GetOthersValue()
		{
			return othersValue;
		}
	}

	/// <summary>
	/// The 3D pie layer.
	/// </summary>
	public class Pie3DLayer : PieLayer
	{
		internal Pie3DLayer( string layerID, ChartCore core, IChartComponent component ) : base( layerID, core, component )
		{
		}
	}

	/// <summary>
	/// The layer of the titles.
	/// </summary>
	public class TitleLayer : ILayer
	{
		private ChartCore core;
		private IChartComponent component;

		internal TitleLayer( ChartCore core, IChartComponent component )
		{
			this.core = core;
			this.component = component;
		}

		public string LayerID { get { return "Title"; } }

		public ChartCore ChartCore { get { return core; } set { core = value; } }

		public IChartComponent ChartComponent { get { return component; } set { component = value; } }
	}

	/// <summary>
	/// The layer of the adornments over the chart.
	/// </summary>
	public class AdornmentLayer : ILayer
	{
		private ChartCore core;
		private IChartComponent component;

		internal AdornmentLayer( ChartCore core, IChartComponent component )
		{
			this.core = core;
			this.component = component;
		}

		public string LayerID { get { return "Adornment"; } }

		public ChartCore ChartCore { get { return core; } set { core = value; } }

		public IChartComponent ChartComponent { get { return component; } set { component = value; } }
	}

	/// <summary>
	/// The layer of the border and background: color and image.
	/// </summary>
	public class BorderLayer : ILayer
	{
		private ChartCore core;
		private IChartComponent component;
		private Color backgroundColor = DefaultConstants.D_TitleLayerBackgroundColor;
		private Bitmap backgroundImage;
		private ImageFitStyle backgroundImageStyle = DefaultConstants.D_BackImageFitStyle;

		internal BorderLayer( ChartCore core, IChartComponent component )
		{
			this.core = core;
			this.component = component;
		}

		public string LayerID { get { return "Border"; } }

		public ChartCore ChartCore { get { return core; } set { core = value; } }

		public IChartComponent ChartComponent { get { return component; } set { component = value; } }

		public Color GetBackgroundColor()
		{
			return backgroundColor;
		}

		public void SetBackgroundColor( Color color )
		{
			backgroundColor = color;
		}

		public void SetBackgroundImage( Bitmap image )
		{
			backgroundImage = image;
		}

		internal Bitmap BackgroundImage
		{
			get { return backgroundImage; }
		}

		public ImageFitStyle BackgroundImageStyle
		{
			get { return backgroundImageStyle; }
			set { backgroundImageStyle = value; }
		}
	}
}
