using System;
using System.Globalization;
using Infragistics.WebUI.CalcEngine;

namespace Infragistics.WebUI.CalcEngine.Example
{
	/// <summary>
	/// Computes "operand operator operand" with UltraCalcValue and prints the resulting value,
	/// or the error value when the computation fails (e.g. "#DIV/0!" for 1 / 0).
	/// </summary>
	class Program
	{
		static int Main( string[] args )
		{
			if ( args.Length != 3 )
			{
				Console.Error.WriteLine( "usage: Calc <operand> <operator> <operand>   operators: + - * / ^ = <> < <= > >=" );
				Console.Error.WriteLine( "an operand is a number, true/false, or text (quote it as \"...\" to keep a number as text)" );
				return 2;
			}

			UltraCalcValue x = Operand( args[0] );
			UltraCalcValue y = Operand( args[2] );
			UltraCalcValue result;
			try
			{
				result = Apply( x, args[1], y );
			}
			catch ( ArgumentException e )
			{
				Console.Error.WriteLine( e.Message );
				return 2;
			}
			catch ( Exception e )
			{
				// The value API turns the exception into the matching error value.
				result = new UltraCalcValue( e );
			}

			Console.WriteLine( result.ToString() );
			return result.IsError() ? 1 : 0;
		}

		/// <summary>
		/// A quoted argument is text; otherwise a number, then true/false, then text.
		/// </summary>
		static UltraCalcValue Operand( string text )
		{
			double d;
			bool b;
			if ( text.Length >= 2 && text.StartsWith( "\"" ) && text.EndsWith( "\"" ) )
			{
				return new UltraCalcValue( text.Substring( 1, text.Length - 2 ) );
			}
			if ( double.TryParse( text, NumberStyles.Float, CultureInfo.InvariantCulture, out d ) )
			{
				return new UltraCalcValue( d );
			}
			if ( bool.TryParse( text, out b ) )
			{
				return new UltraCalcValue( b );
			}
			return new UltraCalcValue( text );
		}

		static UltraCalcValue Apply( UltraCalcValue x, string op, UltraCalcValue y )
		{
			switch ( op )
			{
				case "+":	return x + y;
				case "-":	return x - y;
				case "*":	return x * y;
				case "/":	return x / y;
				case "^":	return x ^ y;
				case "=":	return x == y;
				case "<>":	return x != y;
				case "<":	return x < y;
				case "<=":	return x <= y;
				case ">":	return x > y;
				case ">=":	return x >= y;
			}
			throw new ArgumentException( "unknown operator: " + op );
		}
	}
}
