// Example doing a forms designer's part for the design-time editors of 006 and 007: a window with two
// property grids. The left one shows a WebDateChooser sited in a Container, as a designer sites it, so
// its Value gets DateValueEditor's month calendar. The right one shows MaskedInput, a component of this
// example whose InputMask and DisplayFormat name MaskUITypeEditor and DateFormatUITypeEditor.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Infragistics.WebUI.WebDataInput;
using Infragistics.WebUI.WebSchedule;

namespace DesignerExample
{
	/// <summary>
	/// Two string properties naming the 006 editors, as a control's author would.
	/// </summary>
	public class MaskedInput : Component
	{
		[Editor(typeof(MaskUITypeEditor), typeof(UITypeEditor))]
		public string InputMask { get; set; }

		[Editor(typeof(DateFormatUITypeEditor), typeof(UITypeEditor))]
		public string DisplayFormat { get; set; }
	}

	class Program
	{
		[STAThread]
		static void Main()
		{
			Container container = new Container();
			WebDateChooser chooser = new WebDateChooser();
			container.Add(chooser, "WebDateChooser1");

			Form form = new Form();
			form.Text = "Designer example";
			form.ClientSize = new Size(900, 600);
			PropertyGrid input = new PropertyGrid();
			input.Dock = DockStyle.Fill;
			input.SelectedObject = new MaskedInput();
			PropertyGrid dates = new PropertyGrid();
			dates.Dock = DockStyle.Left;
			dates.Width = 450;
			dates.SelectedObject = chooser;
			form.Controls.Add(input);
			form.Controls.Add(dates);
			Application.Run(form);
		}
	}
}
