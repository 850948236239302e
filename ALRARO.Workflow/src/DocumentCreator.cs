/*
 * Fills a Word template from the current form's data as a custom task, saves it as a Word or PDF
 * file, and can attach that file to the form. Execute reads the form XML, which the two GetDataSet
 * overloads turn into a DataSet with one table per group name. It then mail-merges each table into
 * the template and saves and attaches the file.
 */
using System;

using System.IO;
using System.Xml;
using System.Data;
using Aspose.Word;
using Aspose.Pdf;
using ALRARO.Workflow;
using ALRARO.Workflow.Common;
using ALRARO.Forms;

namespace ALRARO.Workflow
{
	/// <summary>
	/// Summary description for DocumentCreator.
	/// </summary>
	/// 
	/// 
	public class DocumentCreator : ICustomTask
	{   
		 /// <summary>
		 /// The values match the DocType strings "0" and "1" that Execute compares against, but
		 /// Execute switches on those strings, not on this enum.
		 /// </summary>
		 public enum DocTypeEnum : int {
			 Word = 0,
			 PDF = 1}

        public DocumentCreator()
        {
			Aspose.Word.License lWord = new Aspose.Word.License();
			lWord.SetLicense("Aspose.Custom.lic");

			Aspose.Pdf.License lcPDF = new Aspose.Pdf.License();
			lcPDF.SetLicense("Aspose.Custom.lic");


		}
      
		#region ICustomTask Members

		public void Execute(int WorkflowVersionID, int mapInstanceID, int taskInstanceID)
		{
			try{
				FlowServer flowServer = FlowServer.GetFlowServer();
				MapInstance mapInstance = flowServer.GetMapInstance(mapInstanceID);
				ALRARO.Forms.FormsInstance formsInstance = ALRARO.Forms.FormsServer.GetFormsServer().GetFormsInstance(mapInstance);
				CustomTaskInstance customTaskInstance = mapInstance.Tasks.ItemByID(taskInstanceID) as CustomTaskInstance;

				string XML = formsInstance.GetXMLData();

				DataSet ds = GetDataSet(XML);

				string path="";
				string doctemplate_path="";
				string docType="";
				string att_description ="";
				// Attach defaults to true, so the file is attached unless the task sets Attach to
				// a false value.
				bool attach = true;

				if(customTaskInstance.GetCustomTaskAttributeValue("Description") != null)
					att_description = customTaskInstance.GetCustomTaskAttributeValue("Description").ToString();


				if(customTaskInstance.GetCustomTaskAttributeValue("OutputPath") != null)
					path = customTaskInstance.GetCustomTaskAttributeValue("OutputPath").ToString();
			
				if(customTaskInstance.GetCustomTaskAttributeValue("TemplatePath") != null)
					doctemplate_path = customTaskInstance.GetCustomTaskAttributeValue("TemplatePath").ToString();
				
				
				if(customTaskInstance.GetCustomTaskAttributeValue("DocType") != null)
					docType = customTaskInstance.GetCustomTaskAttributeValue("DocType").ToString();
			
				if(customTaskInstance.GetCustomTaskAttributeValue("Attach") != null)
					attach = Convert.ToBoolean(customTaskInstance.GetCustomTaskAttributeValue("Attach"));				

				// A DocType other than "0" or "1" writes no file and leaves path as the raw
				// OutputPath.
				switch(docType)
				{
					case "0": //MS WORD
					{
						Document doc = new Document(doctemplate_path);
						foreach(DataTable dt in ds.Tables)
							doc.MailMerge.ExecuteWithRegions(dt); 
				           
						//rename if neeeded.
						path = (path.LastIndexOf('.') < 0 ? path : path.Substring(0,path.LastIndexOf('.'))) + mapInstanceID + ".doc";
						// The output name drops everything from the last '.' and appends the map
						// instance ID, so OutputPath C:\out\letter.doc with ID 42 saves as
						// C:\out\letter42.doc.
						doc.Save(path);
						break;
					}
					case "1": //PDF
					{
						Document doc = new Document(doctemplate_path);
						foreach(DataTable dt in ds.Tables)
							doc.MailMerge.ExecuteWithRegions(dt); 
				            
						// The merged document is first saved as Aspose PDF XML in memory, and
						// BindXML then loads that XML into the Pdf object.
						MemoryStream ms = new MemoryStream();
						//store it to memory stream
						doc.Save(ms, Aspose.Word.SaveFormat.FormatAsposePdf);

						Aspose.Pdf.Pdf pdf = new Aspose.Pdf.Pdf();
						pdf.BindXML(ms,null);
						pdf.IsImagesInXmlDeleteNeeded =true;
						
						//rename if neeeded.
						path = (path.LastIndexOf('.') < 0 ? path : path.Substring(0,path.LastIndexOf('.'))) + mapInstanceID + ".pdf";
						pdf.Save(path);
						break;
					}

				}

				if(attach) //then place on form instance as attachment
				{
					
					ALRARO.Forms.Attachment att = formsInstance.Attachments.Add();
					switch(docType)
					{
						case "0":
							att.MimeType = "application/msword";
							break;
						case "1":
							att.MimeType = "application/pdf";
							break;
					}
			        att.Description = att_description;
					// FileName keeps only the text after the last backslash: C:\out\letter42.doc
					// gives start 7 and length 12, so letter42.doc; with no backslash, start is 0
					// and the whole path is used.
					int start = path.LastIndexOf("\\") +1;
					int len =path.Length - path.LastIndexOf("\\") -1;
					att.FileName = path.Substring(start,len);
					
					using(FileStream fs = File.OpenRead(path))
					{
						byte[] content = new byte[fs.Length];
						fs.Read(content, 0,Convert.ToInt32(fs.Length));
						att.Content = content ;
						att.Save();
					}
				}
			}catch(Exception e)
			{
				// Logs the current principal, root-cause message, stack trace and source to the
				// Flow Server event log, then rethrows to the caller.
				System.Diagnostics.EventLog.WriteEntry("Flow Server","User: " + System.Threading.Thread.CurrentPrincipal.Identity.Name + "\r\n\r\nError: " + e.GetBaseException().Message + "\r\n\r\nStack Trace: " + e.StackTrace + "\r\n\r\nSource: " + e.Source, System.Diagnostics.EventLogEntryType.Error);
				throw e;
			}
		}

