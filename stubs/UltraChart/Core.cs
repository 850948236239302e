// Stand-in for the chart engine (plain, draws the bound data into a bitmap): the chart core. It lays
// the chart out in the control's size and draws the bound data plainly: one primitive per data point
// (row, column, value, layer) inside the grid, plus background, border, axes and labels.
using System;
using System.Collections;
using System.Drawing;
using Infragistics.UltraChart.Core.Layers;
using Infragistics.UltraChart.Core.Layout;
using Infragistics.UltraChart.Core.Primitives;
using Infragistics.UltraChart.Core.Util;
using Infragistics.UltraChart.Data;
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared.Events;
using Infragistics.UltraChart.Shared.Styles;

namespace Infragistics.UltraChart.Core
{
	/// <summary>
	/// The primitives of one drawing, in drawing order.
	/// </summary>
	public class SceneGraph : IProvidePrimitives
	{
		internal ArrayList Primitives = new ArrayList();
		internal bool Is3D;

		internal SceneGraph( bool is3D )
		{
			Is3D = is3D;
		}

		internal void Add( Primitive primitive )
		{
			Primitives.Add( primitive );
		}
	}

	/// <summary>
	/// The chart core: size, layers, data and the scenes drawn from them.
	/// </summary>
	public class ChartCore
	{
		private static readonly Color[] Palette = new Color[] {
			Color.SteelBlue, Color.IndianRed, Color.SeaGreen, Color.Goldenrod,
			Color.MediumPurple, Color.DarkOrange, Color.Teal, Color.SlateGray };

		private IChartComponent component;
		private Hashtable environment = new Hashtable();
		private int width;
		private int height;

		/// <summary>
		/// Size of the scroll image of the last web drawing.
		/// </summary>
		public int newWidth;
		public int newHeight;

		private ChartType chartType = DefaultConstants.D_ChartType;
		private Hashtable chartLayers = new Hashtable();
		private TitleLayer titleLayer;
		private BorderLayer borderLayer;
		private AdornmentLayer adornmentLayer;
		private SceneGraph sceneGraph;
		private SceneGraph baseScene;
		private SceneGraph scrollScene;
		private SceneGraph lastDataScene;
		private int scrollType = 3;
		private bool dirty = true;
		private Hashtable labelHash;
		private Hashtable layerHash = new Hashtable();
		private string dataBindNotCalledMessage = DefaultConstants.D_DataBindNotCalledMessage;
		private Bitmap skinImage;
		private ChartDataTable demoData;
		private ChartBounds bounds;
		private Rectangle scrollGridBounds;

		public ChartCore( IChartComponent component )
		{
			this.component = component;
			titleLayer = new TitleLayer( this, component );
			borderLayer = new BorderLayer( this, component );
			adornmentLayer = new AdornmentLayer( this, component );
			SetSize( DefaultConstants.D_ChartSize.Width, DefaultConstants.D_ChartSize.Height );
		}

		#region Size and layout

		public void SetSize( int width, int height )
		{
			this.width = Math.Max( 1, width );
			this.height = Math.Max( 1, height );
			ResizeAllLayers();
		}

		public void ResizeAllLayers()
		{
			bounds = new ChartBounds( width, height );
			newWidth = width;
			newHeight = height;
			scrollGridBounds = bounds.Grid;
			dirty = true;
		}

		public Rectangle GridLayerBounds { get { return bounds.Grid; } }

		public Rectangle ScrollGridLayerBounds { get { return scrollGridBounds; } }

		public Rectangle TitleLayerBounds { get { return bounds.Title; } }

		#endregion Size and layout

		#region Settings

		public Hashtable Environment { get { return environment; } }

		public ChartType ChartType
		{
			get { return chartType; }
			set
			{
				chartType = value;
				dirty = true;
			}
		}

		public bool Is3D
		{
			get { return chartType.ToString().IndexOf( "3D" ) > -1; }
		}

		/// <summary>
		/// Scroll direction set by the control: 0 horizontal, 1 vertical, 2 both, 3 none.
		/// </summary>
		public int ScrollType
		{
			get { return scrollType; }
			set { scrollType = value; }
		}

