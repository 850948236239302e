namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// Implemented by controls/objects that provide an extended editor capability.
	/// </summary>
	[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
	public interface IProvidesEmbeddableEditor
	{
		/// <summary>
		/// Gets the ID of the editor.
		/// </summary>
		string EditorID
		{
			// Identifies the editor on the server side, alongside the client id returned by
			// EditorClientID, so a host can refer to the same editor on either side.
			get;
		}

		/// <summary>
		/// Gets the client id of the editor.
		/// </summary>
		string EditorClientID
		{
			// Client id of the editor as rendered to the page; it can differ from EditorID when
			// the editor sits inside a naming container.
			get;
		}

		/// <summary>
		/// Returns a value indicating whether the editor can edit the specified type.
		/// </summary>
		bool CanEditType( System.Type type );

		/// <summary>
		/// Returns a value indiciting whether the editor can render the specified type.
		/// </summary>
		bool CanRenderType( System.Type type );

		/// <summary>
		/// Renders the specifying value and returns the result, typically in HTML format.
		/// </summary>
		/// <param name="value">Value to be rendered.</param>
		/// <returns>Rendered value, typically an HTML string.</returns>
		string RenderValue( object value );
	}
}
