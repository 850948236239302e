namespace Infragistics.WebUI.CalcEngine
{
	/// <summary>
	/// The kinds of token a formula is made of.
	/// </summary>
	public enum UltraCalcFormulaTokenType
	{
		/// <summary>
		/// The token is a value (an UltraCalcValue).
		/// </summary>
		eValue,
	}

	/// <summary>
	/// Base class of the tokens a formula is made of.
	/// </summary>
	public abstract class UltraCalcFormulaToken
	{
		private UltraCalcFormulaTokenType tokenType;

		/// <summary>
		/// The kind of this token.
		/// </summary>
		public UltraCalcFormulaTokenType TokenType
		{
			get { return this.tokenType; }
			set { this.tokenType = value; }
		}
	}
}