		public bool Dirty
		{
			get { return dirty; }
			set { dirty = value; }
		}

		public void Invalidate()
		{
			dirty = true;
		}

		public Hashtable LabelHash
		{
			get { return labelHash; }
			set { labelHash = value; }
		}

		public Hashtable LayerHash
		{
			get { return layerHash; }
			set { layerHash = value; }
		}

		public string DataBindNotCalledMessage
		{
			get { return dataBindNotCalledMessage; }
			set { dataBindNotCalledMessage = value; }
		}

		public Bitmap SkinImage
		{
			get { return skinImage; }
			set { skinImage = value; }
		}

		#endregion Settings

		#region Layers

		/// <summary>
		/// The layer that draws the current chart type (a pie layer for pies and doughnuts).
		/// </summary>
		public ChartLayer GetChartLayer()
		{
			ChartLayer layer = (ChartLayer)chartLayers[chartType];
			if ( null == layer )
			{
				string id = ( (int)chartType ).ToString();
				if ( chartType == ChartType.PieChart3D )
					layer = new Pie3DLayer( id, this, component );
				else if ( chartType == ChartType.PieChart || chartType == ChartType.DoughnutChart )
					layer = new PieLayer( id, this, component );
				else
					layer = new ChartLayer( id, this, component );
				chartLayers[chartType] = layer;
			}
			return layer;
		}

		public TitleLayer GetTitleLayer() { return titleLayer; }

		public BorderLayer GetBorderLayer() { return borderLayer; }

		public AdornmentLayer GetAdornmentLayer() { return adornmentLayer; }

		#endregion Layers

		#region Data

		/// <summary>
		/// Fills the chart with the demo data (shown until data is bound).
		/// </summary>
		public void ResetDemoData()
		{
			object[,] values = new object[3, 4];
			for ( int row = 0; row < 3; row++ )
				for ( int column = 0; column < 4; column++ )
					values[row, column] = (double)( ( row + 1 ) * ( column + 2 ) );
			demoData = new ChartDataTable( values, new string[] { "Item A", "Item B", "Item C" }, new string[] { "Series 1", "Series 2", "Series 3", "Series 4" } );
			dirty = true;
		}

		/// <summary>
		/// The data drawn now: the bound data, else the demo data, else an empty table.
		/// </summary>
		public IChartData GetCurrentDataRef()
		{
			return CurrentData();
		}

		private ChartDataTable CurrentData()
		{
			DataAppearance data = null == component ? null : component.GetChartAppearance( ChartAppearanceTypes.Data ) as DataAppearance;
			ChartDataTable table = null == data ? null : data.GetData();
			if ( null != data && data.IsDirty )
				data.SetDirty( false );

			if ( null != table )
				return table;

			return null != demoData ? demoData : ChartDataTable.Empty;
		}

		/// <summary>
		/// The data point of a primitive (row -1 when there is none).
		/// </summary>
		public ChartDataEventArgs GetChartInfoFromPrimitive( Primitive primitive )
		{
			if ( null == primitive )
				return new ChartDataEventArgs( -1, -1, 0d, "", "", "" );

			ChartDataTable data = CurrentData();
			object value = data.GetValue( primitive.Row, primitive.Column );
			if ( null == value && primitive.Value is double )
				value = primitive.Value;

			string rowLabel = primitive.Row >= data.GetRowCount() && primitive is Wedge ? "Others" : data.GetRowLabel( primitive.Row );
			return new ChartDataEventArgs( primitive.Row, primitive.Column, null == value ? 0d : (double)value,
				null == primitive.Layer ? "" : primitive.Layer.LayerID, rowLabel, data.GetColumnLabel( primitive.Column ) );
		}

