/*
 * Runs a custom task's SQL script against SQL Server. Execute takes the ConnectionString attribute
 * after ParseAttributeEmbeddedText, or builds a string from Server, Database, User and Password if
 * that result is empty, and hands the script to SQLServerDatabase. That class calls
 * ParseOutputAttributeEmbeddedText, which turns each |Workflow.Name| reference into @Name and
 * records its workflow attribute.
 */
using System;
using ALRARO.Workflow;
using System.Collections;
using System.Data.Common;
using System.Data.SqlClient;

namespace ALRARO.Workflow
{
	/// <summary>
	/// Summary description for SQLRunner 
	/// </summary>
	public class SQLRunner : ICustomTask 
	{
		private Map _map;
		// Constructors
		public SQLRunner () 
		{        
		}
		#region ICustomTask Members

		public void Execute(int workflowVersionID, int mapInstanceID, int taskInstanceID)
		{
				FlowServer flowServer = FlowServer.GetFlowServer();
				MapInstance mapInstance = flowServer.GetMapInstance(mapInstanceID);
				_map = mapInstance.Map;
				CustomTaskInstance customTaskInstance = mapInstance.Tasks.ItemByID(taskInstanceID) as CustomTaskInstance;

				// Each ToString call here needs its attribute to be present, and a missing one
				// throws NullReferenceException.
				string server = customTaskInstance.GetCustomTaskAttributeValue("Server").ToString();
				string database = customTaskInstance.GetCustomTaskAttributeValue("Database").ToString();
				string user = customTaskInstance.GetCustomTaskAttributeValue("User").ToString();
				string password = customTaskInstance.GetCustomTaskAttributeValue("Password").ToString();
				// Attribute values reach the script as parameters (SQLServerDatabase), never as SQL text.
				string scriptText = customTaskInstance.GetCustomTaskAttributeValue("Script").ToString();
				string connectionString = mapInstance.ParseAttributeEmbeddedText(customTaskInstance.GetCustomTaskAttributeValue("ConnectionString").ToString());

				if(connectionString == "")
				{
					connectionString = String.Format("Server={0};Database={1};User ID={2};Password={3};Trusted_Connection=False;", server, database, user, password);
				}

					// The SQLServer type is fixed here, so this task never uses the OLE DB or
					// Oracle executors.
					Database db = Database.GetDatabase("SQLServer");
					db.ExecuteScript(scriptText, connectionString, mapInstance);
		}

		#endregion

		internal static string ParseOutputAttributeEmbeddedText(string text, out Hashtable outputAttributes, Map map)
		{
			outputAttributes = new Hashtable();

			for(int i = 0; i < text.Length; i++)
			{
				string selectedCharacter = text.Substring(i, 1);
				if(selectedCharacter == "|")
				{
					int start = i;
					// length spans the text between this '|' and the next one. An unmatched '|'
					// makes it negative, and Substring throws ArgumentOutOfRangeException, as it
					// does for a reference with no '.'.
					int length = text.IndexOf("|", i + 1) -  (i + 1);
					string subString = text.Substring(start + 1, length);
					string attributeGroup = subString.Substring(0, subString.IndexOf("."));

					int attributeNameStart = subString.IndexOf(".") + 1 ;
					int attributeNameLength = subString.Length - attributeNameStart;

					string attributeName = subString.Substring(attributeNameStart, attributeNameLength);

					// get attribute instance
					WorkflowAttribute wfAttribute = null;
					FlowServer fs = FlowServer.GetFlowServer();
					WorkflowVersion wv = fs.GetWorkflowVersion(map.WorkflowVersionID);

					// Only the Workflow group is looked up; System and Static throw at once, and
					// any other group leaves wfAttribute null and throws below.
					switch (attributeGroup)
					{
						case "System":
						case "Static":
							throw new ApplicationException("System or static attributes cannot be assigned to.");
						case "Workflow":
							fs = FlowServer.GetFlowServer();
							if(wfAttribute == null)
							{
								foreach(Attribute attribute in map.Attributes)
								{
									if(attribute is WorkflowAttribute && attribute.Name == attributeName)
									{
										wfAttribute = attribute as WorkflowAttribute;
										break;
									}
								}
							}
							break;
					}

					if(wfAttribute == null)
						throw new ApplicationException("The attribute " + subString + " cannot be assigned to.");
					outputAttributes.Add("@" + attributeName, wfAttribute);
					// Replace rewrites every copy of the reference, so SELECT |Workflow.Total| =
					// COUNT(*) FROM T becomes SELECT @Total = COUNT(*) FROM T, and the scan
					// resumes after the @.
					text = text.Replace("|" + subString + "|", "@" + attributeName);
				}
			}
			return text;
		}

	}
}
