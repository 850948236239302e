using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Infragistics.WebUI.Design;
using System.Text;
using Microsoft.Win32;
using Infragistics;
using System.Xml;

using Infragistics.WebUI.WebDataInput;

using System.Collections;


namespace Infragistics.WebUI.WebDataInput
{
	/// <summary>
	/// Drop-down editor for input masks. The list comes from an installed XML file when it holds at
	/// least one usable entry; otherwise built-in names and values are used.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class MaskUITypeEditor : UITypeEditor
	{
		#region Fields
		static string[] maskNames = new string[]
		{
			"Telephone Number1" ,
			"Telephone Number2" ,
			"Social Security" ,
			"Zip Code" ,
			"State"
		};

		static string[] maskValues = new string[]
		{
			"(###) ###-####" ,
			"(###) ###-#### Ext. 99999" ,
			"###-##-####" ,
			"#####" ,
			">LL"
		};

		/// <summary>
		/// Filled by FillValues in the same order as the list items, so SelectedIndex indexes
		/// straight into it.
		/// </summary>
		object[] values;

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
					FillValues(listBox);
					int n = values.Length;

					while(n-- > 0)
						if (values[n].Equals(value))
						{
							listBox.SelectedIndex = n;
							break;
						}

					listBox.Click += new EventHandler(OnListClick);

					// if the authoring environment allows us, adjust the list's height to fit its contents
					if (listBox.Height < listBox.PreferredHeight)
						listBox.Height = listBox.PreferredHeight + 1;

					clicked = false;
					service.DropDownControl(listBox);
					
					// As in the date editor, only a click commits; any other close returns the
					// original value.
					if (listBox.SelectedItem != null && clicked)
					{
						clicked = false;
						n = listBox.SelectedIndex;
						if (n >= 0)
							return values[n];
					}
				}
			}

			return value; 
		}

		private void FillValues(ListBox listBox)
		{
			// Install path read from the registry. If the key is absent, the built-in masks are
			// used.
			RegistryKey key = Registry.ClassesRoot.OpenSubKey(@"Infragistics.WebDataInput.NET\Version1\InstallDir");
			int n = 0;
			XmlTextReader reader = null;
			if (key != null)
			{
				string path = (string)key.GetValue(null) + "FormatMasks.xml";
				key.Close();
				try
				{
					reader = new XmlTextReader(path);
					// A null resolver keeps the reader from fetching external resources named in
					// the file.
					reader.XmlResolver = null;
				}
				catch (System.IO.FileNotFoundException)
				{
				}
			}

			if (reader != null)
			{
				ArrayList vals = null;
				while(true)
				{
					try
					{
						if (!reader.Read())
							break;
					}
					catch (System.IO.IOException)
					{
						break;
					}
					catch (XmlException)
					{
						break;
					}
					if (reader.NodeType == XmlNodeType.Element)
					{
						// Entries need both a non-empty Name and a non-empty Value attribute. Any
						// element missing either is skipped, which keeps the items and vals lists
						// the same length.
						if (vals == null)
							vals = new ArrayList();
						string name = reader.GetAttribute("Name");
						string val = reader.GetAttribute("Value");
						if (name != null && name.Length > 0 && val != null && val.Length > 0)
						{
							listBox.Items.Add(name);
							vals.Add(val);
							++n;
						}
					}
				}
				reader.Close();
				// A file with no usable entries falls through to the built-in masks.
				if (n > 0)
				{
					values = vals.ToArray();
					return;
				}
			}

			int length = maskNames.Length;
			int i = -1;
			values = new string[length];
			while(++i < length)
			{
				listBox.Items.Add(GetLocalizedName(i, true));
				values[i] = GetLocalizedName(i, false);
			}
		}

		/// <summary>
		/// Builds a key such as "LD_MaskPropertyEditor_TelephoneNumber1_Name" or "..._Value". If no
		/// resource is found, it falls back to the built-in name or mask.
		/// </summary>
		private string GetLocalizedName(int id, bool isName)
		{
			string name = maskNames[id];
			StringBuilder resourceKey = new StringBuilder(name);
			int last = resourceKey.Length - 2;
			while(last-- > 2)
			{
				if (resourceKey[last] == ' ')
					resourceKey.Remove(last, 1);
			}
			resourceKey.Append(isName ? "_Name" : "_Value");
			resourceKey.Insert(0, "LD_MaskPropertyEditor_");
			try
			{	
				string loc = Shared.SR.GetString(resourceKey.ToString());
				if (loc != null && loc.Length > 0)
					return loc;
			}
			catch (System.Resources.MissingManifestResourceException)
			{
			}
			if (!isName)
				return maskValues[id];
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