		/// <summary>
		/// The data primitive of the last drawing under a point, or null.
		/// </summary>
		public Primitive GetChartPrimitiveFromPoint( Point point )
		{
			if ( null == lastDataScene )
				return null;

			for ( int index = lastDataScene.Primitives.Count - 1; index >= 0; index-- )
			{
				Primitive primitive = (Primitive)lastDataScene.Primitives[index];
				if ( ( primitive.Caps & PCaps.HitTest ) != 0 && primitive.Contains( point ) )
					return primitive;
			}
			return null;
		}

		#endregion Data

		#region Drawing

		public SceneGraph SceneGraph { get { return sceneGraph; } }

		public SceneGraph BaseScene { get { return baseScene; } }

		public SceneGraph ScrollScene { get { return scrollScene; } }

		/// <summary>
		/// Draws the whole chart at the control's size into SceneGraph.
		/// </summary>
		public void DrawChart()
		{
			bounds = new ChartBounds( width, height );
			sceneGraph = new SceneGraph( Is3D );
			DrawFrame( sceneGraph, width, height );
			new DataDrawing( this, sceneGraph, bounds.Grid ).Draw();
			lastDataScene = sceneGraph;
			dirty = false;
		}

		/// <summary>
		/// Draws the chart for scrolling: BaseScene holds the frame at the control's size, ScrollScene
		/// the data over a grid long enough to give each item 24 pixels (newWidth by newHeight).
		/// </summary>
		public void DrawChartWeb()
		{
			bounds = new ChartBounds( width, height );
			Rectangle grid = bounds.Grid;
			int items = CurrentData().GetRowCount();
			scrollGridBounds = grid;
			newWidth = width;
			newHeight = height;

			if ( scrollType == 0 || scrollType == 2 )
			{
				scrollGridBounds.Width = Math.Max( grid.Width, items * 24 );
				newWidth = width + scrollGridBounds.Width - grid.Width;
			}
			if ( scrollType == 1 || scrollType == 2 )
			{
				scrollGridBounds.Height = Math.Max( grid.Height, items * 24 );
				newHeight = height + scrollGridBounds.Height - grid.Height;
			}

			baseScene = new SceneGraph( Is3D );
			DrawFrame( baseScene, width, height );

			scrollScene = new SceneGraph( Is3D );
			AddAxes( scrollScene, scrollGridBounds );
			new DataDrawing( this, scrollScene, scrollGridBounds ).Draw();

			sceneGraph = scrollScene;
			lastDataScene = scrollScene;
			dirty = false;
		}

		private void DrawFrame( SceneGraph scene, int width, int height )
		{
			Point[] all = Box( new Rectangle( 0, 0, width - 1, height - 1 ) );

			Primitive background = new Primitive();
			background.Points = all;
			background.Fill = borderLayer.GetBackgroundColor();
			scene.Add( background );

			if ( null != borderLayer.BackgroundImage )
			{
				Primitive image = new Primitive();
				image.Points = all;
				image.Image = borderLayer.BackgroundImage;
				image.ImageStyle = borderLayer.BackgroundImageStyle;
				scene.Add( image );
			}

			Primitive border = new Primitive();
			border.Points = all;
			border.Stroke = Color.Gray;
			scene.Add( border );

			AddAxes( scene, bounds.Grid );
		}

		private void AddAxes( SceneGraph scene, Rectangle grid )
		{
			if ( IsPie )
				return;

			Primitive axes = new Primitive();
			axes.Points = new Point[] { new Point( grid.Left, grid.Top ), new Point( grid.Left, grid.Bottom ), new Point( grid.Right, grid.Bottom ) };
			axes.Stroke = Color.Black;
			axes.Open = true;
			scene.Add( axes );
		}

		private bool IsPie
		{
			get { return chartType == ChartType.PieChart || chartType == ChartType.PieChart3D || chartType == ChartType.DoughnutChart; }
		}

		internal static Point[] Box( Rectangle rect )
		{
			return new Point[] { new Point( rect.Left, rect.Top ), new Point( rect.Right, rect.Top ), new Point( rect.Right, rect.Bottom ), new Point( rect.Left, rect.Bottom ) };
		}

		internal static Color SeriesColor( int index )
		{
			return Palette[( index % Palette.Length + Palette.Length ) % Palette.Length];
		}

