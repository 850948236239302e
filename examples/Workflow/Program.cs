using System;
using System.Collections;
using System.Configuration;
using ALRARO.Workflow;
using ALRARO.Forms;

namespace WorkflowExample
{
	/// <summary>
	/// Does the workflow server's part for one custom task, with the in-memory host stand-in:
	///   WorkflowExample.exe TaskClass [Name=Value]... [Workflow.Name=Value]... [Role.Name=mail,mail]...
	/// Name=Value sets an attribute of the task; Workflow.Name=Value declares a workflow attribute of the
	/// map (Integer, Boolean or Text after the value) with that starting value; Role.Name=... declares a
	/// role with users having those mail addresses. Then the task's Execute runs and what changed is printed.
	/// </summary>
	class Program
	{
		/// <summary>
		/// The exit code is 2 for usage errors or an unknown class, 1 if the task threw, and 0 when
		/// it completes.
		/// </summary>
		static int Main(string[] args)
		{
			if(args.Length == 0)
			{
				Console.WriteLine("usage: WorkflowExample.exe TaskClass [Name=Value]... [Workflow.Name=Value]... [Role.Name=mail,mail]...");
				Console.WriteLine("  TaskClass: Emailer, ScriptRunner, ExternalWorkflowCreator, SQLRunner, DocumentCreator");
				return 2;
			}

			// The class is looked up, case-sensitively, in the assembly that holds ScriptRunner.
			// Creating it and casting to ICustomTask happen inside the try below.
			Type taskClass = typeof(ScriptRunner).Assembly.GetType("ALRARO.Workflow." + args[0]);
			if(taskClass == null)
			{
				Console.WriteLine("No task class ALRARO.Workflow." + args[0]);
				return 2;
			}

			FlowServer flowServer = FlowServer.GetFlowServer();
			Workflow workflow = flowServer.Workflows.Add("Example");
			WorkflowVersion workflowVersion = workflow.WorkflowVersions.Add();
			Map map = workflowVersion.Maps.Add("Main", Map.MapTypeEnum.Normal);

			Hashtable startValues = new Hashtable();
			ArrayList recipients = new ArrayList();
			for(int i = 1; i < args.Length; i++)
			{
				// An argument without '=' has the whole text as its name and "" as its value.
				string name = Name(args[i]);
				string value = Value(args[i]);
				if(name.StartsWith("Workflow."))
				{
					// "Workflow." is 9 characters, so "Workflow.Total=5" declares an Integer
					// attribute named Total.
					WorkflowAttribute attribute = new WorkflowAttribute(name.Substring(9), TypeOf(value));
					map.Attributes.Add(attribute);
					startValues[attribute] = value;
				}
				else if(name.StartsWith("Role."))
				{
					// "Role." is 5 characters, so "Role.Approvers=m1,m2" declares the role
					// Approvers with two users.
					Role role = workflowVersion.Roles.Add(name.Substring(5));
					foreach(string mail in value.Split(','))
						role.AddUser(new ALRARO.DMS.Membership.User(mail));
				}
			}

			MapInstance mapInstance = flowServer.CreateMapInstance(map);
			// Start values are set only now, because SetValue needs the map instance.
			foreach(DictionaryEntry entry in startValues)
				((WorkflowAttribute)entry.Key).SetValue(entry.Value, mapInstance);

			CustomTaskInstance task = mapInstance.Tasks.AddCustomTask();
			// A second pass over the arguments, because the task exists only after the instance
			// does. Only plain Name=Value arguments become task attributes.
			for(int i = 1; i < args.Length; i++)
			{
				string name = Name(args[i]);
				if(!name.StartsWith("Workflow.") && !name.StartsWith("Role."))
					task.SetCustomTaskAttributeValue(name, Value(args[i]));
			}

			// These snapshots exist only to print what the task changed.
			Hashtable before = Values(mapInstance);
			int mapInstancesBefore = flowServer.MapInstances.Count;
			int attachmentsBefore = FormsServer.GetFormsServer().GetFormsInstance(mapInstance).Attachments.Count;

			Console.WriteLine("Map instance " + mapInstance.ID + ", task " + task.ID + ": running " + args[0]);
			try
			{
				ICustomTask customTask = (ICustomTask)Activator.CreateInstance(taskClass);
				customTask.Execute(workflowVersion.ID, mapInstance.ID, task.ID);
			}
			catch(Exception e)
			{
				Exception error = e.GetBaseException();
				Console.WriteLine("The task failed: " + error.GetType().Name + ": " + error.Message);
				return 1;
			}

			Console.WriteLine("Done. What changed:");
			Hashtable after = Values(mapInstance);
			foreach(string name in after.Keys)
			{
				// Object.Equals handles nulls and compares boxed values by value.
				if(!Object.Equals(before[name], after[name]))
					Console.WriteLine("  attribute " + name + ": " + before[name] + " -> " + after[name]);
			}
			foreach(MapInstance instance in flowServer.MapInstances)
			{
				if(instance.ID != mapInstance.ID)
					Console.WriteLine("  new map instance " + instance.ID + " of map " + instance.Map.Name);
			}
			if(flowServer.MapInstances.Count == mapInstancesBefore)
				Console.WriteLine("  no new map instances");
			foreach(MapInstance instance in flowServer.MapInstances)
			{
				FormsInstance formsInstance = FormsServer.GetFormsServer().GetFormsInstance(instance);
				// On the original instance, the first attachmentsBefore attachments are taken as
				// the old ones and skipped.
				int skip = instance.ID == mapInstance.ID ? attachmentsBefore : 0;
				foreach(Attachment attachment in formsInstance.Attachments)
				{
					if(skip-- > 0)
						continue;
					Console.WriteLine("  attachment on map instance " + instance.ID + ": " + attachment.FileName + " (" + attachment.MimeType + ", " + attachment.Content.Length + " bytes) " + attachment.Description);
				}
			}
			// Emailer's sending is not observed. The recipients are recomputed from Address and
			// the RoleName role.
			if(taskClass == typeof(Emailer))
			{
				ArrayList sentTo = new ArrayList();
				if(task.GetCustomTaskAttributeValue("Address") != null && task.GetCustomTaskAttributeValue("Address").ToString() != "")
					sentTo.Add(task.GetCustomTaskAttributeValue("Address"));
				Role role = workflowVersion.Roles.ItemByName((string)task.GetCustomTaskAttributeValue("RoleName"));
				if(role != null)
				{
					foreach(ALRARO.DMS.Membership.User user in role.GetAllUsers(mapInstance))
						sentTo.Add(user.Email);
				}
				Console.WriteLine("  mails sent through SMTP server " + ConfigurationManager.AppSettings["SMTPServer"] + ": " + sentTo.Count);
				foreach(string address in sentTo)
					Console.WriteLine("    to " + address + ": " + task.GetCustomTaskAttributeValue("Subject") + " / " + mapInstance.ParseAttributeEmbeddedText(Convert.ToString(task.GetCustomTaskAttributeValue("Text"))));
			}
			return 0;
		}

		private static string Name(string argument)
		{
			int equals = argument.IndexOf('=');
			return equals < 0 ? argument : argument.Substring(0, equals);
		}

		private static string Value(string argument)
		{
			int equals = argument.IndexOf('=');
			return equals < 0 ? "" : argument.Substring(equals + 1);
		}

		private static ALRARO.Workflow.Attribute.DataType TypeOf(string value)
		{
			int integer;
			bool boolean;
			// Integer is tried first, so "1" is Integer. "true" or "False" is Boolean, and "1.5"
			// or "" is Text.
			if(int.TryParse(value, out integer))
				return ALRARO.Workflow.Attribute.DataType.Integer;
			if(bool.TryParse(value, out boolean))
				return ALRARO.Workflow.Attribute.DataType.Boolean;
			return ALRARO.Workflow.Attribute.DataType.Text;
		}

		private static Hashtable Values(MapInstance mapInstance)
		{
			Hashtable values = new Hashtable();
			foreach(AttributeInstance attributeInstance in mapInstance.Attributes)
				values[attributeInstance.Name] = attributeInstance.GetValue();
			return values;
		}
	}
}
