namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// IUltraLicensedComponent interface is implemented by components that know about their license
	/// and possess an instane of the License they are referring to.
	/// </summary>
	[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
	public interface IUltraLicensedComponent 
	{
		/// <summary>
		/// Gets a reference to the UltraLicense that the component is using. 
		/// </summary>
		UltraLicense License
		{
			// Gives the component's UltraLicense to callers that hold only this interface, without
			// knowing the concrete component type.
			get;
		}
	}
}
