// Stand-in for the workflow server host's attributes: the attributes a map declares (Attribute, and
// WorkflowAttribute whose value a task may set) and the attribute instances a map instance holds.
// WorkflowAttribute.SetValue converts the value to the attribute's data type (DBNull becomes null).
using System;
using System.Collections;

namespace ALRARO.Workflow
{
	/// <summary>
	/// An attribute declared on a map.
	/// </summary>
	public class Attribute
	{
		public enum DataType
		{
			Boolean,
			Text,
			DateTime,
			Integer
		}

		private string _name;

		public Attribute(string name)
		{
			_name = name;
		}

		public string Name
		{
			get { return _name; }
		}
	}

	/// <summary>
	/// A workflow attribute: typed, and set by tasks on a map instance.
	/// </summary>
	public class WorkflowAttribute : Attribute
	{
		public Attribute.DataType dataType;

		public WorkflowAttribute(string name, Attribute.DataType dataType) : base(name)
		{
			this.dataType = dataType;
		}

		/// <summary>
		/// Sets this attribute's value on the map instance.
		/// </summary>
		public void SetValue(object value, MapInstance mapInstance)
		{
			mapInstance.Attributes.ItemByName(Name).SetValue(Convert(value));
		}

		private object Convert(object value)
		{
			if(value == null || value is DBNull)
				return null;
			switch(dataType)
			{
				case Attribute.DataType.Boolean:
					return System.Convert.ToBoolean(value);
				case Attribute.DataType.DateTime:
					return System.Convert.ToDateTime(value);
				case Attribute.DataType.Integer:
					return System.Convert.ToInt32(value);
				default:
					return value.ToString();
			}
		}
	}

	/// <summary>
	/// The attributes of a map.
	/// </summary>
	public class Attributes : CollectionBase
	{
		public void Add(Attribute attribute)
		{
			List.Add(attribute);
		}
	}

	/// <summary>
	/// The value of one attribute in one map instance.
	/// </summary>
	public class AttributeInstance
	{
		private Attribute _attribute;
		private object _value;

		internal AttributeInstance(Attribute attribute)
		{
			_attribute = attribute;
		}

		public string Name
		{
			get { return _attribute.Name; }
		}

		public Attribute Attribute
		{
			get { return _attribute; }
		}

		public object GetValue()
		{
			return _value;
		}

		internal void SetValue(object value)
		{
			_value = value;
		}
	}

	/// <summary>
	/// The attribute instances of a map instance.
	/// </summary>
	public class AttributeInstances : CollectionBase
	{
		internal void Add(AttributeInstance attributeInstance)
		{
			List.Add(attributeInstance);
		}

		/// <summary>
		/// Returns the attribute instance with the given name, or null.
		/// </summary>
		public AttributeInstance ItemByName(string name)
		{
			foreach(AttributeInstance attributeInstance in List)
			{
				if(attributeInstance.Name == name)
					return attributeInstance;
			}
			return null;
		}
	}
}
