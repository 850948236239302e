// Stand-in for the chart engine (plain, draws the bound data into a bitmap): the appearance objects
// the web chart control holds. They keep the settings they are given; the core reads them when it draws.
using System;
using System.ComponentModel;
using Infragistics.UltraChart.Data;
using Infragistics.UltraChart.Shared.Events;
using Infragistics.UltraChart.Shared.Styles;

namespace Infragistics.UltraChart.Resources.Appearance
{
	/// <summary>
	/// Base of every appearance: knows its chart component and whether anything differs from the defaults.
	/// </summary>
	public class ChartAppearance
	{
		protected IChartComponent component;

		public ChartAppearance()
		{
		}

		public ChartAppearance( IChartComponent component )
		{
			this.component = component;
		}

		public void SetComponent( IChartComponent component )
		{
			this.component = component;
		}

		/// <summary>
		/// True when a setting of this appearance, or of one it contains, differs from its default.
		/// </summary>
		public virtual bool ShouldSerialize()
		{
			foreach ( PropertyDescriptor property in TypeDescriptor.GetProperties( this ) )
			{
				DesignerSerializationVisibilityAttribute visibility = (DesignerSerializationVisibilityAttribute)property.Attributes[typeof( DesignerSerializationVisibilityAttribute )];
				DesignerSerializationVisibility kind = null == visibility ? DesignerSerializationVisibility.Visible : visibility.Visibility;
				if ( kind == DesignerSerializationVisibility.Hidden )
					continue;

				if ( kind == DesignerSerializationVisibility.Content )
				{
					ChartAppearance inner = property.GetValue( this ) as ChartAppearance;
					if ( null != inner && inner.ShouldSerialize() )
						return true;
				}
				else if ( !property.IsReadOnly && property.ShouldSerializeValue( this ) )
					return true;
			}

			return false;
		}

		/// <summary>
		/// Tells the component that a setting changed, so the next drawing uses it.
		/// </summary>
		protected void Changed()
		{
			if ( null != component )
				component.Invalidate( CacheLevel.LIGHT );
		}
	}

	/// <summary>
	/// Base of the per chart type appearances.
	/// </summary>
	public class ChartTypeAppearance : ChartAppearance
	{
		public ChartTypeAppearance()
		{
		}

		public ChartTypeAppearance( IChartComponent component ) : base( component )
		{
		}
	}

	public class LineChartAppearance : ChartTypeAppearance
	{
		public LineChartAppearance( IChartComponent component ) : base( component ) { }
	}

	public class ScatterChartAppearance : ChartTypeAppearance
	{
		public ScatterChartAppearance( IChartComponent component ) : base( component ) { }
	}

	public class BarChartAppearance : ChartTypeAppearance
	{
		public BarChartAppearance( IChartComponent component ) : base( component ) { }
	}

	public class ColumnChartAppearance : ChartTypeAppearance
	{
		public ColumnChartAppearance( IChartComponent component ) : base( component ) { }
	}

	public class BubbleChartAppearance : ChartTypeAppearance
	{
		public BubbleChartAppearance( IChartComponent component ) : base( component ) { }
	}

	public class AreaChartAppearance : ChartTypeAppearance
	{
		public AreaChartAppearance( IChartComponent component ) : base( component ) { }
	}

	public class HeatMapChartAppearance : ChartTypeAppearance
	{
		public HeatMapChartAppearance( IChartComponent component ) : base( component ) { }
	}

	public class ColumnLineChartAppearance : ChartTypeAppearance
	{
		public ColumnLineChartAppearance( IChartComponent component ) : base( component ) { }
	}

	public class ScatterLineAppearance : ChartTypeAppearance
	{
		public ScatterLineAppearance( IChartComponent component ) : base( component ) { }
	}

	public class PieChartAppearance : ChartTypeAppearance
	{
		public PieChartAppearance( IChartComponent component ) : base( component ) { }
	}

	public class RadarChartAppearance : ChartTypeAppearance
	{
		public RadarChartAppearance( IChartComponent component ) : base( component ) { }
	}

	public class DoughnutChartAppearance : ChartTypeAppearance
	{
		public DoughnutChartAppearance( IChartComponent component ) : base( component ) { }
	}

	public class SplineChartAppearance : ChartTypeAppearance
	{
		public SplineChartAppearance( IChartComponent component ) : base( component ) { }
	}

