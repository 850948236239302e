using System;

namespace Infragistics.WebUI.CalcEngine
{
	/// <summary>
	/// The exception raised by an error value; it carries that value.
	/// </summary>
	public class UltraCalcErrorException : Exception
	{
		private UltraCalcErrorValue value;

		/// <summary>
		/// Creates the exception for the specified error value.
		/// </summary>
		/// <param name="value">The error value raised.</param>
		public UltraCalcErrorException( UltraCalcErrorValue value )
			: base( value.Message, value.Exception )
		{
			this.value = value;
		}

		/// <summary>
		/// The error value raised.
		/// </summary>
		public UltraCalcErrorValue Value
		{
			get { return this.value; }
		}
	}

	/// <summary>
	/// Thrown when a value is of the wrong kind; it becomes a Value error.
	/// </summary>
	public class UltraCalcValueException : Exception
	{
		/// <summary>
		/// Creates the exception with the specified message.
		/// </summary>
		/// <param name="message">The text describing the error.</param>
		public UltraCalcValueException( string message )
			: base( message )
		{
		}
	}

	/// <summary>
	/// Thrown when a number is invalid; it becomes a Num error.
	/// </summary>
	public class UltraCalcNumberException : Exception
	{
		/// <summary>
		/// Creates the exception with the specified message.
		/// </summary>
		/// <param name="message">The text describing the error.</param>
		public UltraCalcNumberException( string message )
			: base( message )
		{
		}
	}
}
