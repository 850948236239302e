/*
 * Runs a script once over an OLE DB connection as a non-query, closing the connection in finally
 * even when execution throws.
 */
using System;
using System.Data.OleDb;


namespace ALRARO.Workflow
{
	/// <summary>
	/// Summary description for OleDBDatabase.
	/// </summary>
	public class OleDBDatabase : Database
	{
		public override void ExecuteScript(string script, string connectionString, MapInstance mapInstance)
		{
			// Any '|' is refused because |Group.Name| output variables are handled only by
			// SQLServerDatabase.
			if(script.IndexOf('|') >= 0)
			{
				throw new ApplicationException("Variables cannot be output from an OleDB SQL task.");
			}

			OleDbConnection oleDbConnection = new OleDbConnection();
			oleDbConnection.ConnectionString = connectionString;
			oleDbConnection.Open();
            OleDbCommand oleDbCommand = new OleDbCommand(script, oleDbConnection);
			try
			{
				oleDbCommand.ExecuteNonQuery();
			}
			finally
			{
				oleDbConnection.Close();
			}
			
		}
	}
}
