// Stand-in for the chart engine (plain, draws the bound data into a bitmap): the chart data. A bound
// source is read into a table of numbers with row and column labels.
using System;
using System.Collections;
using System.Data;

namespace Infragistics.UltraChart.Data
{
	/// <summary>
	/// Data the chart draws: rows (items) by columns (series).
	/// </summary>
	public interface IChartData
	{
		int GetRowCount();
		int GetColumnCount();
	}

	/// <summary>
	/// One row of values from an array.
	/// </summary>
	public class ArrayToChartAdapter : IChartData
	{
		private double[] values;

		public ArrayToChartAdapter( double[] values )
		{
			this.values = null == values ? new double[0] : values;
		}

		public int GetRowCount()
		{
			return values.Length > 0 ? 1 : 0;
		}

		public int GetColumnCount()
		{
			return values.Length;
		}
	}

	/// <summary>
	/// The table the core draws from: a value (double, or null for a missing one) per row and column,
	/// with labels.
	/// </summary>
	internal class ChartDataTable : IChartData
	{
		private object[,] values;
		private string[] rowLabels;
		private string[] columnLabels;

		internal ChartDataTable( object[,] values, string[] rowLabels, string[] columnLabels )
		{
			this.values = values;
			this.rowLabels = rowLabels;
			this.columnLabels = columnLabels;
		}

		internal static readonly ChartDataTable Empty = new ChartDataTable( new object[0, 0], new string[0], new string[0] );

		public int GetRowCount()
		{
			return values.GetLength( 0 );
		}

		public int GetColumnCount()
		{
			return values.GetLength( 1 );
		}

		/// <summary>
		/// The value at row, column as a boxed double, or null when missing or outside the table.
		/// </summary>
		internal object GetValue( int row, int column )
		{
			if ( row < 0 || column < 0 || row >= GetRowCount() || column >= GetColumnCount() )
				return null;

			return values[row, column];
		}

		internal string GetRowLabel( int row )
		{
			return row >= 0 && row < rowLabels.Length ? rowLabels[row] : "";
		}

		internal string GetColumnLabel( int column )
		{
			return column >= 0 && column < columnLabels.Length ? columnLabels[column] : "";
		}

		internal ChartDataTable Transpose()
		{
			object[,] swapped = new object[GetColumnCount(), GetRowCount()];
			for ( int row = 0; row < GetRowCount(); row++ )
				for ( int column = 0; column < GetColumnCount(); column++ )
					swapped[column, row] = values[row, column];

			return new ChartDataTable( swapped, columnLabels, rowLabels );
		}

		/// <summary>
		/// Reads a data source: a DataTable, DataView or DataSet (table named by the member, else the
		/// first). Numeric columns become columns; the first text column gives the row labels.
		/// </summary>
		internal static ChartDataTable FromSource( object source, string member )
		{
			if ( source is DataSet )
			{
				DataSet set = (DataSet)source;
				if ( set.Tables.Count == 0 )
					return Empty;
				source = null != member && member.Length > 0 && set.Tables.Contains( member ) ? set.Tables[member] : set.Tables[0];
			}

			if ( source is DataTable )
				source = ((DataTable)source).DefaultView;

			if ( source is DataView )
				return FromView( (DataView)source );

			return Empty;
		}

		private static ChartDataTable FromView( DataView view )
		{
			ArrayList numeric = new ArrayList();
			DataColumn labelColumn = null;

			foreach ( DataColumn column in view.Table.Columns )
			{
				if ( IsNumeric( column.DataType ) )
					numeric.Add( column );
				else if ( null == labelColumn && column.DataType == typeof( string ) )
					labelColumn = column;
			}

			object[,] values = new object[view.Count, numeric.Count];
			string[] rowLabels = new string[view.Count];
			string[] columnLabels = new string[numeric.Count];

			for ( int column = 0; column < numeric.Count; column++ )
				columnLabels[column] = ((DataColumn)numeric[column]).ColumnName;

			for ( int row = 0; row < view.Count; row++ )
			{
				DataRowView record = view[row];
				rowLabels[row] = null != labelColumn ? Convert.ToString( record[labelColumn.ColumnName] ) : "Row " + row;
				for ( int column = 0; column < numeric.Count; column++ )
					values[row, column] = ToNumber( record[((DataColumn)numeric[column]).ColumnName] );
			}

			return new ChartDataTable( values, rowLabels, columnLabels );
		}

		private static bool IsNumeric( Type type )
		{
			switch ( Type.GetTypeCode( type ) )
			{
				case TypeCode.Byte:
				case TypeCode.SByte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.Int64:
				case TypeCode.UInt64:
				case TypeCode.Single:
				case TypeCode.Double:
				case TypeCode.Decimal:
					return true;
			}

			return false;
		}

		private static object ToNumber( object value )
		{
			if ( null == value || value is DBNull || !IsNumeric( value.GetType() ) )
				return null;

			return Convert.ToDouble( value );
		}
	}
}
