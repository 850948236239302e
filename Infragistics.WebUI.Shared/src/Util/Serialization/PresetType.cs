namespace Infragistics.WebUI.Util.Serialization
{
	/// <summary>
	/// The kind of properties a preset holds.
	/// </summary>
	public enum PresetType
	{
		/// <summary>
		/// The preset holds appearance properties (colors, borders, fonts, sizes, styles).
		/// </summary>
		Appearance = 0,
	}
}