	public class SplineAreaChartAppearance : ChartTypeAppearance
	{
		public SplineAreaChartAppearance( IChartComponent component ) : base( component ) { }
	}

	public class CandleChartAppearance : ChartTypeAppearance
	{
		public CandleChartAppearance( IChartComponent component ) : base( component ) { }
	}

	public class BarChart3DAppearance : ChartTypeAppearance
	{
		public BarChart3DAppearance( IChartComponent component ) : base( component ) { }
	}

	public class ColumnChart3DAppearance : ChartTypeAppearance
	{
		public ColumnChart3DAppearance( IChartComponent component ) : base( component ) { }
	}

	public class StackAppearance : ChartAppearance
	{
		public StackAppearance( IChartComponent component ) : base( component ) { }
	}

	public class BorderAppearance : ChartAppearance
	{
		public BorderAppearance( IChartComponent component ) : base( component ) { }
	}

	public class LegendAppearance : ChartAppearance
	{
		public LegendAppearance( IChartComponent component ) : base( component ) { }
	}

	public class View3DAppearance : ChartAppearance
	{
		public View3DAppearance( IChartComponent component ) : base( component ) { }
	}

	public class DrillDownAppearance : ChartAppearance
	{
		public DrillDownAppearance( IChartComponent component ) : base( component ) { }
	}

	/// <summary>
	/// The skin part of the color model.
	/// </summary>
	public class SkinAppearance : ChartAppearance
	{
		public SkinAppearance( IChartComponent component ) : base( component ) { }
	}

	/// <summary>
	/// The color model; holds the skin.
	/// </summary>
	public class ColorAppearance : ChartAppearance
	{
		private SkinAppearance skin;

		public ColorAppearance( IChartComponent component ) : base( component )
		{
			skin = new SkinAppearance( component );
		}

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public SkinAppearance Skin
		{
			get { return skin; }
		}
	}

	/// <summary>
	/// A title on one side of the chart.
	/// </summary>
	public class TitleAppearance : ChartAppearance
	{
		private TitleLocation location;
		private TextOrientation orientation;

		public TitleAppearance( IChartComponent component, TitleLocation location, TextOrientation orientation ) : base( component )
		{
			this.location = location;
			this.orientation = orientation;
		}

		public void SetTitleLocation( TitleLocation location )
		{
			this.location = location;
		}
	}

	/// <summary>
	/// The data settings: what is bound and how rows and columns are read.
	/// </summary>
	public class DataAppearance : ChartAppearance
	{
		private object dataSource;
		private string dataMember = "";
		private bool swapRowsAndColumns = false;
		private bool dirty = false;
		private ChartDataTable bound;

		public DataAppearance( IChartComponent component ) : base( component )
		{
		}

		[DefaultValue( false )]
		public bool SwapRowsAndColumns
		{
			get { return swapRowsAndColumns; }
			set
			{
				swapRowsAndColumns = value;
				Changed();
			}
		}

		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public object DataSource
		{
			get { return dataSource; }
			set { dataSource = value; }
		}

		[DefaultValue( "" )]
		public string DataMember
		{
			get { return dataMember; }
			set { dataMember = null == value ? "" : value; }
		}

		/// <summary>
		/// Marks whether the data must be read again by the core.
		/// </summary>
		public void SetDirty( bool dirty )
		{
			this.dirty = dirty;
		}

		internal bool IsDirty
		{
			get { return dirty; }
		}

		/// <summary>
		/// Reads the data source into the chart's data table; a source without numbers to chart is
		/// reported to the component as invalid data.
		/// </summary>
		public void DataBind()
		{
			bound = ChartDataTable.FromSource( dataSource, dataMember );
			dirty = true;
			if ( null != component && ( bound.GetRowCount() == 0 || bound.GetColumnCount() == 0 ) )
				component.DataValidity( false, new ChartDataInvalidEventArgs( "The data source holds no numbers to chart." ) );
			Changed();
		}

		/// <summary>
		/// The bound data as drawn (rows and columns swapped when asked), or null before DataBind.
		/// </summary>
		internal ChartDataTable GetData()
		{
			if ( null == bound )
				return null;

			return swapRowsAndColumns ? bound.Transpose() : bound;
		}
	}

