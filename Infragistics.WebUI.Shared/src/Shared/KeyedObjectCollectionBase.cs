namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// Base of the collections that hold IKeyedObject items.
	/// </summary>
	public abstract class KeyedObjectCollectionBase
	{
	}
}