		#endregion Drawing

		#region DataDrawing

		/// <summary>
		/// Draws the data of the current chart type into a grid rectangle.
		/// </summary>
		private class DataDrawing
		{
			private ChartCore core;
			private SceneGraph scene;
			private Rectangle grid;
			private ChartDataTable data;
			private ChartLayer layer;
			private int rows;
			private int columns;
			private double min;
			private double max;

			internal DataDrawing( ChartCore core, SceneGraph scene, Rectangle grid )
			{
				this.core = core;
				this.scene = scene;
				this.grid = grid;
				data = core.CurrentData();
				layer = core.GetChartLayer();
				rows = data.GetRowCount();
				columns = data.GetColumnCount();
			}

			internal void Draw()
			{
				if ( layer is PieLayer )
				{
					((PieLayer)layer).othersList = new ArrayList();
					((PieLayer)layer).othersValue = double.NaN;
				}

				if ( rows == 0 || columns == 0 )
				{
					Text( core.dataBindNotCalledMessage, grid.Left + 4, grid.Top + grid.Height / 2, false );
					return;
				}

				Range( 0, columns );

				switch ( core.chartType )
				{
					case ChartType.PieChart:
					case ChartType.PieChart3D:
					case ChartType.DoughnutChart:
						DrawPie();
						break;
					case ChartType.BarChart:
					case ChartType.BarChart3D:
					case ChartType.StackBarChart:
					case ChartType.Stack3DBarChart:
						DrawBars();
						break;
					case ChartType.LineChart:
					case ChartType.LineChart3D:
					case ChartType.SplineChart:
					case ChartType.RadarChart:
					case ChartType.StackLineChart:
						DrawLines( false );
						break;
					case ChartType.AreaChart:
					case ChartType.AreaChart3D:
					case ChartType.SplineAreaChart:
					case ChartType.StackAreaChart:
						DrawLines( true );
						break;
					case ChartType.ScatterChart:
					case ChartType.ScatterLineChart:
					case ChartType.BubbleChart:
						DrawScatter( core.chartType == ChartType.BubbleChart );
						break;
					case ChartType.HeatMapChart:
					case ChartType.HeatMapChart3D:
						DrawHeatMap();
						break;
					default:
						DrawColumns();
						break;
				}
			}

			#region Helpers

			private void Range( int firstColumn, int lastColumn )
			{
				min = 0d;
				max = 0d;
				for ( int row = 0; row < rows; row++ )
					for ( int column = firstColumn; column < lastColumn && column < columns; column++ )
					{
						object value = data.GetValue( row, column );
						if ( null == value )
							continue;
						min = Math.Min( min, (double)value );
						max = Math.Max( max, (double)value );
					}
				if ( max <= min )
					max = min + 1d;
			}

			private int ValueY( double value )
			{
				return grid.Bottom - (int)Math.Round( ( value - min ) / ( max - min ) * grid.Height );
			}

			private int ValueX( double value )
			{
				return grid.Left + (int)Math.Round( ( value - min ) / ( max - min ) * grid.Width );
			}

			private Primitive DataPoint( Primitive primitive, int row, int column, object value, Point[] outline, Color fill )
			{
				primitive.Row = row;
				primitive.Column = column;
				primitive.Value = value;
				primitive.Layer = layer;
				primitive.Caps = PCaps.Tooltip | PCaps.HitTest;
				primitive.Points = outline;
				primitive.Fill = fill;
				primitive.Stroke = Color.Black;
				scene.Add( primitive );
				return primitive;
			}

			private void Text( string text, int x, int y, bool vertical )
			{
				Primitive label = new Primitive();
				label.Text = text;
				label.Points = new Point[] { new Point( x, y ) };
				label.Vertical = vertical;
				scene.Add( label );
			}

