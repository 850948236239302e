using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Web.UI.WebControls;
using Infragistics.WebUI.UltraWebTab;
using Infragistics.WebUI.Util.Serialization;
using Tests.Helpers;
using Xunit;

namespace Tests.TabPresets
{
	/// <summary>
	/// Appearance presets of the tab control: SavePreset/LoadPreset through the shared Serializer and
	/// the run-time StylePreset property.
	/// </summary>
	public class TabPresetTests
	{
		/// <summary>A tab control made behind its licence check.</summary>
		internal static UltraWebTab NewTab()
		{
			return Licensed.BehindCheck<UltraWebTab>(t =>
			{
				Type renderProps = typeof(UltraWebTab).Assembly.GetType("Infragistics.WebUI.UltraWebTab.RenderProps");
				Licensed.SetField(t, "rp", Activator.CreateInstance(renderProps,
					BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { t }, null));
			});
		}

		static string Html(Color color)
		{
			return ColorTranslator.ToHtml(color);
		}

		static string Save(UltraWebTab tab)
		{
			var text = new StringWriter();
			tab.SavePreset(text, "Mine", "A test preset", PresetType.Appearance);
			return text.ToString();
		}

		[Fact]
		public void SavedPresetLoadedOntoAnotherControlGivesSameAppearance()
		{
			UltraWebTab source = NewTab();
			source.StylePreset = StylePreset.BlueBorder;
			source.SelectedTabStyle.Font.Bold = true;
			source.SelectedTabStyle.Padding.Bottom = Unit.Pixel(2);
			source.HoverTabStyle.CustomRules = "cursor:pointer";
			source.BorderDetails.ColorTop = Color.White;
			source.TabOrientation = TabOrientation.BottomLeft;
			string preset = Save(source);

			UltraWebTab target = NewTab();
			target.LoadPreset(new StringReader(preset), true);

			Assert.Equal("ig_tab_blueb1.gif", target.RoundedImage.NormalImage);
			Assert.Equal("ig_tab_blueb2.gif", target.RoundedImage.SelectedImage);
			Assert.Equal(source.RoundedImage.FillStyle, target.RoundedImage.FillStyle);
			Assert.Equal("#E1EDFF", Html(target.DefaultTabStyle.BackColor));
			Assert.Equal(Unit.Pixel(20), target.DefaultTabStyle.Height);
			Assert.Equal("#0056D7", Html(target.BorderColor));
			Assert.Equal(BorderStyle.Solid, target.BorderStyle);
			Assert.Equal(Unit.Pixel(1), target.BorderWidth);
			Assert.Equal("#88B0E0", Html(target.BackColor));
			Assert.True(target.SelectedTabStyle.Font.Bold);
			Assert.Equal(Unit.Pixel(2), target.SelectedTabStyle.Padding.Bottom);
			Assert.Equal("cursor:pointer", target.HoverTabStyle.CustomRules);
			Assert.Equal(Color.White, target.BorderDetails.ColorTop);
			// The preset holds appearance only: the tab orientation is not carried over.
			Assert.Equal(TabOrientation.TopLeft, target.TabOrientation);
			// Saved again, the target gives the same preset.
			Assert.Equal(preset, Save(target));
		}

		[Fact]
		public void LoadWithResetClearsWhatPresetDoesNotHold()
		{
			UltraWebTab source = NewTab();
			source.SelectedTabStyle.BackColor = Color.Red;
			var preset = new MemoryStream();
			source.SavePreset(preset, "Red", "Selected tab red", PresetType.Appearance);

			foreach (bool reset in new[] { true, false })
			{
				UltraWebTab target = NewTab();
				target.DefaultTabStyle.ForeColor = Color.Green;
				target.SelectedTabStyle.Font.Italic = true;
				target.BorderColor = Color.Blue;
				target.BorderDetails.WidthLeft = Unit.Pixel(3);
				target.RoundedImage.NormalImage = "mine.gif";
				target.ThreeDEffect = false;
				target.TabOrientation = TabOrientation.BottomLeft;

				preset.Position = 0;
				target.LoadPreset(preset, reset);

				Assert.Equal(Color.Red, target.SelectedTabStyle.BackColor);
				Assert.Equal(reset ? Color.Empty : Color.Green, target.DefaultTabStyle.ForeColor);
				Assert.Equal(!reset, target.SelectedTabStyle.Font.Italic);
				Assert.Equal(reset ? Color.Empty : Color.Blue, target.BorderColor);
				Assert.Equal(reset ? Unit.Empty : Unit.Pixel(3), target.BorderDetails.WidthLeft);
				Assert.Equal(reset ? "" : "mine.gif", target.RoundedImage.NormalImage);
				Assert.Equal(reset, target.ThreeDEffect);
				// What the mask does not name stays.
				Assert.Equal(TabOrientation.BottomLeft, target.TabOrientation);
			}
		}

		/// <summary>What each run-time preset puts into the rendered page.</summary>
		static readonly Dictionary<StylePreset, string> Marks = new Dictionary<StylePreset, string>
		{
			{ StylePreset.NoChange, null },
			{ StylePreset.Default, null },
			{ StylePreset.DefaultRounded, "ig_tab_deft1.gif" },
			{ StylePreset.Windows2000, "ig_tab_win2000.gif" },
			{ StylePreset.WindowsXP, "ig_tab_winXP3.gif" },
			{ StylePreset.WindowsXPOlive, "ig_tab_winXPo3.gif" },
			{ StylePreset.WindowsXPSilver, "ig_tab_winXPs3.gif" },
			{ StylePreset.Light, "ig_tab_light1.gif" },
			{ StylePreset.Blue, "ig_tab_blue1.gif" },
			{ StylePreset.LightBorder, "ig_tab_lightb1.gif" },
			{ StylePreset.BlueBorder, "ig_tab_blueb1.gif" },
			{ StylePreset.Msn, "ig_tab_msn2.gif" },
		};

		[Fact]
		public void EveryRunTimeStylePresetRenders()
		{
			using (var host = new PageHost("TabPresets/site"))
			{
				foreach (StylePreset preset in Enum.GetValues(typeof(StylePreset)))
				{
					PageResponse page = host.Get("Preset.aspx?preset=" + preset);
					Assert.True(page.Status == 200, preset + ": ");
					Assert.Contains(">One<", page.Body);
					string mark = Marks[preset];
					if (mark == null)
						Assert.DoesNotContain("ig_tab_", page.Body);
					else
						Assert.True(page.Body.Contains(mark), preset + " renders " + mark);
				}
			}
		}
	}
}
