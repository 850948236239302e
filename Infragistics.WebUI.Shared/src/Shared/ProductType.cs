namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// Defines seperate values indicating the product type.
	/// </summary>
	[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
	public enum ProductType
	{
		/// <summary>
		/// Windows Forms
		/// </summary>
		WinFormsComponent	= 0,
		/// <summary>
		/// Web Forms
		/// </summary>
		WebFormsComponent	= 1,
	}
}