			private string ItemLabel( int row )
			{
				AxisAppearance axis = core.component.GetChartAppearance( ChartAppearanceTypes.ChartGridX ) as AxisAppearance;
				string format = null == axis ? "<ITEM_LABEL>" : axis.Labels.ItemFormatString;
				Hashtable values = new Hashtable();
				values["ITEM_LABEL"] = data.GetRowLabel( row );
				return LabelFormatter.replaceKeywords( values, format );
			}

			private void ValueLabels( bool horizontal )
			{
				if ( horizontal )
				{
					Text( min.ToString( "0.##" ), grid.Left, grid.Bottom + 2, false );
					Text( max.ToString( "0.##" ), grid.Right - 20, grid.Bottom + 2, false );
				}
				else
				{
					Text( max.ToString( "0.##" ), grid.Left - 40, grid.Top, false );
					Text( min.ToString( "0.##" ), grid.Left - 40, grid.Bottom - 10, false );
				}
			}

			#endregion Helpers

			private void DrawColumns()
			{
				double slot = grid.Width / (double)rows;
				double bar = Math.Max( 1d, slot / ( columns + 1 ) );
				int zero = ValueY( Math.Max( min, Math.Min( max, 0d ) ) );

				for ( int row = 0; row < rows; row++ )
				{
					for ( int column = 0; column < columns; column++ )
					{
						object value = data.GetValue( row, column );
						if ( null == value )
							continue;
						int left = grid.Left + (int)( row * slot + bar / 2 + column * bar );
						int y = ValueY( (double)value );
						DataPoint( new Primitive(), row, column, value, Box( Rectangle.FromLTRB( left, Math.Min( y, zero ), left + (int)bar - 1, Math.Max( y, zero ) ) ), SeriesColor( column ) );
					}
					Text( ItemLabel( row ), grid.Left + (int)( row * slot ), grid.Bottom + 2, false );
				}
				ValueLabels( false );
			}

			private void DrawBars()
			{
				double slot = grid.Height / (double)rows;
				double bar = Math.Max( 1d, slot / ( columns + 1 ) );
				int zero = ValueX( Math.Max( min, Math.Min( max, 0d ) ) );

				for ( int row = 0; row < rows; row++ )
				{
					for ( int column = 0; column < columns; column++ )
					{
						object value = data.GetValue( row, column );
						if ( null == value )
							continue;
						int top = grid.Top + (int)( row * slot + bar / 2 + column * bar );
						int x = ValueX( (double)value );
						DataPoint( new Primitive(), row, column, value, Box( Rectangle.FromLTRB( Math.Min( x, zero ), top, Math.Max( x, zero ), top + (int)bar - 1 ) ), SeriesColor( column ) );
					}
					Text( ItemLabel( row ), grid.Left - 40, grid.Top + (int)( row * slot ), false );
				}
				ValueLabels( true );
			}

			/// <summary>
			/// A line (or filled area) per column across the rows, with a marker per data point.
			/// </summary>
			private void DrawLines( bool area )
			{
				double slot = grid.Width / (double)rows;
				int zero = ValueY( Math.Max( min, Math.Min( max, 0d ) ) );

				for ( int column = 0; column < columns; column++ )
				{
					ArrayList points = new ArrayList();
					for ( int row = 0; row < rows; row++ )
					{
						object value = data.GetValue( row, column );
						if ( null != value )
							points.Add( new Point( grid.Left + (int)( row * slot + slot / 2 ), ValueY( (double)value ) ) );
					}
					if ( points.Count == 0 )
						continue;

					Primitive line = new Primitive();
					if ( area )
					{
						points.Insert( 0, new Point( ((Point)points[0]).X, zero ) );
						points.Add( new Point( ((Point)points[points.Count - 1]).X, zero ) );
						line.Fill = Color.FromArgb( 128, SeriesColor( column ) );
					}
					else
					{
						line.Open = true;
						line.Stroke = SeriesColor( column );
					}
					line.Points = (Point[])points.ToArray( typeof( Point ) );
					scene.Add( line );

					for ( int row = 0; row < rows; row++ )
					{
						object value = data.GetValue( row, column );
						if ( null == value )
							continue;
						int x = grid.Left + (int)( row * slot + slot / 2 );
						int y = ValueY( (double)value );
						DataPoint( new Primitive(), row, column, AreaValue( row, column, value ), Box( new Rectangle( x - 3, y - 3, 6, 6 ) ), SeriesColor( column ) );
					}
				}

				for ( int row = 0; row < rows; row++ )
					Text( ItemLabel( row ), grid.Left + (int)( row * slot ), grid.Bottom + 2, false );
				ValueLabels( false );
			}

