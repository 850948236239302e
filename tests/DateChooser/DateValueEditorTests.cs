using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Infragistics.WebUI.Design;
using Infragistics.WebUI.WebSchedule;
using Xunit;

namespace Tests.DateChooser
{
	/// <summary>Needs an X display (DISPLAY, e.g. Xvfb :99).</summary>
	public class DateValueEditorTests
	{
		/// <summary>
		/// Hands the editor the chooser and its Value property. It offers no services.
		/// </summary>
		sealed class Context : ITypeDescriptorContext
		{
			public IContainer Container { get; } = new Container();
			public object Instance { get; set; }
			public PropertyDescriptor PropertyDescriptor { get; set; }
			public void OnComponentChanged() { }
			public bool OnComponentChanging() { return true; }
			public object GetService(Type serviceType) { return null; }
		}

		/// <summary>Drops the picker down, notes the date it opened on, and picks a day as a click would (none when Pick is unset).</summary>
		sealed class EditorService : IWindowsFormsEditorService, IServiceProvider
		{
			public DateTime Pick, Opened;
			public bool Closed;

			public object GetService(Type serviceType) { return serviceType == typeof(IWindowsFormsEditorService) ? this : null; }
			public void CloseDropDown() { Closed = true; }
			public DialogResult ShowDialog(Form dialog) { return DialogResult.None; }

			public void DropDownControl(Control control)
			{
				var picker = (MonthCalendar)control;
				Opened = picker.SelectionStart;
				// An unset Pick leaves the picker as if closed without choosing.
				if (Pick == default(DateTime))
					return;
				picker.SetDate(Pick);
				// SetDate does not raise DateSelected the way a mouse pick does. OnDateSelected is
				// protected, so it is invoked by reflection.
				typeof(MonthCalendar).GetMethod("OnDateSelected", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
					.Invoke(picker, new object[] { new DateRangeEventArgs(Pick, Pick) });
			}
		}

		[Fact]
		public void EditValueReturnsThePickedDate()
		{
			var dc = new WebDateChooser();
			var context = new Context { Instance = dc, PropertyDescriptor = TypeDescriptor.GetProperties(dc)["Value"] };
			var service = new EditorService { Pick = new DateTime(2024, 6, 9) };

			object picked = new DateValueEditor().EditValue(context, service, new DateTime(2024, 3, 15));

			Assert.Equal(new DateTime(2024, 6, 9), picked);
			// The picker opens on the value passed in, not on the chooser's own Value.
			Assert.Equal(new DateTime(2024, 3, 15), service.Opened);
			// After a pick the editor closes the drop-down itself.
			Assert.True(service.Closed);
		}

		[Fact]
		public void EditValueClosedWithoutPickKeepsTheValue()
		{
			var dc = new WebDateChooser();
			var context = new Context { Instance = dc, PropertyDescriptor = TypeDescriptor.GetProperties(dc)["Value"] };

			Assert.Equal(new DateTime(2024, 3, 15), new DateValueEditor().EditValue(context, new EditorService(), new DateTime(2024, 3, 15)));
		}

		[Fact]
		public void ReusedEditorClosedWithoutPickKeepsTheValue()
		{
			var dc = new WebDateChooser();
			var context = new Context { Instance = dc, PropertyDescriptor = TypeDescriptor.GetProperties(dc)["Value"] };
			var editor = new DateValueEditor();
			editor.EditValue(context, new EditorService { Pick = new DateTime(2024, 6, 9) }, new DateTime(2024, 3, 15));

			// A second edit closed without a pick must give its own value back, not the date
			// picked in the first edit.
			Assert.Equal(new DateTime(2024, 7, 1), editor.EditValue(context, new EditorService(), new DateTime(2024, 7, 1)));
		}
	}
}
