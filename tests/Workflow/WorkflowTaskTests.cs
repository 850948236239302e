using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using ALRARO.Forms;
using ALRARO.Workflow;
using ALRARO.Workflow.Common;
using Xunit;
using DataType = ALRARO.Workflow.Attribute.DataType;

namespace Tests.WorkflowTasks
{
	/// <summary>
	/// The custom tasks run as the workflow host runs them, in the host stand-in (stubs/FlowServer).
	/// </summary>
	public class WorkflowTaskTests
	{
		/// <summary>The data mapper ExternalWorkflowCreator loads by name; records each call.</summary>
		public class RecordingMapper : IDataMapper
		{
			public static readonly List<int[]> Calls = new List<int[]>();

			public void Map(int sourceFormsInstanceID, int targetFormsInstanceID)
			{
				lock (Calls) Calls.Add(new[] { sourceFormsInstanceID, targetFormsInstanceID });
			}
		}

		private sealed class Setup
		{
			public readonly WorkflowVersion Version;
			public readonly MapInstance Instance;
			public readonly CustomTaskInstance Task;

			public Setup(params WorkflowAttribute[] attributes)
			{
				Version = FlowServer.GetFlowServer().Workflows.Add(Guid.NewGuid().ToString()).WorkflowVersions.Add();
				Map map = Version.Maps.Add("Main", Map.MapTypeEnum.Normal);
				foreach (WorkflowAttribute attribute in attributes)
					map.Attributes.Add(attribute);
				Instance = FlowServer.GetFlowServer().CreateMapInstance(map);
				Task = Instance.Tasks.AddCustomTask();
			}

			public Setup With(string name, object value)
			{
				Task.SetCustomTaskAttributeValue(name, value);
				return this;
			}

			public void Run(ICustomTask task)
			{
				task.Execute(Version.ID, Instance.ID, Task.ID);
			}
		}

		/// <summary>A mail server on 127.0.0.1:25 keeping "recipient\nmessage" of each mail.</summary>
		private sealed class SmtpListener : IDisposable
		{
			private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 25);
			public readonly List<string> Mails = new List<string>();

			public SmtpListener()
			{
				_listener.Start();
				new Thread(Serve) { IsBackground = true }.Start();
			}

			private void Serve()
			{
				try
				{
					while (true)
						using (TcpClient client = _listener.AcceptTcpClient())
							Talk(client.GetStream());
				}
				catch (SocketException) { }
				catch (ObjectDisposedException) { }
			}

			private void Talk(NetworkStream stream)
			{
				var reader = new StreamReader(stream, Encoding.UTF8);
				var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
				writer.WriteLine("220 test");
				string line, recipient = null;
				while ((line = reader.ReadLine()) != null)
				{
					string command = line.Length < 4 ? line : line.Substring(0, 4).ToUpperInvariant();
					if (command == "RCPT")
						recipient = line.Substring(line.IndexOf(':') + 1).Trim(' ', '<', '>');
					if (command == "DATA")
					{
						writer.WriteLine("354 go on");
						var message = new StringBuilder();
						while ((line = reader.ReadLine()) != null && line != ".")
							message.AppendLine(line);
						lock (Mails) Mails.Add(recipient + "\n" + message);
					}
					if (command == "QUIT")
					{
						writer.WriteLine("221 bye");
						return;
					}
					writer.WriteLine("250 ok");
				}
			}

			public void Dispose()
			{
				_listener.Stop();
			}
		}

