using System;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;


namespace Infragistics.WebUI.Design
{
	/// <summary>
	/// Date picker editor as used for date (string) properties of control smart tags
	/// </summary>
	public class DateValueEditor : UITypeEditor
	{
		System.Windows.Forms.Design.IWindowsFormsEditorService edSvc;

		/// <summary>
		/// MinValue marks "no date picked"; EditValue tests against it after the drop-down closes.
		/// </summary>
		System.DateTime selectedDate = DateTime.MinValue;

		/// <summary>
		/// Simple contructor (using the default (parameterless constructor of the base class
		/// </summary>
		public DateValueEditor() : base()
		{

		}

		/// <summary>
		/// Tell the editor to display the value property as a drop down (thus providing a UI to edit the value)
		/// </summary>
		/// <param name="context">provides a context in which to evaluate values in the edit situation</param>
		/// <returns>UITypeEditorEditStyle.DropDown when a usable context is supplied, otherwise UITypeEditorEditStyle.None</returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// Without a container, component list and property descriptor the editor cannot edit,
			// so no drop-down button is shown.
			if( (context == null) || (context.Container == null) || (context.Container.Components == null) ||  (context.PropertyDescriptor == null))
				return UITypeEditorEditStyle.None;

			return UITypeEditorEditStyle.DropDown;			 
		}

			
		/// <summary>
		/// Provide a control for editing the value of a property
		/// </summary>
		/// <param name="context">Provides the  descriptor of the context (usually a control) for which the property is being edited</param>
		/// <param name="provider">Provides a context service provider, used to locate our choice of UI (in this case a drop down or popup) exposing the editor to the user</param>
		/// <param name="value">The current value of the property</param>
		/// <returns>Returns the new value of the property (unchanged if the user opts to retain the original)</returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// Any missing piece of context returns the value unchanged instead of opening UI.
			if((context == null) || (context.Container == null) || ( context.Instance== null ) || (context.Container.Components == null) || (context.PropertyDescriptor == null))
			{
				return value;
			}

			// A reused editor starts again with no date picked.
			selectedDate = DateTime.MinValue;
			MonthCalendar picker = new MonthCalendar();

			// Non-DateTime values, such as strings, leave the calendar on its default date.
			if( (value != null ) && (value is System.DateTime) )
			{
				picker.SetDate((DateTime)value);	
			}

			//Try to use the edit service provider for the editing experience
			//this provider allows us to use a drop down UI, rather than a modal dialog (nicer)
			edSvc = provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService)) as System.Windows.Forms.Design.IWindowsFormsEditorService;

			//if that didn't work, just leave the value untouched
			if(edSvc == null)
			{
				// Without the Windows Forms editor service there is no way to show the drop-down,
				// so the value is kept.
				picker.Dispose();
				return value;
			}

			//event handling 
			picker.DateSelected +=new DateRangeEventHandler(DateSelected);
			// Limits selection to one day so SelectionStart is the whole result.
			picker.MaxSelectionCount =1;

			//the drop down experience (the windows forms service will know how to display 'picker' (drop it down)

			edSvc.DropDownControl(picker);
			picker.Dispose();

			//what has the user done, that can only be known 
			//upon the return of control from the DropDownControl call
			//yet another reason to dislike synchronous dialogs! 
			//the return of control from this call signals that the user has exited the drop down UI and returned a new value for the property
			// this new value is provided through the path the event took, whether by selecting a date or clicking elsewhere (that reaction is up to the control (Calendar)
			if(selectedDate != DateTime.MinValue)
				return selectedDate;
			else
				return  value;
	
		}

		//event handling for the DateSelected event of the calendar (the drop down UI)
		private void DateSelected(object sender, DateRangeEventArgs e)
		{
			selectedDate = ((System.Windows.Forms.MonthCalendar)sender).SelectionStart;
			// Closing the drop-down returns control from DropDownControl in EditValue.
			edSvc.CloseDropDown();
		}
	}
}
