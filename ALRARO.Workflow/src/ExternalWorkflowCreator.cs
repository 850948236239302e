/*
 * Starts a new instance of another workflow on this flow server from a custom task, and can copy
 * the current form's attachments and data into it. Execute looks up the workflow by name, takes
 * the first Normal map of its current version, and creates a map instance and its forms instance.
 * It copies attachments field by field, then hands both form IDs to an IDataMapper loaded by
 * assembly and class name. Nothing happens after the attributes are read when Workflow is empty.
 */
using System;
using ALRARO.Workflow;
using ALRARO.Workflow.Common;

namespace ALRARO.Workflow
{
	/// <summary>
	/// Summary description for ExternalWorkflowCreator.
	/// </summary>
	public class ExternalWorkflowCreator : ICustomTask
	{
		public ExternalWorkflowCreator()
		{
		}

		#region ICustomTask Members

		public void Execute(int WorkflowVersionID, int mapInstanceID, int taskInstanceID)
		{
			FlowServer flowServer = FlowServer.GetFlowServer();
			MapInstance currentMapInstance = flowServer.GetMapInstance(mapInstanceID);
			ALRARO.Forms.FormsInstance currentFormsInstance = ALRARO.Forms.FormsServer.GetFormsServer().GetFormsInstance(currentMapInstance);
			CustomTaskInstance customTaskInstance = currentMapInstance.Tasks.ItemByID(taskInstanceID) as CustomTaskInstance;

			string server = "";
			string workflow = "";
			string map = "";
			// Both copy flags default to false and are read with Convert.ToBoolean, so a value it
			// cannot parse throws FormatException.
			bool copyAttachments = false;
			bool copyData = false;

			 
			if(customTaskInstance.GetCustomTaskAttributeValue("Server") != null)
				server = customTaskInstance.GetCustomTaskAttributeValue("Server").ToString();		
			if(customTaskInstance.GetCustomTaskAttributeValue("Workflow") != null)
				workflow = customTaskInstance.GetCustomTaskAttributeValue("Workflow").ToString();		
			if(customTaskInstance.GetCustomTaskAttributeValue("Map") != null)
				map = customTaskInstance.GetCustomTaskAttributeValue("Map").ToString();

			if(customTaskInstance.GetCustomTaskAttributeValue("CopyAttachments") != null)
				copyAttachments = Convert.ToBoolean(customTaskInstance.GetCustomTaskAttributeValue("CopyAttachments"));
			if(customTaskInstance.GetCustomTaskAttributeValue("CopyData") != null)
				copyData = Convert.ToBoolean(customTaskInstance.GetCustomTaskAttributeValue("CopyData"));

			ALRARO.Forms.FormsInstance newFormsInstance = null;

			if(workflow != "")
			{ // Local server
				Workflow newWorkflow = flowServer.Workflows.ItemByName(workflow);
				
				if(newWorkflow != null)
				{
					Map newMap = null;
					// Only the current version is searched, and the first map whose Type is Normal
					// wins; later Normal maps are ignored.
					WorkflowVersion workflowVersion = newWorkflow.WorkflowVersions.CurrentVersion;
						foreach(Map m in workflowVersion.Maps)
						{
							if(m.Type == Map.MapTypeEnum.Normal)
							{
								newMap = m;
								break;
							}
						}
					if(newMap != null)
					{
						MapInstance newMapInstance = flowServer.CreateMapInstance(newMap);

						newFormsInstance = ALRARO.Forms.FormsServer.GetFormsServer().GetFormsInstance(newMapInstance);
						if(copyAttachments)
						{
							// Each attachment becomes a new record with its content, description,
							// file name and MIME type copied, saved one at a time.
							foreach(ALRARO.Forms.Attachment att in currentFormsInstance.Attachments)
							{
								ALRARO.Forms.Attachment newAttachment = newFormsInstance.Attachments.Add();
								newAttachment.Content = att.Content;
								newAttachment.Description = att.Description;
								newAttachment.FileName = att.FileName;
								newAttachment.MimeType = att.MimeType;
								newAttachment.Save();
							}
						}
					
					}
				}

					string dataMapperAssemblyName = null;
					string dataMapperClassName = null;
					if(customTaskInstance.GetCustomTaskAttributeValue("DataMapperAssemblyName") != null)
						dataMapperAssemblyName = customTaskInstance.GetCustomTaskAttributeValue("DataMapperAssemblyName").ToString();		
					if(customTaskInstance.GetCustomTaskAttributeValue("DataMapperClassName") != null)
						dataMapperClassName = customTaskInstance.GetCustomTaskAttributeValue("DataMapperClassName").ToString(); 
					// Data is copied only when CopyData is true and both the assembly name and the
					// class name are non-empty.
					if(copyData && dataMapperClassName != null && 
						dataMapperClassName != "" && dataMapperAssemblyName != null && dataMapperAssemblyName != "")
					{
						try
						{
							// CreateInstance loads the class by assembly and type name, and Unwrap
							// returns the object itself.
							object mapperObject = System.Activator.CreateInstance(dataMapperAssemblyName, dataMapperClassName).Unwrap();

						
							if(mapperObject is IDataMapper)
							{
								IDataMapper dataMapper = mapperObject as IDataMapper;
								dataMapper.Map(currentFormsInstance.ID, newFormsInstance.ID);						
							}else{
								// A class lacking IDataMapper is only logged, and the task
								// completes without copying data.
								System.Diagnostics.EventLog.WriteEntry("Flow Server", "Component does not support the IDataMapper interface.\r\n\r\n" + FormatComponentDetails(dataMapperAssemblyName, dataMapperClassName), System.Diagnostics.EventLogEntryType.Error);
							}
						}catch(Exception e)
						{
							System.Diagnostics.EventLog.WriteEntry("Flow Server", e.GetBaseException().Message + "\r\n" + FormatComponentDetails(dataMapperAssemblyName, dataMapperClassName), System.Diagnostics.EventLogEntryType.Error);
							// The bare throw keeps the original stack trace after logging.
							throw;
						}
					}

			}
		}
		/// <summary>
		/// Builds the two-line assembly and class text that is appended to event log entries.
		/// </summary>
		private string FormatComponentDetails(string assemblyName, string className)
		{
			return "Assembly name: " + assemblyName + "\r\nClass name: " + className;
		}

		#endregion
	}
}
