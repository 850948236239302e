namespace Infragistics.WebUI.CalcEngine
{
	/// <summary>
	/// The kinds of error a calculation can give.
	/// </summary>
	public enum UltraCalcErrorCode
	{
		/// <summary>
		/// An operand of the wrong kind, or a value that cannot be converted.
		/// </summary>
		Value,
		/// <summary>
		/// A division by zero.
		/// </summary>
		Div,
		/// <summary>
		/// An invalid number (overflow, a failed numeric conversion).
		/// </summary>
		Num,
		/// <summary>
		/// A reference that does not refer to anything valid.
		/// </summary>
		Reference,
	}
}
