using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using BorderStyle = System.Web.UI.WebControls.BorderStyle;
using Unit = System.Web.UI.WebControls.Unit;
using Infragistics.WebUI.UltraWebTab;
using Xunit;

namespace Tests.TabPresets
{
	/// <summary>
	/// The StylePresets dialog (a designer would open it) driven on a control made behind the licence
	/// check; needs an X display (DISPLAY, e.g. Xvfb).
	/// </summary>
	public class StylePresetsDialogTests
	{
		static T Field<T>(StylePresets dialog, string name)
		{
			return (T)typeof(StylePresets).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
		}

		/// <summary>Shows the dialog for the control, makes the picks, clicks OK; the dialog's result.</summary>
		static DialogResult PickAndOk(UltraWebTab tab, Action<StylePresets> pick)
		{
			DialogResult result;
			Exception failure = null;
			using (var dialog = new StylePresets(tab))
			{
				dialog.Shown += delegate
				{
					try
					{
						pick(dialog);
						Field<Button>(dialog, "Ok").PerformClick();
					}
					catch (Exception e)
					{
						failure = e;
					}
					// Whatever happened, the dialog closes (OK sets DialogResult and so closes it).
					if (dialog.DialogResult == DialogResult.None)
						dialog.Close();
				};
				result = dialog.ShowDialog();
			}

			if (failure != null)
				throw failure;
			return result;
		}

		[Fact]
		public void OkAppliesPickedPresetBorderAndShift()
		{
			UltraWebTab tab = TabPresetTests.NewTab();
			tab.Tabs.Add(new Tab("One"));
			object picture = null;
			DialogResult result = PickAndOk(tab, dialog =>
			{
				Field<ListBox>(dialog, "preset").SelectedIndex = 5;			// Rounded Light Tabs
				Field<ComboBox>(dialog, "borderStyle").SelectedIndex = 1;	// Outset
				Field<ComboBox>(dialog, "borderDepth").SelectedIndex = 1;	// Normal
				Field<ComboBox>(dialog, "borderWidth").SelectedIndex = 1;	// 2px
				Field<ComboBox>(dialog, "shiftOfTabs").SelectedIndex = 3;	// 2 pixels
				picture = Field<PictureBox>(dialog, "tabImage").Image;
			});

			Assert.Equal(DialogResult.OK, result);
			// The preset's picture shows from the image list the constructor read from the resources.
			Assert.NotNull(picture);
			// The control renders its ControlStyle (the RenderProps' style the dialog sets).
			var style = (Infragistics.WebUI.Shared.Style)tab.ControlStyle;
			Assert.Equal("ig_tab_light1.gif", tab.RoundedImage.NormalImage);
			Assert.Equal("ig_tab_light2.gif", tab.RoundedImage.SelectedImage);
			Assert.Equal(Color.FromArgb(0xF5, 0xF5, 0xF5).ToArgb(), tab.DefaultTabStyle.BackColor.ToArgb());
			// The outset border is lighter on top/left and darker on bottom/right than the BackColor C6C3C5.
			Assert.Equal(BorderStyle.Solid, style.BorderStyle);
			Assert.Equal(Unit.Pixel(2), style.BorderWidth);
			Assert.Equal(Color.FromArgb(236, 235, 235), style.BorderDetails.ColorTop);
			Assert.Equal(Color.FromArgb(236, 235, 235), style.BorderDetails.ColorLeft);
			Assert.Equal(Color.FromArgb(118, 117, 118), style.BorderDetails.ColorBottom);
			Assert.Equal(Color.FromArgb(118, 117, 118), style.BorderDetails.ColorRight);
			// The selected tab sits 2 pixels higher than the others.
			Assert.Equal(Unit.Pixel(2), tab.DefaultTabStyle.Padding.Top);
			Assert.Equal(Unit.Pixel(2), tab.SelectedTabStyle.Padding.Bottom);
			Assert.Equal(2, tab.RoundedImage.ShiftOfImages);
		}

		[Fact]
		public void InsetBorderIsDarkerOnTopAndLeft()
		{
			UltraWebTab tab = TabPresetTests.NewTab();
			PickAndOk(tab, dialog => Field<ComboBox>(dialog, "borderStyle").SelectedIndex = 2);	// Inset, Normal depth
			// The base is grey 190 (no BackColor): 114 is the darker shade, 233 the lighter.
			var details = ((Infragistics.WebUI.Shared.Style)tab.ControlStyle).BorderDetails;
			Assert.Equal(Color.FromArgb(114, 114, 114), details.ColorTop);
			Assert.Equal(Color.FromArgb(114, 114, 114), details.ColorLeft);
			Assert.Equal(Color.FromArgb(233, 233, 233), details.ColorBottom);
			Assert.Equal(Color.FromArgb(233, 233, 233), details.ColorRight);
		}

		[Fact]
		public void BorderedPresetKeepsItsBorderOverBorderPickedBefore()
		{
			UltraWebTab tab = TabPresetTests.NewTab();
			tab.Tabs.Add(new Tab("One"));
			PickAndOk(tab, dialog =>
			{
				Field<ComboBox>(dialog, "borderStyle").SelectedIndex = 1;	// Outset
				Field<ListBox>(dialog, "preset").SelectedIndex = 7;			// Rounded Light Tabs with Border: border panel off
			});
			var style = (Infragistics.WebUI.Shared.Style)tab.ControlStyle;
			Assert.Equal(Color.FromArgb(0x80, 0x80, 0x80), style.BorderColor);
			Assert.Equal(Unit.Pixel(1), style.BorderWidth);
			Assert.Equal(Color.Empty, style.BorderDetails.ColorTop);
		}
	}
}
