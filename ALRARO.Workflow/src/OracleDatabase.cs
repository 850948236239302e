/*
 * Supplies the type Database.GetDatabase returns for the Oracle name.
 */
namespace ALRARO.Workflow
{
	public class OracleDatabase : Database
	{
		public override void ExecuteScript(string script, string connectionString, MapInstance mapInstance)
		{

		}
	}
}
