/*
 * Server control that draws a chart into a bitmap, stores the image on disk or in session state,
 * and writes HTML and script so the browser can show tooltips, a crosshair, scrolling and click
 * events. The constructors run CreateChart, which builds the appearance objects, the ChartCore
 * that owns the scene and layers, and the two renderers; most appearance and size setters then
 * call Invalidate so the core redraws. On each request OnInit snapshots the declared settings,
 * LoadViewState reapplies saved changes, OnPreRender registers the shared script block, and Render
 * draws the scene, fills the image map and the tooltip and event arrays, and substitutes
 * placeholder tokens into a template. A client click posts back one entry of the event array,
 * which RaisePostBackEvent splits apart to raise ChartDataClicked or ChartDataDoubleClicked.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing.Design;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Data;
using System.Xml;
using System.IO;

//Ultrachart
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Resources.Editor;
using Infragistics.UltraChart.Render.ActiveImage;
using Infragistics.UltraChart.Render;
using Infragistics.UltraChart.Core;
using Infragistics.UltraChart.Core.Layers;
using Infragistics.UltraChart.Core.Primitives;
using Infragistics.UltraChart.Core.Util;
using Infragistics.UltraChart.Data;
using Infragistics.UltraChart.Shared.Events;
using Infragistics.UltraChart.Shared.Exceptions;
using Infragistics.UltraChart.Shared.Styles;

using Infragistics.WebUI.UltraWebChart.WebChartHelper;
using Infragistics.WebUI.Design;
using Infragistics.WebUI.Shared;
using Infragistics.WebUI.Util.Serialization;

#endregion // Using directives
namespace Infragistics.WebUI.UltraWebChart
{
	#region UltraChart

    [Designer("Infragistics.UltraChart.Design.UltraWebChartDesigner,Infragistics.UltraChart.v4.3.Design, Version=4.3.20043.27, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
    [LicenseProviderAttribute(typeof(UltraLicenseProvider))]
    [WebChartHelper.UltraWebChartLicense("UltraWebChart")]

    [DefaultProperty("ChartType"), ToolboxData("<{0}:UltraChart runat=server></{0}:UltraChart>"), ToolboxBitmap(typeof(UltraChart))]
	[IntellisenseTargetNamespace("http://schemas.webchart.example/ASPNET/WebControls/WebChart"),DefaultEvent("ChartDataClicked"),Browsable(true)]
	public class UltraChart : System.Web.UI.WebControls.WebControl, IChartComponent, IPostBackEventHandler, IGetClientSideEvents, IProvideDesignTimeHtml, ISupportPresetSerialization, IUltraLicensedComponent
	{
        #region All Variables

        /// <summary>
        /// Cached preset mask; set by ISupportPresetSerialization.FilterDocument on its first
        /// successful read and returned as is on later calls.
        /// </summary>
        XmlDocument filterDoc=null;

		/// <summary>
		/// True between BeginInit and EndInit. While it is set, IChartComponent.Invalidate returns
		/// at once, so the many setters run during initialization neither record a cache level nor
		/// mark the core dirty.
		/// </summary>
		bool _ChartInitilizing=false;

		/// <summary>
		/// Raw state table from the last LoadViewState. RaisePostBackEvent reads the saved X axis
		/// item format string from it; it starts as an empty table, so that lookup finds nothing
		/// when view state is off.
		/// </summary>
		Hashtable loadedViewState = new Hashtable();
		/// <summary>
		/// Both captured in LoadViewState before dvs applies the saved changes, so they hold the
		/// values from before the post-back state was restored.
		/// </summary>
		string oldAxisLabel = null;
		ChartType oldChartType;
		bool isLoaded = false;

        /// <summary>
        /// Holds the snapshot taken in OnInit; SaveViewState asks it for the properties that differ
        /// from that snapshot and LoadViewState hands the saved differences back to it.
        /// </summary>
        UltraWebChartDVS dvs;

		/// <summary>
		/// One generator shared by every instance and request; Render takes a lock on it before
		/// each call to Next.
		/// </summary>
		static Random randomizer = new Random();

        UltraLicense license = null;

        #region Variables related to classic frontend persisted properties

		/// <summary>
		/// Names of properties to hide in the designer. UpdateComponentDesigner rebuilds it and
		/// IChartComponent.GetComponentInfo returns this same list object.
		/// </summary>
		ArrayList propsToRemove = new ArrayList();

		/// <summary>
		/// World transform handed to the renderer's 3D device before every draw. The ChartType
		/// setter resets it and, for the two stacked 3D types, shrinks one axis to a quarter.
		/// </summary>
		private Matrix3D stackXform = new Matrix3D();

		ChartCore chartCore;
		ChartLayer chartLayer;
		TitleLayer titleLayer;
		BorderLayer borderLayer;
		AdornmentLayer adornmentLayer;

		/// <summary>
		/// Chart type as last set through the ChartType property. GetChartTypePreCore reads it
		/// before chartCore exists, and UpdateComponentDesigner reads its name to pick the visible
		/// properties.
		/// </summary>
		ChartType chartType = 0;

		#endregion Variables related to classic frontend persisted properties

		#region Variables related to mostly backend persisted properties

		BorderAppearance borderAppearance;
		/// <summary>
		/// Indexed by (int)TitleLocation; the four slots are filled for Top, Left, Right and Bottom
		/// in CreateAppearanceObjects.
		/// </summary>
		TitleAppearance[] titleAppearance = new TitleAppearance[4];
		LegendAppearance legendAppearance;
		ColorAppearance colorAppearance;
		ChartGridAppearance gridAppearance;
		/// <summary>
		/// One slot per ChartType value, indexed by (int)ChartType. The length is the count of enum
		/// values, so the indexing relies on each value being below that count. Slots for types
		/// that CreateAppearanceObjects does not fill stay null.
		/// </summary>
		ChartTypeAppearance[] chartTypeAppearance = new ChartTypeAppearance[System.Enum.GetValues(typeof(ChartType)).Length];

		[EditorBrowsable( EditorBrowsableState.Never )]
		[Browsable( false )]
		public event InvalidDataEventHandler invalidData;
		DataAppearance dataAppearance;
		WebTooltipAppearance tooltipAppearance;
		View3DAppearance view3dAppearance;
		StackAppearance stackAppearance;
		DrillDownAppearance drillAppearance;

        WebEventAppearance webEventAppearance;

		/// <summary>
		/// Backing field of ImageUrl; Render assigns it the URL of the image it stores, depending
		/// on the deployment scenario.
		/// </summary>
		string imgurl=null;

		string imagePipePageName=Infragistics.UltraChart.Resources.DefaultConstants.D_ImagePipeName;
        string default_path = "temp123.bmp";

		/// <summary>
		/// Pixel size used for every ordinary draw. The Width and Height setters write these,
		/// Render and SaveTo pass them to the core, and printing restores the core to them
		/// afterwards.
		/// </summary>
		int WidthInPix = Infragistics.UltraChart.Resources.DefaultConstants.D_ChartSize.Width;
		int HeightInPix = Infragistics.UltraChart.Resources.DefaultConstants.D_ChartSize.Height;

		#endregion Variables related to mostly backend persisted properties

		#region Variables related to JavaScript

		string scriptURLpath=Infragistics.UltraChart.Resources.DefaultConstants.D_JavaScriptFileName4;
		bool javaScriptEnabled=Infragistics.UltraChart.Resources.DefaultConstants.D_JavaScriptEnabled;
        /// <summary>
        /// Kept exactly as assigned through UserLayerIndex; a null assignment leaves the previous
        /// array in place.
        /// </summary>
        string[] userLayerIndex;
		#endregion Variables related to JavaScript

		#region Chart images path and Scroll Bar

		private string mChartImagesPath = "ChartImages";
		private Infragistics.UltraChart.Render.ChartRender renderCS;
        // renderAI is the ActiveImage render surface used to build the client side image map.
        private Infragistics.UltraChart.Render.ActiveImage.ActiveImageRender renderAI ; 

        /// <summary>
        /// Image map rebuilt on every Render: cleared first, filled by renderAI, then walked by
        /// GetLayerTooltipData and GetLayerEventData and written out as HTML.
        /// </summary>
        private CIMMap map = new CIMMap( );

		/// <summary>
		/// Answers IChartComponent.ChartType. CreateChart first points it at the field and switches
		/// it to the core once the core has been built.
		/// </summary>
		private ChartTypeAccessor getChartType;
		private delegate ChartType ChartTypeAccessor();

		private bool mEnableScrollBar = false;

		#endregion Chart images path and Scroll Bar

		#region Crosshair

        private bool crosshair = false;
		private Color crosshairColor = Color.Blue;

		#endregion Crosshair

		#region Variables associated with the backgroudn image

		string backgroundImageFilename = "";

		#endregion Variables associated with the backgroudn image

        /// <summary>
        /// Last level passed to IChartComponent.Invalidate outside initialization; HEAVY and MEDIUM
        /// are only recorded, other levels also mark the core dirty.
        /// </summary>
        private CacheLevel cacheLevel;

        // Allows the control to behave as if it were running in design mode.
        private bool _ForceDesignMode = false;

        /// <summary>
        /// Decides where Render stores the rendered images (files, or session state read back
        /// through the image pipe page) and which URLs it writes for them.
        /// </summary>
        private WebDeploymentScenario deploymentScenario;

		#region Variables related to events

		public delegate void ChartTypeChangedEventHandler(Object sender, EventArgs e);
		/// <summary>
		/// Raised at the end of the ChartType setter; handlers are added and removed by name
		/// through IChartComponent.Subscribe.
		/// </summary>
		private event ChartTypeChangedEventHandler ChartTypeChanged;

		#endregion Variables related to events
		#endregion All Variables

		#region Constructor

        /// <summary>
        /// Both constructors funnel into CreateChart, which validates the license and builds the
        /// whole chart; this overload sets ID first so it is in place during construction.
        /// </summary>
        public UltraChart( string ID )
		{
            filterDoc = null;

            this.ID = ID;
            CreateChart( );
		}

		public UltraChart()
		{
            filterDoc = null;

            CreateChart( );
		}

		#endregion // Constructor

		#region Design time html

		/// <summary>
		/// Returns the html used to display the chart at design time.
		/// </summary>
		public string GetDesignTimeHtml()
		{
			// Forcing design mode makes IsDesignMode return true while SaveTo draws; the flag is
			// cleared again on both the error path and the success path.
			ForceDesignMode = true;
			string html = "<!-- error generating design time html -->";
			string tempFile = System.IO.Path.GetTempFileName();
			string style = "";

			// Each style entry becomes "key:value; ", so width 300px and border-style solid give
			// "width:300px; border-style:solid; ", which the img tag reuses.
			foreach ( string key in base.Style.Keys )
				style += key + ":" + base.Style[key] + "; ";

			// A drawing or file failure is not thrown to the designer: the exception message and
			// stack trace are returned as the HTML text instead of an image.
			try
			{
				SaveTo( tempFile, ImageFormat.Png );
			}
			catch ( Exception ex )
			{
				ForceDesignMode = false;
				return "Exception: " + ex.Message + " @" + ex.StackTrace;
			}

			tempFile = "/" + tempFile;
			tempFile = "/" + tempFile;
			// The image is shown from the temporary PNG file through a file URL, carrying the
			// control's own style so it occupies the same box.
			html = "<img src=\"file:" + tempFile + "\" style=\"" + style + "\">";
			ForceDesignMode = false;
			return html;
		}

		#endregion Design time html

		#region Presets

		/// <summary>
		/// Reads the preset mask from a resource embedded in this assembly and caches it. A missing
		/// resource returns null, and a parse error is swallowed, so filterDoc stays null and the
		/// next access tries the read again.
		/// </summary>
		XmlDocument ISupportPresetSerialization.FilterDocument
		{
			get
			{
				if ( null != filterDoc )
					return filterDoc;

				XmlDocument doc = null;
				Stream stream = null;
				XmlTextReader reader = null;

				try
				{
					stream = typeof( UltraChart ).Assembly.GetManifestResourceStream( "Infragistics.WebUI.UltraWebChart.UltraChartPresetMask.xml" );
					if ( null == stream )
						return null;

					reader = new XmlTextReader( stream );
					// A null resolver stops the reader from fetching any external DTD or entity
					// the resource might reference.
					reader.XmlResolver = null;

					doc = new XmlDocument();
					doc.Load( reader );

					filterDoc = doc;
				}
				catch ( Exception )
				{
				}
				finally
				{
					// The finally block closes the reader and then the stream whether the load
					// succeeded, failed or returned early.
					if ( null != reader )
						reader.Close();
					reader = null;

					if ( null != stream )
						stream.Close();
					stream = null;
				}

				return filterDoc;
			}
		}

		/// <summary>
		/// The SavePreset overloads hand this control and the target to Serializer, which writes a
		/// preset; the LoadPreset overloads read one back, passing the reset flag through
		/// unchanged.
		/// </summary>
		public void SavePreset( string filePath, string name, string desc, PresetType presetType )
		{
			Serializer.SavePreset( this, filePath, name, desc, presetType );
		}

		public void SavePreset( TextWriter xtw, string name, string desc, PresetType presetType )
		{
			Serializer.SavePreset( this, xtw, name, desc, presetType );
		}

		public void SavePreset( Stream stream, string name, string desc, PresetType presetType )
		{
			Serializer.SavePreset( this, stream, name, desc, presetType );
		}

		public void LoadPreset( string filePath, bool reset )
		{
			Serializer.LoadPreset( this, filePath, reset );
		}

		public void LoadPreset( Stream xtw, bool reset )
		{
			Serializer.LoadPreset( this, xtw, reset );
		}

		public void LoadPreset( TextReader xtw, bool reset )
		{
			Serializer.LoadPreset( this, xtw, reset );
		}

		#endregion Presets

		#region BeginInit / EndInit

		/// <summary>
		/// BeginInit and EndInit bracket batch setup so property changes made in between do not
		/// each invalidate the chart.
		/// </summary>
		public void BeginInit()
		{
			_ChartInitilizing = true;
		}

		/// <summary>
		/// The flag must be cleared before the Invalidate call, because Invalidate returns without
		/// doing anything while it is set; one LIGHT invalidation then covers all changes made
		/// during initialization.
		/// </summary>
		public void EndInit()
		{
			_ChartInitilizing = false;
			((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
		}

		#endregion BeginInit / EndInit

		#region CreateChart

        private void CreateChart( )
        {
            // LicenseManager.Validate throws a LicenseException when no valid license is granted,
            // so construction stops before any chart object is built.
            license = (UltraLicense)LicenseManager.Validate( typeof( UltraChart ), this );

			// The appearance objects receive this control before chartCore is assigned; pointing
			// the accessor at the field lets IChartComponent.ChartType answer during that window
			// without touching a null core.
			getChartType = new ChartTypeAccessor(GetChartTypePreCore);
			CreateAppearanceObjects();

            chartCore = new ChartCore( this );
            renderAI = new ActiveImageRender( this, chartCore );

			// From here on the chart type is read from the core, which the ChartType setter keeps
			// in step with the field.
			getChartType = new ChartTypeAccessor(GetChartTypePostCore);
            dvs = new UltraWebChartDVS();
            // Set size
            chartCore.SetSize(WidthInPix, HeightInPix);

			// Initialize the environment
            chartCore.Environment[ "WEB_VERSION" ] = "5.0";

			String versionType = "";
			versionType += "RELEASE ";
			versionType += "GAC_ABLE ";
            chartCore.Environment[ "VERSION_TYPE" ] = versionType;

            // Create ChartRender object
			renderCS = new ChartRender(this);

            // Get Layers
			chartLayer = chartCore.GetChartLayer();
			titleLayer = chartCore.GetTitleLayer();
			borderLayer = chartCore.GetBorderLayer();
			adornmentLayer = chartCore.GetAdornmentLayer();

            // Set the visibility of the chart types
            UpdateComponentDesigner();

			Infragistics.UltraChart.Data.ArrayToChartAdapter arrayAdapter = new Infragistics.UltraChart.Data.ArrayToChartAdapter(new double[] { 1d, 2d });
			Infragistics.UltraChart.Render.ActiveImage.CIMMap map = new Infragistics.UltraChart.Render.ActiveImage.CIMMap();

			// Starts the stack transform from its reset state; the ChartType setter resets it the
			// same way before applying any scale.
			stackXform.unit();
            deploymentScenario = new WebDeploymentScenario( this );

			// Y axis labels default to horizontal text.
			Axis.Y.Labels.Orientation = TextOrientation.Horizontal;
        }

        /// <summary>
        /// Accessor used only until the core exists; returns the field set by the ChartType
        /// property.
        /// </summary>
        private ChartType GetChartTypePreCore( )
		{
			return chartType;
		}

        /// <summary>
        /// Accessor used once the core exists; returns the type the core is actually drawing.
        /// </summary>
        private ChartType GetChartTypePostCore( )
		{
			return chartCore.ChartType;
		}

		/// <summary>
		/// Builds every appearance object with this control as owner. It runs from CreateChart
		/// before chartCore exists, so nothing here may depend on the core.
		/// </summary>
		private void CreateAppearanceObjects()
		{
			// Initialize the chart type objects.
			stackAppearance = new StackAppearance(this);
			borderAppearance = new BorderAppearance(this);
			gridAppearance = new ChartGridAppearance(this);
			legendAppearance = new LegendAppearance(this);
			colorAppearance = new ColorAppearance(this);
			view3dAppearance = new View3DAppearance(this);
			// Each title gets its location and text orientation: top and bottom run horizontally,
			// the left title faces left and the right title faces right.
			titleAppearance[(int)TitleLocation.Top] = new TitleAppearance( this, TitleLocation.Top, TextOrientation.Horizontal );
			titleAppearance[(int)TitleLocation.Left] = new TitleAppearance( this, TitleLocation.Left, TextOrientation.VerticalLeftFacing );
			titleAppearance[(int)TitleLocation.Right] = new TitleAppearance( this, TitleLocation.Right, TextOrientation.VerticalRightFacing );
			titleAppearance[(int)TitleLocation.Bottom] = new TitleAppearance( this, TitleLocation.Bottom, TextOrientation.Horizontal );
			dataAppearance = new DataAppearance(this);
			tooltipAppearance = new WebTooltipAppearance(this);

			// *** Initialize chartTypeApperances
			chartTypeAppearance[(int)ChartType.LineChart] = new LineChartAppearance(this);
			chartTypeAppearance[(int)ChartType.ScatterChart] = new ScatterChartAppearance(this);
			chartTypeAppearance[(int)ChartType.BarChart] = new BarChartAppearance(this);
			chartTypeAppearance[(int)ChartType.ColumnChart] = new ColumnChartAppearance(this);
			chartTypeAppearance[(int)ChartType.BubbleChart] = new BubbleChartAppearance(this);
			chartTypeAppearance[(int)ChartType.AreaChart] = new AreaChartAppearance(this);
			chartTypeAppearance[(int)ChartType.HeatMapChart] = new HeatMapChartAppearance(this);
			chartTypeAppearance[(int)ChartType.HeatMapChart3D] = new HeatMapChartAppearance(this);
			chartTypeAppearance[(int)ChartType.ColumnLineChart] = new ColumnLineChartAppearance(this);
			chartTypeAppearance[(int)ChartType.ScatterLineChart] = new ScatterLineAppearance(this);
			chartTypeAppearance[(int)ChartType.PieChart] = new PieChartAppearance(this);
			chartTypeAppearance[(int)ChartType.RadarChart] = new RadarChartAppearance(this);
			chartTypeAppearance[(int)ChartType.DoughnutChart] = new DoughnutChartAppearance(this);
			chartTypeAppearance[(int)ChartType.SplineChart] = new SplineChartAppearance(this);
			chartTypeAppearance[(int)ChartType.SplineAreaChart] = new SplineAreaChartAppearance(this);
			chartTypeAppearance[(int)ChartType.CandleChart] = new CandleChartAppearance(this);
			chartTypeAppearance[(int)ChartType.BarChart3D] = new BarChart3DAppearance(this);
			chartTypeAppearance[(int)ChartType.ColumnChart3D] = new ColumnChart3DAppearance(this);
			chartTypeAppearance[(int)ChartType.SplineChart] = new SplineChartAppearance(this);

			drillAppearance = new DrillDownAppearance(this);
			// The client event object is built without an owner; the ClientSideEvents setter
			// likewise replaces null with a fresh one, so Render can always read its handler
			// strings.
			webEventAppearance = new WebEventAppearance();
		}
        #endregion CreateChart

		#region Virtual Functions

		/// <summary>
		/// The snapshot is taken before base.OnInit and before view state is loaded, so it holds
		/// the values declared in markup; SaveViewState later stores only what differs from them.
		/// </summary>
		protected override void OnInit(EventArgs evt)
		{
            // Take a snapshot of the chart once it is initialized so that we can
            // keep around the default values.
            //
            if ( this.EnableViewState )
                dvs.TakeSnapshotOfState( this );

            base.OnInit( evt );
        }

        /// <summary>
        /// State is applied only when view state is enabled; the saved object is the change set
        /// that SaveViewState produced through dvs, read here as a Hashtable.
        /// </summary>
        protected override void LoadViewState( object state )
        {
            if ( this.EnableViewState )
            {
                loadedViewState = (Hashtable)state;

                // Set the old information that is needed for some operations that cannot be peformed during a 
                // post-back event.
                oldChartType = ChartType;
                oldAxisLabel = Axis.X.Labels.ItemFormatString;

                isLoaded = true;
                dvs.LoadViewState( this, state );
            }
        }

        /// <summary>
        /// Returns null when view state is off, so nothing is saved for this control.
        /// </summary>
        protected override object SaveViewState()
        {
            object changes = null;

            if ( this.EnableViewState )
                changes = dvs.GetChangesSinceLastSnapshot( this );

            return changes;
        }
        #endregion Virtual Fuctions

        #region UpdateComponentDesigner

        /// <summary>
        /// Update what is displayed on the designer.
        /// </summary>
        private void UpdateComponentDesigner()
        {
            // Starts with every ChartType name plus "StackChart", then removes the names that must
            // stay visible. Example: StackBarChart contains "stack" and "bar", so StackChart,
            // BarChart and StackBarChart itself are taken out of the hide list.
            propsToRemove.Clear();
            propsToRemove.AddRange(System.Enum.GetNames(typeof(ChartType)));
            propsToRemove.Add("StackChart");

            string chart = chartType.ToString();
            if (chart.ToLower().IndexOf("stack") > -1)
            {
                propsToRemove.Remove("StackChart");
                if (chart.ToLower().IndexOf("bar") > -1)
                    propsToRemove.Remove("BarChart");
                else if (chart.ToLower().IndexOf("column") > -1)
                    propsToRemove.Remove("ColumnChart");
            }

            // Stacked area and line charts also keep the line chart settings visible.
            // ArrayList.Remove ignores a name that is not in the list, so removing a missing name
            // is harmless.
            if (chartType == ChartType.StackAreaChart || chartType == ChartType.StackLineChart)
            {
                propsToRemove.Remove("LineChart");
                propsToRemove.Remove("TimeAxisStyle");
            }

            // Leave the selected chart type (this is done because we don't want to refresh the
            // component designer when the user makes a selection).
            propsToRemove.Remove(chart);

            // Refresh the current settings of the Tree View
            TypeDescriptor.Refresh(this);
        }
        #endregion UpdateComponentDesigner

        #region Printing the Chart

        /// <summary>
        /// Print the chart to the default printer.
        /// </summary>
        public void PrintChart()
		{
			// Null printer and page settings leave the PrintDocument defaults, which target the
			// default printer.
			PrintChart( null, null );
		}


		/// <summary>
		/// Prints the chart to a specific printer.
		/// </summary>
        /// <param name="printer">PrinterSettings. Specifies the printer settings.</param>
        /// <param name="page">PageSettings. Specifies the page settings.</param>
		public void PrintChart( PrinterSettings printer, PageSettings page )
		{
			try
			{
				PrintDocument document = new PrintDocument();

				if ( printer != null )
					document.PrinterSettings = printer;

				if ( page != null )
					document.DefaultPageSettings = page;

				// The handler draws the whole chart on a single page.
				document.PrintPage += new PrintPageEventHandler( Chart_PrintPage );
				document.Print();
			}
			catch ( Exception ex )
			{
				throw( ex );
			}
		}


        /// <summary>
        /// Draws the chart at the page's margin size, then sets the core back to the control size.
        /// Example: margins of 650 by 900 and a 400 by 250 chart give a scene built at 650 by 900,
        /// copied pixel for pixel into the margin rectangle, then a core resized to 400 by 250.
        /// </summary>
        private void Chart_PrintPage( object sender, PrintPageEventArgs ev )
        {
			Graphics graphics = ev.Graphics;
			
			Size originalSize = new Size( WidthInPix, HeightInPix );
			int newWidth = ev.MarginBounds.Width;
			int newHeight = ev.MarginBounds.Height;

			chartCore.SetSize( newWidth, newHeight );
			chartCore.DrawChart();
                
			// White background and the stack transform are set before each render, the same way
			// SaveTo and Render do.
			renderCS.BackColor = Color.White;
			renderCS.device3d.WorldTransform = stackXform;
			renderCS.RenderChart(chartCore.SceneGraph, newWidth, newHeight);
			Bitmap img = renderCS.GetImage(  );

			graphics.DrawImage( img, ev.MarginBounds , 0, 0, newWidth, newHeight, GraphicsUnit.Pixel );

			// Restores the core to the control's own pixel size so later renders are not drawn at
			// page size.
			chartCore.SetSize( originalSize.Width, originalSize.Height );

			// One page only; the print job ends after this handler.
			ev.HasMorePages = false;

       }
        #endregion // Printing the Chart

		#region ChartImagesPath

		/// <summary>
		/// Folder used by Render for the crosshair image URL ({$crossUrl}) and for the {$imageUrl}
		/// token.
		/// </summary>
		[LocalizedCategory("SR_1")]
		[LocalizedDescription("SR_51")]
		public string ChartImagesPath
		{
			get {return mChartImagesPath;}
			set
			{
				mChartImagesPath = value;
			}
		}

		protected bool ShouldSerializeChartImagesPath()
		{
			// Serialized only when it differs from "ChartImages"; the comparison is case
			// sensitive, so "chartimages" is written out.
			return !mChartImagesPath.Equals( "ChartImages" );
		}

		public void ResetChartImagesPath()
		{
			ChartImagesPath = "ChartImages";
		}

		#endregion ChartImagesPath

		#region EnableScrollBar

		// Enable ScrollBar
		[LocalizedCategory("SR_1")]
		[LocalizedDescription("SR_43")]
		public bool EnableScrollBar
		{
			// Render takes the scrolling template only when this is true and the chart type's
			// scroll type is below 3.
			get {return mEnableScrollBar;}
			set
			{
				mEnableScrollBar = value;
			}
		}

		public void ResetEnableScrollBar()
		{
			mEnableScrollBar = false;
		}

		#endregion EnableScrollBar

		#region JavaScriptFileName

		/// <summary>
		/// Specifies the url to the JavaScript file that is used for
		/// enabling the intearive feature like tooltips, crosshair,
		/// etc...
		/// </summary>
		[LocalizedCategory("LC_JavaScript")]
		[LocalizedDescription("SR_2")]		
		public string JavaScriptFileName
		{		
			// OnPreRender takes the part of this URL up to and including the last slash as the
			// script directory.
			get
			{				
				return scriptURLpath;
			}

			set
			{
				scriptURLpath = value;
			}
		}
		#endregion JavaScriptFileName
		#region JavaScriptEnabled

		/// <summary>
		/// When false, Render writes only a plain img tag and registers no startup script, and
		/// OnPreRender registers no script block.
		/// </summary>
		[DefaultValue( true )]
		public bool JavaScriptEnabled
		{
			get
			{
				return this.javaScriptEnabled;
			}

			set
			{
				javaScriptEnabled = value;
			}
		}

		#endregion JavaScriptEnabled

		#region ShouldSerializeJavaScriptEnabled, ShouldSerializeJavaScriptFileName, ResetJavaScriptEnabled, ResetJavaScriptFileName

		/// <summary>
		/// The property is written out only when it differs from the library's default script file
		/// name.
		/// </summary>
		protected bool ShouldSerializeJavaScriptFileName()
		{
			return JavaScriptFileName != Infragistics.UltraChart.Resources.DefaultConstants.D_JavaScriptFileName4;
		}

		protected bool ShouldSerializeJavaScriptEnabled()
		{
			return JavaScriptEnabled != Infragistics.UltraChart.Resources.DefaultConstants.D_JavaScriptEnabled;
		}

		public void ResetJavaScriptFileName()
		{
			JavaScriptFileName = Infragistics.UltraChart.Resources.DefaultConstants.D_JavaScriptFileName4;
		}

		public void ResetJavaScriptEnabled()
		{
			JavaScriptEnabled = Infragistics.UltraChart.Resources.DefaultConstants.D_JavaScriptEnabled;
		}

		#endregion ShouldSerializeJavaScriptEnabled, ShouldSerializeJavaScriptFileName, ResetJavaScriptEnabled, ResetJavaScriptFileName

		#region ImageUrl

		/// <summary>
		/// This is the name of the dynamically generated image file. The control automatically 
		/// generates the image file and assigns that file path to this property, that is how 
		/// the consumer can access and programmatically persite the image.
		/// </summary>
		[Browsable( false )]
        [EditorBrowsable( EditorBrowsableState.Never )]
		public string ImageUrl
		{
			// Render overwrites this for file system images and for scrolling session images;
			// assigning it has no effect on drawing.
			get
			{
				return imgurl;
			}
			set
			{
				imgurl = value;
			}
		}
		
		#endregion ImageUrl

		#region ClientSideEvents

		/// <summary>
		/// Object used to access the client side events (javascript events)
		/// wired up on the client.
		/// </summary>
		[ LocalizedCategory("LC_Behavior")
        , LocalizedDescription("SR_3")
		, TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))
		, DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		, PersistenceMode(PersistenceMode.InnerProperty)
		]		
		public WebEventAppearance ClientSideEvents
		{
			get
			{
				return webEventAppearance;
			}
			// Null is replaced by an empty event object, so ResetClientSideEvents clears every
			// handler and Render never meets a null object.
			set
			{
				if ( null == value )
					value = new WebEventAppearance();

				webEventAppearance = value;
			}
		}

		protected bool ShouldSerializeClientSideEvents()
		{
			// Also decides RenderActiveImage: any configured client event forces the image map to
			// be built even when tooltips and server clicks are off.
			return webEventAppearance.ShouldSerialize();
		}

		public void ResetClientSideEvents()
		{
			ClientSideEvents = null;
		}

		/// <summary>
		/// Method of the IGetClientSideEvents that returns an instance of the WebEventAppearance
		/// class containing client side event wireups if any.
		/// </summary>
		/// <returns>An intance of the WebEventAppearance.</returns>
		public object GetClientSideEvents()
		{
			// The returned object is the same instance exposed by ClientSideEvents.
			return this.webEventAppearance;
		}
		#endregion ClientSideEvents

		#region GetClientSideControlName

		/// <summary>
		/// Method of the IGetClientSideEvents to retrieve the Client Side control name when rendering
		/// a postback link.
		/// </summary>
		/// <returns>A Client Side name for the control.</returns>
		public string GetClientSideControlName( )
		{
			// Returns ID, the same name Render uses as prefix for the listener code, the startup
			// Initialize call and the image map element.
			return this.ID;
		}
		#endregion GetClientSideControlName

		#region Tooltip formatting

		/// <summary>
		/// For 3D heat maps the primitive's values are, in order, inner right, outer right, inner
		/// left and outer left, and at least four entries are expected. A null value cuts its token
		/// out of the format, from "&lt;" to the first "&gt;", so a value left in the environment
		/// by an earlier primitive is not shown. DATA_VALUE takes the inner left value.
		/// </summary>
		private string DrawHeatMap3DSpecificToolTips( string toolTipFormatString, Primitive highlightPrimitive )
		{
			object[] values = (object[])highlightPrimitive.Value;
			int start = 0;
			int end = 0;
			string token = "";

			// Example: format "In: <DATA_VALUE_INNERRIGHT:0.0> Out: <DATA_VALUE_OUTERRIGHT>" with
			// values[0] null loses the token "<DATA_VALUE_INNERRIGHT:0.0>"; Replace removes every
			// copy of that exact token.
			if ( null == values[0] )
			{
				start = toolTipFormatString.IndexOf( "<DATA_VALUE_INNERRIGHT" );
				if ( start > -1 )
				{
					end = toolTipFormatString.IndexOf( ">", start );
					token = toolTipFormatString.Substring( start, end - start + 1 );
					toolTipFormatString = toolTipFormatString.Replace( token, "" );
				}
			}
			else
				chartCore.Environment[ Infragistics.UltraChart.Resources.DefaultConstants.ENV_DATA_VALUE_INNERRIGHT ] = values[0];

			if ( null == values[1] )
			{
				start = toolTipFormatString.IndexOf( "<DATA_VALUE_OUTERRIGHT" );
				if ( start > -1 )
				{
					end = toolTipFormatString.IndexOf( ">", start );
					token = toolTipFormatString.Substring( start, end - start + 1 );
					toolTipFormatString = toolTipFormatString.Replace( token, "" );
				}
			}
			else
				chartCore.Environment[ Infragistics.UltraChart.Resources.DefaultConstants.ENV_DATA_VALUE_OUTERRIGHT ] = values[1];

			if ( null == values[2] )
			{
				start = toolTipFormatString.IndexOf( "<DATA_VALUE_INNERLEFT" );
				if ( start > -1 )
				{
					end = toolTipFormatString.IndexOf( ">", start );
					token = toolTipFormatString.Substring( start, end - start + 1 );
					toolTipFormatString = toolTipFormatString.Replace( token, "" );
				}
			}
			else
				chartCore.Environment[ Infragistics.UltraChart.Resources.DefaultConstants.ENV_DATA_VALUE_INNERLEFT ] = values[2];

			if ( null == values[3] )
			{
				start = toolTipFormatString.IndexOf( "<DATA_VALUE_OUTERLEFT" );
				if ( start > -1 )
				{
					end = toolTipFormatString.IndexOf( ">", start );
					token = toolTipFormatString.Substring( start, end - start + 1 );
					toolTipFormatString = toolTipFormatString.Replace( token, "" );
				}
			}
			else
				chartCore.Environment[ Infragistics.UltraChart.Resources.DefaultConstants.ENV_DATA_VALUE_OUTERLEFT ] = values[3];

			// DATA_VALUE is set from the inner left entry even when that entry is null.
			chartCore.Environment[ Infragistics.UltraChart.Resources.DefaultConstants.ENV_DATA_VALUE ] = values[2];
			return toolTipFormatString;
		}

		/// <summary>
		/// Scatter points carry X at index 0 and Y at index 1; the format string itself is returned
		/// unchanged.
		/// </summary>
		private string DrawScatterSpecificToolTips( string toolTipFormatString, Primitive highlightPrimitive )
		{
			object[] values = (object[])highlightPrimitive.Value;
			chartCore.Environment[ Infragistics.UltraChart.Resources.DefaultConstants.ENV_DATA_VALUE_X ] = values[0];
			chartCore.Environment[ Infragistics.UltraChart.Resources.DefaultConstants.ENV_DATA_VALUE_Y ] = values[1];
			return toolTipFormatString;
		}

		/// <summary>
		/// Bubble points carry X, Y and radius at indexes 0, 1 and 2; DATA_VALUE also shows the
		/// radius.
		/// </summary>
		private string DrawBubbleSpecificToolTips( string toolTipFormatString, Primitive highlightPrimitive )
		{
			object[] values = (object[])highlightPrimitive.Value;
			chartCore.Environment[ Infragistics.UltraChart.Resources.DefaultConstants.ENV_DATA_VALUE_X ] = values[0];
			chartCore.Environment[ Infragistics.UltraChart.Resources.DefaultConstants.ENV_DATA_VALUE_RADIUS ] = values[2];
			chartCore.Environment[ Infragistics.UltraChart.Resources.DefaultConstants.ENV_DATA_VALUE_Y ] = values[1];
			chartCore.Environment[ Infragistics.UltraChart.Resources.DefaultConstants.ENV_DATA_VALUE ] = values[2];
			return toolTipFormatString;
		}

		/// <summary>
		/// Area values are left neighbour, own value and right neighbour at indexes 0, 1 and 2. A
		/// null array yields an empty string, so the primitive gets empty tooltip text.
		/// </summary>
		private string DrawAreaSpecificToolTips( string toolTipFormatString, Primitive highlightPrimitive )
		{
			object[] values = (object[])highlightPrimitive.Value;
			if ( null == values )
				return "";

			int start = 0;
			int end = 0;
			string token = "";

			if ( null == values[0] )
			{
				start = toolTipFormatString.IndexOf( "<DATA_VALUE_LEFT" );
				if ( start > -1 )
				{
					end = toolTipFormatString.IndexOf( ">", start );
					token = toolTipFormatString.Substring( start, end - start + 1 );
					toolTipFormatString = toolTipFormatString.Replace( token, "" );
				}
			}
			else
				chartCore.Environment[ Infragistics.UltraChart.Resources.DefaultConstants.ENV_DATA_VALUE_LEFT ] = values[0];

			// Same token removal as for the left value; DATA_VALUE below always takes the middle
			// entry.
			if ( null == values[2] )
			{
				start = toolTipFormatString.IndexOf( "<DATA_VALUE_RIGHT" );
				if ( start > -1 )
				{
					end = toolTipFormatString.IndexOf( ">", start );
					token = toolTipFormatString.Substring( start, end - start + 1 );
					toolTipFormatString = toolTipFormatString.Replace( token, "" );
				}
			}
			else
				chartCore.Environment[ Infragistics.UltraChart.Resources.DefaultConstants.ENV_DATA_VALUE_RIGHT ] = values[2];

			chartCore.Environment[ Infragistics.UltraChart.Resources.DefaultConstants.ENV_DATA_VALUE ] = values[1];
			return toolTipFormatString;
		}

		/// <summary>
		/// 3D area values are left at index 0 and right at index 1, and DATA_VALUE takes the left
		/// one; a null entry removes its token so a stale value is not shown.
		/// </summary>
		private string DrawArea3DSpecificToolTips( string toolTipFormatString, Primitive highlightPrimitive )
		{
			object[] values = (object[])highlightPrimitive.Value;
			int start = 0;
			int end = 0;
			string token = "";

			if ( null == values[0] )
			{
				start = toolTipFormatString.IndexOf( "<DATA_VALUE_LEFT" );
				if ( start > -1 )
				{
					end = toolTipFormatString.IndexOf( ">", start );
					token = toolTipFormatString.Substring( start, end - start + 1 );
					toolTipFormatString = toolTipFormatString.Replace( token, "" );
				}
			}
			else
				chartCore.Environment[ Infragistics.UltraChart.Resources.DefaultConstants.ENV_DATA_VALUE_LEFT ] = values[0];

			if ( null == values[1] )
			{
				start = toolTipFormatString.IndexOf( "<DATA_VALUE_RIGHT" );
				if ( start > -1 )
				{
					end = toolTipFormatString.IndexOf( ">", start );
					token = toolTipFormatString.Substring( start, end - start + 1 );
					toolTipFormatString = toolTipFormatString.Replace( token, "" );
				}
			}
			else
				chartCore.Environment[ Infragistics.UltraChart.Resources.DefaultConstants.ENV_DATA_VALUE_RIGHT ] = values[1];

			chartCore.Environment[ Infragistics.UltraChart.Resources.DefaultConstants.ENV_DATA_VALUE ] = values[0];
			return toolTipFormatString;
		}

		/// <summary>
		/// Heat map cells carry four corner values: top left, top right, bottom left and bottom
		/// right at indexes 0 to 3. Null corners lose their token; DATA_VALUE takes the top left
		/// corner.
		/// </summary>
		private string DrawHeatMapSpecificToolTips( string toolTipFormatString, Primitive highlightPrimitive )
		{
			object[] values = (object[])highlightPrimitive.Value;
			int start = 0;
			int end = 0;
			string token = "";

			if ( null == values[0] )
			{
				start = toolTipFormatString.IndexOf( "<DATA_VALUE_TOPLEFT" );
				if ( start > -1 )
				{
					end = toolTipFormatString.IndexOf( ">", start );
					token = toolTipFormatString.Substring( start, end - start + 1 );
					toolTipFormatString = toolTipFormatString.Replace( token, "" );
				}
			}
			else
				chartCore.Environment[ Infragistics.UltraChart.Resources.DefaultConstants.ENV_DATA_VALUE_TOPLEFT ] = values[0];

			if ( null == values[1] )
			{
				start = toolTipFormatString.IndexOf( "<DATA_VALUE_TOPRIGHT" );
				if ( start > -1 )
				{
					end = toolTipFormatString.IndexOf( ">", start );
					token = toolTipFormatString.Substring( start, end - start + 1 );
					toolTipFormatString = toolTipFormatString.Replace( token, "" );
				}
			}
			else
				chartCore.Environment[ Infragistics.UltraChart.Resources.DefaultConstants.ENV_DATA_VALUE_TOPRIGHT ] = values[1];

			if ( null == values[2] )
			{
				start = toolTipFormatString.IndexOf( "<DATA_VALUE_BOTTOMLEFT" );
				if ( start > -1 )
				{
					end = toolTipFormatString.IndexOf( ">", start );
					token = toolTipFormatString.Substring( start, end - start + 1 );
					toolTipFormatString = toolTipFormatString.Replace( token, "" );
				}
			}
			else
				chartCore.Environment[ Infragistics.UltraChart.Resources.DefaultConstants.ENV_DATA_VALUE_BOTTOMLEFT ] = values[2];

			if ( null == values[3] )
			{
				start = toolTipFormatString.IndexOf( "<DATA_VALUE_BOTTOMRIGHT" );
				if ( start > -1 )
				{
					end = toolTipFormatString.IndexOf( ">", start );
					token = toolTipFormatString.Substring( start, end - start + 1 );
					toolTipFormatString = toolTipFormatString.Replace( token, "" );
				}
			}
			else
				chartCore.Environment[ Infragistics.UltraChart.Resources.DefaultConstants.ENV_DATA_VALUE_BOTTOMRIGHT ] = values[3];

			chartCore.Environment[ Infragistics.UltraChart.Resources.DefaultConstants.ENV_DATA_VALUE ] = values[0];
			return toolTipFormatString;
		}

		/// <summary>
		/// Expands the first "&lt;DATA_VALUE" token into a list of every value folded into the
		/// others slice. Pie and doughnut read the list from PieLayer, anything else is cast to
		/// Pie3DLayer. The caller checks that the token exists; the token runs to the first "&gt;"
		/// after it.
		/// </summary>
		protected string DoMultiValueLabellingForPieChartsToolTips( string toolTipFormatString )
		{
			ArrayList othersValues;

			if ( chartCore.ChartType == ChartType.PieChart || chartCore.ChartType == ChartType.DoughnutChart )
			{
				PieLayer pieLayer = (PieLayer)chartCore.GetChartLayer();
				othersValues = pieLayer.GetOthersListValue();
			}
			else
			{
				Pie3DLayer pie3DLayer = (Pie3DLayer)chartCore.GetChartLayer();
				othersValues = pie3DLayer.GetOthersListValue();
			}

			string labels = "";
			if ( null != othersValues && othersValues.Count > 0 )
			{
				IEnumerator enumerator = othersValues.GetEnumerator();
				int start = toolTipFormatString.IndexOf( "<DATA_VALUE" );
				int end = toolTipFormatString.IndexOf( ">", start );
				string token = toolTipFormatString.Substring( start, end - start + 1 );

				// Example: others values 3 and 4.5 with token "<DATA_VALUE:0.0>" format each value
				// through the same token, building "3.0, 4.5, " before the trailing separator is
				// cut.
				while ( enumerator.MoveNext() )
				{
					chartCore.Environment[ Infragistics.UltraChart.Resources.DefaultConstants.ENV_DATA_VALUE ] = (double)enumerator.Current;
					labels = labels + LabelFormatter.replaceKeywords( chartCore.Environment, token ) + ", ";
				}

				// Drops the final ", " so the list ends on the last value.
				labels = labels.Remove( labels.Length - 2, 2 );
				toolTipFormatString = toolTipFormatString.Replace( token, labels );
			}

			return toolTipFormatString;
		}

		/// <summary>
		/// Starts from the Tooltips format string, lets the chart type add its own keywords or trim
		/// tokens, then has LabelFormatter fill every keyword from the environment. Types without a
		/// case use the format as is with the common keywords only.
		/// </summary>
		private string GetChartSpecificTooltipFormat( ChartType chart, Primitive prim )
		{
			string format = tooltipAppearance.FormatString;

			switch ( chart )
			{
				// For 2D pies the percent comes from the Wedge primitive, and a wedge whose value
				// equals the layer's others value gets the expanded value list.
				case ChartType.PieChart:
					chartCore.Environment[ Infragistics.UltraChart.Resources.DefaultConstants.ENV_PERCENT_VALUE ] = ((Wedge)prim).Percent;
					if ( format.IndexOf( "<DATA_VALUE" ) != -1 && ((PieLayer)chartCore.GetChartLayer()).GetOthersValue() == (double)prim.Value )
						format = DoMultiValueLabellingForPieChartsToolTips( format );
					break;
				// Doughnuts go through PieLayer as well but set no percent keyword here.
				case ChartType.DoughnutChart:
					if ( format.IndexOf( "<DATA_VALUE" ) != -1 && ((PieLayer)chartCore.GetChartLayer()).GetOthersValue() == (double)prim.Value )
						format = DoMultiValueLabellingForPieChartsToolTips( format );
					break;
				// The 3D pie reads its percent and others value from the 3D wedge and layer types.
				case ChartType.PieChart3D:
					chartCore.Environment[ Infragistics.UltraChart.Resources.DefaultConstants.ENV_PERCENT_VALUE ] = ((Wedge3D)prim).Percent;
					if ( format.IndexOf( "<DATA_VALUE" ) != -1 && ((Pie3DLayer)chartCore.GetChartLayer()).GetOthersValue() == (double)prim.Value )
						format = DoMultiValueLabellingForPieChartsToolTips( format );
					break;
				case ChartType.ScatterChart:
					format = DrawScatterSpecificToolTips( format, prim );
					break;
				case ChartType.AreaChart:
				case ChartType.SplineAreaChart:
					format = DrawAreaSpecificToolTips( format, prim );
					break;
				case ChartType.AreaChart3D:
					format = DrawArea3DSpecificToolTips( format, prim );
					break;
				case ChartType.BubbleChart:
					format = DrawBubbleSpecificToolTips( format, prim );
					break;
				case ChartType.HeatMapChart:
					format = DrawHeatMapSpecificToolTips( format, prim );
					break;
				case ChartType.HeatMapChart3D:
					format = DrawHeatMap3DSpecificToolTips( format, prim );
					break;
			}

			return LabelFormatter.replaceKeywords( chartCore.Environment, format );
		}

		/// <summary>
		/// Puts the primitive's row, column and value and both labels into the environment, then
		/// formats. Labels are HTML encoded because the text ends up in HTML tooltip markup.
		/// </summary>
		private string TextifyTooltip( Primitive prim, ChartDataEventArgs arg )
		{
			chartCore.Environment[ "DATA_ROW" ] = prim.Row;
			chartCore.Environment[ "DATA_COLUMN" ] = prim.Column;
			chartCore.Environment[ "DATA_VALUE" ] = arg.DataValue;
			string rowLabel = HttpUtility.HtmlEncode( arg.RowLabel );
			string columnLabel = HttpUtility.HtmlEncode( arg.ColumnLabel );

			chartCore.Environment[ "ROW_LABEL" ] = rowLabel;
			chartCore.Environment[ "COLUMN_LABEL" ] = columnLabel;

			// With SwapRowsAndColumns on, the row label becomes SERIES_LABEL and the column label
			// ITEM_LABEL; otherwise the roles are reversed.
			if ( dataAppearance.SwapRowsAndColumns )
			{
				chartCore.Environment[ "SERIES_LABEL" ] = rowLabel;
				chartCore.Environment[ "ITEM_LABEL" ] = columnLabel;
			}
			else
			{
				chartCore.Environment[ "ITEM_LABEL" ] = rowLabel;
				chartCore.Environment[ "SERIES_LABEL" ] = columnLabel;
			}

			// Formatting uses the public ChartType, which reads the type from the core.
			return GetChartSpecificTooltipFormat( ChartType, prim );
		}

		/// <summary>
		/// Builds the script that declares TD, one entry per map shape whose primitive supports
		/// tooltips and has a value. Keys are layer ID, row and column joined by "_", so layer L1,
		/// row 2, column 3 gives TD["L1_2_3"].
		/// </summary>
		private string GetLayerTooltipData()
		{
			StringBuilder data = new StringBuilder( "var TD = new Array();\n" );
			int count = 0;

			for ( int index = 0; index < map.Count; index++ )
			{
				Primitive prim = (Primitive)((CIMShape)map[index]).Value;

				if ( null != prim && ( prim.Caps & PCaps.Tooltip ) != 0 && null != prim.Value )
				{
					count++;
					data.Append( "TD[\"" );
					data.Append( prim.Layer.LayerID );
					data.Append( "_" );
					data.Append( prim.Row );
					data.Append( "_" );
					data.Append( prim.Column );
					data.Append( "\"] = \"" );
					// "\r\n" is replaced before the single characters so a Windows line break
					// turns into one <BR>, not two; escaping comes last so the text fits inside a
					// double-quoted script string.
					data.Append( EscapeScriptString( TextifyTooltip( prim, chartCore.GetChartInfoFromPrimitive( prim ) ).Replace( "\r\n", "<BR>" ).Replace( "\r", "<BR>" ).Replace( "\n", "<BR>" ) ) );
					data.Append( "\";\n" );
				}
			}

			// Put the element count into the array declaration.
			data.Insert( 19, count );
			// After the insert at offset 19, just past the opening parenthesis of "var TD = new
			// Array(", a count of 5 turns the header into "var TD = new Array(5);".
			return data.ToString();
		}

		/// <summary>
		/// Backslashes are doubled first, otherwise the backslashes added for quotes would be
		/// doubled too. Example: He said "hi" becomes He said \"hi\". Splitting "&lt;/" keeps text
		/// such as "&lt;/script&gt;" from ending the surrounding script element.
		/// </summary>
		private static string EscapeScriptString( string text )
		{
			if ( null == text )
				return "";

			return text.Replace( "\\", "\\\\" ).Replace( "\"", "\\\"" ).Replace( "'", "\\'" ).Replace( "</", "<\\/" );
		}

		/// <summary>
		/// Builds the ED array that client clicks post back. Each entry is
		/// row&amp;col&amp;values&amp;rowLabel&amp;colLabel&amp;layerID, the layout
		/// RaisePostBackEvent splits on "&amp;". Only shapes whose primitive supports hit testing
		/// and has a value are included.
		/// </summary>
		private string GetLayerEventData()
		{
			StringBuilder data = new StringBuilder( "var ED = new Array();\n" );
			int count = 0;

			for ( int index = 0; index < map.Count; index++ )
			{
				Primitive prim = (Primitive)((CIMShape)map[index]).Value;

				if ( null != prim && ( prim.Caps & PCaps.HitTest ) != 0 && null != prim.Value )
				{
					count++;
					ChartDataEventArgs info = chartCore.GetChartInfoFromPrimitive( prim );
					data.Append( "ED[\"" );
					data.Append( prim.Layer.LayerID );
					data.Append( "_" );
					data.Append( prim.Row );
					data.Append( "_" );
					data.Append( prim.Column );
					data.Append( "\"] = \"" );
					data.Append( prim.Row );
					data.Append( "&" );
					data.Append( prim.Column );
					data.Append( "&" );

					// Several values are joined with "|", for example 10|20|30 for an area point;
					// a single value is written as is.
					if ( prim.Value is object[] )
					{
						object[] values = (object[])prim.Value;
						for ( int valueIndex = 0; valueIndex < values.Length; valueIndex++ )
						{
							data.Append( values[valueIndex] );
							if ( valueIndex != values.Length - 1 )
								data.Append( "|" );
						}
					}
					else
						data.Append( prim.Value );

					data.Append( "&" );
					// Labels and layer ID are URL encoded so an "&" or "|" inside them cannot
					// break the split on the server, where they are decoded again.
					data.Append( HttpUtility.UrlEncode( info.RowLabel ) );
					data.Append( "&" );
					data.Append( HttpUtility.UrlEncode( info.ColumnLabel ) );
					data.Append( "&" );
					data.Append( HttpUtility.UrlEncode( prim.Layer.LayerID ) );
					data.Append( "\";\n" );
				}
			}

			// Put the element count into the array declaration.
			data.Insert( 19, count );
			// The ED header has the same length as the TD header, so offset 19 again lands just
			// after "Array(".
			return data.ToString();
		}

		#endregion Tooltip formatting

		#region Rendering

		/// <summary>
		/// Registers the shared client script once per page with {$scriptPath} filled in.
		/// </summary>
		protected override void OnPreRender( EventArgs e )
		{
			Hashtable replacements = new Hashtable();
			string scriptDirectory = "";
			int slashIndex = -1;

			if ( null != scriptURLpath )
			{
				// Example: "./scripts/chart.js" gives "./scripts/"; a name without any slash
				// leaves the directory empty.
				if ( ( slashIndex = scriptURLpath.LastIndexOf( "/" ) ) > -1 )
					scriptDirectory = scriptURLpath.Substring( 0, slashIndex + 1 );
			}

			// Use the configured script directory when the default one is in use.
			if ( scriptDirectory == Infragistics.UltraChart.Resources.DefaultConstants.D_JavaScriptDirectory )
			{
				// A configured directory replaces the default one only when the default is in use.
				// Example: a configured "/js/" becomes "/js//" and then "/js/" after the doubled
				// slash is collapsed.
				Hashtable config = System.Configuration.ConfigurationSettings.GetConfig( "infragistics.web" ) as Hashtable;
				if ( null != config )
				{
					string configDirectory = config[ "javaScriptDirectory" ] as string;
					if ( configDirectory != null && configDirectory.Length > 0 )
						scriptDirectory = ( configDirectory + "/" ).Replace( "//", "/" );
				}
			}

			replacements[ "{$scriptPath}" ] = Infragistics.WebUI.Shared.Util.ClientScript.ResolveUrl( scriptDirectory, this );

			// The registration check lets several charts on one page share a single script block.
			if ( JavaScriptEnabled && null != this.Page && !this.Page.IsClientScriptBlockRegistered( "SR_CSOMSCRIPTS" ) )
			{
				string scripts = SR.GetString( "SR_CSOMSCRIPTS" );

				foreach ( DictionaryEntry entry in replacements )
					scripts = scripts.Replace( entry.Key.ToString(), entry.Value.ToString() );

				this.Page.RegisterClientScriptBlock( "SR_CSOMSCRIPTS", scripts );
			}

			base.OnPreRender( e );
		}

		/// <summary>
		/// False only when tooltips never show, no ChartDataClicked handler is attached and no
		/// client event is configured; any of those needs the image map, so it returns true.
		/// </summary>
		private bool RenderActiveImage
		{
			get
			{
				if ( tooltipAppearance.Display == TooltipDisplay.Never )
				{
					if ( null == ChartDataClicked || null == ChartDataClicked.GetInvocationList() || ChartDataClicked.GetInvocationList().Length <= 0 )
						return ShouldSerializeClientSideEvents();
				}

				return true;
			}
		}

		/// <summary>
		/// Draws the chart, stores the image for the deployment scenario, and writes the template
		/// with every {$...} token replaced.
		/// </summary>
		protected override void Render( HtmlTextWriter output )
		{
			// The size is set again because printing and other callers can leave the core at a
			// different size.
			chartCore.SetSize( WidthInPix, HeightInPix );

			Hashtable replacements = new Hashtable();
			// The random key is added to image URLs and session keys so that each render gets a
			// distinct URL and the browser does not reuse a cached chart image. It is in the range
			// 100 to 9999, so collisions between renders are possible. The generator is shared by
			// all requests and is not thread safe.
			string randomKey;
			lock ( randomizer )
				randomKey = "0x0" + randomizer.Next( 100, 10000 ).ToString();

			// Determine the scrolling direction for the chart type.
			chartCore.ScrollType = 3;
			switch ( ChartType )
			{
				case ChartType.ColumnChart:
				case ChartType.AreaChart:
				case ChartType.LineChart:
				case ChartType.CandleChart:
				case ChartType.StackColumnChart:
				case ChartType.SplineChart:
				case ChartType.SplineAreaChart:
				case ChartType.ColumnLineChart:
				case ChartType.ScatterLineChart:
				case ChartType.StackAreaChart:
				case ChartType.StackLineChart:
					chartCore.ScrollType = 0;
					break;
				case ChartType.BarChart:
				case ChartType.StackBarChart:
					chartCore.ScrollType = 1;
					break;
				case ChartType.PieChart:
				case ChartType.BubbleChart:
				case ChartType.ScatterChart:
				case ChartType.HeatMapChart:
				case ChartType.BarChart3D:
				case ChartType.ColumnChart3D:
				case ChartType.AreaChart3D:
				case ChartType.LineChart3D:
				case ChartType.HeatMapChart3D:
				case ChartType.PieChart3D:
				case ChartType.Stack3DBarChart:
				case ChartType.Stack3DColumnChart:
				case ChartType.RadarChart:
				case ChartType.DoughnutChart:
					chartCore.ScrollType = 3;
					break;
			}

			// The crosshair is not supported on 3D, pie, doughnut and radar charts.
			bool crosshairAllowed = true;
			switch ( ChartType )
			{
				case ChartType.PieChart:
				case ChartType.BarChart3D:
				case ChartType.ColumnChart3D:
				case ChartType.AreaChart3D:
				case ChartType.LineChart3D:
				case ChartType.HeatMapChart3D:
				case ChartType.PieChart3D:
				case ChartType.Stack3DBarChart:
				case ChartType.Stack3DColumnChart:
				case ChartType.RadarChart:
				case ChartType.DoughnutChart:
					crosshairAllowed = false;
					break;
			}

			string template = "<!--  missing control template  -->";
			int clientEventMask = 0;
			int tooltipEventMask = 0;
			int serverEventMask = 0;

			// The map and its listeners are cleared so shapes from an earlier render on the same
			// instance are not written again.
			map.Clear();
			map.Listener.Clear();

			string listenerCode = "";

			// Tooltips on click listen for click and mouse out; tooltips on move listen for mouse
			// over and mouse out. A tooltip style of None adds no bits.
			if ( tooltipAppearance.Format != TooltipStyle.None )
			{
				if ( tooltipAppearance.Display == TooltipDisplay.MouseClick )
				{
					tooltipEventMask |= CIMEventDelegate.MOUSE_CLICKED;
					tooltipEventMask |= CIMEventDelegate.MOUSE_OUT;
				}
				else if ( tooltipAppearance.Display == TooltipDisplay.MouseMove )
				{
					tooltipEventMask |= CIMEventDelegate.MOUSE_OVER;
					tooltipEventMask |= CIMEventDelegate.MOUSE_OUT;
				}
			}

			// Wire up the client side listeners.
			if ( webEventAppearance.ClientOnMouseClick.Length > 0 )
			{
				clientEventMask |= CIMEventDelegate.MOUSE_CLICKED;
				listenerCode += this.ID + ".AddListener(\"click\", " + webEventAppearance.ClientOnMouseClick + ");\n";
			}

			if ( webEventAppearance.ClientOnMouseOver.Length > 0 )
			{
				clientEventMask |= CIMEventDelegate.MOUSE_OVER;
				listenerCode += this.ID + ".AddListener(\"mouseover\", " + webEventAppearance.ClientOnMouseOver + ");\n";
			}

			if ( webEventAppearance.ClientOnMouseOut.Length > 0 )
			{
				clientEventMask |= CIMEventDelegate.MOUSE_OUT;
				listenerCode += this.ID + ".AddListener(\"mouseout\", " + webEventAppearance.ClientOnMouseOut + ");\n";
			}

			if ( webEventAppearance.ClientOnDrilledDown.Length > 0 )
			{
				clientEventMask |= CIMEventDelegate.DRILLED_DOWN;
				listenerCode += this.ID + ".AddListener(\"drilldown\", " + webEventAppearance.ClientOnDrilledDown + ");\n";
			}

			// Scroll, crosshair and tooltip events add listener code only; they set no bit in the
			// map's event mask.
			if ( webEventAppearance.ClientOnChartScroll.Length > 0 )
				listenerCode += this.ID + ".AddListener(\"scroll\", " + webEventAppearance.ClientOnChartScroll + ");\n";

			if ( webEventAppearance.ClientOnCrosshairMove.Length > 0 )
				listenerCode += this.ID + ".AddListener(\"crosshairmove\", " + webEventAppearance.ClientOnCrosshairMove + ");\n";

			if ( webEventAppearance.ClientOnHideCrosshair.Length > 0 )
				listenerCode += this.ID + ".AddListener(\"hidecrosshair\", " + webEventAppearance.ClientOnHideCrosshair + ");\n";

			if ( webEventAppearance.ClientOnHideTooltip.Length > 0 )
				listenerCode += this.ID + ".AddListener(\"hidetooltip\", " + webEventAppearance.ClientOnHideTooltip + ");\n";

			if ( webEventAppearance.ClientOnShowCrosshair.Length > 0 )
				listenerCode += this.ID + ".AddListener(\"showcrosshair\", " + webEventAppearance.ClientOnShowCrosshair + ");\n";

			if ( webEventAppearance.ClientOnShowTooltip.Length > 0 )
				listenerCode += this.ID + ".AddListener(\"showtooltip\", " + webEventAppearance.ClientOnShowTooltip + ");\n";

			// These registrations send postback events to this control, which
			// RaisePostBackEvent needs when a client click posts back.
			if ( null != this.Page )
			{
				this.Page.RegisterRequiresRaiseEvent( this );
				this.Page.GetPostBackEventReference( this );
			}

			// Server events add click or double click bits only when a handler is attached.
			if ( null != ChartDataClicked && ChartDataClicked.GetInvocationList().Length > 0 )
				serverEventMask |= CIMEventDelegate.MOUSE_CLICKED;

			if ( null != ChartDataDoubleClicked && ChartDataDoubleClicked.GetInvocationList().Length > 0 )
				serverEventMask |= CIMEventDelegate.MOUSE_DOUBLECLICKED;

			map.setEnginePrefix( this.ID.ToString() );
			// The map raises every event wanted by client handlers, tooltips or server handlers.
			map.setPVCEventMask( clientEventMask | tooltipEventMask | serverEventMask );
			map.ClientSide = true;
			map.ServerSide = false;

			// The circular file names are updated from the physical folder before
			// FilePathResolved1 and FilePathResolved2 are read below.
			if ( deploymentScenario.Scenario == ImageDeploymentScenario.FileSystem && null != this.Page )
				deploymentScenario.UpdateCircularFilenames( this.Page.MapPath( deploymentScenario.FilePath ) );

			// Scrolling needs both a scrollable chart type and EnableScrollBar; it produces two
			// images, a base image at control size and a scroll image at the core's newWidth by
			// newHeight.
			if ( chartCore.ScrollType < 3 && mEnableScrollBar )
			{
				template = SR.GetString( "SR_CONTROL_WITH_SCROLL" );
				chartCore.DrawChartWeb();

				renderCS.BackColor = Color.White;
				renderCS.device3d.WorldTransform = stackXform;
				renderCS.RenderChart( chartCore.BaseScene, WidthInPix, HeightInPix );
				Bitmap baseImage = renderCS.GetImage();

				// Unlike the base image, the scroll image is drawn on the chart's own BackColor.
				renderCS.BackColor = BackColor;
				renderCS.device3d.WorldTransform = stackXform;
				renderCS.RenderChart( chartCore.ScrollScene, chartCore.newWidth, chartCore.newHeight );
				Bitmap scrollImage = renderCS.GetImage();

				// The map is filled first from the scroll scene and then from the 3D device, so
				// shapes match the scrolled image.
				if ( RenderActiveImage )
				{
					renderAI.RenderChart( chartCore.ScrollScene, map );
					renderAI.RenderChart( renderCS.device3d, map, chartCore.Is3D );
				}

				System.Drawing.Rectangle gridBounds = chartCore.GridLayerBounds;
				System.Drawing.Rectangle scrollGridBounds = chartCore.ScrollGridLayerBounds;
				System.Drawing.Rectangle titleBounds = chartCore.TitleLayerBounds;

				// The rectangles are written as IGRectangle constructor calls that the client
				// script evaluates.
				string gridRect = "new IGRectangle(" + gridBounds.X + ", " + gridBounds.Y + ", " + gridBounds.Width + ", " + gridBounds.Height + " )";
				string titleRect = "new IGRectangle(" + titleBounds.X + ", " + titleBounds.Y + ", " + titleBounds.Width + ", " + titleBounds.Height + " )";
				string scrollRect = "";
				string viewRect = "";

				// Type 0 takes the scroll rectangle's X from the scroll grid and the rest from the
				// title bounds; type 1 takes its Y from the scroll grid. Any other value leaves
				// both strings empty.
				switch ( chartCore.ScrollType )
				{
					case 0:
						scrollRect = "new IGRectangle(" + scrollGridBounds.X + ", " + titleBounds.Y + ", " + gridBounds.Width + ", " + titleBounds.Height + " )";
						viewRect = "new IGRectangle(" + gridBounds.X + ", " + titleBounds.Y + ", " + gridBounds.Width + ", " + titleBounds.Height + " )";
						break;
					case 1:
						scrollRect = "new IGRectangle(" + titleBounds.X + "," + scrollGridBounds.Y + "," + titleBounds.Width + ", " + gridBounds.Height + ")";
						viewRect = "new IGRectangle(" + titleBounds.X + "," + gridBounds.Y + "," + titleBounds.Width + ", " + gridBounds.Height + ")";
						break;
				}

				string xScrollOrigin = "new IGPoint(" + gridBounds.X + "," + ( gridBounds.Y + gridBounds.Height ) + ")";
				string xScrollMin = scrollGridBounds.X.ToString();
				// Example: a scroll grid at X 50 and 1200 wide with a 400 wide view gives
				// xScrollMax 50 + 1200 - 400 = 850, so the view can move from 50 to 850.
				string xScrollMax = ( scrollGridBounds.X + scrollGridBounds.Width - gridBounds.Width ) + "";
				string xScaleWidth = Axis.X.ScrollScale.Width.ToString();
				string xViewWidth = gridBounds.Width.ToString();
				string yScrollOrigin = "new IGPoint(" + ( gridBounds.X - Axis.Y.ScrollScale.Width ) + "," + gridBounds.Y + ")";
				string yViewHeight = gridBounds.Height.ToString();
				string yScaleWidth = Axis.Y.ScrollScale.Width.ToString();
				string yScrollMin = scrollGridBounds.Y.ToString();
				string yScrollMax = ( scrollGridBounds.Y + scrollGridBounds.Height - gridBounds.Height ) + "";

				// The thirteen entries are positional; the init code in the template receives them
				// by place, so order and count must not change independently of it.
				replacements[ "{$initValuesJSArray}" ] = "[" + gridRect + ", " + xScrollOrigin + ", " + xViewWidth + ", " + xScaleWidth + ", " + scrollRect + ", " + viewRect + "," + xScrollMin + "," + xScrollMax + "," + yScrollOrigin + ", " + yScaleWidth + ", " + yViewHeight + ", " + yScrollMin + "," + yScrollMax + "]";

				string renderFlags = "[";
				switch ( chartCore.ScrollType )
				{
					case 0:
						renderFlags += "true, false, true, true, true";
						break;
					case 1:
						renderFlags += "false, true, true, true, true";
						break;
					case 2:
						renderFlags += "true, true, true, true, true";
						break;
				}
				// The title rectangle is appended after the five flags, giving a six element
				// array.
				replacements[ "{$renderFlagJSArray}" ] = renderFlags + "," + titleRect + "]";

				// File system images go to two resolved paths, base and scroll; a save failure is
				// wrapped in ImageStoreException with the original as inner exception.
				switch ( deploymentScenario.Scenario )
				{
					case ImageDeploymentScenario.FileSystem:
						if ( null != this.Page )
						{
							ImageUrl = deploymentScenario.ImageURLResolved1;
							try
							{
								if ( null != baseImage )
									baseImage.Save( deploymentScenario.FilePathResolved1, deploymentScenario.ImageType );
								if ( null != scrollImage )
									scrollImage.Save( deploymentScenario.FilePathResolved2, deploymentScenario.ImageType );
							}
							catch ( Exception ex )
							{
								throw new ImageStoreException( SR.GetString( "SR_ImageStore" ), ex );
							}
						}
						break;
					// Session storage keys each bitmap by ID, "_Base_" or "_Scrl_", and the random
					// key, so each render gets new entries.
					case ImageDeploymentScenario.ASPPage:
					case ImageDeploymentScenario.Session:
						if ( null != this.Context )
						{
							if ( null != baseImage )
								this.Context.Session[ this.ID + "_Base_" + randomKey ] = baseImage;
							if ( null != scrollImage )
								this.Context.Session[ this.ID + "_Scrl_" + randomKey ] = scrollImage;
						}
						ImageUrl = imagePipePageName + "?ChartID=" + this.ID + "&KxRx=" + randomKey;
						break;
				}
			}
			else
			{
				// Without scrolling a single image is drawn from the full scene graph at control
				// size.
				template = SR.GetString( "SR_CONTROL_WITHOUT_SCROLL" );
				chartCore.DrawChart();

				renderCS.BackColor = Color.White;
				renderCS.device3d.WorldTransform = stackXform;
				renderCS.RenderChart( chartCore.SceneGraph, WidthInPix, HeightInPix );

				if ( RenderActiveImage )
				{
					renderAI.RenderChart( chartCore.SceneGraph, map );
					renderAI.RenderChart( renderCS.device3d, map, chartCore.Is3D );
				}

				Bitmap image = renderCS.GetImage();

				switch ( deploymentScenario.Scenario )
				{
					case ImageDeploymentScenario.FileSystem:
						if ( null != this.Page )
						{
							ImageUrl = deploymentScenario.ImageURLResolved1;
							if ( null != image )
							{
								try
								{
									image.Save( deploymentScenario.FilePathResolved1, deploymentScenario.ImageType );
								}
								catch ( Exception ex )
								{
									throw new ImageStoreException( SR.GetString( "SR_ImageStore" ), ex );
								}
							}
						}
						break;
					case ImageDeploymentScenario.ASPPage:
					case ImageDeploymentScenario.Session:
						// Stored under the same ID_Base_key name as in the scrolling branch,
						// matching {$baseUrl} below.
						if ( null != this.Context && null != image )
							this.Context.Session[ this.ID + "_Base_" + randomKey ] = image;
						break;
				}

				// The init array here holds only the grid rectangle, and the render flags switch
				// on only the fourth position.
				System.Drawing.Rectangle gridBounds = chartCore.GridLayerBounds;
				System.Drawing.Rectangle titleBounds = chartCore.TitleLayerBounds;

				string gridRect = "new IGRectangle(" + gridBounds.X + ", " + gridBounds.Y + ", " + gridBounds.Width + ", " + gridBounds.Height + " )";
				string titleRect = "new IGRectangle(" + titleBounds.X + ", " + titleBounds.Y + ", " + titleBounds.Width + ", " + titleBounds.Height + " )";

				replacements[ "{$initValuesJSArray}" ] = "[" + gridRect + "]";
				replacements[ "{$renderFlagJSArray}" ] = "[false, false, false, true, false, " + titleRect + "]";
			}

			// The style string is captured before width and height are written into Style below.
			string style = "";
			foreach ( string key in base.Style.Keys )
				style += key + ":" + base.Style[key] + "; ";

			replacements[ "{$id}" ] = this.ID;

			// Width and Height always report pixel units, so the text is like "400px".
			string widthText = Width.ToString();
			base.Style[ "width" ] = widthText;
			replacements[ "{$width}" ] = widthText;

			string heightText = Height.ToString();
			base.Style[ "height" ] = heightText;
			replacements[ "{$height}" ] = heightText;

			replacements[ "{$style}" ] = style;

			if ( RenderActiveImage )
			{
				// The map element gets the id and name RxActImg_ plus the control ID.
				map.setAttribute( "id", "RxActImg_" + this.ID );
				map.setAttribute( "name", "RxActImg_" + this.ID );
				replacements[ "{$map}" ] = map.ToString();
			}
			else
				replacements[ "{$map}" ] = "";

			replacements[ "{$crossUrl}" ] = mChartImagesPath + "/1x1.GIF";

			switch ( deploymentScenario.Scenario )
			{
				case ImageDeploymentScenario.FileSystem:
					// The random key is appended as a query string so each render's URL differs.
					replacements[ "{$baseUrl}" ] = deploymentScenario.ImageURLResolved1 + "?KxRx=" + randomKey;
					replacements[ "{$scrollUrl}" ] = deploymentScenario.ImageURLResolved2 + "?KxRx=" + randomKey;
					break;
				case ImageDeploymentScenario.ASPPage:
				case ImageDeploymentScenario.Session:
					// Example: ID "Chart1" and key "0x04821" give
					// ChartID=Chart1_Base&KxRx=0x04821; joined with an underscore these give the
					// session key Chart1_Base_0x04821.
					replacements[ "{$baseUrl}" ] = imagePipePageName + "?ChartID=" + this.ID + "_Base&KxRx=" + randomKey;
					replacements[ "{$scrollUrl}" ] = imagePipePageName + "?ChartID=" + this.ID + "_Scrl&KxRx=" + randomKey;
					break;
			}

			replacements[ "{$imageUrl}" ] = mChartImagesPath;
			// Both arrays walk the shapes renderAI placed in map, so they must be built after
			// rendering.
			replacements[ "{$tooltipData}" ] = GetLayerTooltipData();
			replacements[ "{$eventData}" ] = GetLayerEventData();

			// Row and column counts come from the data the core actually drew.
			IChartData chartData = chartCore.GetCurrentDataRef();
			replacements[ "{$rowCount}" ] = chartData.GetRowCount();
			replacements[ "{$colCount}" ] = chartData.GetColumnCount();

			CIMTooltip tooltip = new CIMTooltip( tooltipAppearance );
			replacements[ "{$tooltipStyle}" ] = tooltip.getStyle();
			replacements[ "{$enableFadeJSbool}" ] = tooltipAppearance.EnableFadingEffect.ToString().ToLower();
			replacements[ "{$tooltipDisplay}" ] = (int)tooltipAppearance.Display;

			bool serverEvents = ( null != ChartDataClicked && ChartDataClicked.GetInvocationList().Length > 0 )
				|| ( null != ChartDataDoubleClicked && ChartDataDoubleClicked.GetInvocationList().Length > 0 );
			replacements[ "{$enableServerEventJSbool}" ] = serverEvents.ToString().ToLower();
			// The crosshair is switched on only for allowed types with EnableCrossHair set.
			replacements[ "{$enableCrossHairJSbool}" ] = ( crosshairAllowed && EnableCrossHair ).ToString().ToLower();
			replacements[ "{$chartListenerJSCode}" ] = listenerCode;
			replacements[ "{$UniqueID}" ] = this.UniqueID;
			replacements[ "{$DEBUG}" ] = this.ID + ".DEBUG = false;";
			replacements[ "{$tooltipOverflow}" ] = tooltipAppearance.Overflow.ToString();

			// The init code is filled from all replacements gathered so far and then becomes the
			// {$initalizeJSCode} token of the template.
			string initCode = SR.GetString( "SR_INITCODE" );
			foreach ( DictionaryEntry entry in replacements )
				initCode = initCode.Replace( entry.Key.ToString(), entry.Value.ToString() );
			replacements[ "{$initalizeJSCode}" ] = initCode;

			// A missing Z-INDEX counts as 0; a value that is not an integer makes int.Parse throw.
			// Example: Z-INDEX 10 gives {$Z0} to {$Z4} as 10 to 14.
			int zIndex = base.Style[ "Z-INDEX" ] == null ? 0 : int.Parse( base.Style[ "Z-INDEX" ] );
			for ( int layerIndex = 0; layerIndex < 5; layerIndex++ )
				replacements[ "{$Z" + layerIndex + "}" ] = zIndex + layerIndex;

			foreach ( DictionaryEntry entry in replacements )
				template = template.Replace( entry.Key.ToString(), entry.Value.ToString() );

			if ( JavaScriptEnabled )
			{
				output.WriteLine( template );

				// The startup call Initialize plus ID is registered once per control ID.
				if ( null != this.Page && !this.Page.IsStartupScriptRegistered( this.ID + "_INIT" ) )
					this.Page.RegisterStartupScript( this.ID + "_INIT", "<script language=\"JavaScript\">Initialize" + this.ID + "();</script>" );
			}
			else
			{
				// Without script only the base image is shown, with no map, tooltips or scrolling.
				output.WriteLine( "<img src='" + replacements[ "{$baseUrl}" ] + "'>" );
			}
		}

		#endregion Rendering

		#region Publically Exposed Properties

		#region ImagePipePageName

		[LocalizedDescription("SR_4")]
		[LocalizedCategory("SR_1")]
		public string ImagePipePageName
		{
			get { return imagePipePageName; }
			set { imagePipePageName = value; }
		}

		/// <summary>
		/// Written only when the pipe page name differs from the library default.
		/// </summary>
		protected bool ShouldSerializeImagePipePageName()
		{
			return imagePipePageName != Infragistics.UltraChart.Resources.DefaultConstants.D_ImagePipeName;
		}

		public void ResetImagePipePageName()
		{
			imagePipePageName = Infragistics.UltraChart.Resources.DefaultConstants.D_ImagePipeName;
		}

		protected bool ShouldSerializeImagePipeName()
		{
			return imagePipePageName != Infragistics.UltraChart.Resources.DefaultConstants.D_ImagePipeName;
		}

		#endregion ImagePipePageName

		#region Width and Height

		/// <summary>
		/// The Unit is cut to an int whatever its type: 300.7px gives 300, and 50% gives 50 pixels.
		/// The getter always returns a pixel Unit.
		/// </summary>
		public override Unit Width
		{
			get { return Unit.Pixel( WidthInPix ); }
			set
			{
				WidthInPix = (int)value.Value;
				base.Width = Unit.Pixel( WidthInPix );
				((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
			}
		}

		/// <summary>
		/// Written only when the pixel width differs from the default chart size.
		/// </summary>
		protected bool ShouldSerializeWidth()
		{
			return WidthInPix != Infragistics.UltraChart.Resources.DefaultConstants.D_ChartSize.Width;
		}

		public void ResetWidth()
		{
			this.Width = Unit.Pixel( Infragistics.UltraChart.Resources.DefaultConstants.D_ChartSize.Width );
		}

		public override Unit Height
		{
			get { return Unit.Pixel( HeightInPix ); }
			set
			{
				HeightInPix = (int)value.Value;
				base.Height = Unit.Pixel( HeightInPix );
				((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
			}
		}

		protected bool ShouldSerializeHeight()
		{
			return HeightInPix != Infragistics.UltraChart.Resources.DefaultConstants.D_ChartSize.Height;
		}

		public void ResetHeight()
		{
			this.Height = Unit.Pixel( Infragistics.UltraChart.Resources.DefaultConstants.D_ChartSize.Height );
		}

		#endregion Width and Height

		#region LabelHash
		
		/// <summary>
		/// Passed straight through to the core.
		/// </summary>
		[LocalizedDescription("SR_5")]
		[Browsable(false)]
		[LocalizedCategory("SR_1")]
		[DefaultValue( null )]
		public Hashtable LabelHash
		{
			get {return chartCore.LabelHash;}
			set { chartCore.LabelHash = value;}
		}

		#endregion LabelHash

		#region ChartType

		[LocalizedDescription("SR_6")]
		[LocalizedCategory("SR_1")]
		[Editor(typeof(Infragistics.UltraChart.Resources.Editor.ChartTypeEditor), typeof(UITypeEditor))]
		[RefreshProperties( RefreshProperties.All )]
		public ChartType ChartType
		{
			// The getter reads the core, not the field, so it reflects what is drawn.
			get {return chartCore.ChartType;}
			set
			{
				// Check to see if the chart is an acceptable chart type.
				if (value != ChartType.ColumnChart 
					&& value != ChartType.BarChart 
					&& value != ChartType.AreaChart 
					&& value != ChartType.LineChart 
					&& value != ChartType.PieChart 
					&& value != ChartType.BubbleChart 
					&& value != ChartType.ScatterChart
					&& value != ChartType.HeatMapChart 
					&& value != ChartType.BarChart3D
					&& value != ChartType.ColumnChart3D
					&& value != ChartType.AreaChart3D
					&& value != ChartType.LineChart3D
					&& value != ChartType.HeatMapChart3D
					&& value != ChartType.PieChart3D
					&& value != ChartType.CandleChart
					&& value != ChartType.StackBarChart
					&& value != ChartType.StackColumnChart
					&& value != ChartType.Stack3DColumnChart
					&& value != ChartType.Stack3DBarChart
					&& value != ChartType.RadarChart
					&& value != ChartType.DoughnutChart
					&& value != ChartType.SplineChart
					&& value != ChartType.SplineAreaChart
					&& value != ChartType.ColumnLineChart
					&& value != ChartType.ScatterLineChart
					&& value != ChartType.StackAreaChart
					&& value != ChartType.StackLineChart
				)
					throw new System.Exception("Your values should only be from the enum from ChartType");

				// Set the ChartType
				this.chartType = value;
				// The field is set before the core so UpdateComponentDesigner, reached through
				// InitializeChartTypeAppearance, sees the new name.
				chartCore.ChartType = value;
				// The chart layer is fetched again because the core's layer changes with the chart
				// type.
				chartLayer = chartCore.GetChartLayer();

				InitializeChartTypeAppearance( value );

				// Make the rendering fall into a recalculate state
				((IChartComponent)this).Invalidate( CacheLevel.LIGHT );

				// Scale the 3D stack charts.
				stackXform.unit();
				// Resetting first keeps scales from piling up across type changes:
				// Stack3DColumnChart scales Y by 0.25 and Stack3DBarChart scales X by 0.25.
				if ( value == ChartType.Stack3DColumnChart )
					stackXform.scale( 1f, 0.25f, 1f );
				if ( value == ChartType.Stack3DBarChart )
					stackXform.scale( 0.25f, 1f, 1f );

				// Fire the ChartTypeChanged event.
				if (ChartTypeChanged != null)
					ChartTypeChanged(this, new EventArgs());
            }
		}

		protected bool ShouldSerializeChartType()
		{
			// Written only when the type differs from the library default type.
			return ChartType != Infragistics.UltraChart.Resources.DefaultConstants.D_ChartType;
		}

		public void ResetChartType()
		{
			ChartType = Infragistics.UltraChart.Resources.DefaultConstants.D_ChartType;
		}

		#endregion ChartType

		#region ColumnLineChart

		[LocalizedCategory("SR_1")]
		[LocalizedDescription("SR_24")]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ColumnLineChartAppearance ColumnLineChart
		{
			// Like the other per-type properties, this reads its slot in chartTypeAppearance; the
			// setter replaces null with a default object and calls SetComponent so the object
			// reports to this control.
			get{return (ColumnLineChartAppearance)chartTypeAppearance[(int)ChartType.ColumnLineChart];}
			set
			{
				if ( null == value )
					value = new ColumnLineChartAppearance( this );

				chartTypeAppearance[(int)ChartType.ColumnLineChart] = value;
				chartTypeAppearance[(int)ChartType.ColumnLineChart].SetComponent(this);
				
				((IChartComponent)this).Invalidate(Infragistics.UltraChart.Shared.Styles.CacheLevel.LIGHT);
			}
		}

		protected bool ShouldSerializeColumnLineChart()
		{
			return ColumnLineChart.ShouldSerialize();
		}

		public void ResetColumnLineChart()
		{
			ColumnLineChart = null;
		}

		#endregion ColumnLineChart

        #region ScatterLineChart

        [ LocalizedCategory("SR_1")
        , LocalizedDescription("SR_24")
        , TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))
        , DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
        ]
        public ScatterLineAppearance ScatterLineChart
        {
            get
            {
                return (ScatterLineAppearance)chartTypeAppearance[(int)ChartType.ScatterLineChart];
            }
            set
            {
                if ( null == value )
                    value = new ScatterLineAppearance( this );

                chartTypeAppearance[(int)ChartType.ScatterLineChart] = value;
                ( (ScatterLineAppearance)chartTypeAppearance[(int)ChartType.ScatterLineChart] ).SetComponent( this );

                ((IChartComponent)this).Invalidate( Infragistics.UltraChart.Shared.Styles.CacheLevel.LIGHT );
            }
        }

        protected bool ShouldSerializeScatterLineChart( )
        {
            return ScatterLineChart.ShouldSerialize( );
        }

        public void ResetScatterLineChart( )
        {
            ScatterLineChart = null;
        }
        #endregion // ScatterLineChart
        
		#region RenderByQuality

		/// <summary>
		/// Types without a case, such as the stacked and 2D area charts, report false.
		/// </summary>
		private bool Is3D(ChartType typ) 
		{
			bool is3D = false;

			switch(typ) 
			{
				case ChartType.ColumnChart :
				case ChartType.BarChart :
				case ChartType.LineChart  :
				case ChartType.PieChart  :
				case ChartType.BubbleChart  :
				case ChartType.ScatterChart  :
				case ChartType.HeatMapChart  :
				case ChartType.CandleChart :
				case ChartType.RadarChart :
				case ChartType.DoughnutChart:
				case ChartType.SplineChart:
				case ChartType.SplineAreaChart:
				{
					is3D = false;
					break;
				}

				case ChartType.BarChart3D :
				case ChartType.ColumnChart3D :
				case ChartType.AreaChart3D :
				case ChartType.LineChart3D :
				case ChartType.HeatMapChart3D :
				case ChartType.PieChart3D :
				{
					is3D = true;
					break;
				}
			}

			return is3D;
		}

		#endregion RenderByQuality

		#region InitializeChartTypeAppearance

		/// <summary>
		/// Initializes the chart specific object with it's default values
		/// </summary>
		private void InitializeChartTypeAppearance(ChartType type)
		{
			// Fix the checklist in the designer to the current chart type
			UpdateComponentDesigner();
		}

		#endregion InitializeChartTypeAppearance

		#region Transform3D, ShouldSerializeTransform3D, ResetTransform3D

		[LocalizedCategory("SR_1")]
		[LocalizedDescription("SR_7")]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Editor(typeof(Infragistics.UltraChart.Resources.Editor.View3DEditor), typeof(UITypeEditor))]
		[NotifyParentProperty(true)]
		public View3DAppearance Transform3D
		{	
			// Assigning a new view invalidates the chart; ResetTransform3D builds a fresh default
			// view.
			get{return view3dAppearance;}
			set
			{
				this.view3dAppearance = value;
				((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
			}
		}

		protected bool ShouldSerializeTransform3D()
		{
			return view3dAppearance.ShouldSerialize();
		}

		public void ResetTransform3D()
		{
			view3dAppearance = new View3DAppearance(this);
			((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
		}

		#endregion Transform3D, ShouldSerializeTransform3D, ResetTransform3D

		#region Border

		[LocalizedCategory("SR_1")]
		[LocalizedDescription("SR_8")]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public BorderAppearance Border
		{
			// The setter calls SetComponent so the assigned border reports changes to this
			// control.
			get{return borderAppearance;}
			set
			{
				this.borderAppearance = value;
				borderAppearance.SetComponent(this);
				((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
			}
		}

		public void ResetBorder()
		{
			borderAppearance = new BorderAppearance(this);
			((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
		}

		protected bool ShouldSerializeBorder()
		{
			return borderAppearance.ShouldSerialize();
		}

		#endregion Border

		#region Legend

		[LocalizedCategory("SR_1")]
		[LocalizedDescription("SR_9")]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public LegendAppearance Legend
		{
			get{return legendAppearance;}
			set
			{
				this.legendAppearance = value;
				legendAppearance.SetComponent(this);
				((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
			}
		}

		public void ResetLegend()
		{
			legendAppearance = new LegendAppearance(this);
			((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
		}

		protected bool ShouldSerializeLegend()
		{
			return legendAppearance.ShouldSerialize();
		}

		#endregion Legend

		#region Drill

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [LocalizedDescription("SR_44")]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [LocalizedCategory("SR_1")]        
		public DrillDownAppearance Drill
		{
			// Read-only; the object is built once in CreateAppearanceObjects and is not
			// serialized.
			get{return drillAppearance;}
		}
		
		#endregion Drill

		#region Data

		[LocalizedCategory("SR_1")]
		[LocalizedDescription("SR_10")]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public DataAppearance Data
		{
			get{return dataAppearance;}
			set
			{
				// Null is replaced by default data settings; the new object is marked dirty and
				// attached to this control.
				if ( null == value )
					value = new DataAppearance( this );

                this.dataAppearance = value;

                dataAppearance.SetComponent(this);
				dataAppearance.SetDirty(true);
				
				((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
			}
		}

		protected bool ShouldSerializeData()
		{
			return dataAppearance.ShouldSerialize();
		}

		public void ResetData()
		{
			this.Data = null;
		}

		#endregion Data

		#region EmptyChartText

		[LocalizedCategory("SR_1")]
		[LocalizedDescription("SR_11")]
		public string EmptyChartText
		{
			// Stored on the core as the message for a chart whose data has not been bound; null is
			// stored as an empty string.
			get { return chartCore.DataBindNotCalledMessage; }
			set
			{
				if ( null == value )
					value = "";

				chartCore.DataBindNotCalledMessage = value;

				((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
			}
		}

		protected bool ShouldSerializeEmptyChartText()
		{
			// Compared with the resource string used as the default text.
			return chartCore.DataBindNotCalledMessage != SR.GetString("SR_36");
		}

		public void ResetEmptyChartText()
		{
			chartCore.DataBindNotCalledMessage = SR.GetString("SR_36");
		}

		#endregion EmptyChartText
		#region StackChart

		[LocalizedCategory("SR_1")]
		[LocalizedDescription("SR_16")]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public StackAppearance StackChart
		{
			get {return stackAppearance;}
			set
			{
				if ( null == value )
					value = new StackAppearance( this );

				this.stackAppearance = value;
				stackAppearance.SetComponent(this);
				((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
			}
		}

		protected bool ShouldSerializeStackChart()
		{
			return stackAppearance.ShouldSerialize();
		}

		public void ResetStackChart()
		{
			StackChart = null;
		}
		#endregion StackChart

		#region TitleTop

		[LocalizedCategory("SR_1")]
		[LocalizedDescription("SR_12")]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public TitleAppearance TitleTop
		{
			// Each title setter replaces null with a title built for its own side and then calls
			// SetTitleLocation, so an object created for another side is moved to this one.
			get{return titleAppearance[(int)TitleLocation.Top];}
			set
			{
				if ( null == value )
					value = new TitleAppearance( this, TitleLocation.Top, TextOrientation.Horizontal );

				titleAppearance[(int)TitleLocation.Top] = value;
                titleAppearance[(int)TitleLocation.Top].SetComponent(this);
				titleAppearance[(int)TitleLocation.Top].SetTitleLocation( TitleLocation.Top );
				((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
			}
		}

		protected bool ShouldSerializeTitleTop()
		{
			return TitleTop.ShouldSerialize();
		}
		
		public void ResetTitleTop()
		{
			TitleTop = null;
		}
		#endregion TitleTop

		#region TitleLeft

		[LocalizedCategory("SR_1")]
		[LocalizedDescription("SR_12")]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public TitleAppearance TitleLeft
		{
			get{return titleAppearance[(int)TitleLocation.Left];}
			set
			{
				if ( null == value )
					value = new TitleAppearance( this, TitleLocation.Left, TextOrientation.VerticalLeftFacing );

				titleAppearance[(int)TitleLocation.Left] = value;
                titleAppearance[(int)TitleLocation.Left].SetComponent(this);
				titleAppearance[(int)TitleLocation.Left].SetTitleLocation( TitleLocation.Left );
				((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
			}
		}

		protected bool ShouldSerializeTitleLeft()
		{
			return TitleLeft.ShouldSerialize();
		}

		public void ResetTitleLeft()
		{
			TitleLeft = null;
		}

		#endregion TitleLeft
		
		#region TitleRight

		[LocalizedCategory("SR_1")]
		[LocalizedDescription("SR_12")]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public TitleAppearance TitleRight
		{
			get{return titleAppearance[(int)TitleLocation.Right];}
			set
			{
				if ( null == value )
					value = new TitleAppearance( this, TitleLocation.Right, TextOrientation.VerticalRightFacing );

				titleAppearance[(int)TitleLocation.Right] = value;
                titleAppearance[(int)TitleLocation.Right].SetComponent(this);
				titleAppearance[(int)TitleLocation.Right].SetTitleLocation( TitleLocation.Right );
				((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
			}
		}

		protected bool ShouldSerializeTitleRight()
		{
			return TitleRight.ShouldSerialize();
		}

		public void ResetTitleRight()
		{
			TitleRight = null;
		}

		#endregion TitleRight

		#region TitleBottom

		[LocalizedCategory("SR_1")]
		[LocalizedDescription("SR_12")]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[Browsable(true)]
		[EditorBrowsable( EditorBrowsableState.Always )]
		public TitleAppearance TitleBottom
		{
			get{return titleAppearance[(int)TitleLocation.Bottom];}
			set
			{
				if ( null == value )
					value = new TitleAppearance( this, TitleLocation.Bottom, TextOrientation.Horizontal );

				titleAppearance[(int)TitleLocation.Bottom] = value;
				titleAppearance[(int)TitleLocation.Bottom].SetComponent(this);
				titleAppearance[(int)TitleLocation.Bottom].SetTitleLocation( TitleLocation.Bottom );
				((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
			}
		}
		
		protected bool ShouldSerializeTitleBottom()
		{
			return TitleBottom.ShouldSerialize();
		}

		public void ResetTitleBottom()
		{
			TitleBottom = null;
		}
		#endregion TitleBottom

		#region ColorModel

		[LocalizedCategory("SR_1")]
		[LocalizedDescription("SR_13")]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public ColorAppearance ColorModel
		{
			get{return colorAppearance;}
			set
			{
				if ( null == value )
					value = new ColorAppearance( this );

                this.colorAppearance = value;
                colorAppearance.SetComponent(this);

                ((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
			}
		}

		protected bool ShouldSerializeColorModel()
		{
			return colorAppearance.ShouldSerialize();
		}

		public void ResetColorModel()
		{
			ColorModel = null;
		}

		#endregion ColorModel

		#region LineChart

		[LocalizedCategory("SR_1")]
		[LocalizedDescription("SR_14")]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public LineChartAppearance LineChart
		{
			// The getter casts the slot to LineChartAppearance, so the slot must hold that type.
			get{return (LineChartAppearance)(this.chartTypeAppearance[(int)ChartType.LineChart]);}
			set
			{
				if ( null == value )
					value = new LineChartAppearance( this );

				chartTypeAppearance[(int)ChartType.LineChart] = value;
				chartTypeAppearance[(int)ChartType.LineChart].SetComponent(this);
                ((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
			}
		}

		protected bool ShouldSerializeLineChart()
		{
			return LineChart.ShouldSerialize();
		}

		public void ResetLineChart()
		{
			LineChart = null;
		}

		#endregion LineChart

		#region ScatterChart

        [LocalizedCategory("SR_1")]
		[LocalizedDescription("SR_15")]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public ScatterChartAppearance ScatterChart
		{
			// Null resets the scatter settings to a new default object.
			get{return (ScatterChartAppearance)(this.chartTypeAppearance[(int)ChartType.ScatterChart]);}
			set
			{
				if ( null == value )
					value = new ScatterChartAppearance( this );

				chartTypeAppearance[(int)ChartType.ScatterChart] = value;
				chartTypeAppearance[(int)ChartType.ScatterChart].SetComponent(this);
				((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
			}
		}

		protected bool ShouldSerializeScatterChart()
		{
			return ScatterChart.ShouldSerialize();
		}

		public void ResetScatterChart()
		{
			ScatterChart = null;
		}

		#endregion ScatterChart

		#region PieChart

		[LocalizedCategory("SR_1")]
		[LocalizedDescription("SR_16")]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public PieChartAppearance PieChart
		{
			get{return (PieChartAppearance)(this.chartTypeAppearance[(int)ChartType.PieChart]);}
			set
			{
				if ( null == value )
					value = new PieChartAppearance( this );

				chartTypeAppearance[(int)ChartType.PieChart] = value;
				chartTypeAppearance[(int)ChartType.PieChart].SetComponent(this);
				((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
			}
		}

		protected bool ShouldSerializePieChart()
		{
			return PieChart.ShouldSerialize();
		}

		public void ResetPieChart()
		{
			PieChart = null;
		}
		#endregion PieChart

		#region HeatMapChart3D

		[LocalizedCategory("SR_1")]
		[LocalizedDescription("SR_17")]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public HeatMapChartAppearance HeatMapChart3D
		{
			get{return (HeatMapChartAppearance)(this.chartTypeAppearance[(int)ChartType.HeatMapChart3D]);}
			set
			{
				if ( null == value )
					value = new HeatMapChartAppearance( this );

				chartTypeAppearance[(int)ChartType.HeatMapChart3D] = value;
				chartTypeAppearance[(int)ChartType.HeatMapChart3D].SetComponent(this);
				((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
			}
		}

		protected bool ShouldSerializeHeatMapChart3D()
		{
			return HeatMapChart3D.ShouldSerialize();
		}

		public void ResetHeatMapChart3D()
		{
			HeatMapChart3D = null;
		}

		#endregion HeatMapChart3D

		#region DoughnutChart

		[LocalizedCategory("SR_1")]
		[LocalizedDescription("SR_20")]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public DoughnutChartAppearance DoughnutChart
		{
			get{return (DoughnutChartAppearance)(this.chartTypeAppearance[(int)ChartType.DoughnutChart]);}
			set
			{
				if ( null == value )
					value = new DoughnutChartAppearance( this );

				chartTypeAppearance[(int)ChartType.DoughnutChart] = value;
				chartTypeAppearance[(int)ChartType.DoughnutChart].SetComponent(this);
				((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
			}
		}

		protected bool ShouldSerializeDoughnutChart()
		{
			return DoughnutChart.ShouldSerialize();
		}

		public void ResetDoughnutChart()
		{
			DoughnutChart = null;
		}

		#endregion DoughnutChart

		#region SplineChart

		[LocalizedCategory("SR_1")]
		[LocalizedDescription("SR_20")]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SplineChartAppearance SplineChart
		{
			get{return (SplineChartAppearance)(this.chartTypeAppearance[(int)ChartType.SplineChart]);}
			set
			{
				if ( null == value )
					value = new SplineChartAppearance( this );

				chartTypeAppearance[(int)ChartType.SplineChart] = value;
				chartTypeAppearance[(int)ChartType.SplineChart].SetComponent(this);
				((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
			}
		}

		protected bool ShouldSerializeSplineChart()
		{
			return SplineChart.ShouldSerialize();
		}

		public void ResetSplineChart()
		{
			SplineChart = null;
		}

		#endregion SplineChart

		#region SplineAreaChart

		[LocalizedCategory("SR_1")]
		[LocalizedDescription("SR_20")]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SplineAreaChartAppearance SplineAreaChart
		{
			get{return (SplineAreaChartAppearance)(this.chartTypeAppearance[(int)ChartType.SplineAreaChart]);}
			set
			{
				if ( null == value )
					value = new SplineAreaChartAppearance( this );

				chartTypeAppearance[(int)ChartType.SplineAreaChart] = value;
				chartTypeAppearance[(int)ChartType.SplineAreaChart].SetComponent(this);
				((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
			}
		}

		protected bool ShouldSerializeSplineAreaChart()
		{
			return SplineAreaChart.ShouldSerialize();
		}

		public void ResetSplineAreaChart()
		{
			SplineAreaChart = null;
		}

		#endregion SplineAreaChart

		#region RadarChart

        [LocalizedCategory("SR_1")]
		[LocalizedDescription("SR_20")]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public RadarChartAppearance RadarChart
		{
			get{return (RadarChartAppearance)(this.chartTypeAppearance[(int)ChartType.RadarChart]);}
			set
			{
				if ( null == value )
					value = new RadarChartAppearance( this );

				chartTypeAppearance[(int)ChartType.RadarChart] = value;
				chartTypeAppearance[(int)ChartType.RadarChart].SetComponent(this);
				((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
			}
		}

		protected bool ShouldSerializeRadarChart()
		{
			return RadarChart.ShouldSerialize();
		}

		public void ResetRadarChart()
		{
			RadarChart = null;
		}

		#endregion RadarChart

		#region PieChart3D

		[LocalizedCategory("SR_1")]
		[LocalizedDescription("SR_18")]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public PieChartAppearance PieChart3D
		{
			// Reads and writes the same slot as PieChart, so settings changed through either
			// property show in both.
			get{return (PieChartAppearance)(this.chartTypeAppearance[(int)ChartType.PieChart]);}
			set
			{
				if ( null == value )
					value = new PieChartAppearance( this );

				chartTypeAppearance[(int)ChartType.PieChart] = value;
				chartTypeAppearance[(int)ChartType.PieChart].SetComponent(this);
				((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
			}
		}

		protected bool ShouldSerializePieChart3D()
		{
			return PieChart3D.ShouldSerialize();
		}

		public void ResetPieChart3D()
		{
			PieChart3D = null;
		}

		#endregion PieChart3D

		#region BarChart

		[LocalizedCategory("SR_1")]
		[LocalizedDescription("SR_19")]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public BarChartAppearance BarChart
		{
			get{return (BarChartAppearance)(this.chartTypeAppearance[(int)ChartType.BarChart]);}
			set
			{
				if ( null == value )
					value = new BarChartAppearance( this );

				chartTypeAppearance[(int)ChartType.BarChart] = value;
				chartTypeAppearance[(int)ChartType.BarChart].SetComponent(this);
				((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
			}
		}

		protected bool ShouldSerializeBarChart()
		{
			return BarChart.ShouldSerialize();
		}

		public void ResetBarChart()
		{
			BarChart = null;
		}

		#endregion BarChart
		
		#region BarChart3D

		[LocalizedCategory("SR_1")]
		[LocalizedDescription("SR_20")]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public BarChart3DAppearance BarChart3D
		{
			get{return (BarChart3DAppearance)(this.chartTypeAppearance[(int)ChartType.BarChart3D]);}
			set
			{
				if ( null == value )
					value = new BarChart3DAppearance( this );

				chartTypeAppearance[(int)ChartType.BarChart3D] = value;
				chartTypeAppearance[(int)ChartType.BarChart3D].SetComponent(this);
				((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
			}
		}

		protected bool ShouldSerializeBarChart3D()
		{
			return BarChart3D.ShouldSerialize();
		}

		public void ResetBarChart3D()
		{
			BarChart3D = null;
		}

		#endregion BarChart3D

		#region ColumnChart

		[LocalizedCategory("SR_1")]
		[LocalizedDescription("SR_21")]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public ColumnChartAppearance ColumnChart
		{
			get{return (ColumnChartAppearance)(this.chartTypeAppearance[(int)ChartType.ColumnChart]);}
			set
			{
				if ( null == value )
					value = new ColumnChartAppearance( this );

				chartTypeAppearance[(int)ChartType.ColumnChart] = value;
				chartTypeAppearance[(int)ChartType.ColumnChart].SetComponent(this);
				((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
			}
		}

		protected bool ShouldSerializeColumnChart()
		{
			return ColumnChart.ShouldSerialize();
		}

		public void ResetColumnChart()
		{
			ColumnChart = null;
		}

		#endregion ColumnChart

		#region ColumnChart3D

		[LocalizedCategory("SR_1")]
		[LocalizedDescription("SR_22")]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public ColumnChart3DAppearance ColumnChart3D
		{
			get{return (ColumnChart3DAppearance)(this.chartTypeAppearance[(int)ChartType.ColumnChart3D]);}
			set
			{
				if ( null == value )
					value = new ColumnChart3DAppearance( this );

				chartTypeAppearance[(int)ChartType.ColumnChart3D] = value;
				chartTypeAppearance[(int)ChartType.ColumnChart3D].SetComponent(this);
				((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
			}
		}

		protected bool ShouldSerializeColumnChart3D()
		{
			return ColumnChart3D.ShouldSerialize();
		}

		public void ResetColumnChart3D()
		{
			this.ColumnChart3D = null;
		}

		#endregion ColumnChart3D

		#region AreaChart

        [LocalizedCategory("SR_1")]
		[LocalizedDescription("SR_23")]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public AreaChartAppearance AreaChart
		{
			get{return (AreaChartAppearance)(this.chartTypeAppearance[(int)ChartType.AreaChart]);}
			set
			{
				if ( null == value )
					value = new AreaChartAppearance( this );

				chartTypeAppearance[(int)ChartType.AreaChart] = value;
				chartTypeAppearance[(int)ChartType.AreaChart].SetComponent(this);
				((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
			}
		}

		protected bool ShouldSerializeAreaChart()
		{
			return AreaChart.ShouldSerialize();
		}

		public void ResetAreaChart()
		{
			AreaChart = null;
		}

		#endregion AreaChart

		#region Axis

        [LocalizedCategory("SR_1")]
		[LocalizedDescription("SR_24")]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public ChartGridAppearance Axis
		{
			get {return this.gridAppearance;}
			set
			{
				if ( null == value )
					value = new ChartGridAppearance( this );

				gridAppearance = value;
				gridAppearance.SetComponent(this);
				((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
			}
		}

		protected bool ShouldSerializeAxis()
		{
			return gridAppearance.ShouldSerialize();
		}

		public void ResetAxis()
		{
			Axis = null;
		}

		#endregion Axis

		#region HeatMapChart

		[LocalizedCategory("SR_1")]
		[LocalizedDescription("SR_25")]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public HeatMapChartAppearance HeatMapChart
		{
			get{return (HeatMapChartAppearance)(this.chartTypeAppearance[(int)ChartType.HeatMapChart]);}
			set
			{
				// Uses its own slot, separate from HeatMapChart3D.
				if ( null == value )
					value = new HeatMapChartAppearance( this );

				chartTypeAppearance[(int)ChartType.HeatMapChart] = value;
				chartTypeAppearance[(int)ChartType.HeatMapChart].SetComponent(this);
				((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
			}
		}

		protected bool ShouldSerializeHeatMapChart()
		{
			return HeatMapChart.ShouldSerialize();
		}

		public void ResetHeatMapChart()
		{
			HeatMapChart = null;
		}

		#endregion HeatMapChart

		#region BubbleChart

		[LocalizedCategory("SR_1")]
		[LocalizedDescription("SR_26")]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public BubbleChartAppearance BubbleChart
		{
			get{return (BubbleChartAppearance)(this.chartTypeAppearance[(int)ChartType.BubbleChart]);}
			set
			{
				if ( null == value )
					value = new BubbleChartAppearance( this );

				chartTypeAppearance[(int)ChartType.BubbleChart] = value;
				chartTypeAppearance[(int)ChartType.BubbleChart].SetComponent(this);
				((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
			}
		}

		protected bool ShouldSerializeBubbleChart()
		{
			return BubbleChart.ShouldSerialize();
		}

		public void ResetBubbleChart()
		{
			BubbleChart = null;
		}

		#endregion BubbleChart
		#region BackColor

		[LocalizedCategory("SR_1")]
        [LocalizedDescription("SR_27")]
		public override Color BackColor
		{
			// The colour is held by the border layer, not by the WebControl base.
			get{return borderLayer.GetBackgroundColor();}
			set
			{
				borderLayer.SetBackgroundColor(value);
				((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
			}
		}

		protected bool ShouldSerializeBackColor()
		{
			return BackColor != Infragistics.UltraChart.Resources.DefaultConstants.D_TitleLayerBackgroundColor;
		}

		// Reset the back color
		public void ResetBackColor()
		{
			BackColor = Infragistics.UltraChart.Resources.DefaultConstants.D_TitleLayerBackgroundColor;
		}

		#endregion BackColor

		#region CrossHairColor

		[LocalizedCategory("SR_1")]
		[LocalizedDescription("SR_45")]
		public Color CrossHairColor
		{
			// Stored on this control only.
			get{return crosshairColor;}
			set
			{
				crosshairColor = value;
			}
		}

		protected bool ShouldSerializeCrossHairColor()
		{
			return !crosshairColor.Equals(Color.Blue);
		}

		public void ResetCrossHairColor()
		{
			crosshairColor = Color.Blue;
		}

		#endregion CrossHairColor

		#region EnableCrossHair

		[LocalizedCategory("SR_1")]
		[LocalizedDescription("SR_46")]
		public bool EnableCrossHair
		{
			get{return crosshair;}
			set
			{
				crosshair = value;
			}
		}

		protected bool ShouldSerializeEnableCrossHair()
		{
			// Written out only when the crosshair is switched on.
			return crosshair == true;
		}

		public void ResetEnableCrossHair()
		{
			crosshair = false;
		}

		#endregion EnableCrossHair

		#region BackGroundImageFileName

		[LocalizedDescription("SR_28")]
		[Editor(typeof(System.Windows.Forms.Design.FileNameEditor), typeof(UITypeEditor))]
		[LocalizedCategory("SR_1")]
		public string BackgroundImageFileName
		{
			get{return backgroundImageFilename;}
			set
			{

				if (value != null && value.Trim().Length > 0) 
				{
					// The bitmap is loaded from the file at once. A missing or invalid file throws
					// here, and the previous image and file name are kept.
					borderLayer.SetBackgroundImage( new System.Drawing.Bitmap( value.Trim() ) );
					backgroundImageFilename = value.Trim();
				}
				else 
				{
					backgroundImageFilename = "";
					borderLayer.SetBackgroundImage( null );
				}
				
				((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
			}
		}

		protected bool ShouldSerializeBackgroundImageFileName()
		{
			return backgroundImageFilename != null;
		}

		public void ResetBackgroundImageFileName()
		{
			backgroundImageFilename = null;
		}
		#endregion BackGroundImageFileName
		#region BackgroundImageStyle

		[LocalizedDescription("SR_29")]
		[LocalizedCategory("SR_1")]
		public ImageFitStyle BackgroundImageStyle
		{
			// Held by the border layer.
			get{return borderLayer.BackgroundImageStyle;}
			set
			{
				borderLayer.BackgroundImageStyle = value;

				((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
			}
		}

		protected bool ShouldSerializeBackgroundImageStyle()
		{
			return borderLayer.BackgroundImageStyle != Infragistics.UltraChart.Resources.DefaultConstants.D_BackImageFitStyle;
		}

		public void ResetBackgroundImageStyle()
		{
			borderLayer.BackgroundImageStyle = Infragistics.UltraChart.Resources.DefaultConstants.D_BackImageFitStyle;
			((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
		}
		#endregion BackgroundImageStyle
		#region Tooltips

		[LocalizedCategory("SR_1")]
		[LocalizedDescription("SR_30")]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public WebTooltipAppearance Tooltips
		{
			// Null is replaced by a default tooltip object; Render reads Display, Format,
			// FormatString and Overflow from it.
			get{return this.tooltipAppearance;}
			set
			{
				if ( null == value )
					value = new WebTooltipAppearance( this );

				tooltipAppearance = value;
				tooltipAppearance.SetComponent(this);
				((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
			}
		}

		protected bool ShouldSerializeTooltips()
		{
			return tooltipAppearance.ShouldSerialize();
		}

		public void ResetTooltips()
		{
			Tooltips = null;
		}

		#endregion Tooltips
		#region CandleChart

		[LocalizedCategory("SR_1")]
		[LocalizedDescription("SR_31")]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public CandleChartAppearance CandleChart
		{
			get{return (CandleChartAppearance)(this.chartTypeAppearance[(int)ChartType.CandleChart]);}
			set
			{
				if ( null == value )
					value = new CandleChartAppearance( this );

				chartTypeAppearance[(int)ChartType.CandleChart] = value;
				chartTypeAppearance[(int)ChartType.CandleChart].SetComponent(this);
				((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
			}
		}

		protected bool ShouldSerializeCandleChart()
		{
			return CandleChart.ShouldSerialize();
		}

		public void ResetCandleChart()
		{
			CandleChart = null;
		}

		#endregion CandleChart
		#endregion Publically Exposed Properties

		#region interface IChartComponent
		
		#region ResetDemoData

		void IChartComponent.ResetDemoData()
		{
			// Delegates to the core.
			chartCore.ResetDemoData();
		}

		#endregion ResetDemoData
		#region GetProperty

		object IChartComponent.GetProperty(string propName)
		{
			// Resolves propName against this control through DVS.
			return DVS.DigAndGetProperty( propName, this );
		}
		#endregion GetProperty
		#region SetProperty

		object IChartComponent.SetProperty(string propName, object newValue)
		{
			return DVS.DigAndSetProperty( propName, this, newValue );
		}
		#endregion SetProperty

		#region OnAppearanceChanged

		void IChartComponent.OnAppearanceChanged()
		{
		}
		#endregion OnAppearanceChanged
		#region Invalidate

		/// <summary>
		/// Example: the Width setter passes LIGHT, which records the level and sets Dirty; HEAVY
		/// and MEDIUM only record the level.
		/// </summary>
		void IChartComponent.Invalidate( Infragistics.UltraChart.Shared.Styles.CacheLevel cacheLevel )
		{
            // When initializing the control don't go inside this method. 
            if ( _ChartInitilizing )
                return;

            this.cacheLevel = cacheLevel;
            switch ( cacheLevel )
            {
                case CacheLevel.HEAVY:
                case CacheLevel.MEDIUM:
                    return;
            }

            chartCore.Dirty = true;
		}
		#endregion Invalidate
		#region ChartType

		ChartType IChartComponent.ChartType
		{
			// Uses whichever accessor CreateChart last installed.
			get{return this.getChartType();}
		}
		#endregion ChartType
		#region GetChartAppearance

		ChartAppearance IChartComponent.GetChartAppearance(ChartAppearanceTypes appearanceType)
		{
			// Maps each appearance kind to its object; axis parts come from the grid appearance,
			// Skin comes from the colour model, and unknown kinds return null.
			switch (appearanceType)
			{
				case ChartAppearanceTypes.Area:
					return chartTypeAppearance[(int)ChartType.AreaChart];
				case ChartAppearanceTypes.ChartGridX:
					return gridAppearance.X;
				case ChartAppearanceTypes.ChartGridY:
					return gridAppearance.Y;
				case ChartAppearanceTypes.ChartGridX2:
					return gridAppearance.X2;
				case ChartAppearanceTypes.ChartGridY2:
					return gridAppearance.Y2;
				case ChartAppearanceTypes.ChartGridZ:
					return gridAppearance.Z;
				case ChartAppearanceTypes.ChartGridZ2:
					return gridAppearance.Z2;
				case ChartAppearanceTypes.Bar:
					return chartTypeAppearance[(int)ChartType.BarChart];
				case ChartAppearanceTypes.Border:
					return this.borderAppearance;
				case ChartAppearanceTypes.Bubble:
					return chartTypeAppearance[(int)ChartType.BubbleChart];
				case ChartAppearanceTypes.Color:
					return this.colorAppearance;
				case ChartAppearanceTypes.Column3D:
					return chartTypeAppearance[(int)ChartType.ColumnChart3D];
				case ChartAppearanceTypes.Bar3D:
					return chartTypeAppearance[(int)ChartType.BarChart3D];
				case ChartAppearanceTypes.Column:
					return chartTypeAppearance[(int)ChartType.ColumnChart];
				case ChartAppearanceTypes.Data:
					return this.dataAppearance;
				case ChartAppearanceTypes.HeatMap:
					return chartTypeAppearance[(int)ChartType.HeatMapChart];
				case ChartAppearanceTypes.Legend:
					return this.legendAppearance;
				case ChartAppearanceTypes.Line:
					return chartTypeAppearance[(int)ChartType.LineChart];
				case ChartAppearanceTypes.Pie:
					return chartTypeAppearance[(int)ChartType.PieChart];
				case ChartAppearanceTypes.Radar:
					return chartTypeAppearance[(int)ChartType.RadarChart];
				case ChartAppearanceTypes.Scatter:
					return chartTypeAppearance[(int)ChartType.ScatterChart];
				case ChartAppearanceTypes.TitleBottom:
					return titleAppearance[(int)TitleLocation.Bottom];
				case ChartAppearanceTypes.TitleLeft:
					return titleAppearance[(int)TitleLocation.Left];
				case ChartAppearanceTypes.TitleRight:
					return titleAppearance[(int)TitleLocation.Right];
				case ChartAppearanceTypes.TitleTop:
					return titleAppearance[(int)TitleLocation.Top];
				case ChartAppearanceTypes.Tooltip:
					return this.tooltipAppearance;
				case ChartAppearanceTypes.Candle:
					return chartTypeAppearance[(int)ChartType.CandleChart];
				case ChartAppearanceTypes.View3D:
					return this.view3dAppearance;	
				case ChartAppearanceTypes.ChartGrid:
					return gridAppearance;	
				case ChartAppearanceTypes.StackChart:
					return stackAppearance;	
				case ChartAppearanceTypes.Doughnut:
					return chartTypeAppearance[(int)ChartType.DoughnutChart];	
				case ChartAppearanceTypes.Spline:
					return chartTypeAppearance[(int)ChartType.SplineChart];	
				case ChartAppearanceTypes.SplineArea:
					return chartTypeAppearance[(int)ChartType.SplineAreaChart];
				case ChartAppearanceTypes.ColumnLineChart:
					return chartTypeAppearance[(int)ChartType.ColumnLineChart];
                case ChartAppearanceTypes.ScatterLineChart:
                    return chartTypeAppearance[(int)ChartType.ScatterLineChart];
				case ChartAppearanceTypes.Skin:
					return this.colorAppearance.Skin;
				default:
					return null;
			}
		}
		#endregion GetChartAppearance
		#region ResizeAll

		void IChartComponent.ResizeAll()
		{
			chartCore.ResizeAllLayers();
		}
		#endregion ResizeAll
		#region Subscribe

		void IChartComponent.Subscribe(string evtName, EventHandler handler)
		{
			// Names start with "+" to add or "-" to remove; only ChartTypeChanged is supported and
			// other names are ignored.
			if (evtName.StartsWith("+"))
			{
				if (evtName == "+ChartTypeChanged")
					ChartTypeChanged += new ChartTypeChangedEventHandler(handler);
			}
			else if (evtName.StartsWith("-"))
			{
				if (evtName == "-ChartTypeChanged")
					ChartTypeChanged -= new ChartTypeChangedEventHandler(handler);
			}
		}
		#endregion Subscribe
		#region GetComponentInfo

		object IChartComponent.GetComponentInfo()
		{
			// Returns the live list, so later UpdateComponentDesigner calls change what callers
			// see.
			return propsToRemove;
		}
		#endregion GetComponentInfo
		#region GetChartInfoFromPoint

		ChartDataEventArgs IChartComponent.GetChartInfoFromPoint(Point point)
		{
			// The point is hit tested in the core, and the primitive found is turned into event
			// arguments.
			Primitive prim = chartCore.GetChartPrimitiveFromPoint(point);
            return chartCore.GetChartInfoFromPrimitive( prim );
		}
		#endregion GetChartInfoFromPoint
		#endregion interface IChartComponent

		#region SaveTo

        /// <summary>
        /// Method to save the image to a specific location.
        /// </summary>
        /// <param name="filePath">String. The path of where to save the image.</param>
        /// <param name="imageType">ImageFormat. The resulting image format to be saved as.</param>
        public void SaveTo( string filePath, ImageFormat imageType )
        {
            try
            {
                // File.Create creates or truncates the file; the using block closes it even when
                // drawing fails.
                using ( FileStream stream = File.Create( filePath ) )
                    SaveTo( stream, imageType );
            }
            catch ( PathInvalidException exPath )
            {
                throw ( exPath );
            }
            catch ( Exception ex )
            {
                throw ( ex );
            }
        }

        /// <summary>
        /// Method to save  the chart image to a stream.
        /// </summary>
        /// <param name="stream">Stream. The stream to save the image to.</param>
        /// <param name="imageType">ImageFormat. The resulting image format to be saved as.</param>
        public void SaveTo( System.IO.Stream stream, ImageFormat imageType )
        {
            // Resize the width and height of the layers to fit within
            // the client size of the chart
            chartCore.SetSize( WidthInPix, HeightInPix );

            // Rebuilds the scene at the control size before rendering.
            chartCore.DrawChart( );

            // Same white background and stack transform as Render and printing.
            renderCS.BackColor = Color.White;
            renderCS.device3d.WorldTransform = stackXform;
            renderCS.RenderChart( chartCore.SceneGraph, WidthInPix, HeightInPix );
            try
            {
                renderCS.GetImage( ).Save( stream, imageType );
            }
            catch ( PathInvalidException exPath )
            {
                throw ( exPath );
            }
            catch ( Exception ex )
            {
                throw ( ex );
            }
        }

        /// <summary>
        /// PNG, TIFF and BMP are written to memory first; other formats go straight to the output
        /// stream.
        /// </summary>
        private void StreamTheImage(Stream outstream, Bitmap bmp, ImageFormat imgType)
        {
            // These formats need a seekable stream, so write them to memory first.
            Stream stream;

            if (imgType == ImageFormat.Png || imgType == ImageFormat.Tiff || imgType == ImageFormat.Bmp)
            {
                stream = new MemoryStream();
            }
            else
            {
                stream = outstream;
            }

            bmp.Save(stream, imgType);

            if (stream is MemoryStream)
            {
                // The buffered bytes are copied to the caller's stream in one write.
                byte[] buffer = ((MemoryStream)stream).ToArray();

                outstream.Write(buffer, 0, buffer.Length);
            }
        }
        #endregion SaveTo

		#region XmlPersist

		#region SaveLayout
		
		#region LayoutParameters

		/// <summary>
		/// Method that accepts any object from the chart, and saves to an xml formatted
		/// file in the location of filePath. Once saved, is able to be deserialized and 
		/// can be applied to the chart.
		/// </summary>
		/// <param name="component">Object. The object with chart component information.</param>
		/// <param name="filePath">String. The path to where the file needs to be xml serialized to</param>
		public void SaveLayout( Object component, string filePath )
		{
			// The SaveLayout overloads serialize the given object through XmlPersist; the
			// LoadLayout overloads read it back into an existing object.
			XmlPersist.Persist( component, filePath );
		}

		/// <summary>
		/// Method that accepts any object from the chart, and saves to an xml formatted
		/// file in the location of a textwriter object. Once saved, is able to be deserialized 
		/// and can be applied to the chart.
		/// </summary>
		/// <param name="component">Object. The object with chart component information.</param>
		/// <param name="textWriter">TextWriter. The preinstantiated textwriter object to persist.</param>
		public void SaveLayout( Object component, TextWriter textWriter )
		{
			XmlPersist.Persist( component, textWriter );
		}

		/// <summary>
		/// Method that accepts any object from the chart and a XmlTextWriter object. Once saved, is able 
		/// to be deserialized by calling the LoadLayout method LoadLayout (object component, XmlTextReader xmlW)
		/// </summary>
		/// <param name="component">Object. The object with chart component information.</param>
		/// <param name="xmlW">XmlTextWriter. The XmlTextWriter object to persist.</param>
		public void SaveLayout( Object component, XmlTextWriter xmlW )
		{
			XmlPersist.Persist( component, xmlW );
		}
		#endregion LayoutParameters

		#endregion SaveLayout

		#region Load Layout

		#region LayoutParameters

		/// <summary>
		/// Method that accepts any object from the chart, and loads an xml file from the disk that
		/// is serialized.
		/// </summary>
		/// <param name="component">Object. The object with chart component information.</param>
		/// <param name="filePath">String. The path to where the serialized file is located.</param>
		public void LoadLayout( Object component, string filePath )
		{
			XmlPersist.UnPersist( component, filePath );
		}

		/// <summary>
		/// Method that loads an xml file from the disk or from memory that is serialized
		/// through a StreamReader object.
		/// </summary>
		/// <param name="component">Object. The object with chart component information.</param>
		/// <param name="streamReader">StreamReader. The StreamReader that contains the xml information.</param>
		public void LoadLayout( Object component, StreamReader streamReader )
		{
			XmlPersist.UnPersist( component, streamReader );
		}

		/// <summary>
		/// Method that loads an xml file from the disk or from memory that is serialized
		/// through a XmlTextReader object.
		/// </summary>
		/// <param name="component">Object. The object with chart component information.</param>
		/// <param name="xmlW">XmlTextReader. The XmlTextReader that contains the xml information.</param>
		public void LoadLayout( Object component, XmlTextReader xmlW )
		{
			XmlPersist.UnPersist( component, xmlW );
		}
		#endregion LayoutParameters

		#endregion Load Layout

		#endregion XmlPersist

		#region IsDesignMode

		/// <summary>
		/// Set only by GetDesignTimeHtml while it draws.
		/// </summary>
		private bool ForceDesignMode
		{
			get
			{
				return _ForceDesignMode;
			}
			set
			{
				_ForceDesignMode = value;
			}
		}

        // If the control is inside the IDE or the design mode is forced, then
        // return true.
        //
        public bool IsDesignMode( )
        {
            // True when forced or when the control is sited in a designer.
            if ( _ForceDesignMode )
                return true;

            return ( this.Site != null && this.Site.DesignMode );
        }
        #endregion

		#region Event Delegates

		/// <summary>
		/// Raises invalidData with the message when handlers are attached.
		/// </summary>
		protected void OnInvalidData(String info)
		{
			if (invalidData != null)
				invalidData( this, info );
		}

		/// <summary>
		/// Does nothing for valid data.
		/// </summary>
		public void DataValidity ( bool validity , string invalidMessage )
		{
			if ( !validity )
				OnInvalidData(invalidMessage);
		}

		/// <summary>
		/// Invalid data raises both the text event and InvalidDataReceived, in that order.
		/// </summary>
		public void DataValidity( bool validity, ChartDataInvalidEventArgs invalidArgs )
		{
            if ( ! validity  )
			{
				OnInvalidData( invalidArgs.Text );
				OnInvalidDataReceived( invalidArgs );
			}
		}

		public event ChartDataInvalidEventHandler InvalidDataReceived;
		protected void OnInvalidDataReceived(ChartDataInvalidEventArgs e)
		{
            if ( null != InvalidDataReceived )
				InvalidDataReceived( this, e );
		}
        #endregion
        
		#region LayerProperties (was UserLayers)

        /// <summary>
        /// Reattaches every layer to this chart and invalidates the chart.
        /// </summary>
        public void InvalidateLayers()
        {
            // Each layer in the table is pointed at this chart's core and control, so layers
            // assigned through Layer or built elsewhere draw here; the core is then invalidated.
            foreach ( object key in chartCore.LayerHash.Keys )
            {
                ((ILayer)chartCore.LayerHash[key]).ChartCore = chartCore;
                ((ILayer)chartCore.LayerHash[key]).ChartComponent = this;
            }

            chartCore.Invalidate();
        }

        [LocalizedDescription("SR_58")]
        public Hashtable Layer
        {
            // Passes the layer table straight to the core; call InvalidateLayers after changing
            // it.
            get { return chartCore.LayerHash; }
            set { chartCore.LayerHash = value; }

        }

        [LocalizedDescription("SR_59")]
        public string[] UserLayerIndex
        {
            get { return userLayerIndex; }
            set
            {
                if ( null != value )
                    userLayerIndex = value;
            }
        }
        #endregion

		#region Events

		#region ChartDataClicked

		/// <summary>
		/// Attaching a handler changes Render: it adds the server click bit, forces the image map
		/// and sets the server event flag.
		/// </summary>
		public event ChartDataClickedEventHandler ChartDataClicked;
		#endregion ChartDataClicked
		#region ChartDataDoubleClicked

		public event ChartDataClickedEventHandler ChartDataDoubleClicked;
		#endregion ChartDataDoubleClicked
		#region Post-Back On-Click Event Handler

		/// <summary>
		/// Method of the IPostBackEventHandler interface to raise a Post-Back event
		/// to the server based on the client, and return to the client once raised.
		/// </summary>
		/// <param name="eventArgument">
		/// The data returned by the client to the server regarding what cell and row the
		/// post back event was originally triggered from.
		/// </param>
		public void RaisePostBackEvent( string eventArgument )
		{

			#region Update UltraWebChart
			
			// Expects row&col&values&rowLabel&colLabel&layerID&eventName, the ED entry format plus
			// the event name. Example: "2&3&10|20|30&Q1&Sales&L1&click".
			string[] arguArray;

            // Split Array Arguments
			arguArray = eventArgument.Split( '&' );

			// int.Parse throws FormatException for a row or column that is not an integer; there
			// is no catch here.
			int row = int.Parse( arguArray[0] ); 
			int col = int.Parse( arguArray[1] ); 

			// decode the row and column labels separately.
			string rowLabel = this.Page.Server.UrlDecode(arguArray[3]);
			string colLabel = this.Page.Server.UrlDecode(arguArray[4]);
			string layerID  = this.Page.Server.UrlDecode(arguArray[5]);
			// Field 5 is the clicked layer's ID, not a chart type: the chart type is the chart's own.
			int chartType   = (int) this.ChartType;

			double val = 0.0;
			int valueIndex = 0;

			// For area charts use the second of the multiple values.
			if (chartType == (int) ChartType.AreaChart || chartType == (int) ChartType.SplineAreaChart)
			{
				// Example: area values "10|20|30" pick index 1, so val is 20.
				valueIndex = 1;
			}

			// Handle multiple data values.
			if ( arguArray[2].IndexOf( '|' ) > -1 )
			{
				string[] valueArray = arguArray[2].Split( '|' );

				// If the split yields fewer entries than valueIndex + 1, val stays 0.0. An empty
				// entry also gives 0.0. A non-numeric, non-empty entry makes double.Parse throw,
				// because there is no catch on this branch.
				if (valueArray.Length > valueIndex)
				{
					if (valueArray[ valueIndex ].Length > 0)
						val = double.Parse( valueArray[ valueIndex ] );
					else
						val = 0.0;
				}
			}
			else
			{
				try
				{
					// A single value that cannot be parsed becomes 0.0.
					val = double.Parse( arguArray[2] );
				}
				catch
				{
					val = 0.0;
				}
			}

			// Without an event name in the seventh field no event is raised, but the format string
			// below is still restored.
			if ( arguArray.Length > 6 )
			{
				ChartDataEventArgs ce = new ChartDataEventArgs( row, col, val, layerID, rowLabel, colLabel );

				if ( arguArray[6] == "click" )
				{
					if ( null != ChartDataClicked )
					{
						ChartDataClicked(this, ce);
					}
				}
				else if ( arguArray[6] == "dblclick" )
				{
					if ( null != ChartDataDoubleClicked )
					{
						ChartDataDoubleClicked(this, ce);
					}
				}
			}

            // Preserve the ItemFormatString during axis label click.
            //
            if ( null != loadedViewState && null != loadedViewState["Axis.X.Labels.ItemFormatString"] )
            {
                // Restores the X axis item format string saved in view state.
                Axis.X.Labels.ItemFormatString = loadedViewState["Axis.X.Labels.ItemFormatString"].ToString();
            }
            #endregion
		}
		#endregion Post-Back On-Click Event Handler
		#endregion Events

		#region Programming Look Ups
		
		#region Primitives

		/// <summary>
		/// Provides access to all primitives in the system. This is useful for other controls
		/// that would like to keep chart selection synchronized with
		/// their own selection scheme.
		/// </summary>
		[Browsable(false)]
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public IProvidePrimitives Primitives
		{
			// The choice depends only on EnableScrollBar, not on whether the chart type scrolls.
			get
			{
				if ( mEnableScrollBar )
					return chartCore.ScrollScene;

				return chartCore.SceneGraph;
            }
        }
        #endregion // Primitives

        #region License property

        UltraLicense IUltraLicensedComponent.License
        {
            // The license granted in CreateChart; null after OnUnload.
            get { return license; }
        }
        #endregion // License property

		#region About Property

		/// <summary>
        /// Use the About Properties dialog under Tasks menu or the Right-Mouse Click menu to invoke the advanced version of the About information dialog. 
        /// Otherwise, hover the mouse over the button to the right for a tooltip with version information.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never )
        , ParenthesizePropertyName( true )
        , LocalizedCategory("SR_1")
        , DesignOnly(true)
        , LocalizedDescription("SR_32")
        , Editor( "Infragistics.WebUI.Shared.AboutDialogEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.27, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof( System.Drawing.Design.UITypeEditor ) )
        , DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
		]
		public object About
		{
			get
			{
				// Always null; the property exists only for its designer editor.
				return null;
            }
        }
        #endregion // About Property

        #region ScrollBarImage

        /// <summary>
        /// Specifies the image to display as the scroll bar image on the center part of the scroll bar.
        /// </summary>
		[LocalizedCategory("SR_1")]
		[LocalizedDescription("SR_41")]
		[TypeConverter(typeof(ImageConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Bitmap ScrollBarImage
        {
            get
            {
                // Stored on the core as its skin image; ShouldSerializeScrollBarImage checks it
                // against null.
                return chartCore.SkinImage;
            }
            set
            {
                chartCore.SkinImage = value;
                ((IChartComponent)this).Invalidate( CacheLevel.LIGHT );
            }
        }

        protected bool ShouldSerializeScrollBarImage( )
        {
            return null != chartCore.SkinImage;
        }

        /// <summary>
        /// Resets the modified ScrollBarImage.
        /// </summary>
        public void ResetScrollBarImage( )
        {
            this.ScrollBarImage = null;
        }
        #endregion // ScrollBarImage

		#region DataSource

		[Browsable(false)]
		public Object DataSource
		{
			// Passes straight through to the data settings object.
			get{ return this.dataAppearance.DataSource; }
			set{ this.dataAppearance.DataSource = value; }
		}

		#endregion DataSource
		#region DataMember

		[Browsable(false)]
		public string DataMember
		{
			get{ return this.dataAppearance.DataMember; }
			set{ this.dataAppearance.DataMember = value;}
		}

		#endregion DataMember
		#region DataBind

		// We must expose DataBind() as a public method.
		public void DataBind()
		{
			// Binding is done by the data settings object.
			this.dataAppearance.DataBind( );
		}

		#endregion DataBind

		#region mDeploymentScenario

		[LocalizedCategory("SR_1")]
		[LocalizedDescription("SR_52")]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public WebDeploymentScenario DeploymentScenario
		{
			get 
			{
				return this.deploymentScenario;
			}

			set
			{
                // Null is replaced by a new scenario bound to this control.
                if ( null == value )
                    value = new WebDeploymentScenario( this );

				deploymentScenario = value;
			}
		}

		protected bool ShouldSerializeDeploymentScenario()
		{
			return deploymentScenario.ShouldSerialize();
		}

		public void ResetDeploymentScenario()
		{
			// Resets the current scenario object in place rather than replacing it.
			DeploymentScenario.Reset();
        }
        #endregion // mDeploymentScenario

        #region Dispose

        /// <summary>
        /// Overridden. Releases the license when the chart is unloaded.
        /// </summary>
        protected override void OnUnload( EventArgs e )
        {   
            // The license is disposed once and cleared, so a second unload skips it.
            if ( null != license )
            {
                license.Dispose( );
                license = null;
            }   

            base.OnUnload( e );
        }
        #endregion // Dispose
		#endregion Programming Look Ups
	}
    #endregion Chart

}
