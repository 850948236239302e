namespace Infragistics.WebUI.WebDataInput
{
	/// <summary>
	/// Tells why a value entered on the client was rejected (see <see cref="InvalidNumberEventArgs.Type"/>
	/// and <see cref="InvalidDateEventArgs.Type"/>).
	/// </summary>
	public enum InvalidValueType
	{
		/// <summary>The text does not hold a valid value.</summary>
		Invalid,
		/// <summary>The value lies outside the allowed range.</summary>
		OutOfRange,
		/// <summary>The text is empty.</summary>
		Empty
	}

	/// <summary>
	/// The built-in images of the spin buttons' triangles.
	/// </summary>
	public enum DefaultTriangleImages
	{
		/// <summary>The normal triangle images.</summary>
		Normal
	}

	/// <summary>
	/// Where the spin buttons are displayed.
	/// </summary>
	public enum ButtonDisplay
	{
		/// <summary>The buttons are not displayed.</summary>
		None
	}
}
