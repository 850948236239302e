/*
 * Picks the script executor for a database type name: OLEDB, SQLServer and Oracle map to their
 * Database subclasses, and any other name, null included, falls back to OleDBDatabase, whose
 * ExecuteScript callers then run.
 */
namespace ALRARO.Workflow
{
	/// <summary>
	/// Summary description for Database.
	/// </summary>
	public abstract class Database
	{
		private const string _oleDBDatabase = "OLEDB";
		private const string _sqlServerDatabase = "SQLServer";
		private const string _oracleDatabase = "Oracle";

		public abstract void ExecuteScript(
			string script, 
			string connectionString,
			MapInstance mapInstance);

		public static Database GetDatabase(string databaseType)
		{
			switch(databaseType)
			{
				case _oleDBDatabase:
					return new OleDBDatabase();
				case _sqlServerDatabase:
					return new SQLServerDatabase();
				case _oracleDatabase:
					return new OracleDatabase();
				default:
					return new OleDBDatabase();
			}
		}
	}
}
