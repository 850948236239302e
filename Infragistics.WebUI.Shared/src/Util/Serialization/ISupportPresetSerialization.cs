namespace Infragistics.WebUI.Util.Serialization
{
	/// <summary>
	/// This interface is implemented if the class supports serialization / deserialization of properties.
	/// </summary>
	public interface ISupportPresetSerialization
	{
		/// <summary>
		/// property returns string in XML format containing list of the
		/// properties that will be serialized during the save presets
		/// operation.
		/// </summary>
		System.Xml.XmlDocument FilterDocument 
		{
			// Lists the properties that a save presets operation serializes; properties it does
			// not name are not saved.
			get;
		}
	}
}
