// Stand-in for the chart engine (plain, draws the bound data into a bitmap): the event arguments,
// delegates and exceptions the web chart control uses.
using System;

namespace Infragistics.UltraChart.Shared.Events
{
	/// <summary>
	/// The data point an event is about.
	/// </summary>
	public class ChartDataEventArgs : EventArgs
	{
		private int row;
		private int column;
		private double dataValue;
		private string layerId;
		private string rowLabel;
		private string columnLabel;

		public ChartDataEventArgs( int row, int col, double value, string layerId, string rowLabel, string colLabel )
		{
			this.row = row;
			this.column = col;
			this.dataValue = value;
			this.layerId = layerId;
			this.rowLabel = rowLabel;
			this.columnLabel = colLabel;
		}

		public int DataRow { get { return row; } }

		public int DataColumn { get { return column; } }

		public double DataValue { get { return dataValue; } }

		public string LayerID { get { return layerId; } }

		public string RowLabel { get { return rowLabel; } }

		public string ColumnLabel { get { return columnLabel; } }
	}

	/// <summary>
	/// Tells why the bound data could not be charted.
	/// </summary>
	public class ChartDataInvalidEventArgs : EventArgs
	{
		private string text;

		public ChartDataInvalidEventArgs( string text )
		{
			this.text = text;
		}

		public string Text { get { return text; } }
	}

	public delegate void ChartDataClickedEventHandler( object sender, ChartDataEventArgs e );

	public delegate void ChartDataInvalidEventHandler( object sender, ChartDataInvalidEventArgs e );

	public delegate void InvalidDataEventHandler( object sender, string text );
}

namespace Infragistics.UltraChart.Shared.Exceptions
{
	/// <summary>
	/// Thrown for a path the chart cannot write to.
	/// </summary>
	public class PathInvalidException : Exception
	{
		public PathInvalidException( string message ) : base( message )
		{
		}
	}
}
