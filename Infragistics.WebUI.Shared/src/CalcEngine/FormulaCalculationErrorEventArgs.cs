using System;

namespace Infragistics.WebUI.CalcEngine
{
	/// <summary>
	/// 
	/// </summary>
	public abstract class FormulaErrorEventArgsBase : EventArgs
	{
		/// <summary>
		/// 
		/// </summary>
		object context = null;

		/// <summary>
		/// 
		/// </summary>
		string errorDisplayText = null;

        /// <summary>
		/// 
		/// </summary>
		/// <param name="context"></param>
		/// <param name="errorDisplayText"></param>
		protected FormulaErrorEventArgsBase( object context, string errorDisplayText )
		{
			// Context is passed through as given and is only read back by handlers.
			this.context = context;
			// The display text has a setter so that a handler can replace the text shown for the
			// error.
			this.errorDisplayText = errorDisplayText;
		}

        /// <summary>
		/// 
		/// </summary>
		public object Context { get { return this.context; } }

		/// <summary>
		/// 
		/// </summary>
		public string ErrorDisplayText { get { return this.errorDisplayText; } set { this.errorDisplayText = value; } }
    }

    /// <summary>
	/// 
	/// </summary>
	public class FormulaCalculationErrorEventArgs : FormulaErrorEventArgsBase
	{
        /// <summary>
		/// 
		/// </summary>
		object errorValue = null;

        /// <summary>
		/// 
		/// </summary>
		UltraCalcErrorValue errorInfo = null;

        /// <summary>
		/// 
		/// </summary>
		/// <param name="context"></param>
		/// <param name="errorDisplayText"></param>
		/// <param name="errorValue"></param>
		/// <param name="errorInfo"></param>
		public FormulaCalculationErrorEventArgs( object context, string errorDisplayText, object errorValue, UltraCalcErrorValue errorInfo )
			: base( context, errorDisplayText )
		{
			// ErrorValue is settable so that a handler can substitute the value used in place of
			// the failed result; ErrorInfo is read-only.
			this.errorValue = errorValue;
			this.errorInfo = errorInfo;
		}

        /// <summary>
		/// 
		/// </summary>
		public object ErrorValue { get { return this.errorValue; } set { this.errorValue = value; } }

        /// <summary>
		/// 
		/// </summary>
		public UltraCalcErrorValue ErrorInfo { get { return this.errorInfo; } }
	}
}
