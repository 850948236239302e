// Stand-in for the workflow server host's maps: a map of a workflow version with its type and the
// attributes its instances carry.
using System.Collections;

namespace ALRARO.Workflow
{
	/// <summary>
	/// The maps of a workflow version.
	/// </summary>
	public class Maps : CollectionBase
	{
		private FlowServer _flowServer;
		private WorkflowVersion _workflowVersion;

		internal Maps(FlowServer flowServer, WorkflowVersion workflowVersion)
		{
			_flowServer = flowServer;
			_workflowVersion = workflowVersion;
		}

		public Map Add(string name, Map.MapTypeEnum type)
		{
			Map map = new Map(_flowServer.NextID(), name, type, _workflowVersion.ID);
			List.Add(map);
			return map;
		}
	}

	/// <summary>
	/// A map (process diagram) of a workflow version.
	/// </summary>
	public class Map
	{
		public enum MapTypeEnum
		{
			Normal,
			SubMap
		}

		private int _id;
		private string _name;
		private MapTypeEnum _type;
		private int _workflowVersionID;
		private Attributes _attributes = new Attributes();

		internal Map(int id, string name, MapTypeEnum type, int workflowVersionID)
		{
			_id = id;
			_name = name;
			_type = type;
			_workflowVersionID = workflowVersionID;
		}

		public int ID
		{
			get { return _id; }
		}

		public string Name
		{
			get { return _name; }
		}

		public MapTypeEnum Type
		{
			get { return _type; }
		}

		public int WorkflowVersionID
		{
			get { return _workflowVersionID; }
		}

		public Attributes Attributes
		{
			get { return _attributes; }
		}
	}
}
