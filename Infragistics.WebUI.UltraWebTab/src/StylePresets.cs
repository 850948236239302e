/*
 * A designer dialog that applies a style preset to an UltraWebTab, plus an optional bevelled
 * border derived from the control's back colour and an optional selected-tab shift. The
 * constructor takes the owner's render properties into rp, replaces captions with localized text,
 * and picks initial selections. OK, Apply and a double-click on the list all run Ok_Click, which
 * clears the existing tab and control styles and calls one preset helper, most of which delegate
 * to rp.owner.Preset. It then applies DoBorder and DoShift where the preset allows them and calls
 * owner.UpdateDesigner. The two SelectedIndexChanged handlers enable or disable the border and
 * shift panels to match what Ok_Click will apply.
 */
namespace Infragistics.WebUI.UltraWebTab
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.ComponentModel.Design;
	using System.Drawing.Design;
	using System.Text;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.Design;
	using Infragistics.WebUI.Shared;
	
	/// <summary>
	/// Provides access to the common style presets for UltraWebTab Editor
	/// </summary>
	public class StylePresets : System.Windows.Forms.Form
	{
		/// <summary>
		/// Positions of the entries in the preset list box; position 0, "No Change", has no
		/// constant and skips the preset entirely.
		/// </summary>
		const int Default = 1;
		const int DefaultRounded= 2;
		const int Win2000 = 3;
		const int WinXP= 4;
		const int Light1 = 5;
		const int Blue1 = 6;
		const int LightBorder = 7;
		const int BlueBorder = 8;
		const int Msn = 9;

		/// <summary>
		/// Every preset step reads and writes this object; when it is null Ok_Click returns without
		/// doing anything.
		/// </summary>
		internal RenderProps rp;
		UltraWebTab owner;
		/// <summary>
		/// Either "Y" for bottom-oriented tabs or empty, inserted into the Msn image file names; it
		/// is set at the start of each Ok_Click before ValidateMsn and DoMsn read it.
		/// </summary>
		string orient = string.Empty;
		private System.Windows.Forms.ListBox preset;
		private System.Windows.Forms.Button Ok;
		private System.Windows.Forms.Button Cancel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox shiftOfTabs;
		private System.Windows.Forms.GroupBox borderPanel;
		private System.Windows.Forms.ComboBox borderStyle;
		private System.Windows.Forms.ComboBox borderDepth;
		private System.Windows.Forms.ComboBox borderWidth;
		private System.Windows.Forms.GroupBox shiftOfTabsPanel;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.PictureBox tabImage;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button Apply;

		
		/// <summary>
		/// Initializes a new instance of the <see cref="StylePresets">StylePresets</see> class.
		/// </summary>
		public StylePresets(UltraWebTab owner)
		{
			InitializeComponent();

			FillLocalizedValues();

			this.owner = owner;
			this.rp = owner.rp;

			// rp must be assigned first, because setting the selection raises
			// preset_SelectedIndexChanged, which reads rp.TabOrientation.
			preset.SelectedIndex = 0;

			// Index 0 ("No Change") raises borderStyle_SelectedIndexChanged, which disables the
			// width and depth boxes; depth 1 ("Normal") gives DoBorder an intensity of 6.
			borderStyle.SelectedIndex = 0;
			borderDepth.SelectedIndex = 1;
			borderWidth.SelectedIndex = 0;
			shiftOfTabs.SelectedIndex = 0;
			// The shift box starts enabled only for orientations whose value is at most TopRight,
			// the same test DoShift applies.
			shiftOfTabs.Enabled = (int)rp.TabOrientation <= (int)TabOrientation.TopRight;
			
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Fills localized values stored in resource manager file.
		/// </summary>
		private void FillLocalizedValues()
		{
			int i;
			string s = string.Empty;

			// Each lookup swallows a missing-resource exception, and a null or empty result leaves
			// the designer-set caption in place.
			try
			{
				s = SR.GetString( "LD_StylePresets_Label_Style");
			}
			catch( System.Resources.MissingManifestResourceException )
			{
			}
			if( s != null && s.Length > 0 )
			{
				label4.Text = s;
			}
			s = string.Empty;

			try
			{
				s = SR.GetString( "LD_StylePresets_Panel_BorderColor");
			}
			catch( System.Resources.MissingManifestResourceException )
			{
			}
			if( s != null && s.Length > 0 )
			{
				borderPanel.Text = s;
			}
			s = string.Empty;

			try
			{
				s = SR.GetString( "LD_StylePresets_Panel_TabShift");
			}
			catch( System.Resources.MissingManifestResourceException )
			{
			}
			if( s != null && s.Length > 0 )
			{
				shiftOfTabsPanel.Text = s;
			}
			s = string.Empty;

			try
			{
				s = SR.GetString( "LD_StylePresets_Label_Notes");
			}
			catch( System.Resources.MissingManifestResourceException )
			{
			}
			if( s != null && s.Length > 0 )
			{
				label2.Text = s;
			}
			s = string.Empty;

			try
			{
				s = SR.GetString( "LD_StylePresets_Label_NoteContent");
			}
			catch( System.Resources.MissingManifestResourceException )
			{
			}
			if( s != null && s.Length > 0 )
			{
				label1.Text = s;
			}
			s = string.Empty;

			try
			{
				s = SR.GetString( "LD_StylePresets_Label_ExampleofAppearance");
			}
			catch( System.Resources.MissingManifestResourceException )
			{
			}
			if( s != null && s.Length > 0 )
			{
				label5.Text = s;
			}
			s = string.Empty;

			try
			{
				s = SR.GetString( "LD_StylePresets_Title");
			}
			catch( System.Resources.MissingManifestResourceException )
			{
			}
			if( s != null && s.Length > 0 )
			{
				Text = s;
			}
			s = string.Empty;

			try
			{
				s = SR.GetString( "LD_StylePresets_Apply");
			}
			catch( System.Resources.MissingManifestResourceException )
			{
			}
			if( s != null && s.Length > 0 )
			{
				Apply.Text = s;
			}
			s = string.Empty;

			try
			{
				s = SR.GetString( "LD_StylePresets_OK");
			}
			catch( System.Resources.MissingManifestResourceException )
			{
			}
			if( s != null && s.Length > 0 )
			{
				Ok.Text = s;
			}
			s = string.Empty;

			try
			{
				s = SR.GetString( "LD_StylePresets_Cancel");
			}
			catch( System.Resources.MissingManifestResourceException )
			{
			}
			if( s != null && s.Length > 0 )
			{
				Cancel.Text = s;
			}
			
			// Items are localized from the last index down to 0, and the item index is the key
			// suffix, so "LD_StylePresets_Preset_0" replaces "No Change".
			i = preset.Items.Count;

			while( i-- > 0 )
			{
				s = string.Empty;
				try
				{
					s = SR.GetString( "LD_StylePresets_Preset_" + i );
				}
				catch( System.Resources.MissingManifestResourceException )
				{
				}
				if( s != null && s.Length > 0 )
				{
					preset.Items[ i ] = s;
				}
			}

			i = shiftOfTabs.Items.Count;

			while( i-- > 0 )
			{
				s = string.Empty;
				try
				{
					s = SR.GetString( "LD_StylePresets_ShiftOfTabs_" + i );
				}
				catch( System.Resources.MissingManifestResourceException )
				{
				}
				if( s != null && s.Length > 0 )
				{
					shiftOfTabs.Items[ i ] = s;
				}
			}

			i = borderWidth.Items.Count;

			while( i-- > 0 )
			{
				s = string.Empty;
				try
				{
					s = SR.GetString( "LD_StylePresets_BorderWidth_" + i );
				}
				catch( System.Resources.MissingManifestResourceException )
				{
				}
				if( s != null && s.Length > 0 )
				{
					borderWidth.Items[ i ] = s;
				}
			}

			i = borderDepth.Items.Count;

			while( i-- > 0 )
			{
				s = string.Empty;
				try
				{
					s = SR.GetString( "LD_StylePresets_BorderDepth_" + i );
				}
				catch( System.Resources.MissingManifestResourceException )
				{
				}
				if( s != null && s.Length > 0 )
				{
					borderDepth.Items[ i ] = s;
				}
			}

			i = borderStyle.Items.Count;

			while( i-- > 0 )
			{
				s = string.Empty;
				try
				{
					s = SR.GetString( "LD_StylePresets_BorderStyle_" + i );
				}
				catch( System.Resources.MissingManifestResourceException )
				{
				}
				if( s != null && s.Length > 0 )
				{
					borderStyle.Items[ i ] = s;
				}
			}
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StylePresets));
			this.preset = new System.Windows.Forms.ListBox();
			this.Ok = new System.Windows.Forms.Button();
			this.Cancel = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.shiftOfTabs = new System.Windows.Forms.ComboBox();
			this.borderPanel = new System.Windows.Forms.GroupBox();
			this.borderWidth = new System.Windows.Forms.ComboBox();
			this.borderDepth = new System.Windows.Forms.ComboBox();
			this.borderStyle = new System.Windows.Forms.ComboBox();
			this.shiftOfTabsPanel = new System.Windows.Forms.GroupBox();
			this.tabImage = new System.Windows.Forms.PictureBox();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.Apply = new System.Windows.Forms.Button();
			this.borderPanel.SuspendLayout();
			this.shiftOfTabsPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// preset
			// 
			this.preset.Items.AddRange(new object[] {
														"No Change",
														"Default",
														"Default Rounded Images",
														"Windows 2000 *",
														"WindowsXP (final layout of Tabs only)*",
														"Rounded Light Tabs *",
														"Rounded Blue Tabs *",
														"Rounded Light Tabs With Border *",
														"Rounded Blue Tabs With Border *",
														"Msn (final layout of Tabs only)*"});
			this.preset.Location = new System.Drawing.Point(16, 120);
			this.preset.Name = "preset";
			this.preset.Size = new System.Drawing.Size(224, 134);
			this.preset.TabIndex = 4;
			this.preset.DoubleClick += new System.EventHandler(this.preset_DoubleClick);
			this.preset.SelectedIndexChanged += new System.EventHandler(this.preset_SelectedIndexChanged);
			// 
			// Ok
			// 
			this.Ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Ok.Location = new System.Drawing.Point(200, 376);
			this.Ok.Name = "Ok";
			this.Ok.Size = new System.Drawing.Size(72, 24);
			this.Ok.TabIndex = 13;
			this.Ok.Text = "&OK";
			this.Ok.Click += new System.EventHandler(this.Ok_Click);
			// 
			// Cancel
			// 
			this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Cancel.Location = new System.Drawing.Point(288, 376);
			this.Cancel.Name = "Cancel";
			this.Cancel.Size = new System.Drawing.Size(72, 24);
			this.Cancel.TabIndex = 14;
			this.Cancel.Text = "&Cancel";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(448, 80);
			this.label1.TabIndex = 2;
			this.label1.Text = "1. Most options in the list below will replace existing Appearance properties such as RoundedImage, Font, BackColor, etc. with predefined values.\r\n2. Options marked by * will reset Left/Right TabOrientation to Top. They can be applied only to Top/Bottom TabOrientation, horizontal text and final layout of tabs.\r\n3. Properties of individual tabs are not affected (except Msn style).";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(168, 16);
			this.label2.TabIndex = 0;
			this.label2.Text = "Notes:";
			// 
			// shiftOfTabs
			// 
			this.shiftOfTabs.Items.AddRange(new object[] {
															 "No Change",
															 "None",
															 "1 pixel",
															 "2 pixels"});
			this.shiftOfTabs.Location = new System.Drawing.Point(16, 24);
			this.shiftOfTabs.Name = "shiftOfTabs";
			this.shiftOfTabs.Size = new System.Drawing.Size(160, 21);
			this.shiftOfTabs.TabIndex = 11;
			this.shiftOfTabs.Text = "shiftOfTabs";
			// 
			// borderPanel
			// 
			this.borderPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.borderWidth,
																					  this.borderDepth,
																					  this.borderStyle});
			this.borderPanel.Location = new System.Drawing.Point(16, 280);
			this.borderPanel.Name = "borderPanel";
			this.borderPanel.Size = new System.Drawing.Size(224, 64);
			this.borderPanel.TabIndex = 5;
			this.borderPanel.TabStop = false;
			this.borderPanel.Text = "&Border With Color Based on BackColor";
			// 
			// borderWidth
			// 
			this.borderWidth.Enabled = false;
			this.borderWidth.Items.AddRange(new object[] {
															 "1px",
															 "2px",
															 "3px",
															 "4px"});
			this.borderWidth.Location = new System.Drawing.Point(168, 24);
			this.borderWidth.Name = "borderWidth";
			this.borderWidth.Size = new System.Drawing.Size(40, 21);
			this.borderWidth.TabIndex = 8;
			this.borderWidth.Text = "comboBox3";
			// 
			// borderDepth
			// 
			this.borderDepth.Enabled = false;
			this.borderDepth.Items.AddRange(new object[] {
															 "Light",
															 "Normal",
															 "Sharp"});
			this.borderDepth.Location = new System.Drawing.Point(96, 24);
			this.borderDepth.Name = "borderDepth";
			this.borderDepth.Size = new System.Drawing.Size(64, 21);
			this.borderDepth.TabIndex = 7;
			this.borderDepth.Text = "comboBox2";
			// 
			// borderStyle
			// 
			this.borderStyle.Items.AddRange(new object[] {
															 "No Change",
															 "Outset",
															 "Inset"});
			this.borderStyle.Location = new System.Drawing.Point(16, 24);
			this.borderStyle.Name = "borderStyle";
			this.borderStyle.Size = new System.Drawing.Size(72, 21);
			this.borderStyle.TabIndex = 6;
			this.borderStyle.Text = "borderStyle";
			this.borderStyle.SelectedIndexChanged += new System.EventHandler(this.borderStyle_SelectedIndexChanged);
			// 
			// shiftOfTabsPanel
			// 
			this.shiftOfTabsPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
																						   this.shiftOfTabs});
			this.shiftOfTabsPanel.Location = new System.Drawing.Point(256, 280);
			this.shiftOfTabsPanel.Name = "shiftOfTabsPanel";
			this.shiftOfTabsPanel.Size = new System.Drawing.Size(192, 64);
			this.shiftOfTabsPanel.TabIndex = 10;
			this.shiftOfTabsPanel.TabStop = false;
			this.shiftOfTabsPanel.Text = "S&elected Tab Shift (Top tabs only)";
			// 
			// tabImage
			// 
			this.tabImage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.tabImage.Enabled = false;
			this.tabImage.Location = new System.Drawing.Point(256, 120);
			this.tabImage.Name = "tabImage";
			this.tabImage.Size = new System.Drawing.Size(192, 134);
			this.tabImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.tabImage.TabIndex = 11;
			this.tabImage.TabStop = false;
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(185, 85);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// label3
			// 
			this.label3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label3.Location = new System.Drawing.Point(16, 360);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(432, 3);
			this.label3.TabIndex = 12;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 104);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(100, 16);
			this.label4.TabIndex = 3;
			this.label4.Text = "&Style";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(256, 104);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(176, 16);
			this.label5.TabIndex = 9;
			this.label5.Text = "Example of Appearance";
			// 
			// Apply
			// 
			this.Apply.Location = new System.Drawing.Point(376, 376);
			this.Apply.Name = "Apply";
			this.Apply.Size = new System.Drawing.Size(72, 24);
			this.Apply.TabIndex = 15;
			this.Apply.Text = "&Apply";
			this.Apply.Click += new System.EventHandler(this.Apply_Click);
			// 
			// StylePresets
			// 
			this.AcceptButton = this.Ok;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.Cancel;
			this.ClientSize = new System.Drawing.Size(466, 415);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.Apply,
																		  this.label5,
																		  this.label4,
																		  this.label3,
																		  this.tabImage,
																		  this.shiftOfTabsPanel,
																		  this.borderPanel,
																		  this.label2,
																		  this.label1,
																		  this.Cancel,
																		  this.Ok,
																		  this.preset});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StylePresets";
			this.Text = "Style Presets for UltraWebTab";
			this.borderPanel.ResumeLayout(false);
			this.shiftOfTabsPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void preset_DoubleClick(object sender, System.EventArgs e)
		{
			// Runs the same work as OK and then closes the dialog.
			Ok_Click(null, null);
			Close();
		}

		private void Apply_Click(object sender, System.EventArgs e)
		{
			// Apply does the same work as OK, but its button has no DialogResult, so the dialog
			// stays open.
			Ok_Click(sender, e);
		}

		private void Ok_Click(object sender, System.EventArgs e)
		{
			int id = preset.SelectedIndex;

			if( rp == null ) return;

			// Only BottomLeft and BottomRight select the bottom ("Y") set of Msn images.
			orient = rp.TabOrientation == TabOrientation.BottomLeft || rp.TabOrientation == TabOrientation.BottomRight ? "Y" : "";

			// With "No Change" (id 0) nothing is reset or preset, but the border and shift choices
			// below are still applied.
			if( id > 0 )
			{
				// This runs before the reset so that earlier Msn decorations are removed. For Msn
				// every separator is removed; for other presets only the separators tagged
				// "preset" are removed.
				ValidateMsn( id == Msn );

				rp.DefaultTabStyle.Reset();
				rp.HoverTabStyle.Reset();
				rp.SelectedTabStyle.Reset();
				rp.DisabledTabStyle.Reset();
				rp.DefaultTabSeparatorStyle.Reset();
				rp.RoundedImage.Reset();

				
				// The control-level colours and border are cleared as well, so DoBorder later
				// derives its colours from the back colour the preset sets.
				Infragistics.WebUI.Shared.Style style = rp.ControlStyle;
				style.BorderDetails.Reset();
				style.BackColor = System.Drawing.Color.Empty;
				style.ForeColor = System.Drawing.Color.Empty;
				style.BorderColor = System.Drawing.Color.Empty;
				style.BorderWidth = System.Web.UI.WebControls.Unit.Empty;
				style.BorderStyle = System.Web.UI.WebControls.BorderStyle.NotSet;

				switch( id )
				{
					case Default:
						DoDefault();
						break;

					case DefaultRounded:
						DoDefaultRounded();
						break;

					// Ids 3 to 9 turn off the 3D effect, reset the font, and force a top or bottom
					// layout with horizontal text.
					default:		// any but default
						rp.ThreeDEffect = false;

						StyleHelper.ResetFont(style);
						
						// the only layout is for Top/Bottom
						if( (int) rp.TabOrientation > (int) TabOrientation.BottomRight )
						{
							// change from pseudo-orientation to real
							rp.TabOrientation = rp.TabOrientation & TabOrientation.TopRight;
						}

						// and horizontal orientation
						if( rp.TextOrientation != TextOrientation.Horizontal )
						{
							rp.TextOrientation = TextOrientation.Horizontal;
						}

						switch( id )
						{
							case Win2000:		// 3
								DoWindows2000();
								break;

							case WinXP:			// 4
								DoWindowsXP();
								break;

							// Msn returns early, so no border is applied here; the shift is
							// applied first.
							case Msn:			// 9
								DoMsn();

								DoShift();

								if( owner != null )
								{
									owner.UpdateDesigner( null );
								}
								return;
								

							default:		// self defined (5-8)
								// For example, id 7 (LightBorder) passes StylePreset.Light + 2.
								if( id >= Light1 && id <= BlueBorder )
								{
									// List positions 5-8 are the presets Light to BlueBorder
									// (WindowsXPOlive/Silver are not listed).
									DoColor( StylePreset.Light + ( id - Light1 ) );
								}
								break;
						}

						// The Windows presets skip both the border and the shift, which matches
						// the panels the list handler disables for them.
						if( id == Win2000 || id == WinXP )
						{
							if( owner != null )
							{
								owner.UpdateDesigner(null);
							}

							return;
						}
						break;
				}
			}
			
			// DefaultRounded and the bordered colour presets, whose border panel is disabled, skip the
			// border but still apply the shift.
			if (id != DefaultRounded && id != LightBorder && id != BlueBorder)
			{
				DoBorder();
			}

			DoShift();

			// force property change event
			if( owner != null )
			{
				owner.UpdateDesigner( null );
			}
		}

		private void DoBorder()
		{
			// Outset gives idx 0 and inset gives idx 1; "No Change" gives -1 and returns, leaving
			// the border as Ok_Click left it.
			int idx = borderStyle.SelectedIndex - 1;

			if( idx < 0 ) return;

			Infragistics.WebUI.Shared.Style style = rp.ControlStyle;
			style.BorderColor = System.Drawing.Color.Empty;
			style.BorderWidth = Unit.Empty;
			style.BorderStyle = System.Web.UI.WebControls.BorderStyle.NotSet;
			style.BorderDetails.Reset();

			Color bc = rp.ControlStyle.BackColor;
			int RR = bc.R;
			int GG = bc.G;
			int BB = bc.B;

			// Pure white or pure black is replaced by grey 190. Color.Empty also has zero
			// components, so an unset back colour is treated the same way.
			if( (RR == 255 && GG == 255 && BB == 255) || (RR == 0 && GG == 0 && BB == 0) )
			{
				RR = GG = BB = 190;
			}

			// Light, Normal and Sharp give intensities 4, 6 and 8.
			int intensity = 4 + borderDepth.SelectedIndex * 2;

			Color c1, c2;

			// c1 moves toward white and c2 toward black. With back colour (100,150,200) and Normal
			// (intensity 6), c1 = (100+155*6/9, ...) = (203,220,236) and c2 = (100*6/10, ...) =
			// (60,90,120). The formulas keep every component within 0 to 255 for intensities 4 to
			// 8.
			c1 = Color.FromArgb( RR + (255-RR) * intensity / (3*3), GG + (255-GG) * intensity / (3*3), BB + (255-BB) * intensity / (3*3) );
			c2 = Color.FromArgb( RR*2*3 / (intensity+4), GG*2*3 / (intensity+4), BB*2*3 / (intensity+4) );

			// swap for inset (idx 1; outset is 0)
			if( idx == 1 )
			{
				Color c = c2;
				c2 = c1;
				c1 = c;
			}

			// Index 0 to 3 gives a border width of 1 to 4 pixels.
			int w = borderWidth.SelectedIndex + 1;
			
			rp.ControlStyle.BorderWidth = Unit.Pixel( w );

			rp.ControlStyle.BorderStyle = System.Web.UI.WebControls.BorderStyle.Solid;

			// in hierarchy
			Infragistics.WebUI.Shared.BorderDetails details = rp.ControlStyle.BorderDetails;
			// c1 goes on top and left, c2 on bottom and right: outset is lighter on top, inset darker.
			details.ColorBottom = details.ColorRight = c2;
			details.ColorLeft = details.ColorTop = c1;
		}

		private void DoShift()
		{
			// s is 0 for "None", 1 for "1 pixel" and 2 for "2 pixels"; "No Change" gives -1 and
			// returns.
			int s = shiftOfTabs.SelectedIndex - 1;

			if( s < 0 ) return;

			// shift only with separate box
			if( (int) rp.TabOrientation > (int) TabOrientation.TopRight || rp.TextOrientation == TextOrientation.Vertical ) return;

			// With s = 0 both paddings stay empty, so this only clears any earlier shift and sets
			// ShiftOfImages to 0.
			Unit shift4Bottom = Unit.Empty;
			Unit shift4Top = shift4Bottom;
			
			if( s > 0 )
			{
				shift4Top = Unit.Pixel( s );
			}

			// Default tabs get s pixels of top padding and the selected tab gets s pixels of
			// bottom padding. For s = 2 the selected tab's text therefore sits 2px higher than on
			// the other tabs.
			rp.DefaultTabStyle.Padding.Top = shift4Top;
			rp.DefaultTabStyle.Padding.Bottom = shift4Bottom;

			rp.SelectedTabStyle.Padding.Top = shift4Bottom;
			rp.SelectedTabStyle.Padding.Bottom = shift4Top;

			rp.HoverTabStyle.Padding.Top = rp.HoverTabStyle.Padding.Bottom = shift4Bottom;
			rp.DisabledTabStyle.Padding.Top = rp.DisabledTabStyle.Padding.Bottom = shift4Bottom;
			
			rp.RoundedImage.ShiftOfImages = s;
		}

		private void DoWindows2000()
		{
			// Each Do* helper below hands one StylePreset to the owner's Preset method with false
			// as the second argument.
			rp.owner.Preset( StylePreset.Windows2000, false );
		}

		private void DoWindowsXP()
		{
			rp.owner.Preset( StylePreset.WindowsXP, false );
		}

		private void DoColor( StylePreset style )
		{
			rp.owner.Preset( style, false );
		}

		private void DoDefaultRounded()
		{
			rp.owner.Preset( StylePreset.DefaultRounded, false );
		}

		private void DoDefault()
		{
			rp.owner.Preset( StylePreset.Default, false );
		}

		private void ValidateMsn(bool all)
		{
			// The tab list is walked from the end so that Remove does not shift the indexes still
			// to be visited.
			int i = rp.Tabs.Count;
			int cnt = 0;

			// make sure, that tabs have no left padding
			while( i-- > 0 )
			{
				TabItem ti = rp.Tabs[ i ];

				// remove previously added separator or the first tab's background image
				if( ti is Tab )
				{
					cnt++;
					
					// A Tab carrying the first-tab Msn image loses that image and its 45px left
					// padding; Tab items are never removed.
					if( ti.Style.BackgroundImage.Equals( "ig_tab_msn" + orient + "0.gif" ) )
					{
						ti.Style.Padding.Left = Unit.Empty;
						ti.Style.BackgroundImage = string.Empty;
					}
					continue;
				}

				// if we'll not remove everything, the remove only added by preset items
				if( ! all && (ti.Tag == null || ! ti.Tag.Equals("preset")) ) continue;

				rp.Tabs.Remove( ti );
			}

			// add at least one tab
			if( all && cnt == 0 )
			{
				rp.Tabs.Add( new Tab( "Demo tab", false ) );
			}
		}

		private void DoMsn()
		{
			Infragistics.WebUI.Shared.Style tab = rp.DefaultTabStyle;

			// Default tabs get white bold 9pt Arial text on a transparent background, drawn over
			// the non-repeating image 2; selected tabs use image 1 instead.
			tab.Font.Name = "Arial";
			tab.Font.Size = new System.Web.UI.WebControls.FontUnit( "9pt" );
			tab.Font.Bold = true;
			tab.ForeColor = System.Drawing.Color.White;
			tab.BackColor = System.Drawing.Color.Transparent;

			tab.Padding.Left =  Unit.Pixel( 20 );
			tab.Padding.Right =  Unit.Pixel( 3 );
			tab.Height = Unit.Pixel( 34 );

			tab.BackgroundImage = "ig_tab_msn" + orient + "2.gif";
			tab.BorderStyle = System.Web.UI.WebControls.BorderStyle.None;
			tab.CustomRules = "background-repeat:no-repeat";
			
			if( orient.Length > 0 )
			{
				tab.CustomRules += ";background-position:left bottom";
			}

			tab = rp.SelectedTabStyle;
			tab.BackgroundImage = "ig_tab_msn" + orient + "1.gif";

			tab = rp.ControlStyle;
			tab.BackColor = System.Drawing.Color.FromArgb( 0x4A63A5 );
			tab.BorderStyle = System.Web.UI.WebControls.BorderStyle.Solid;
			tab.BorderWidth = Unit.Pixel( 1 );
			tab.BorderColor = System.Drawing.Color.FromArgb( 0x819FAD );
			tab.BorderDetails.ColorRight = System.Drawing.Color.FromArgb( 90, 120, 160 );
			tab.BorderDetails.ColorBottom = System.Drawing.Color.FromArgb( 90, 120, 160 );

			// 2 orientation of tab: as is or rotated clockwise
			//  2 element: tab or separator
			//		   3 type: regular tab, left separator, right separator
			//					
			// add first tab and separators following it
			
			int i = rp.Tabs.Count;
			// This becomes true when any item starts a new row, and it then suppresses the leading
			// separator added at the end.
			bool wasTopRow = false;
			// The loop runs backward so that inserting at index i leaves the items below i where
			// they are.
			int last = i - 1;

			TabItem ti;
			
			while( i-- > 0 )
			{
				ti = rp.Tabs[ i ];

				bool nextRow = ti.NextRow;

				if( nextRow ) wasTopRow = true;
				
				// Only the last item, and any Tab that is at index 0 or starts a new row, is
				// handled. For three Tab items with no NextRow, i=2 gets an appended separator,
				// i=1 is skipped, and i=0 gets the background image and stops the loop.
				if( ! (i == last || (ti.isTab && (i == 0 || nextRow))) )
				{
					continue;
				}

				// tab with background
				if( i != last )
				{
					tab = ti.Style;
					tab.Padding.Left =  Unit.Pixel( 45 );
					tab.BackgroundImage = "ig_tab_msn" + orient + "0.gif";
				}
				
				// first tab - no need for separator
				if( i == 0 ) break;
				
				ti = new TabSeparator( null, false );
				ti.Tag = "preset";

				tab = ti.Style;
				tab.BackgroundImage = "ig_tab_msn" + orient + "4.gif";
				tab.CustomRules = "background-repeat:no-repeat";
			
				if( orient.Length > 0 )
				{
					tab.CustomRules += ";background-position:left bottom";
				}

				tab.Width = Unit.Pixel( 10 );
				
				// For the last item the separator goes after the end of the list; otherwise it is
				// inserted just before item i.
				if( i == last )
				{
					rp.Tabs.Add( ti );
				}
				else
				{
					rp.Tabs.Insert( i, ti );
				}
			}
			
			// we need to insert separator after last tab, since
			// there no separator adding after the last tab in render
			
			if( rp.TabOrientation == TabOrientation.RightTop || wasTopRow ) return;

			ti = new TabSeparator( null, false );
			ti.Tag = "preset";
			
			tab = ti.Style;
			
			// This 20px spacer goes at the front of the list and carries the "preset" tag, so a
			// later preset removes it.
			tab.Width = Unit.Pixel( 20 );

			rp.Tabs.Insert( 0, ti );
		}
		
		private void preset_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int index = preset.SelectedIndex;

			// The preview images are stored in list order starting with "Default", so preset index
			// n shows image n-1, and "No Change" shows nothing.
			tabImage.Image = index < 1 ? null : imageList1.Images[ index-1 ];

			// not or unneccessary to apply according to orientation
			bool disabled = index == DefaultRounded || index == Win2000 || index == WinXP || index == Msn ||
				index == LightBorder || index == BlueBorder;

			borderStyle.Enabled = !disabled;
			borderDepth.Enabled = !disabled;
			borderWidth.Enabled = !disabled;
			borderPanel.Enabled = !disabled;

			// DefaultRounded keeps the shift enabled even though its border panel is off; other
			// presets lose the shift past TopRight or when they are a Windows preset.
			if( index == DefaultRounded )
			{
				disabled = false;
			}
			else
			{
				// The shift is off for the Windows presets and for orientations past TopRight.
				disabled = (int)rp.TabOrientation > (int)TabOrientation.TopRight || (index == Win2000 || index == WinXP );
			}
			shiftOfTabsPanel.Enabled = ! disabled;
			shiftOfTabs.Enabled = ! disabled;
		}

		private void borderStyle_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int index = borderStyle.SelectedIndex;

			// Width and depth are meaningful only for Outset or Inset, which are the indexes above
			// 0.
			borderWidth.Enabled = index > 0;
			borderDepth.Enabled = index > 0;
		}
	}
}
