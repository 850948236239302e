using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Infragistics.WebUI.WebDataInput;
using Xunit;

namespace Tests.DataInput
{
	/// <summary>Runs under an X display (Xvfb).</summary>
	public class EditorTests
	{
		[Fact]
		public void DateFormatEditorReturnsTheClickedFormat()
		{
			var service = new DropDownService(1);
			// "R" is the old spelling of "r" (RFC 1123), the ninth entry.
			Assert.Equal("D", service.Edit(new DateFormatUITypeEditor(), "R"));
			// "R" selects index 8 when the list opens.
			Assert.Equal(8, service.SelectedOnOpen);
			Assert.Equal(18, service.ItemCount);
		}

		[Fact]
		public void MaskEditorReturnsTheClickedMaskOrTheOldValue()
		{
			Assert.Equal("###-##-####", new DropDownService(2).Edit(new MaskUITypeEditor(), "#####"));
			// A click index of -1 closes the list without a pick, so the old value comes back.
			var closed = new DropDownService(-1);
			Assert.Equal("#####", closed.Edit(new MaskUITypeEditor(), "#####"));
			// The list opens on the current mask's entry, index 3.
			Assert.Equal(3, closed.SelectedOnOpen);
		}

		/// <summary>Shows the drop-down list in a form and clicks the entry given (none for -1).</summary>
		sealed class DropDownService : IWindowsFormsEditorService, IServiceProvider, ITypeDescriptorContext
		{
			readonly int click;
			Form form;
			public int SelectedOnOpen, ItemCount;

			public DropDownService(int click) { this.click = click; }

			public object Edit(UITypeEditor editor, object value) { return editor.EditValue(this, this, value); }

			public void DropDownControl(Control control)
			{
				var list = (ListBox)control;
				SelectedOnOpen = list.SelectedIndex;
				ItemCount = list.Items.Count;
				using (form = new Form())
				{
					form.Controls.Add(list);
					form.Show();
					// Lets the form show and lay out the list before item rectangles are read.
					Application.DoEvents();
					if (click >= 0)
					{
						Rectangle item = list.GetItemRectangle(click);
						// A press and a release 2 pixels inside the item make one click.
						Mouse(list, 0x201, item.X + 2, item.Y + 2);
						Mouse(list, 0x202, item.X + 2, item.Y + 2);
					}
					// Taken out before the form is disposed, since disposing a form disposes its
					// child controls and the list belongs to the editor.
					form.Controls.Remove(list);
				}
			}

			static void Mouse(Control control, int message, int x, int y)
			{
				// lParam packs y in the high 16 bits and x in the low ones: x 5, y 10 gives
				// 0x000A0005.
				Message m = Message.Create(control.Handle, message, (IntPtr)1, (IntPtr)((y << 16) | x));
				// WndProc is protected, so it is reached by reflection. The message is handled at
				// once, without a message queue.
				typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { m });
			}

			/// <summary>
			/// Only hides; the using block in DropDownControl disposes the form.
			/// </summary>
			public void CloseDropDown() { form.Hide(); }
			public DialogResult ShowDialog(Form dialog) { throw new NotSupportedException(); }
			public object GetService(Type serviceType) { return serviceType == typeof(IWindowsFormsEditorService) ? this : null; }
			public IContainer Container { get { return null; } }
			public object Instance { get { return this; } }
			public PropertyDescriptor PropertyDescriptor { get { return null; } }
			public bool OnComponentChanging() { return true; }
			public void OnComponentChanged() { }
		}
	}
}
