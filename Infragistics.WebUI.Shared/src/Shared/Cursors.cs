namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// The mouse cursor of an element. The member names are the CSS cursor keywords.
	/// </summary>
	public enum Cursors
	{
		/// <summary>
		/// No cursor is set; the browser (or the renderer) chooses.
		/// </summary>
		Auto = 0,
		/// <summary>
		/// The default arrow cursor.
		/// </summary>
		Default,
		/// <summary>
		/// The hand (link) cursor.
		/// </summary>
		Hand
	}
}
