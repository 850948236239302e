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
		private WorkflowVersion _workflowVersion;

		internal Maps(WorkflowVersion workflowVersion)
		{
			_workflowVersion = workflowVersion;
		}

		public Map Add(string name, Map.MapTypeEnum type)
		{
			Map map = new Map(name, type, _workflowVersion.ID);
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

		private string _name;
		private MapTypeEnum _type;
		private int _workflowVersionID;
		private Attributes _attributes = new Attributes();

		internal Map(string name, MapTypeEnum type, int workflowVersionID)
		{
			_name = name;
			_type = type;
			_workflowVersionID = workflowVersionID;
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
