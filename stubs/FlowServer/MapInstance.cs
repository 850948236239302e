// Stand-in for the workflow server host's map instances: a running instance of a map with its
// attribute values and its task instances.
// ParseAttributeEmbeddedText: this stand-in marks a reference to an attribute as [[Name]]; each one
// naming an attribute of the instance is replaced by the current value (empty when null). Anything
// else, such as the SQL task's "|Group.Name|" output markers, is left as it is.
using System.Text;

namespace ALRARO.Workflow
{
	/// <summary>
	/// A running instance of a map.
	/// </summary>
	public class MapInstance
	{
		private const string _referenceStart = "[[";
		private const string _referenceEnd = "]]";

		private int _id;
		private Map _map;
		private AttributeInstances _attributes = new AttributeInstances();
		private TaskInstances _tasks;

		internal MapInstance(int id, Map map)
		{
			_id = id;
			_map = map;
			_tasks = new TaskInstances();
			foreach(Attribute attribute in map.Attributes)
				_attributes.Add(new AttributeInstance(attribute));
		}

		public int ID
		{
			get { return _id; }
		}

		public Map Map
		{
			get { return _map; }
		}

		public AttributeInstances Attributes
		{
			get { return _attributes; }
		}

		public TaskInstances Tasks
		{
			get { return _tasks; }
		}

		/// <summary>
		/// Replaces every [[Name]] naming an attribute of this instance by its current value.
		/// </summary>
		public string ParseAttributeEmbeddedText(string text)
		{
			StringBuilder result = new StringBuilder();
			int position = 0;
			while(position < text.Length)
			{
				int start = text.IndexOf(_referenceStart, position);
				int end = start < 0 ? -1 : text.IndexOf(_referenceEnd, start + _referenceStart.Length);
				if(end < 0)
					break;
				string name = text.Substring(start + _referenceStart.Length, end - start - _referenceStart.Length);
				AttributeInstance attributeInstance = _attributes.ItemByName(name);
				result.Append(text, position, start - position);
				if(attributeInstance == null)
				{
					result.Append(_referenceStart);
					position = start + _referenceStart.Length;
					continue;
				}
				object value = attributeInstance.GetValue();
				result.Append(value == null ? "" : value.ToString());
				position = end + _referenceEnd.Length;
			}
			result.Append(text, position, text.Length - position);
			return result.ToString();
		}
	}
}
