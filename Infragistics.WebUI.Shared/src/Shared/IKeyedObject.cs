namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// IKeyedObject defines the interface a in-process objects must implement to be added to a KeyedObjectCollectionBase.
	/// </summary>
	public interface IKeyedObject 
	{
		/// <summary>
		/// Unique Key. Required by this interface.
		/// </summary>
		[System.ComponentModel.DefaultValue(null)]
		string Key { get; set; }
		/// <summary>
		/// Removes this IKeyedObject from collection specified
		/// </summary>
		/// <param name="primaryCollection">KeyedObjectCollectionBase object to remove this IKeyedObject from</param>
		void OnRemovedFromCollection( KeyedObjectCollectionBase primaryCollection );
		/// <summary>
		/// Adds this IKeyedObject to collection specified
		/// </summary>
		/// <param name="primaryCollection">KeyedObjectCollectionBase object to add this IKeyedObject from</param>
		void OnAddedToCollection( KeyedObjectCollectionBase primaryCollection );
	}
}
