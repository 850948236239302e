/*
 * Runs a SQL Server script whose @Name references bind map attributes. Plain references become
 * input parameters and |Workflow.Name| references become output parameters. After execution, each
 * output value is written back to its workflow attribute for this map instance.
 */
using System;
using System.Data;
using System.Collections;
using System.Data.SqlClient;
using System.Text.RegularExpressions;

namespace ALRARO.Workflow
{
	public class SQLServerDatabase : Database
	{
		public override void ExecuteScript(string script, string connectionString, MapInstance mapInstance)
		{
			Hashtable outputAttributes;
			script = SQLRunner.ParseOutputAttributeEmbeddedText(script, out outputAttributes, mapInstance.Map);

			SqlConnection sqlConnection = new SqlConnection();
			sqlConnection.ConnectionString = connectionString;
			SqlCommand sqlCommand = new SqlCommand(script, sqlConnection);
			// Each attribute the script names as @Name is passed to it as a parameter, never as SQL text.
			foreach(AttributeInstance attributeInstance in mapInstance.Attributes)
			{
				// An attribute becomes an input only if it is not an output and @Name appears as a
				// whole word, since \b keeps @Total from matching @TotalCount; a null value is
				// sent as DBNull.
				if(!outputAttributes.ContainsKey("@" + attributeInstance.Name) && Regex.IsMatch(script, "@" + Regex.Escape(attributeInstance.Name) + @"\b"))
					sqlCommand.Parameters.AddWithValue("@" + attributeInstance.Name, attributeInstance.GetValue() == null ? DBNull.Value : attributeInstance.GetValue());
			}
			if(outputAttributes.Count > 0)
			{
				SqlParameter outputParameter;
				WorkflowAttribute wfAttribute;
				foreach(string parameterName in outputAttributes.Keys)
				{
					wfAttribute = outputAttributes[parameterName] as WorkflowAttribute;
					outputParameter = new SqlParameter();
					outputParameter.ParameterName = parameterName;
					outputParameter.Direction = System.Data.ParameterDirection.Output;
					// Data types outside these four leave SqlDbType at its default.
					switch(wfAttribute.dataType)
					{
						case Attribute.DataType.Boolean:
							outputParameter.SqlDbType = SqlDbType.Bit;
							break;
						case Attribute.DataType.Text:
							outputParameter.Size = 8000;
							outputParameter.SqlDbType = SqlDbType.VarChar;
							break;
						case Attribute.DataType.DateTime:
							outputParameter.SqlDbType = SqlDbType.DateTime;
							break;
						case Attribute.DataType.Integer:
							outputParameter.SqlDbType = SqlDbType.Decimal;
							break;
					}
					sqlCommand.Parameters.Add(outputParameter);
				}
			}
			// The connection opens only after every parameter is built, and finally closes it even
			// if execution throws.
			sqlConnection.Open();
			try
			{
				sqlCommand.ExecuteNonQuery();
			}
			finally
			{
				sqlConnection.Close();
			}

			WorkflowAttribute outputAttribute;
			// Input parameters are skipped because the Hashtable indexer returns null for keys it
			// lacks.
			foreach(SqlParameter parameter in sqlCommand.Parameters)
			{
				outputAttribute = outputAttributes[parameter.ParameterName] as WorkflowAttribute;
				// Cannot use Attribute.SetValue, because it is not the current attribute.
				if(outputAttribute != null)
					outputAttribute.SetValue(parameter.Value, mapInstance);

			}
		}
	}
}