		private static string UseEventLogDirectory()
		{
			string dir = Path.Combine(Path.GetTempPath(), "eventlog-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + dir);
			return dir;
		}

		private static string ReadEventLog(string dir)
		{
			var text = new StringBuilder();
			if (Directory.Exists(dir))
				foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
					text.Append(File.ReadAllText(file));
			return text.ToString();
		}

		[Fact]
		public void EmailerSendsTheMailToTheAddressAndToEachUserOfTheRole()
		{
			using (var smtp = new SmtpListener())
			{
				// Emailer reads SMTPServer from the application's configuration file; once System.Web's
				// runtime has started in a domain (the web tests start it in this one), Mono reads web
				// configuration there instead, so the task runs in a new domain, as in its own host.
				AppDomain domain;
				lock (Tests.Helpers.PageHost.DomainLock)
					domain = AppDomain.CreateDomain("Emailer", null, AppDomain.CurrentDomain.SetupInformation);
				try
				{
					domain.DoCallBack(SendTheOrderMail);
				}
				finally
				{
					AppDomain.Unload(domain);
				}

				Assert.Equal(new[] { "ann@example.org", "bob@example.org", "cy@example.org" }, smtp.Mails.ConvertAll(m => m.Split('\n')[0]));
				Assert.All(smtp.Mails, m => Assert.Contains("Subject: Order", m));
				Assert.All(smtp.Mails, m => Assert.Contains("From: <flow@example.org>", m));
				Assert.All(smtp.Mails, m => Assert.Contains("Amount is 5", m));
			}
		}

		private static void SendTheOrderMail()
		{
			var amount = new WorkflowAttribute("Amount", DataType.Integer);
			var setup = new Setup(amount)
				.With("Sender", "flow@example.org").With("Address", "ann@example.org").With("Subject", "Order")
				.With("Text", "Amount is [[Amount]]").With("RoleName", "Clerks");
			amount.SetValue(5, setup.Instance);
			Role clerks = setup.Version.Roles.Add("Clerks");
			clerks.AddUser(new ALRARO.DMS.Membership.User("bob@example.org"));
			clerks.AddUser(new ALRARO.DMS.Membership.User("cy@example.org"));
			setup.Run(new Emailer());
		}

		[Fact]
		public void EmailerWithoutSenderThrowsAndLogsTheError()
		{
			string log = UseEventLogDirectory();
			var setup = new Setup().With("Address", "ann@example.org").With("Text", "Hello");

			var error = Assert.Throws<ApplicationException>(() => setup.Run(new Emailer()));

			Assert.Equal("The email requires a sender to be set.", error.Message);
			Assert.Contains("The email requires a sender to be set.", ReadEventLog(log));
			Assert.Contains("Source: Flow Server", ReadEventLog(log));
		}

		[Fact]
		public void ScriptRunnerCompilesTheScriptAndSetsTheWorkflowAttribute()
		{
			var amount = new WorkflowAttribute("Amount", DataType.Integer);
			var note = new WorkflowAttribute("Note", DataType.Text);
			// A value reaches the script as data, even where the script names its attribute.
			var setup = new Setup(amount, note).With("scriptText", "// doubles [[Amount]], upper-cases [[Note]]\n"
				+ "parameters[\"Amount\"] = (int)parameters[\"Amount\"] * 2; parameters[\"Note\"] = ((string)parameters[\"Note\"]).ToUpper();");
			amount.SetValue(21, setup.Instance);
			note.SetValue("Ann\nLee", setup.Instance);

			setup.Run(new ScriptRunner());

			Assert.Equal(42, setup.Instance.Attributes.ItemByName("Amount").GetValue());
			Assert.Equal("ANN\nLEE", setup.Instance.Attributes.ItemByName("Note").GetValue());
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void ExternalWorkflowCreatorStartsTheWorkflowAndMapsTheData(bool copyAttachments)
		{
			FlowServer server = FlowServer.GetFlowServer();
			Workflow target = server.Workflows.Add("Target " + Guid.NewGuid());
			WorkflowVersion targetVersion = target.WorkflowVersions.Add();
			targetVersion.Maps.Add("Sub", Map.MapTypeEnum.SubMap);
			Map intake = targetVersion.Maps.Add("Intake", Map.MapTypeEnum.Normal);
			var setup = new Setup().With("Workflow", target.Name).With("CopyAttachments", copyAttachments).With("CopyData", true)
				.With("DataMapperAssemblyName", typeof(RecordingMapper).Assembly.FullName)
				.With("DataMapperClassName", typeof(RecordingMapper).FullName);
			FormsInstance forms = FormsServer.GetFormsServer().GetFormsInstance(setup.Instance);
			Attachment attachment = forms.Attachments.Add();
			attachment.FileName = "a.txt";
			attachment.MimeType = "text/plain";
			attachment.Content = new byte[] { 1, 2, 3 };
			attachment.Save();

			setup.Run(new ExternalWorkflowCreator());

			MapInstance created = null;
			foreach (MapInstance instance in server.MapInstances)
				if (instance.Map == intake)
				{
					Assert.Null(created);
					created = instance;
				}
			Assert.NotNull(created);
			FormsInstance newForms = FormsServer.GetFormsServer().GetFormsInstance(created);
			Assert.Equal(copyAttachments ? 1 : 0, newForms.Attachments.Count);
			if (copyAttachments)
			{
				var copy = (Attachment)((IList)newForms.Attachments)[0];
				Assert.Equal(new object[] { "a.txt", "text/plain", new byte[] { 1, 2, 3 } }, new object[] { copy.FileName, copy.MimeType, copy.Content });
			}
			lock (RecordingMapper.Calls)
				Assert.Contains(RecordingMapper.Calls, call => call[0] == forms.ID && call[1] == newForms.ID);
		}

		/// <summary>A SQLRunner task against the SQL Server stand-in (stubs/SqlServer), started on a free port.</summary>
		private static Setup SqlRunnerSetup(string script, params WorkflowAttribute[] attributes)
		{
			var server = new SqlServer.TdsServer(0, Path.GetTempPath());
			server.Start();
			return new Setup(attributes).With("Server", "").With("Database", "").With("User", "").With("Password", "").With("Script", script)
				.With("ConnectionString", "Server=127.0.0.1," + server.Port + ";Database=" + Guid.NewGuid().ToString("N") + ";User ID=u;Password=p");
		}

		[Fact]
		public void SQLRunnerSetsWorkflowAttributesToWhatItsScriptComputed()
		{
			var total = new WorkflowAttribute("Total", DataType.Integer);
			var names = new WorkflowAttribute("Names", DataType.Text);
			var large = new WorkflowAttribute("Large", DataType.Boolean);
			var customer = new WorkflowAttribute("Customer", DataType.Text);
			var setup = SqlRunnerSetup("CREATE TABLE Orders(Name TEXT, Amount INT); INSERT INTO Orders VALUES ('a;b', 40), (@Customer, 2); "
				+ "SELECT |Workflow.Total| = SUM(Amount), |Workflow.Names| = group_concat(Name, ',') FROM Orders; "
				+ "SET |Workflow.Large| = (SELECT MAX(Amount) > 30 FROM Orders)", total, names, large, customer);
			customer.SetValue("O'Brien", setup.Instance);

			setup.Run(new SQLRunner());

			AttributeInstances values = setup.Instance.Attributes;
			Assert.Equal(new object[] { 42, "a;b,O'Brien", true }, new[] { values.ItemByName("Total").GetValue(), values.ItemByName("Names").GetValue(), values.ItemByName("Large").GetValue() });
		}

		[Fact]
		public void SQLRunnerReportsTheScriptsError()
		{
			var setup = SqlRunnerSetup("INSERT INTO Missing VALUES (1)");

			var error = Assert.Throws<SqlException>(() => setup.Run(new SQLRunner()));

			Assert.Contains("no such table: Missing", error.Message);
		}

		[Fact]
		public void SQLRunnerRefusesSystemAttributesBeforeConnecting()
		{
			var setup = new Setup().With("Server", "").With("Database", "").With("User", "").With("Password", "")
				.With("Script", "select |System.Now| = getdate()").With("ConnectionString", "Server=127.0.0.1;Connect Timeout=1");

			var error = Assert.Throws<ApplicationException>(() => setup.Run(new SQLRunner()));

			Assert.Equal("System or static attributes cannot be assigned to.", error.Message);
		}

		[Fact]
		public void DocumentCreatorIsRefusedByTheLicenceCheck()
		{
			Assert.Throws<FileNotFoundException>(() => new DocumentCreator());
		}

		[Theory]
		[InlineData("0", ".doc", "application/msword")]
		[InlineData("1", ".pdf", "application/pdf")]
		public void DocumentCreatorMergesTheFormIntoTheTemplateAndAttachesTheFile(string docType, string extension, string mimeType)
		{
			string dir = Path.Combine(Path.GetTempPath(), "doc-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			File.WriteAllText(Path.Combine(dir, "template.txt"),
				"{{TableStart:Order}}Order for {{Customer}}: {{Amount}}{{TableEnd:Order}}\n{{TableStart:Line}}- {{Item}}\n{{TableEnd:Line}}");
			var setup = new Setup().With("TemplatePath", Path.Combine(dir, "template.txt"))
				.With("OutputPath", Path.Combine(dir, "order.out")).With("DocType", docType).With("Description", "The order");
			FormsInstance forms = FormsServer.GetFormsServer().GetFormsInstance(setup.Instance);
			forms.SetXMLData("<attributeGroupInstances><attributeGroupInstance AttributeGroupName=\"Order\">"
				+ "<attributeInstance Value=\"Ann\"><attribute Name=\"Customer\" /></attributeInstance>"
				+ "<attributeInstance Value=\"12\"><attribute Name=\"Amount\" /></attributeInstance><lines>"
				+ "<attributeGroupInstance AttributeGroupName=\"Line\"><attributeInstance Value=\"Pen\"><attribute Name=\"Item\" /></attributeInstance></attributeGroupInstance>"
				+ "<attributeGroupInstance AttributeGroupName=\"Line\"><attributeInstance Value=\"Ink\"><attribute Name=\"Item\" /></attributeInstance></attributeGroupInstance>"
				+ "</lines></attributeGroupInstance></attributeGroupInstances>");
			// Begin behind the licence check: the instance is made without running the constructor.
			var creator = (DocumentCreator)FormatterServices.GetUninitializedObject(typeof(DocumentCreator));

			setup.Run(creator);

			string file = Path.Combine(dir, "order" + setup.Instance.ID + extension);
			string written = Encoding.GetEncoding("ISO-8859-1").GetString(File.ReadAllBytes(file));
			if (docType == "0")
				Assert.Equal("Order for Ann: 12\n- Pen\n- Ink\n", written);
			else
			{
				Assert.StartsWith("%PDF-1.4", written);
				Assert.Contains("(Order for Ann: 12) Tj", written);
				Assert.Contains("(- Ink) Tj", written);
			}
			var attachment = (Attachment)Assert.Single((IList)forms.Attachments);
			Assert.Equal(mimeType, attachment.MimeType);
			Assert.Equal("The order", attachment.Description);
			Assert.EndsWith("order" + setup.Instance.ID + extension, attachment.FileName);
			Assert.Equal(File.ReadAllBytes(file), attachment.Content);
			Directory.Delete(dir, true);
		}

		[Fact]
		public void FileDocumentAttributesHoldIndexAndRemoveItems()
		{
			var items = new FileDocumentAttributes();
			var a = new FileDocumentAttribute { Name = "a", Value = 1 };
			var b = new FileDocumentAttribute { Name = "b", Value = "two" };
			items.Add(a);
			items.Add(b);
			Assert.Same(b, items[1]);

			items[0] = b;
			items.Remove(b);

			Assert.Single(items);
			Assert.Same(b, items[0]);
			Assert.Throws<ArgumentException>(() => items.Remove(a));
		}
	}
}
