/*
 * Copies state sent from the client as XML onto a control's objects by reflection. For an array,
 * each child node with Index and Value attributes sets one element. For any other object, each
 * attribute names a property: its URL-decoded text is converted from string and assigned, and the
 * text "null" resets the property instead. A property marked with LinkedEventAttribute first
 * passes its value to the control method named there. Child elements then recurse into the current
 * value of the property they name.
 */
using System;
using System.Xml;
using System.Reflection;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.Caching;
using Infragistics.WebUI;
using System.Runtime.CompilerServices;

namespace Infragistics.WebUI.WebSchedule.Util
{
	public class ClientStateXmlParser
	{
		public static void ProcessXmlData(WebControl control, XmlNode node, object currentObj)
		{
			// Property names are matched case-sensitively.
			ProcessXmlData(control, node, currentObj, false);
		}

		public static void ProcessXmlData(WebControl control, XmlNode node, object currentObj, bool ignoreCase)
		{
			// Ends recursion, for example when a child element names a property whose current
			// value is null.
			if (node == null || currentObj == null)
				return;

			object value = null;
			if (currentObj is Array)
			{
				Array array = (Array)currentObj;
				foreach (XmlNode childNode in node.ChildNodes)
				{
					if (childNode != null && childNode.Attributes != null && childNode.Attributes["Index"] != null && childNode.Attributes["Value"] != null)
					{
						// An index outside the array's bounds makes SetValue throw.
						int index = Convert.ToInt32(childNode.Attributes["Index"].Value);
						value = HttpUtility.UrlDecode(childNode.Attributes["Value"].Value);
						System.ComponentModel.TypeConverter converter = System.ComponentModel.TypeDescriptor.GetConverter(array.GetType().GetElementType());
						if(converter != null && converter.CanConvertFrom(typeof(string)))
							value = converter.ConvertFromString((string)value);
						array.SetValue(value, index);
					}
				}
				return;
			}

			//First load attributes
			foreach (XmlAttribute attr in node.Attributes)
			{
				PropertyDescriptor pd = TypeDescriptor.GetProperties(currentObj).Find(attr.Name, ignoreCase);
				if (pd != null)
				{
					value = HttpUtility.UrlDecode(attr.Value);

					// A property typed as object gets the decoded string as is, with no
					// conversion.
					if (pd.Converter.CanConvertFrom(typeof(string)) || pd.PropertyType == typeof(object))
					{
						if (pd.PropertyType != typeof(object))
						{
							// The client sends 'null' for a cleared setting (MinDate, MaxDate): back to the default.
							if ((string)value == "null")
							{
								if (pd.CanResetValue(currentObj))
									pd.ResetValue(currentObj);
								continue;
							}
							value = pd.Converter.ConvertFromString((string)value);
						}

						Attribute attribute = pd.Attributes[typeof(LinkedEventAttribute)];
						bool invoked = false;
						if (attribute != null)
						{
							MethodInfo mi = control.GetType().GetMethod(((LinkedEventAttribute)attribute).EventName);
							// The method's bool result decides the outcome: true means the control
							// took the value, so the property is not set.
							invoked = (bool)mi.Invoke(control, new object[] { value });
						}

						if (!invoked)
							pd.SetValue(currentObj, value);
					}
				}
			}

			//Then iterate through the child nodes
			foreach (XmlNode childNode in node.ChildNodes)
			{
				PropertyDescriptor pd = TypeDescriptor.GetProperties(currentObj).Find(childNode.Name, ignoreCase);
				if (pd != null)
				{
					// Passes the property's current value, so nested objects and arrays are
					// updated in place rather than replaced.
					ProcessXmlData(control, childNode, pd.GetValue(currentObj), ignoreCase);
				}
			}
		}

	}

	[AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
	internal sealed class LinkedEventAttribute : Attribute
	{
		/// <summary>
		/// Name of a public method on the control that takes the value and returns a bool.
		/// </summary>
		internal string eventName;
		internal LinkedEventAttribute(string eventName)
		{
			this.eventName = eventName;
		}
		internal string EventName
		{
			get { return eventName; }
		}
	}
}
