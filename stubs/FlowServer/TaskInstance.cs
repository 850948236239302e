// Stand-in for the workflow server host's task instances: the tasks of a map instance (TaskInstances,
// by id) and the custom task instance, holding the values of the task's attributes.
using System.Collections;

namespace ALRARO.Workflow
{
	/// <summary>
	/// A task of a map instance.
	/// </summary>
	public class TaskInstance
	{
		private int _id;

		internal TaskInstance(int id)
		{
			_id = id;
		}

		public int ID
		{
			get { return _id; }
		}
	}

	/// <summary>
	/// A custom task of a map instance and the values of its attributes.
	/// </summary>
	public class CustomTaskInstance : TaskInstance
	{
		private Hashtable _values = new Hashtable();

		internal CustomTaskInstance(int id) : base(id)
		{
		}

		/// <summary>
		/// Returns the value of the task attribute, or null when it is not set.
		/// </summary>
		public object GetCustomTaskAttributeValue(string name)
		{
			return _values[name];
		}

		public void SetCustomTaskAttributeValue(string name, object value)
		{
			_values[name] = value;
		}
	}

	/// <summary>
	/// The task instances of a map instance.
	/// </summary>
	public class TaskInstances : CollectionBase
	{
		public CustomTaskInstance AddCustomTask()
		{
			CustomTaskInstance task = new CustomTaskInstance(FlowServer.GetFlowServer().NextID());
			List.Add(task);
			return task;
		}

		/// <summary>
		/// Returns the task instance with the given id, or null.
		/// </summary>
		public TaskInstance ItemByID(int id)
		{
			foreach(TaskInstance task in List)
			{
				if(task.ID == id)
					return task;
			}
			return null;
		}
	}
}
