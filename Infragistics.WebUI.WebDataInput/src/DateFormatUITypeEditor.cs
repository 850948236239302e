using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Text;

using Infragistics.WebUI.Design;
using Infragistics.WebUI.WebDataInput;
using Infragistics;

namespace Infragistics.WebUI.WebDataInput
{
	/// <summary>
	/// Drop-down editor for date format strings. The display names and the stored format strings
	/// are parallel arrays matched by index, so both must be changed together.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class DateFormatUITypeEditor : UITypeEditor
	{
		#region Fields

		/// <summary>
		/// The first 14 names have localized resources (see GetLocalizedName); later entries are
		/// custom patterns shown as written.
		/// </summary>
		static string[] formatNames = new string[]
		{
			"Short Date" ,
			"Long Date" ,
			"Long Date and Short Time" ,
			"Long Date and Long Time" ,
			"General Short Date and Short Time" ,
			"General Short Date and Long Time" ,
			"Short Time" ,
			"Long Time" ,
			"RFC 1123" ,
			"Sortable ISO 8601" ,
			"Universal Sortable" ,
			"Full Date and Time" ,
			"Month Day" ,
			"Year Month",
			"MM/dd/yyyy",
			"MM/dd/yyyy h:mm:ss tt",
			"MMM-dd-yyyy ddd",
			"H:mm:ss fff"
		};

		static string[] formatValues = new string[]
		{
			"d" ,
			"D" ,
			"f" ,
			"F" ,
			"g" ,
			"G" ,
			"t" ,
			"T" ,
			"r" ,
			"s" ,
			"u" ,
			"U" ,
			"m" ,
			"y",
			"MM/dd/yyyy",
			"MM/dd/yyyy h:mm:ss tt",
			"MMM-dd-yyyy ddd",
			"H:mm:ss fff"
		};

		private IWindowsFormsEditorService service;
		private bool clicked = false;

		#endregion //Fields

		#region Methods
		/// <summary>
		/// Implement this method to provide a user interface for editing values that use this editor.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that represents the context in which the editor is invoked.</param>
		/// <param name="provider">An <see cref="IServiceProvider"/> that this editor can use to obtain services.</param>
		/// <param name="value">The object to edit.</param>
		/// <returns>The new value of the object.</returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) 
		{ 
			if (context != null &&
				context.Instance != null && 
				provider != null)
			{
				service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

				if (service != null)
				{
					ListBox listBox = new ListBox();
					listBox.BorderStyle = BorderStyle.None;
					int n = formatNames.Length;
					int i = -1;
					while(++i < n)
						listBox.Items.Add(GetLocalizedName(i));

					// correct old value to an appropriate
                    if ("R".Equals(value))
						value = "r";
					if ("M".Equals(value))
						value = "m";
					if ("Y".Equals(value))
						value = "y";

					// After the fill loop, i equals n, so this scans the values backward from the
					// last index.
					while(i-- > 0)
						if (formatValues[i].Equals(value))
						{
							listBox.SelectedIndex = i;
							break;
						}

					listBox.Click += new EventHandler(OnListClick);

					// if the authoring environment allows us, adjust the list's height to fit its contents
					if (listBox.Height < listBox.PreferredHeight)
						listBox.Height = listBox.PreferredHeight + 1;

					clicked = false;
					service.DropDownControl(listBox);
					
					// Only a click commits a choice; closing the drop-down in any other way
					// returns the old value unchanged.
					if (listBox.SelectedItem != null && clicked)
					{
						clicked = false;
						i = listBox.SelectedIndex;
						if (i >= 0)
							return formatValues[i];
					}
				}
			}

			return value; 
		}
	
		private string GetLocalizedName(int id)
		{
			string name = formatNames[id];
			// Spaces are removed from the middle of the name to build the resource key, e.g.
			// "Short Date" becomes "LD_DateFormatEditor_ShortDate". If no resource is found, the
			// English name is used.
			if (id < 14)
			{
				StringBuilder resourceKey = new StringBuilder(name);
				id = resourceKey.Length - 2;
				while(id-- > 2)
				{
					if (resourceKey[id] == ' ')
						resourceKey.Remove(id, 1);
				}
				resourceKey.Insert(0, "LD_DateFormatEditor_");
				try
				{	
					string loc = Shared.SR.GetString(resourceKey.ToString());
					if (loc != null && loc.Length > 0)
						return loc;
				}
				catch (System.Resources.MissingManifestResourceException)
				{
				}
			}
			return name;
		}


		/// <summary>
		/// Gets the editing style of the <see cref="EditValue"/> method.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
		/// <returns>A value indicating the editing style.</returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) { return UITypeEditorEditStyle.DropDown; } 
    
		/// <summary>
		/// Indicates whether the specified context supports painting a graphical representation of an object's value within the specified context.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
		/// <returns><c>true</c> if PaintValue is implemented; otherwise, <c>false</c>.</returns>
		public override bool GetPaintValueSupported(ITypeDescriptorContext context) { return false; } 
    

		private void OnListClick(object sender, EventArgs e) 
		{ 
			clicked = true;
			if (service != null)
				service.CloseDropDown(); 
		} 

		#endregion //Methods
	}
}
