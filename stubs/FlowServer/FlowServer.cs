// Stand-in for the workflow server host's FlowServer: one in-memory server per process holding the
// workflows, their versions and the map instances. Ids are handed out from one counter.
using System.Collections;

namespace ALRARO.Workflow
{
	/// <summary>
	/// The in-memory flow server.
	/// </summary>
	public class FlowServer
	{
		private static FlowServer _flowServer;
		private static readonly object _lock = new object();

		private int _lastID;
		private Workflows _workflows;
		private Hashtable _mapInstances = new Hashtable();

		private FlowServer()
		{
			_workflows = new Workflows(this);
		}

		public static FlowServer GetFlowServer()
		{
			lock(_lock)
			{
				if(_flowServer == null)
					_flowServer = new FlowServer();
				return _flowServer;
			}
		}

		public Workflows Workflows
		{
			get { return _workflows; }
		}

		/// <summary>
		/// Returns the map instance with the given id, or null.
		/// </summary>
		public MapInstance GetMapInstance(int mapInstanceID)
		{
			lock(_lock)
			{
				return _mapInstances[mapInstanceID] as MapInstance;
			}
		}

		/// <summary>
		/// Returns the workflow version with the given id, or null.
		/// </summary>
		public WorkflowVersion GetWorkflowVersion(int workflowVersionID)
		{
			lock(_lock)
			{
				foreach(Workflow workflow in _workflows)
				{
					foreach(WorkflowVersion workflowVersion in workflow.WorkflowVersions)
					{
						if(workflowVersion.ID == workflowVersionID)
							return workflowVersion;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Starts a new instance of the map: one attribute instance per attribute of the map.
		/// </summary>
		public MapInstance CreateMapInstance(Map map)
		{
			lock(_lock)
			{
				MapInstance mapInstance = new MapInstance(NextID(), map);
				_mapInstances.Add(mapInstance.ID, mapInstance);
				return mapInstance;
			}
		}

		/// <summary>
		/// The map instances started so far.
		/// </summary>
		public ICollection MapInstances
		{
			get
			{
				lock(_lock)
				{
					return new ArrayList(_mapInstances.Values);
				}
			}
		}

		internal int NextID()
		{
			lock(_lock)
			{
				return ++_lastID;
			}
		}
	}
}
