using System;

namespace Infragistics.WebUI.CalcEngine
{
	/// <summary>
	/// An error value: the result of a calculation that failed, carried on as data.
	/// </summary>
	/// <remarks>Deliberately not IConvertible, so that UltraCalcValue tells it apart from plain values.</remarks>
	public class UltraCalcErrorValue
	{
		private UltraCalcErrorCode code;
		private string message;
		private Exception exception;

		/// <summary>
		/// Creates an error value with the specified code and message.
		/// </summary>
		/// <param name="code">The kind of error.</param>
		/// <param name="message">The text describing the error.</param>
		public UltraCalcErrorValue( UltraCalcErrorCode code, string message )
			: this( code, message, null )
		{
		}

		/// <summary>
		/// Creates an error value with the specified code, message and the exception that caused it.
		/// </summary>
		/// <param name="code">The kind of error.</param>
		/// <param name="message">The text describing the error.</param>
		/// <param name="exception">The exception that caused the error.</param>
		public UltraCalcErrorValue( UltraCalcErrorCode code, string message, Exception exception )
		{
			this.code = code;
			this.message = message;
			this.exception = exception;
		}

		/// <summary>
		/// The kind of error.
		/// </summary>
		public UltraCalcErrorCode Code
		{
			get { return this.code; }
		}

		/// <summary>
		/// The text describing the error.
		/// </summary>
		public string Message
		{
			get { return this.message; }
		}

		/// <summary>
		/// The exception that caused the error, or null.
		/// </summary>
		public Exception Exception
		{
			get { return this.exception; }
		}

		/// <summary>
		/// Throws an UltraCalcErrorException carrying this error value.
		/// </summary>
		public void RaiseException()
		{
			throw new UltraCalcErrorException( this );
		}

		/// <summary>
		/// Returns the display text of the error code (e.g. "#DIV/0!").
		/// </summary>
		/// <returns>The error's display text.</returns>
		public override string ToString()
		{
			return UCSR.GetString( "Value_UCErrorCode_" + this.code.ToString() );
		}
	}
}