	/// <summary>
	/// Tooltip settings of the web chart.
	/// </summary>
	public class WebTooltipAppearance : ChartAppearance
	{
		private const string DefaultFormat = "<DATA_VALUE:00.##>";
		private string formatString = DefaultFormat;
		private TooltipDisplay display = TooltipDisplay.MouseMove;
		private TooltipStyle format = TooltipStyle.DataValue;
		private bool enableFadingEffect = false;
		private TooltipOverflow overflow = TooltipOverflow.None;

		public WebTooltipAppearance( IChartComponent component ) : base( component )
		{
		}

		/// <summary>
		/// The tooltip text with its keywords (never null); with Format DataValue it is the value
		/// format.
		/// </summary>
		[DefaultValue( DefaultFormat )]
		public string FormatString
		{
			get { return format == TooltipStyle.DataValue ? DefaultFormat : formatString; }
			set
			{
				formatString = null == value ? "" : value;
				if ( formatString != DefaultFormat )
					format = TooltipStyle.Custom;
			}
		}

		[DefaultValue( TooltipDisplay.MouseMove )]
		public TooltipDisplay Display
		{
			get { return display; }
			set { display = value; }
		}

		[DefaultValue( TooltipStyle.DataValue )]
		public TooltipStyle Format
		{
			get { return format; }
			set { format = value; }
		}

		[DefaultValue( false )]
		public bool EnableFadingEffect
		{
			get { return enableFadingEffect; }
			set { enableFadingEffect = value; }
		}

		[DefaultValue( TooltipOverflow.None )]
		public TooltipOverflow Overflow
		{
			get { return overflow; }
			set { overflow = value; }
		}
	}

	/// <summary>
	/// The axes of the chart grid.
	/// </summary>
	public class ChartGridAppearance : ChartAppearance
	{
		private AxisAppearance x, y, x2, y2, z, z2;

		public ChartGridAppearance( IChartComponent component ) : base( component )
		{
			x = new AxisAppearance( component );
			y = new AxisAppearance( component );
			x2 = new AxisAppearance( component );
			y2 = new AxisAppearance( component );
			z = new AxisAppearance( component );
			z2 = new AxisAppearance( component );
		}

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public AxisAppearance X { get { return x; } }

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public AxisAppearance Y { get { return y; } }

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public AxisAppearance X2 { get { return x2; } }

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public AxisAppearance Y2 { get { return y2; } }

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public AxisAppearance Z { get { return z; } }

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public AxisAppearance Z2 { get { return z2; } }
	}

	/// <summary>
	/// One axis: its labels and its scroll scale.
	/// </summary>
	public class AxisAppearance : ChartAppearance
	{
		private AxisLabelAppearance labels;
		private ScrollScaleAppearance scrollScale;

		public AxisAppearance( IChartComponent component ) : base( component )
		{
			labels = new AxisLabelAppearance( component );
			scrollScale = new ScrollScaleAppearance( component );
		}

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public AxisLabelAppearance Labels { get { return labels; } }

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public ScrollScaleAppearance ScrollScale { get { return scrollScale; } }
	}

	/// <summary>
	/// The labels along an axis; ItemFormatString formats each item label (keyword ITEM_LABEL).
	/// </summary>
	public class AxisLabelAppearance : ChartAppearance
	{
		private const string DefaultItemFormat = "<ITEM_LABEL>";
		private TextOrientation orientation = TextOrientation.VerticalLeftFacing;
		private string itemFormatString = DefaultItemFormat;

		public AxisLabelAppearance( IChartComponent component ) : base( component )
		{
		}

		[DefaultValue( TextOrientation.VerticalLeftFacing )]
		public TextOrientation Orientation
		{
			get { return orientation; }
			set
			{
				orientation = value;
				Changed();
			}
		}

		[DefaultValue( DefaultItemFormat )]
		public string ItemFormatString
		{
			get { return itemFormatString; }
			set
			{
				itemFormatString = null == value ? "" : value;
				Changed();
			}
		}
	}

	/// <summary>
	/// The scroll scale drawn beside a scrolling axis; Width is its thickness in pixels.
	/// </summary>
	public class ScrollScaleAppearance : ChartAppearance
	{
		private int width = 15;

		public ScrollScaleAppearance( IChartComponent component ) : base( component )
		{
		}

		[DefaultValue( 15 )]
		public int Width
		{
			get { return width; }
			set
			{
				width = value;
				Changed();
			}
		}
	}
}
