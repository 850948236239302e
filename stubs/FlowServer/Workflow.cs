// Stand-in for the workflow server host's workflow definitions: Workflows (by name), Workflow, its
// WorkflowVersions (the last one added is the current one) and WorkflowVersion with its maps and roles.
using System.Collections;

namespace ALRARO.Workflow
{
	/// <summary>
	/// The workflows of a flow server.
	/// </summary>
	public class Workflows : CollectionBase
	{
		private FlowServer _flowServer;

		internal Workflows(FlowServer flowServer)
		{
			_flowServer = flowServer;
		}

		public Workflow Add(string name)
		{
			Workflow workflow = new Workflow(_flowServer, name);
			List.Add(workflow);
			return workflow;
		}

		/// <summary>
		/// Returns the workflow with the given name, or null.
		/// </summary>
		public Workflow ItemByName(string name)
		{
			foreach(Workflow workflow in List)
			{
				if(workflow.Name == name)
					return workflow;
			}
			return null;
		}
	}

	/// <summary>
	/// A workflow and its versions.
	/// </summary>
	public class Workflow
	{
		private string _name;
		private WorkflowVersions _workflowVersions;

		internal Workflow(FlowServer flowServer, string name)
		{
			_name = name;
			_workflowVersions = new WorkflowVersions(flowServer);
		}

		public string Name
		{
			get { return _name; }
		}

		public WorkflowVersions WorkflowVersions
		{
			get { return _workflowVersions; }
		}
	}

	/// <summary>
	/// The versions of a workflow.
	/// </summary>
	public class WorkflowVersions : CollectionBase
	{
		private FlowServer _flowServer;

		internal WorkflowVersions(FlowServer flowServer)
		{
			_flowServer = flowServer;
		}

		public WorkflowVersion Add()
		{
			WorkflowVersion workflowVersion = new WorkflowVersion(_flowServer.NextID());
			List.Add(workflowVersion);
			return workflowVersion;
		}

		/// <summary>
		/// The version added last, or null when there is none.
		/// </summary>
		public WorkflowVersion CurrentVersion
		{
			get { return Count == 0 ? null : (WorkflowVersion)List[Count - 1]; }
		}
	}

	/// <summary>
	/// One version of a workflow: its maps and its roles.
	/// </summary>
	public class WorkflowVersion
	{
		private int _id;
		private Maps _maps;
		private Roles _roles = new Roles();

		internal WorkflowVersion(int id)
		{
			_id = id;
			_maps = new Maps(this);
		}

		public int ID
		{
			get { return _id; }
		}

		public Maps Maps
		{
			get { return _maps; }
		}

		public Roles Roles
		{
			get { return _roles; }
		}
	}
}