			/// <summary>
			/// Area points carry their neighbours: {left, point, right} (3D: {point, right}).
			/// </summary>
			private object AreaValue( int row, int column, object value )
			{
				switch ( core.chartType )
				{
					case ChartType.AreaChart:
					case ChartType.SplineAreaChart:
						return new object[] { data.GetValue( row - 1, column ), value, data.GetValue( row + 1, column ) };
					case ChartType.AreaChart3D:
						return new object[] { value, data.GetValue( row + 1, column ) };
				}
				return value;
			}

			/// <summary>
			/// One slice per row of the first column; slices under the others share become one slice.
			/// </summary>
			private void DrawPie()
			{
				PieLayer pieLayer = (PieLayer)layer;
				double total = 0d;
				for ( int row = 0; row < rows; row++ )
				{
					object value = data.GetValue( row, 0 );
					if ( null != value && (double)value > 0d )
						total += (double)value;
				}
				if ( total <= 0d )
					return;

				ArrayList slices = new ArrayList();
				double others = 0d;
				for ( int row = 0; row < rows; row++ )
				{
					object value = data.GetValue( row, 0 );
					if ( null == value || (double)value <= 0d )
						continue;
					if ( (double)value / total * 100d < PieLayer.OthersPercent )
					{
						pieLayer.othersList.Add( (double)value );
						others += (double)value;
					}
					else
						slices.Add( row );
				}

				Rectangle pie = new Rectangle( grid.Left + ( grid.Width - Math.Min( grid.Width, grid.Height ) ) / 2, grid.Top + ( grid.Height - Math.Min( grid.Width, grid.Height ) ) / 2, Math.Min( grid.Width, grid.Height ), Math.Min( grid.Width, grid.Height ) );
				double start = 0d;
				foreach ( int row in slices )
					start = Slice( pie, row, (double)data.GetValue( row, 0 ), total, start, SeriesColor( row ) );

				if ( pieLayer.othersList.Count > 0 )
				{
					pieLayer.othersValue = others;
					Slice( pie, rows, others, total, start, Color.LightGray );
				}
			}

			private double Slice( Rectangle pie, int row, double value, double total, double start, Color fill )
			{
				double sweep = value / total * 360d;
				ArrayList outline = new ArrayList();
				PointF center = new PointF( pie.Left + pie.Width / 2f, pie.Top + pie.Height / 2f );
				outline.Add( Point.Round( center ) );
				int steps = Math.Max( 2, (int)( sweep / 5d ) );
				for ( int step = 0; step <= steps; step++ )
				{
					double angle = ( start + sweep * step / steps - 90d ) * Math.PI / 180d;
					outline.Add( new Point( (int)Math.Round( center.X + Math.Cos( angle ) * pie.Width / 2d ), (int)Math.Round( center.Y + Math.Sin( angle ) * pie.Height / 2d ) ) );
				}

				Wedge wedge = layer is Pie3DLayer ? new Wedge3D() : new Wedge();
				wedge.Percent = value / total * 100d;
				DataPoint( wedge, row, 0, value, (Point[])outline.ToArray( typeof( Point ) ), fill );
				return start + sweep;
			}

