using System;
using System.Drawing.Design;

namespace Infragistics.WebUI.Design
{
	/// <summary>
	/// Implemented by controls that have client side events.
	/// </summary>
	public interface IGetClientSideEvents
	{
		/// <summary>
		/// Returns the object holding the control's client side events.
		/// </summary>
		object GetClientSideEvents();

		/// <summary>
		/// Returns the name of the control's client side object.
		/// </summary>
		string GetClientSideControlName();
	}

	/// <summary>
	/// Implemented by controls that give their own design time HTML.
	/// </summary>
	public interface IProvideDesignTimeHtml
	{
		/// <summary>
		/// Returns the HTML shown for the control at design time.
		/// </summary>
		string GetDesignTimeHtml();
	}

	/// <summary>
	/// Names the arguments a client side event handler receives.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class ClientSideEventArgumentsAttribute : Attribute
	{
		/// <summary>
		/// Creates the attribute.
		/// </summary>
		/// <param name="arguments">The argument list, e.g. "oEdit, text".</param>
		public ClientSideEventArgumentsAttribute( string arguments )
		{
		}
	}

	/// <summary>
	/// Names the XML namespace of a control's markup schema.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class IntellisenseTargetNamespaceAttribute : Attribute
	{
		/// <summary>
		/// Creates the attribute.
		/// </summary>
		/// <param name="targetNamespace">The schema's namespace.</param>
		public IntellisenseTargetNamespaceAttribute( string targetNamespace )
		{
		}
	}

	/// <summary>
	/// The editor of file path properties (named by their Editor attributes).
	/// </summary>
	public class FilePathUIEditor : UITypeEditor
	{
	}
}
