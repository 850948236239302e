using System;

namespace Infragistics.WebUI.WebDataInput {
	/// <summary>
	/// Carries the raw text of an invalid number entry, the reason it was rejected and a suggested
	/// replacement value.
	/// </summary>
	public class InvalidNumberEventArgs : System.EventArgs {
		private InvalidValueType type;
		private string text;
		private double value = Double.NaN;

		/// <summary>
		/// The value field starts as NaN, but this constructor always overwrites it with the
		/// caller's value.
		/// </summary>
		internal InvalidNumberEventArgs( string text, InvalidValueType type, double value ) {
			this.text = text;
			this.type = type;
			this.value = value;
		}

		/// <summary>
		/// Text of the number entered in the edit.
		/// </summary>
		public string Text {
			get { return this.text; }
		}

		/// <summary>
		/// Gets the suggested value based on the following criteria:
		/// If the text is not empty, and is not a valid number:  0;
		/// If the text is not empty, and contains a valid number: the number.  if the number falls outside the MinValue and MaxValue range, it is adjusted to the closest of those two number.
		/// If the text is empty:  if MinValue is less than 0 and MaxValue is greater than 0: 0;  otherwise, the closest of (MinValue, MaxValue) to 0.
		/// </summary>
		public double SuggestedValue {
			get { return this.value; }
		}

		/// <summary>
		/// Returns whether the value in the text is or contain invalid values.
		/// </summary>
		public InvalidValueType Type {
			get { return this.type; }
		}
	}
}
