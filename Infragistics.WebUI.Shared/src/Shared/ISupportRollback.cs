namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// Backup, then Commit or Rollback; Commit and Rollback act on changes made since CreateBackup,
	/// so CreateBackup comes first.
	/// </summary>
	public interface ISupportRollback
	{
		/// <summary>
		/// Creates a backup copy of the current state.
		/// </summary>
		void CreateBackup();

		/// <summary>
		/// Commits the changes made since the backup was created.
		/// </summary>
		void Commit();

		/// <summary>
		/// Restores the state saved by the backup.
		/// </summary>
		void Rollback();

		/// <summary>
		/// Gets a value indicating whether there are changes.
		/// </summary>
		bool HasChanges
		{
			get;
		}
	}
}
