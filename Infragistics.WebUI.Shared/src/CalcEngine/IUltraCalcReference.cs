namespace Infragistics.WebUI.CalcEngine
{
	/// <summary>
	/// A reference to an element whose value a calculation reads.
	/// </summary>
	public interface IUltraCalcReference
	{
		/// <summary>
		/// The current value of the referenced element.
		/// </summary>
		UltraCalcValue Value
		{
			get;
		}

		/// <summary>
		/// The name of the referenced element.
		/// </summary>
		string ElementName
		{
			get;
		}
	}

	/// <summary>
	/// A formula.
	/// </summary>
	public interface IUltraCalcFormula
	{
	}

	/// <summary>
	/// A reference that wraps another reference.
	/// </summary>
	public class UCReference : IUltraCalcReference
	{
		private IUltraCalcReference reference;

		/// <summary>
		/// Creates a wrapper of the specified reference.
		/// </summary>
		/// <param name="reference">The wrapped reference.</param>
		public UCReference( IUltraCalcReference reference )
		{
			this.reference = reference;
		}

		/// <summary>
		/// The wrapped reference.
		/// </summary>
		public IUltraCalcReference Reference
		{
			get { return this.reference; }
		}

		/// <summary>
		/// The value of the wrapped reference.
		/// </summary>
		public UltraCalcValue Value
		{
			get { return this.reference.Value; }
		}

		/// <summary>
		/// The element name of the wrapped reference.
		/// </summary>
		public string ElementName
		{
			get { return this.reference.ElementName; }
		}
	}

	/// <summary>
	/// A reference that refers to nothing valid; its value is a Reference error.
	/// </summary>
	public class UltraCalcReferenceError : IUltraCalcReference
	{
		private string elementName;
		private string message;

		/// <summary>
		/// Creates the reference error.
		/// </summary>
		/// <param name="elementName">The name shown for the reference.</param>
		/// <param name="message">The text describing the error.</param>
		public UltraCalcReferenceError( string elementName, string message )
		{
			this.elementName = elementName;
			this.message = message;
		}

		/// <summary>
		/// A Reference error value carrying the message.
		/// </summary>
		public UltraCalcValue Value
		{
			get { return new UltraCalcValue( new UltraCalcErrorValue( UltraCalcErrorCode.Reference, this.message ) ); }
		}

		/// <summary>
		/// The name shown for the reference.
		/// </summary>
		public string ElementName
		{
			get { return this.elementName; }
		}
	}

	/// <summary>
	/// The reason a reference event fires.
	/// </summary>
	public enum UCReferenceEventArgsActionCode
	{
		/// <summary>
		/// No particular reason.
		/// </summary>
		NA,
	}

	/// <summary>
	/// What a reference node stands for.
	/// </summary>
	public enum ReferenceNodeType
	{
		/// <summary>
		/// A control.
		/// </summary>
		Control,
	}
}
