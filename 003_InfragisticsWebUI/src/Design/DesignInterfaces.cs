using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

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
		private string arguments;

		/// <summary>
		/// Creates the attribute.
		/// </summary>
		/// <param name="arguments">The argument list, e.g. "oEdit, text".</param>
		public ClientSideEventArgumentsAttribute( string arguments )
		{
			this.arguments = arguments;
		}

		/// <summary>
		/// The argument list.
		/// </summary>
		public string Arguments
		{
			get { return this.arguments; }
		}
	}

	/// <summary>
	/// Names the XML namespace of a control's markup schema.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class IntellisenseTargetNamespaceAttribute : Attribute
	{
		private string targetNamespace;

		/// <summary>
		/// Creates the attribute.
		/// </summary>
		/// <param name="targetNamespace">The schema's namespace.</param>
		public IntellisenseTargetNamespaceAttribute( string targetNamespace )
		{
			this.targetNamespace = targetNamespace;
		}

		/// <summary>
		/// The schema's namespace.
		/// </summary>
		public string TargetNamespace
		{
			get { return this.targetNamespace; }
		}
	}

	/// <summary>
	/// Edits a file path property by picking a file.
	/// </summary>
	public class FilePathUIEditor : UITypeEditor
	{
		/// <summary>
		/// The editor opens a dialog.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context )
		{
			return UITypeEditorEditStyle.Modal;
		}

		/// <summary>
		/// Lets the user pick a file; returns its path, or the old value when cancelled.
		/// </summary>
		public override object EditValue( ITypeDescriptorContext context, IServiceProvider provider, object value )
		{
			using ( OpenFileDialog dialog = new OpenFileDialog() )
			{
				dialog.FileName = value as string;
				if ( dialog.ShowDialog() == DialogResult.OK )
				{
					return dialog.FileName;
				}
			}
			return value;
		}
	}
}