		//this work retrieves XML map information and puts it into a dataset
		private System.Data.DataSet GetDataSet(string xml)
		{
			// Only document-level children are checked, so the root element itself must be named
			// attributeGroupInstances; each of its children is one group to convert and merge.
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			xmlDocument.LoadXml(xml);
			
			System.Data.DataSet dataSet = new System.Data.DataSet();
			foreach(System.Xml.XmlNode node in xmlDocument.ChildNodes)
			{
				if(node.Name == "attributeGroupInstances")
				{
					foreach(System.Xml.XmlNode groupNode in node.ChildNodes)
					{
						// Merge matches tables by name, so two groups named Customer end up as two
						// rows of one Customer table.
						dataSet.Merge(GetDataSet(groupNode));
					}
				}
			}
			return dataSet;
		}
  
		
		/// <summary>
		/// Builds a one-row table named by AttributeGroupName, and any child that is not an
		/// attributeInstance is treated as a holder of nested groups, which are converted
		/// recursively and merged first. For example, attributeInstance children First=Ann and
		/// Last=Lee yield table Customer with columns First and Last and the row (Ann, Lee).
		/// </summary>
		private System.Data.DataSet GetDataSet(System.Xml.XmlNode node)
		{
			
			System.Data.DataSet dataSet = new System.Data.DataSet();
			System.Data.DataTable dataTable = new System.Data.DataTable(node.Attributes.GetNamedItem("AttributeGroupName").Value);

			foreach(System.Xml.XmlNode attributeNode in node.ChildNodes)
			{
			
				if(attributeNode.Name == "attributeInstance")
				{
					dataTable.Columns.Add(attributeNode.FirstChild.Attributes.GetNamedItem("Name").Value);
					
				}
				else
				{
					foreach(System.Xml.XmlNode instanceNode in attributeNode.ChildNodes)
					{
						dataSet.Merge(GetDataSet(instanceNode));
					}
				}
			}
					
			System.Data.DataRow dataRow = dataTable.NewRow();
			// j counts only attributeInstance nodes, so cell j lines up with the column added for
			// the same node in the first loop.
			int j=0;
			for(int i = 0; i < node.ChildNodes.Count; i++)
			{
				if(node.ChildNodes[i].Name == "attributeInstance")
				{
					dataRow[j++] = node.ChildNodes[i].Attributes.GetNamedItem("Value").Value;
				}
			}
			dataTable.Rows.Add(dataRow);

			dataSet.Tables.Add(dataTable);
			
			return dataSet;		

		}

		#endregion
	}

	public class FileDocumentAttribute
	{
	

		// Constructors
		public FileDocumentAttribute()
		{ 
		}
	
		private string _attributeName ;
		private object _attributeValue ;
   
		public string Name 
		{
			get
			{
				return _attributeName ;
			}
			set 
			{
				_attributeName = value ;
			}
		}
    
		public object Value 
		{
			get
			{
				return _attributeValue ;
			}
			set 
			{
				_attributeValue = value ;
			}
		}

	}
}