			/// <summary>
			/// One point per row: x from the first column, y from the second (bubbles: radius from the
			/// third).
			/// </summary>
			private void DrawScatter( bool bubble )
			{
				if ( columns < 2 || ( bubble && columns < 3 ) )
					return;

				double minX = 0d, maxX = 0d, minY = 0d, maxY = 0d, maxR = 0d;
				for ( int row = 0; row < rows; row++ )
				{
					object x = data.GetValue( row, 0 ), y = data.GetValue( row, 1 );
					if ( null == x || null == y )
						continue;
					minX = Math.Min( minX, (double)x ); maxX = Math.Max( maxX, (double)x );
					minY = Math.Min( minY, (double)y ); maxY = Math.Max( maxY, (double)y );
					if ( bubble && null != data.GetValue( row, 2 ) )
						maxR = Math.Max( maxR, Math.Abs( (double)data.GetValue( row, 2 ) ) );
				}
				if ( maxX <= minX ) maxX = minX + 1d;
				if ( maxY <= minY ) maxY = minY + 1d;

				for ( int row = 0; row < rows; row++ )
				{
					object x = data.GetValue( row, 0 ), y = data.GetValue( row, 1 );
					if ( null == x || null == y )
						continue;
					int px = grid.Left + (int)Math.Round( ( (double)x - minX ) / ( maxX - minX ) * grid.Width );
					int py = grid.Bottom - (int)Math.Round( ( (double)y - minY ) / ( maxY - minY ) * grid.Height );
					if ( bubble )
					{
						object r = data.GetValue( row, 2 );
						int radius = 3 + ( null == r || maxR == 0d ? 0 : (int)Math.Round( Math.Abs( (double)r ) / maxR * 20d ) );
						DataPoint( new Primitive(), row, 0, new object[] { x, y, r }, Box( new Rectangle( px - radius, py - radius, 2 * radius, 2 * radius ) ), SeriesColor( row ) );
					}
					else
						DataPoint( new Primitive(), row, 0, new object[] { x, y }, Box( new Rectangle( px - 3, py - 3, 6, 6 ) ), SeriesColor( 0 ) );
				}
				min = minY;
				max = maxY;
				ValueLabels( false );
			}

			/// <summary>
			/// One cell per value, shaded from blue (lowest) to red (highest); a cell carries its corner
			/// values.
			/// </summary>
			private void DrawHeatMap()
			{
				double cellWidth = grid.Width / (double)columns;
				double cellHeight = grid.Height / (double)rows;
				bool is3D = core.chartType == ChartType.HeatMapChart3D;

				for ( int row = 0; row < rows; row++ )
					for ( int column = 0; column < columns; column++ )
					{
						object value = data.GetValue( row, column );
						if ( null == value )
							continue;
						int shade = (int)Math.Round( ( (double)value - min ) / ( max - min ) * 255d );
						shade = Math.Max( 0, Math.Min( 255, shade ) );
						Rectangle cell = Rectangle.FromLTRB( grid.Left + (int)( column * cellWidth ), grid.Top + (int)( row * cellHeight ), grid.Left + (int)( ( column + 1 ) * cellWidth ) - 1, grid.Top + (int)( ( row + 1 ) * cellHeight ) - 1 );
						object[] corners = is3D
							? new object[] { data.GetValue( row, column + 1 ), data.GetValue( row + 1, column + 1 ), value, data.GetValue( row + 1, column ) }
							: new object[] { value, data.GetValue( row, column + 1 ), data.GetValue( row + 1, column ), data.GetValue( row + 1, column + 1 ) };
						DataPoint( new Primitive(), row, column, corners, Box( cell ), Color.FromArgb( shade, 0, 255 - shade ) );
					}
			}
		}

		#endregion DataDrawing
	}
}

namespace Infragistics.UltraChart.Core.Layout
{
	/// <summary>
	/// The layout of a chart of a given size: the title area inside the border and the grid (plot)
	/// area inside it, leaving room for the axis labels.
	/// </summary>
	internal struct ChartBounds
	{
		internal Rectangle Title;
		internal Rectangle Grid;

		internal ChartBounds( int width, int height )
		{
			Title = new Rectangle( 5, 5, Math.Max( 1, width - 10 ), Math.Max( 1, height - 10 ) );
			Grid = new Rectangle( Title.X + 45, Title.Y + 10, Math.Max( 1, Title.Width - 55 ), Math.Max( 1, Title.Height - 35 ) );
		}
	}
}
