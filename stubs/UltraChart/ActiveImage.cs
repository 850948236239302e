// Stand-in for the chart engine (plain, draws the bound data into a bitmap): the client image map. One
// area per data primitive; its key "<LayerID>_<row>_<column>" is the key of the TD/ED arrays the
// control writes, and its event attributes call the client object named by the engine prefix.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.Text;
using System.Web;
using Infragistics.UltraChart.Core;
using Infragistics.UltraChart.Core.Primitives;
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Resources.Appearance;

namespace Infragistics.UltraChart.Render.ActiveImage
{
	/// <summary>
	/// The client events an area can carry (bit mask).
	/// </summary>
	public class CIMEventDelegate
	{
		public const int MOUSE_CLICKED = 1;
		public const int MOUSE_OUT = 2;
		public const int MOUSE_OVER = 4;
		public const int DRILLED_DOWN = 8;
		public const int MOUSE_DOUBLECLICKED = 16;
	}

	/// <summary>
	/// One area of the map; Value is its primitive.
	/// </summary>
	public class CIMShape
	{
		private object value;
		internal Point[] Points;

		internal CIMShape( Primitive primitive )
		{
			value = primitive;
			Points = (Point[])primitive.Points.Clone();
		}

		public object Value
		{
			get { return value; }
		}

		internal string Key
		{
			get
			{
				Primitive primitive = (Primitive)value;
				return ( null == primitive.Layer ? "" : primitive.Layer.LayerID ) + "_" + primitive.Row + "_" + primitive.Column;
			}
		}
	}

	/// <summary>
	/// The image map of a chart.
	/// </summary>
	public class CIMMap
	{
		private ArrayList shapes = new ArrayList();
		private ArrayList listener = new ArrayList();
		private ListDictionary attributes = new ListDictionary();
		private string enginePrefix = "";
		private int eventMask = 0;
		private bool clientSide = true;
		private bool serverSide = false;

		public int Count
		{
			get { return shapes.Count; }
		}

		public CIMShape this[int index]
		{
			get { return (CIMShape)shapes[index]; }
		}

		internal void Add( CIMShape shape )
		{
			shapes.Add( shape );
		}

		public void Clear()
		{
			shapes.Clear();
		}

		/// <summary>
		/// Listeners registered on the map.
		/// </summary>
		public ArrayList Listener
		{
			get { return listener; }
		}

		/// <summary>
		/// Name of the client object the area events call.
		/// </summary>
		public void setEnginePrefix( string prefix )
		{
			enginePrefix = null == prefix ? "" : prefix;
		}

		/// <summary>
		/// Which CIMEventDelegate events the areas carry.
		/// </summary>
		public void setPVCEventMask( int mask )
		{
			eventMask = mask;
		}

		/// <summary>
		/// Whether areas call the client object.
		/// </summary>
		public bool ClientSide
		{
			get { return clientSide; }
			set { clientSide = value; }
		}

		/// <summary>
		/// Whether areas post to the server themselves (kept only).
		/// </summary>
		public bool ServerSide
		{
			get { return serverSide; }
			set { serverSide = value; }
		}

		public void setAttribute( string name, string value )
		{
			attributes[name] = value;
		}

		/// <summary>
		/// The &lt;map&gt; markup: an area per shape, shape="poly" with its outline, and per event in the
		/// mask an attribute calling prefix.Over/Out/Click/DblClick(event, 'key') (drill down uses onclick).
		/// </summary>
		public override string ToString()
		{
			StringBuilder markup = new StringBuilder( "<map" );
			foreach ( DictionaryEntry attribute in attributes )
				markup.Append( " " ).Append( attribute.Key ).Append( "=\"" ).Append( HttpUtility.HtmlAttributeEncode( Convert.ToString( attribute.Value ) ) ).Append( "\"" );
			markup.Append( ">\n" );

			foreach ( CIMShape shape in shapes )
			{
				markup.Append( "<area shape=\"poly\" coords=\"" );
				for ( int index = 0; index < shape.Points.Length; index++ )
				{
					if ( index > 0 )
						markup.Append( "," );
					markup.Append( shape.Points[index].X ).Append( "," ).Append( shape.Points[index].Y );
				}
				markup.Append( "\" href=\"javascript:void(0);\" alt=\"\"" );

				if ( clientSide && enginePrefix.Length > 0 )
				{
					string call = "(event,'" + shape.Key.Replace( "\\", "\\\\" ).Replace( "'", "\\'" ) + "');\"";
					if ( ( eventMask & CIMEventDelegate.MOUSE_OVER ) != 0 )
						markup.Append( " onmouseover=\"" ).Append( enginePrefix ).Append( ".Over" ).Append( call );
					if ( ( eventMask & CIMEventDelegate.MOUSE_OUT ) != 0 )
						markup.Append( " onmouseout=\"" ).Append( enginePrefix ).Append( ".Out" ).Append( call );
					if ( ( eventMask & ( CIMEventDelegate.MOUSE_CLICKED | CIMEventDelegate.DRILLED_DOWN ) ) != 0 )
						markup.Append( " onclick=\"" ).Append( enginePrefix ).Append( ".Click" ).Append( call );
					if ( ( eventMask & CIMEventDelegate.MOUSE_DOUBLECLICKED ) != 0 )
						markup.Append( " ondblclick=\"" ).Append( enginePrefix ).Append( ".DblClick" ).Append( call );
				}
				markup.Append( ">\n" );
			}

			markup.Append( "</map>" );
			return markup.ToString();
		}
	}

	/// <summary>
	/// The CSS of the tooltip box.
	/// </summary>
	public class CIMTooltip
	{
		private WebTooltipAppearance appearance;

		public CIMTooltip( WebTooltipAppearance appearance )
		{
			this.appearance = appearance;
		}

		/// <summary>
		/// Inline CSS of the tooltip box (hidden until shown; clipped unless it may overflow).
		/// </summary>
		public string getStyle()
		{
			return "position:absolute;visibility:hidden;background-color:#FFFFE1;color:#000000;border:1px solid #000000;font-family:Arial;font-size:8pt;padding:2px;"
				+ ( null != appearance && appearance.Overflow == Infragistics.UltraChart.Shared.Styles.TooltipOverflow.None ? "white-space:nowrap;" : "" );
		}
	}

	/// <summary>
	/// Builds the map from a drawn scene.
	/// </summary>
	public class ActiveImageRender
	{
		private IChartComponent component;
		private ChartCore core;

		public ActiveImageRender( IChartComponent component, ChartCore core )
		{
			this.component = component;
			this.core = core;
		}

		/// <summary>
		/// Adds an area for each tooltip or hit-test primitive of the scene.
		/// </summary>
		public void RenderChart( SceneGraph scene, CIMMap map )
		{
			if ( null == scene )
				return;

			foreach ( Primitive primitive in scene.Primitives )
				if ( ( primitive.Caps & ( PCaps.Tooltip | PCaps.HitTest ) ) != 0 && null != primitive.Points )
					map.Add( new CIMShape( primitive ) );
		}

		/// <summary>
		/// For 3D drawings, moves the areas through the device's world transform, as the renderer drew
		/// them.
		/// </summary>
		public void RenderChart( Device3D device, CIMMap map, bool is3D )
		{
			if ( !is3D || null == device )
				return;

			for ( int index = 0; index < map.Count; index++ )
			{
				CIMShape shape = map[index];
				for ( int point = 0; point < shape.Points.Length; point++ )
					shape.Points[point] = device.Project( shape.Points[point] );
			}
		}
	}
}
