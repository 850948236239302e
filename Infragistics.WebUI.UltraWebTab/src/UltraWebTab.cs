namespace Infragistics.WebUI.UltraWebTab
{
	#region Using directives

	using System;
	using System.ComponentModel;
	using System.Collections;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.ComponentModel.Design;
	using System.Collections.Specialized;
	using System.Xml;
	using System.Windows.Forms.Design;
	using System.Drawing;
	using System.Drawing.Design;
	using Infragistics.WebUI.Util.Serialization;
	using Infragistics.WebUI.Shared;
	using Infragistics.WebUI.Shared.Util;
	using System.Text;
	using Style = Infragistics.WebUI.Shared.Style;

	#endregion

	/// <summary>
	/// Defines a UltraWebTab based on the specified value.
	/// </summary>
	[
	DefaultProperty("Tabs"), ToolboxData("<{0}:UltraWebTab runat=server></{0}:UltraWebTab>"),
	DefaultEvent("TabClick"),
	Designer("Infragistics.WebUI.UltraWebTab.Design.UltraTabDesigner, Infragistics.WebUI.UltraWebTab.v4.3.Design, Version=4.3.20043.27, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb"),
	Infragistics.WebUI.Design.IntellisenseTargetNamespace("http://schemas.vendor.example/ASPNET/WebControls/UltraWebTab"),
	UltraWebTabLicense("UltraWebTab"),
	LicenseProvider(typeof(UltraLicenseProvider))
	]
	public class UltraWebTab : WebControl, System.Web.UI.IPostBackDataHandler,  System.Web.UI.IPostBackEventHandler, Infragistics.WebUI.Shared.IUltraLicensedComponent, INamingContainer, Infragistics.WebUI.Design.IGetClientSideEvents, ISupportPresetSerialization
	{
		#region Private members

		XmlDocument filterDoc = null;		

		internal RenderProps rp;
		private RendererBase renderer;
		private UltraLicense license;

		internal bool tabsModified = false;
		internal bool isMac = false;
		private PostChange postChangeValidate = PostChange.None;
		private PostChange postChangeSelectedTab = PostChange.None;
		private Tab postChangeSelectedTabObject;
		private bool checkOldOnce = true;
		internal bool allowAutoAdd = false;
		internal bool templateModified = true;
		private bool createdAtRunTime = true;
		private Tab previousSelectedTab = null;
		private StylePreset stylePreset = StylePreset.NoChange;
		private TabClickEventHandler onTabClickHandler;

		#endregion

		#region Preset serialization

		XmlDocument ISupportPresetSerialization.FilterDocument
		{
			get
			{
				if (filterDoc != null)
					return filterDoc;

				XmlDocument doc = null;
				System.IO.Stream stream = null;
				XmlTextReader reader = null;
				try
				{
					stream = typeof(UltraWebTab).Assembly.GetManifestResourceStream ("Infragistics.WebUI.UltraWebTab.UltraWebTabPresetMask.xml");
					if (stream == null)
						return null;

					reader = new XmlTextReader (stream);
					doc = new XmlDocument ();
					doc.Load (reader);
					filterDoc = doc;
				}
				catch (Exception)
				{
				}
				finally
				{
					if (reader != null)
						reader.Close ();
					reader = null;
					if (stream != null)
						stream.Close ();
					stream = null;
				}
				return filterDoc;
			}
		}

		/// <summary>
		/// Saves the current appearance as a preset to a file.
		/// </summary>
		public void SavePreset (string filePath, string name, string desc, PresetType presetType)
		{
			Serializer.SavePreset (this, filePath, name, desc, presetType);
		}

		/// <summary>
		/// Saves the current appearance as a preset to a text writer.
		/// </summary>
		public void SavePreset (System.IO.TextWriter xtw, string name, string desc, PresetType presetType)
		{
			Serializer.SavePreset (this, xtw, name, desc, presetType);
		}

		/// <summary>
		/// Saves the current appearance as a preset to a stream.
		/// </summary>
		public void SavePreset (System.IO.Stream stream, string name, string desc, PresetType presetType)
		{
			Serializer.SavePreset (this, stream, name, desc, presetType);
		}

		/// <summary>
		/// Loads a preset from a file.
		/// </summary>
		public void LoadPreset (string filePath, bool reset)
		{
			Serializer.LoadPreset (this, filePath, reset);
		}

		/// <summary>
		/// Loads a preset from a stream.
		/// </summary>
		public void LoadPreset (System.IO.Stream xtw, bool reset)
		{
			Serializer.LoadPreset (this, xtw, reset);
		}

		/// <summary>
		/// Loads a preset from a text reader.
		/// </summary>
		public void LoadPreset (System.IO.TextReader xtw, bool reset)
		{
			Serializer.LoadPreset (this, xtw, reset);
		}

		#endregion

		#region Events

		/// <summary>
		/// Occurs when a tab is clicked.
		/// </summary>
		public event TabClickEventHandler TabClick
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { onTabClickHandler += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { onTabClickHandler -= value; }
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of a <see cref="UltraWebTab"/> class.
		/// </summary>
		public UltraWebTab ()
		{
			license = LicenseManager.Validate (typeof(UltraWebTab), this) as UltraLicense;
			rp = new RenderProps (this);
		}

		#endregion

		#region Protected overrides

		/// <summary>
		/// Returns ControlStyle.
		/// </summary>
		/// <returns></returns>
		protected override System.Web.UI.WebControls.Style CreateControlStyle ()
		{
			return this.rp.ControlStyle;
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Gets or sets the DefaultTabStyle of the control.
		/// </summary>
		/// <remarks>The currently rendered DefaultTabStyle</remarks>
		[LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_UltraWebTab_P_DefaultTabStyle"),
		Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.27, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor)),
		TypeConverter(typeof(ExpandableObjectConverter)),
		PersistenceMode(PersistenceMode.InnerProperty)]
		public Infragistics.WebUI.Shared.Style DefaultTabStyle
		{
			get {return this.rp.DefaultTabStyle;}
			set {this.rp.DefaultTabStyle = value;}
		}

		/// <summary>
		/// Determines whether the object should be serialized).
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeDefaultTabStyle ()
		{
			return Infragistics.WebUI.Shared.Style.HasData(this.rp.DefaultTabStyle);
		}

		/// <summary>
		/// Returns the property to default state.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDefaultTabStyle ()
		{
			this.rp.DefaultTabStyle.Reset();
			this.rp.UpdateDesigner("DefaultTabStyle");
		}

		/// <summary>
		/// Gets or sets the HoverTabStyle of the control.
		/// </summary>
		/// <remarks>The HoverTabStyle of the currently rendered tab.</remarks>
		[LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_UltraWebTab_P_HoverTabStyle"),
		Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.27, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor)),
		TypeConverter(typeof(ExpandableObjectConverter)),
		PersistenceMode(PersistenceMode.InnerProperty)]
		public Infragistics.WebUI.Shared.Style HoverTabStyle
		{
			get {return this.rp.HoverTabStyle;}
			set {this.rp.HoverTabStyle = value;}
		}

		/// <summary>
		/// Determines whether the object should be serialized).
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeHoverTabStyle ()
		{
			return Infragistics.WebUI.Shared.Style.HasData(this.rp.HoverTabStyle);
		}

		/// <summary>
		/// Returns the property to default state.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetHoverTabStyle ()
		{
			this.rp.HoverTabStyle.Reset();
			this.rp.UpdateDesigner("HoverTabStyle");
		}

		/// <summary>
		/// Gets or sets the SelectedTabStyle of the control.
		/// </summary>
		/// <remarks>The currently rendered SelectedTabStyle</remarks>
		[LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_UltraWebTab_P_SelectedTabStyle"),
		Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.27, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor)),
		TypeConverter(typeof(ExpandableObjectConverter)),
		PersistenceMode(PersistenceMode.InnerProperty)]
		public Infragistics.WebUI.Shared.Style SelectedTabStyle
		{
			get {return this.rp.SelectedTabStyle;}
			set {this.rp.SelectedTabStyle = value;}
		}

		/// <summary>
		/// Determines whether the object should be serialized).
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeSelectedTabStyle ()
		{
			return Infragistics.WebUI.Shared.Style.HasData(this.rp.SelectedTabStyle);
		}

		/// <summary>
		/// Returns the property to default state.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSelectedTabStyle ()
		{
			this.rp.SelectedTabStyle.Reset();
			this.rp.UpdateDesigner("SelectedTabStyle");
		}

		/// <summary>
		/// Gets or sets the DisabledTabStyle of the control.
		/// </summary>
		/// <remarks>The currently rendered DisabledTabStyle</remarks>
		[LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_UltraWebTab_P_DisabledTabStyle"),
		Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.27, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor)),
		TypeConverter(typeof(ExpandableObjectConverter)),
		PersistenceMode(PersistenceMode.InnerProperty)]
		public Infragistics.WebUI.Shared.Style DisabledTabStyle
		{
			get {return this.rp.DisabledTabStyle;}
			set {this.rp.DisabledTabStyle = value;}
		}

		/// <summary>
		/// Determines whether the object should be serialized).
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeDisabledTabStyle ()
		{
			return Infragistics.WebUI.Shared.Style.HasData(this.rp.DisabledTabStyle);
		}

		/// <summary>
		/// Returns the property to default state.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDisabledTabStyle ()
		{
			this.rp.DisabledTabStyle.Reset();
			this.rp.UpdateDesigner("DisabledTabStyle");
		}

		/// <summary>
		/// Gets or sets the DefaultTabSeparatorStyle of the control.
		/// </summary>
		/// <remarks>The currently rendered TabSeparatorStyle</remarks>
		[LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_UltraWebTab_P_DefaultTabSeparatorStyle"),
		Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.27, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor)),
		TypeConverter(typeof(ExpandableObjectConverter)),
		PersistenceMode(PersistenceMode.InnerProperty)]
		public Infragistics.WebUI.Shared.Style DefaultTabSeparatorStyle
		{
			get {return this.rp.DefaultTabSeparatorStyle;}
			set {this.rp.DefaultTabSeparatorStyle = value;}
		}

		/// <summary>
		/// Determines whether the object should be serialized).
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeDefaultTabSeparatorStyle ()
		{
			return Infragistics.WebUI.Shared.Style.HasData(this.rp.DefaultTabSeparatorStyle);
		}

		/// <summary>
		/// Returns the property to default state.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDefaultTabSeparatorStyle ()
		{
			this.rp.DefaultTabSeparatorStyle.Reset();
			this.rp.UpdateDesigner("DefaultTabSeparatorStyle");
		}

		/// <summary>
		/// Gets the Tabs of the control.
		/// </summary>
		/// <remarks>The tabs of the currently rendered UltraWebTab.</remarks>
		[LocalizedCategory("LC_Data"),
		LocalizedDescription("LD_UltraWebTab_P_Tabs"),
		Editor(typeof(TabsEditor), typeof(UITypeEditor)),
		PersistenceMode(PersistenceMode.InnerProperty)]
		public Tabs Tabs
		{
			get
			{
				Tabs tabs = rp.Tabs;
				tabs.SetOwner (this);
				return tabs;
			}
		}

		/// <summary>
		/// Determines whether the object should be serialized).
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeTabs ()
		{
			return this.Tabs.Count > 0;
		}

		/// <summary>
		/// Returns the property to default state.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetTabs ()
		{
			this.rp.Tabs.Clear();
			this.rp.UpdateDesigner("Tabs");
		}

		/// <summary>
		/// Gets or sets the ClientSideEvents of the control.
		/// </summary>
		/// <remarks>The Client side events of the tab.</remarks>
		[LocalizedCategory("LC_Behavior"),
		LocalizedDescription("LD_UltraWebTab_P_ClientSideEvents"),
		TypeConverter(typeof(ExpandableObjectConverter)),
		PersistenceMode(PersistenceMode.InnerProperty)]
		public ClientSideEvents ClientSideEvents
		{
			get {return this.rp.ClientSideEvents;}
			set {this.rp.ClientSideEvents = value;}
		}

		/// <summary>
		/// Determines whether the object should be serialized).
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeClientSideEvents ()
		{
			return ClientSideEvents.HasData(this.rp.clientSideEvents);
		}

		/// <summary>
		/// Returns the property to default state.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetClientSideEvents ()
		{
			this.rp.ClientSideEvents.Reset();
			this.rp.UpdateDesigner("ClientSideEvents");
		}

		/// <summary>
		/// Gets or sets the RoundedImage of the control.
		/// </summary>
		/// <remarks>The currently rendered RoundedImage.</remarks>
		[LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_UltraWebTab_P_RoundedImage"),
		TypeConverter(typeof(ExpandableObjectConverter)),
		PersistenceMode(PersistenceMode.InnerProperty)]
		public RoundedImage RoundedImage
		{
			get {return this.rp.RoundedImage;}
			set {this.rp.RoundedImage = value;}
		}

		/// <summary>
		/// Determines whether the object should be serialized).
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeRoundedImage ()
		{
			return RoundedImage.HasData(this.rp.roundedImage);
		}

		/// <summary>
		/// Returns the property to default state.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetRoundedImage ()
		{
			this.rp.RoundedImage.Reset();
			this.rp.UpdateDesigner("RoundedImage");
		}

		/// <summary>
		/// Gets or sets the Border of the control.
		/// </summary>
		/// <remarks>Gets the border details of the UltraWebTab control.</remarks>
		[LocalizedCategory("LC_Appearance"),
		LocalizedDescription ("LD_Style_P_BorderDetails"), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public BorderDetails BorderDetails
		{
			get {return ((Shared.Style)base.ControlStyle).BorderDetails;}
		}

		/// <summary>
		/// Determines whether any of the <see cref="BorderDetails"/> have any values.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeBorderDetails() 
		{
			return !this.BorderDetails.IsEmpty();
		}

		/// <summary>
		/// Resets the <see cref="BorderDetails"/> properties to their default values.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetBorderDetails() 
		{
			((Shared.Style)base.ControlStyle).BorderDetails.Reset();
			this.rp.UpdateDesigner("BorderDetails");
		}

		/// <summary>
		/// Gets or sets the ScrollButtons of the control.
		/// </summary>
		/// <remarks>The ScrollButtons of the currently rendered UltraWebTab control.</remarks>
		[LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_UltraWebTab_P_ScrollButtons"),
		TypeConverter(typeof(ExpandableObjectConverter)),
		PersistenceMode(PersistenceMode.InnerProperty)]
		public ScrollButtons ScrollButtons
		{
			get {return this.rp.ScrollButtons;}
		}

		/// <summary>
		/// Determines whether the object should be serialized).
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeScrollButtons()
		{
			return rp.scrollButtons != null && !rp.scrollButtons.IsEmpty();
		}

		/// <summary>
		/// Returns the property to default state.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetScrollButtons ()
		{
			this.rp.ScrollButtons.Reset();
			this.rp.UpdateDesigner("ScrollButtons");
		}


		/// <summary>
		/// Gets or sets the About box for this control.
		/// </summary>
		/// <remarks>The About box.</remarks>
		[
		Editor("Infragistics.WebUI.Shared.AboutDialogEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.27, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor)),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		LocalizedDescription("LD_UltraWebTab_P_About"),
		LocalizedCategory("LC_Design"),
		DesignOnly(true),
		ParenthesizePropertyName(true),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public object About
		{
			get {return null;}
		}

		UltraLicense Infragistics.WebUI.Shared.IUltraLicensedComponent.License
		{
			get { return this.license; }
		}

		/// <summary>
		/// Gets or sets the ThreeDEffect of the control.
		/// </summary>
		/// <remarks>The currently rendered UltraWebTab control.</remarks>
		[LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_UltraWebTab_P_ThreeDEffect"),
		DefaultValue(true)]
		public bool ThreeDEffect
		{
			get {return this.rp.ThreeDEffect;}
			set {this.rp.ThreeDEffect = value;}
		}

		/// <summary>
		/// Gets or sets the BarHeight of the control.
		/// </summary>
		/// <remarks>The height of the bars to render for the currently rendered control.</remarks>
		[LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_UltraWebTab_P_BarHeight"),
		DefaultValue(3)]
		public int BarHeight
		{
			get {return this.rp.BarHeight;}
			set {this.rp.BarHeight = value;}
		}

		/// <summary>
		/// Gets or sets the ImageDirectory of the control.
		/// </summary>
		/// <remarks>The directory that the currently rendered UltraWebTab's images are in.</remarks>
		[LocalizedCategory("LC_Images"),
		LocalizedDescription("LD_UltraWebTab_P_ImageDirectory"),
		DefaultValue("/ig_common/images/")]
		public string ImageDirectory
		{
			get {return this.rp.ImageDirectory;}
			set {this.rp.ImageDirectory = value;}
		}

		/// <summary>
		/// Gets or sets the TabOrientation of the control.
		/// </summary>
		/// <remarks>The TabOrientation of the currently rendered control</remarks>
		[LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_UltraWebTab_P_TabOrientation"),
		DefaultValue(TabOrientation.TopLeft)]
		public TabOrientation TabOrientation
		{
			get {return this.rp.TabOrientation;}
			set {this.rp.TabOrientation = value;}
		}

		/// <summary>
		/// Gets or sets the TextOrientation of the control.
		/// </summary>
		/// <remarks>The TextOrientation of the currently rendered control.</remarks>
		[LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_UltraWebTab_P_TextOrientation"),
		DefaultValue(TextOrientation.Horizontal)]
		public TextOrientation TextOrientation
		{
			get {return this.rp.TextOrientation;}
			set {this.rp.TextOrientation = value;}
		}

		/// <summary>
		/// Gets or sets the JavaScriptFileName of the control.
		/// </summary>
		/// <remarks>The JavaScriptFileName of the currently rendered control.</remarks>
		[LocalizedCategory("LC_JavaScriptFiles"),
		LocalizedDescription("LD_UltraWebTab_P_JavaScriptFileName"),
		DefaultValue("/ig_common/20043/scripts/ig_webtab.js")]
		public string JavaScriptFileName
		{
			get {return this.rp.JavaScript;}
			set {this.rp.JavaScript = value;}
		}

		/// <summary>
		/// Gets or sets the JavaScriptFileNameCommon of the control.
		/// </summary>
		/// <remarks>The JavaScriptFileNameCommon of the currently rendered control.</remarks>
		[LocalizedCategory("LC_JavaScriptFiles"),
		LocalizedDescription("LD_UltraWebTab_P_JavaScriptFileNameCommon"),
		DefaultValue("/ig_common/20043/scripts/ig_csom.js")]
		public string JavaScriptFileNameCommon
		{
			get {return StyleHelper.GetProp (ViewState, "igY", "/ig_common/20043/scripts/ig_csom.js");}
			set {StyleHelper.SetProp (ViewState, "igY", value, "/ig_common/20043/scripts/ig_csom.js");}
		}

		/// <summary>
		/// Gets or sets the BrowserTarget of the control.
		/// </summary>
		/// <remarks>The BrowserTarget of the currently rendered control.</remarks>
		[LocalizedCategory("LC_Behavior"),
		LocalizedDescription("LD_UltraWebTab_P_BrowserTarget"),
		DefaultValue(BrowserTarget.Auto)]
		public BrowserTarget BrowserTarget
		{
			get {return this.rp.BrowserTarget;}
			set
			{
				if (rp.BrowserTarget == BrowserTarget.DownLevel ||
					value == BrowserTarget.DownLevel)
					this.renderer = null;
				rp.BrowserTarget = value;
			}
		}

		/// <summary>
		/// Gets or sets the AutoPostBack of the control.
		/// </summary>
		/// <remarks>Determines whether or not the AutoPostBack mechanism will be used.</remarks>
		[LocalizedCategory("LC_Behavior"),
		LocalizedDescription("LD_UltraWebTab_P_AutoPostBack"),
		DefaultValue(false)]
		public bool AutoPostBack
		{
			get {return StyleHelper.GetProp (ViewState, "igW", false);}
			set {StyleHelper.SetProp (ViewState, "igW", value, false);}
		}


		/// <summary>
		/// Gets or sets the ViewStateBias of the control.
		/// </summary>
		/// <remarks>The ViewStateBias of the currently rendered control.</remarks>
		[EditorBrowsable(EditorBrowsableState.Never),
		DefaultValue(false),
		Browsable(false)]
		public bool ViewStateBias
		{
			get { return false; }
			set { /* ignore attempts to set this property */ }
		}


		/// <summary>
		/// Gets or sets the SelectedTab of the control.
		/// </summary>
		/// <remarks>The SelectedTab of the currently rendered control.</remarks>
		[Browsable(false),
		DefaultValue(0)]
		public int SelectedTab
		{
			get {return this.rp.SelectedIndex;}
			set
			{
				if (postChangeValidate == PostChange.On)
				{
					if (value >= 9999)
					{
						postChangeSelectedTab = PostChange.Off;
						value = value - 10000;
					}
					else
						postChangeSelectedTab = PostChange.On;
					if (value < -1 || value == rp.SelectedIndex)
						postChangeSelectedTab = PostChange.None;
				}

				rp.SelectedIndex = value;

				if (postChangeValidate == PostChange.On && (postChangeSelectedTab != PostChange.None))
					this.postChangeSelectedTabObject = SelectedTabObject;
			}
		}


		/// <summary>
		/// Gets or sets the SelectedTabIndex of the control.
		/// </summary>
		/// <remarks>The index of the selected tab.</remarks>
		[LocalizedCategory("LC_Data"),
		LocalizedDescription("LD_UltraWebTab_P_SelectedTab"),
		DefaultValue(0),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectedTabIndex
		{
			get {return this.rp.SelectedIndexAbsolute;}
			set
			{
				int counter = -1;
				for (int index = 0; index <= value; index++)
					if (Tabs[index] is Tab)
						counter++;
			
				this.SelectedTab = counter;

				UpdateDesigner ("SelectedTab");
			}
		}


		/// <summary>
		/// Gets or sets the SelectedTabObject of the control.
		/// </summary>
		/// <remarks>The currently rendered SelectedTabObject.</remarks>
		[Browsable (false),
		DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public Tab SelectedTabObject
		{
			get {return this.rp.SelectedTabReference;}
			set {SelectedTabIndex = this.Tabs.IndexOf (value);}
		}

		/// <summary>
		/// Gets or sets the LoadAllTargetUrl of the control.
		/// </summary>
		/// <remarks>Determines weather the LoadAllTargetUrl function will be used.</remarks>
		[LocalizedCategory("LC_Behavior"),
		LocalizedDescription("LD_UltraWebTab_P_LoadAllTargetUrls"),
		DefaultValue(true)]
		public bool LoadAllTargetUrls
		{
			get {return this.rp.LoadAllTargetUrls;}
			set {this.rp.LoadAllTargetUrls = value;}
		}

		/// <summary>
		/// Gets or sets the CustomRules of the control.
		/// </summary>
		/// <remarks>The value for the CustomRules property for the currently rendered control.</remarks>
		[LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_Style_P_CustomRules"), 
		DefaultValue("")]
		public string CustomRules
		{
			get {return ((Shared.Style)base.ControlStyle).CustomRules;}
			set {((Shared.Style)base.ControlStyle).CustomRules = value;}

		}

		/// <summary>
		/// Gets or sets the DummyTargetUrl of the control.
		/// </summary>
		/// <remarks>The value for the DummyTargetUrl parameter in the underlying JavaScript functions.</remarks>
		[LocalizedCategory("LC_Behavior"),
		LocalizedDescription("LD_UltraWebTab_P_DummyTargetUrl"),
		DefaultValue("dummy.htm")]
		public string DummyTargetUrl
		{
			get {return StyleHelper.GetProp (ViewState, "igZ", "dummy.htm").Trim();}
			set {StyleHelper.SetProp (ViewState, "igZ", value, "dummy.htm");}
		}

		/// <summary>
		/// Gets or sets the DynamicTabs of the control.
		/// </summary>
		/// <remarks>The value for determining whether tabs can be added dynamically.</remarks>
		[LocalizedCategory("LC_Behavior"),
		LocalizedDescription("LD_UltraWebTab_P_DynamicTabs"),
		DefaultValue(true)]
		public bool DynamicTabs
		{
			get {return this.rp.DynamicTabs;}
			set {this.rp.DynamicTabs = value;}
		}

		/// <summary>
		/// Gets or sets the DisplayMode of the control.
		/// </summary>
		/// <remarks>The DisplayMode of the currently rendered UltraWebTab,</remarks>
		[LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_UltraWebTab_P_DisplayMode"),
		DefaultValue(DisplayMode.SingleRow)]
		public DisplayMode DisplayMode
		{
			get {return this.rp.DisplayMode;}
			set {this.rp.DisplayMode = value;}
		}

		/// <summary>
		/// Gets or sets the SpaceOnRight of the control.
		/// </summary>
		/// <remarks>The amount of space to be rendered on the right side of the control.</remarks>
		[LocalizedCategory("LC_Appearance"),
		LocalizedDescription ("LD_UltraWebTab_P_SpaceOnRight"),
		DefaultValue(2)]
		public int SpaceOnRight
		{
			get {return this.rp.SpaceOnRight;}
			set {this.rp.SpaceOnRight = value;}
		}

		/// <summary>
		/// Gets or sets the SpaceOnLeft of the control.
		/// </summary>
		/// <remarks>The amount of space to be rendered on the left side of the control.</remarks>
		[LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_UltraWebTab_P_SpaceOnLeft"),
		DefaultValue(0)]
		public int SpaceOnLeft
		{
			get {return this.rp.SpaceOnLeft;}
			set {this.rp.SpaceOnLeft = value;}
		}

		/// <summary>
		/// Gets or sets the FixedLayout of the control.
		/// </summary>
		/// <remarks>The FixedLayout of the currently rendered UltraWebTab.</remarks>
		[LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_UltraWebTab_P_FixedLayout"),
		DefaultValue(false)]
		public bool FixedLayout
		{
			get {return this.rp.FixedLayout;}
			set {this.rp.FixedLayout = value;}
		}

		/// <summary>
		/// Gets or sets the Section508Compliant of the control.
		/// </summary>
		/// <remarks>The Section508Compliant of the currently rendered UltraWebTab.</remarks>
		[LocalizedCategory("LC_Behavior"),
		LocalizedDescription("LD_UltraWebTab_P_Section508Compliant"),
		DefaultValue(false)]
		public bool Section508Compliant
		{
			get {return this.rp.Section508Compliant;}
			set {this.rp.Section508Compliant = value;}
		}

		/// <summary>
		/// Gets or sets the TabIndex for the currently rendered UltraWebTab.
		/// </summary>
		[LocalizedDescription("LD_UltraWebTab_P_TabIndex")]
		public override short TabIndex
		{
			get { return base.TabIndex; }
			set { base.TabIndex = value; }
		}

		/// <summary>
		/// Gets or sets the AccessKey for the currently rendered UltraWebTab.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public override string AccessKey
		{
			get { return base.AccessKey; }
			set { base.AccessKey = value; }
		}

		/// <summary>
		/// Gets or sets the StylePreset.
		/// </summary>
		[LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_UltraWebTab_P_StylePreset"),
		DefaultValue(StylePreset.NoChange),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public StylePreset StylePreset
		{
			get {return stylePreset;}
			set
			{
				if ((stylePreset = value) == StylePreset.NoChange)
					return;
				Preset (value, true);
				UpdateDesigner ("Font");
				UpdateDesigner ("RoundedImage");
				UpdateDesigner ("DefaultTabStyle");
				UpdateDesigner ("SelectedTabStyle");
				UpdateDesigner ("HoverTabStyle");
				UpdateDesigner ("DisabledTabStyle");
				UpdateDesigner ("DefaultTabSeparatorStyle");
				UpdateDesigner ("TabOrientation");
				UpdateDesigner ("BorderDetails");
				UpdateDesigner ("BorderColor");
				UpdateDesigner ("BorderStyle");
				UpdateDesigner ("BorderWidth");
				UpdateDesigner ("BackColor");
				UpdateDesigner ("ThreeDEffect");
				UpdateDesigner ("ForeColor");
				UpdateDesigner ("Tabs");
			}
		}

		#endregion

		#region Controls Collection
		// IPost will add the controls to the Tab even if it is not dynamic,
		// so we need to catch when Controls gets called from IPost and only
		// build children if it is not a postback for a not-dynamic tab
		//
		/// <summary>
		/// Returns all controls contained in this instance.
		/// </summary>
		/// <returns></returns>
		public override ControlCollection Controls
		{
			get
			{
				EnsureChildControls ();
				return base.Controls;		
			}
		}
		#endregion

		#region Override methods

		///<summary>Builds child controls for the Tabs</summary>
		///<seealso cref="M:System.Web.UI.Control.CreateChildControls"></seealso>
		protected override void CreateChildControls ()
		{
			this.Controls.Clear ();
			rp.oldPane = false;
			RevalidateChildControls (true);
		}

		///<summary>Makes sure all data bound controls are bound.</summary>
		///<seealso cref="M:System.Web.UI.Control.DataBind"></seealso>
		public override void DataBind ()
		{
			if (this.ChildControlsCreated)
				RevalidateChildControls (false);
			else
				RecreateChildControls ();
			base.DataBind ();
		}

		///<summary>Called when databinding happens</summary>
		///<seealso cref="M:System.Web.UI.Control.OnDataBinding"></seealso>
		protected override void OnDataBinding (EventArgs e)
		{
			EnsureChildControls ();
			base.OnDataBinding (e);
		}

		///<summary>Checks if all child controls are created, if not builds them</summary>
		///<seealso cref="M:System.Web.UI.Control.EnsureChildControls"></seealso>
		protected override void EnsureChildControls ()
		{
			base.EnsureChildControls ();
			// see if we may be able to dynamically load user controls at runtime
			if (allowAutoAdd && templateModified)
				RevalidateChildControls (false);
		}
		internal void EnsureChildren () 
		{
			EnsureChildControls ();
		}

		/// <summary>Rebuilds any child controls.</summary>
		/// 
		public void RecreateChildControls ()
		{
			// while you may not see any point into making a method
			// to call CreateChildControls, there may be future changes
			// where you need to "do something" before recreating the children
			CreateChildControls ();
			base.ChildControlsCreated = true;
		}

		private void RevalidateChildControls (bool rebuild)
		{
			// get out of here if no changes to Tabs
			if (!rebuild && !templateModified)
				return;

			int index;
			int baseID = -1;
			int length = this.Tabs.Count;
			string [] originalID = null;
			allowAutoAdd = false;
			
			// don't mess with child controls if in design mode
			rp.designMode = this.IsDesign;

			// need to save the original BaseID since it may be good for 
			// determining conflicts among Tab ID's
			if (!rp.designMode && (!createdAtRunTime || (this.ViewState != null && this.ViewState.Count > 0)))
			{
				originalID = new string [length];

				while (++baseID < length)
				{
					object tabItem = Tabs [baseID];
					if (tabItem is Tab)
					{
						Tab tab = (Tab) tabItem;
						string id = tab.ContentPane.BaseID;
						if (id == null || id.Length == 0)
						{
							id = tab.ID;
							if (id.Length > 0)
								tab.ContentPane.BaseID = id;
						}

						originalID [baseID] = id;
					}
				}

				baseID = -1;
			}

			while (++baseID < length)
			{
				object tabItem = Tabs [baseID];
				if (tabItem is Tab)
				{
					Tab tab = (Tab) tabItem;

					if (originalID != null)
					{
						string newID = originalID [baseID];
						if (newID.Length == 0)
						{
							StringBuilder baseTag = new StringBuilder ("_ctl").Append (baseID);
							do 
							{
								newID = baseTag.ToString();
								for (index = 0; index < length; index++)
								{
									if (newID.Equals (originalID [index]))
									{
										baseTag.Append ('x');
										break;
									}
								}
							} while (index != length);
								
							tab.ContentPane.BaseID = tab.ID = originalID [baseID] = newID;
						}
					}
					else if (tab.ID.Length > 0 && !tab.ID.Equals (tab.ContentPane.BaseID))
						tab.ContentPane.BaseID = tab.ID;

					if (!this.HasControls () || this.Controls.IndexOf (tab.ContentPane) < 0)
					{
						try
						{
						this.Controls.Add(tab.ContentPane);
						}
						catch (HttpException ex) { /*Comment to satisfy compiler*/ }
					}

					if (rebuild || tab.templateModified)
					{
						/* Load User Control dynamically (if URL is specified) */
						ITemplate template = null;
						string ctrlLoadPath = tab.UserControlUrl;
                        
						if (ctrlLoadPath.Length >= 5)
						{
							if (this.Page != null && this.Context != null)
							{
								try
								{
									template = this.Page.LoadTemplate(ctrlLoadPath);
								}
								catch(NullReferenceException ex) { /*Comment to satisfy compiler*/ }
								catch(HttpException ex) { /*Comment to satisfy compiler*/ }
							}
						}
						else
							template = tab.ContentTemplate;

						if (template != null)
						{
							// Clear ControlCollection one time in DesignMode before first add (Otherwise, when the ctrl
							// gets Rendered, all its existing Child ctrls will render)
							if (tab.ContentPane.HasControls())
								tab.ContentPane.Controls.Clear();

							try
							{
								template.InstantiateIn (tab.ContentPane);
							}
							catch(NullReferenceException ex) { /*Comment to satisfy compiler*/ }
						}

						if (template == null && checkOldOnce && tab.ContentPane.HasControls ())
							this.rp.oldPane = true;
					}
					tab.templateModified = false;
				}
			}

			allowAutoAdd = true;
			checkOldOnce = false;
			templateModified = false;
		}




		#endregion 

		#region Methods

		/// <summary>Gets a reference to the underlying SelectedTab.</summary>
		///<seealso cref="M:Infragistics.WebUI.RenderProps.get_SelectedTabReference"></seealso>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Tab GetSelectedTabReference()
		{
			return rp.SelectedTabReference;
		}

		///<summary>Sets a reference to the underlying SelectedTab.</summary>
		///<seealso cref="M:Infragistics.WebUI.RenderProps.set_SelectedTabReference"></seealso>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void SetSelectedTabReference (Tab tab)
		{
			this.SelectedTab = this.Tabs.GetTabIndex (tab);
		}

		///<summary>Returns a Tab based on the index passed in.</summary>
		///<param name="index">The index will either be the index of the tab when it was added the UltraWebTab control, or the TabId of the tab.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Tab GetTab(int index)
		{
			return this.Tabs.GetTab(index);
		}

		/// <summary>Looks for a control and returns it.</summary>
		/// <remarks>Since UserControls that we allow the design to add to the UltraWebTab control are actual
		/// added to the Page.Controls collection, there is a question about whether or not the page is responsible
		/// for disposing of some of these controls.  As a consequence of that, the RenderControl method must be
		/// used to access looking for one of these controls that may be within the UltraWebTab control.</remarks>
		public override Control FindControl(string id)
		{
			EnsureChildControls ();
		
			Control control = base.FindControl (id);
			if (control != null)
				return control;

			foreach (object item in this.Tabs)
				if (item is Tab)
					if ((control = ((Tab)item).FindControl (id)) != null)
						return control;
			
			return null;
		}


		/// <summary>In response to custom post processing requests, performs any post tab-click processing required, including firing the TabClick event if necessary.</summary>
		/// <seealso cref="IPostBackEventHandler.RaisePostBackEvent"></seealso>
		public void RaisePostBackEvent(string eventArgument)
		{
			if (this.postChangeSelectedTab == PostChange.On)
				return;

			if (postChangeSelectedTab == PostChange.None && this.postChangeSelectedTabObject == null &&
				eventArgument != null && eventArgument.Length > 0)
			{
				int index = -2;
				try {index = Convert.ToInt32 (eventArgument);}
				catch (System.ArgumentException ex) { /*comment to satisfy compiler*/}
				catch (System.FormatException ex) { /*comment to satisfy compiler*/}
				catch (System.OverflowException ex) { /*comment to satisfy compiler*/}

				if (index >= -1 && index < this.Tabs.Count)
				{
					this.SelectedTab = index;
					postChangeSelectedTabObject = SelectedTabObject;
				}
			}
			
			OnTabClick (postChangeSelectedTabObject);
		}

		/// <summary>Called by the PostData Mechanism, so that dynamic tab upates can be handled.</summary>
		/// <seealso cref="IPostBackDataHandler.LoadPostData"></seealso>
		public bool LoadPostData(string key, System.Collections.Specialized.NameValueCollection names) 
		{
			InitID ();

			string posted = names [rp.htmlID];
			if (posted == null || posted.Length == 0)
				return false;

			// for performance reasons, if a single value is submitted, we can assume it is a postback from a tab click
			if (posted.Length < 10)
			{
				try
				{
					int value = Convert.ToInt32 (posted);
					postChangeValidate = PostChange.On;
					this.SelectedTab = value;
					postChangeValidate = PostChange.Off;
					return postChangeSelectedTab == PostChange.On;
				}
				catch (System.ArgumentException ex) { /*comment to satisfy compiler*/}
				catch (System.FormatException ex) { /*comment to satisfy compiler*/}
				return false;
			}

			XmlDocument xdoc = new XmlDocument();
			xdoc.XmlResolver = null;

			// we need this hack to get around niceness of .Net helper to convert + to blank
			posted = posted.Replace ("+", "%252b");

			try 
			{
				xdoc.LoadXml (HttpUtility.UrlDecode (posted).Trim());
			}
			catch (System.Xml.XmlException ex) 
			{ 
				return false;
			}

			if (!xdoc.HasChildNodes)
				return false;

			postChangeValidate = PostChange.On;
			ProcessXmlData (xdoc.FirstChild, this);
			postChangeValidate = PostChange.Off;

			return postChangeSelectedTab == PostChange.On;
		}

		/// <summary>Called by the PostData Mechanism.</summary>
		/// <seealso cref="IPostBackDataHandler.RaisePostDataChangedEvent"></seealso>
		public void RaisePostDataChangedEvent() 
		{
			if (this.postChangeSelectedTab == PostChange.On)
				OnTabClick (postChangeSelectedTabObject);
		}

		/// <summary>Called when a tab was clicked, so the TabClick event can be raised.</summary>
		/// <param name="tab">The actual Tab that was clicked.</param>
		protected virtual void OnTabClick (Tab tab)
		{
			if (this.onTabClickHandler != null)
				onTabClickHandler (this, new WebTabEvent (tab, previousSelectedTab));
			
			postChangeSelectedTab = PostChange.On;
		}

		// The properties that posted client state may set: the selected tab, the one state the client
		// keeps (ig_webtab.js). No other property is taken from the client.
		private static readonly string[] clientStateProperties = {"SelectedTab"};

		private static void ProcessXmlData (XmlNode node, object obj)
		{
			if (node == null || obj == null)
				return;
		
			if (obj is System.Collections.IList)
			{
				foreach (XmlNode tabNode in node.ChildNodes)
				{
					string tag = tabNode.Name;
					int index = -1;
					int numChar = tag == null ? 0 : tag.Length;
					while (++index < numChar)
						if (Char.IsDigit (tag, index))
							break;

					if (index < numChar)
					{
						try {index = Convert.ToInt32 (tag.Substring (index));}
						catch (System.ArgumentException ex) {index = -1;}
						catch (System.FormatException ex) {index = -1;}
						catch (System.OverflowException ex) {index = -1;}

						if (obj is Tabs)
							index = ((Tabs) obj).ConvertTabIndexToCollectionIndex (index);

						if (index >= 0 && index < ((System.Collections.IList)obj).Count)
							ProcessXmlData (tabNode, ((System.Collections.IList)obj)[index]);
					}
				}
				return;
			}
			//-------------- process out attributes ----------------
			if (node.Attributes != null)
			{
				foreach (XmlAttribute nodeAttribute in node.Attributes)
				{
					PropertyDescriptor property = TypeDescriptor.GetProperties(obj).Find (nodeAttribute.Name, false);
					if (property != null && Array.IndexOf (clientStateProperties, property.Name) >= 0)
					{
						object value = HttpUtility.UrlDecode (nodeAttribute.Value);
						if (property.Converter.CanConvertFrom (typeof (string)))
							value = property.Converter.ConvertFromString ((string)value);
						else if (property.PropertyType != typeof (Object))
							continue;
						property.SetValue (obj, value);
					}
				}
			}
			//-------------- process our sub containers ----------------
			if (node.ChildNodes != null)
			{
				foreach (XmlNode child in node.ChildNodes)
				{
					PropertyDescriptor property = TypeDescriptor.GetProperties(obj).Find (child.Name, false);
					if (property != null)
					{
						ProcessXmlData (child, property.GetValue (obj));
					}
				}
			}
		}

		string Infragistics.WebUI.Design.IGetClientSideEvents.GetClientSideControlName ()
		{
			return this.ID;
		}

		object Infragistics.WebUI.Design.IGetClientSideEvents.GetClientSideEvents ()
		{
			return this.ClientSideEvents;
		}

		#endregion // methods

		#region Internal methods

		/// <summary>
		/// Raises the <see cref="Control.Init"/> event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);

			if (this.Page != null)
				this.Page.Init += new EventHandler (this.PageOnInit);
		}

		private void PageOnInit (object sender, EventArgs e)
		{
			createdAtRunTime = false;
		}

		/// <summary>
		/// Raises the <see cref="Control.Load"/> event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			InitID ();
			EnsureChildControls ();
		}

		/// <summary>
		/// Initialize the HTML ID
		/// </summary>
		private void InitID() 
		{
			if (rp.htmlID != null && rp.htmlID.Length > 0)
				return;

			this.rp.designMode = IsDesign;
			rp.designMode = rp.client.FillValues (this, rp.designMode);

			if (rp.designMode)
				return;

			// for some weird reason, when the UltraWebTab control is in a hidden panel control
			// the site.DesignMode is true during some of the control's events,
			// so we need to check if the parent controls are headless
			for (Control c = this; c != null; c = c.Parent)
			{
				if (c.Site != null && c.Site.DesignMode)
				{
					this.rp.designMode = true;
					return;
				}
			}

			Page p = this.Page;
			int last;
			string id = p.GetPostBackEventReference (this);
			if (id != null && (last = id.IndexOf (',')) > 6)
				rp.postMethod = id.Substring (0, last + 1); 

			if (rp.postMethod == null)
				rp.postMethod = "__doPostBack('" + this.UniqueID + "',";

			rp.htmlID = this.ClientID;
			last = rp.htmlID.Length;
			if (last == 0)
			{
				rp.htmlID = "x";
				return;
			}

			if (rp.client.IsIE4)
			{
				StringBuilder s = new StringBuilder (rp.htmlID);
				while (last-- > 0)
					if (!Char.IsLetterOrDigit (s[last]))
						s[last] = 'x';
				rp.htmlID = last == 0 ? "x" : s.ToString ();
			}
			else
			{
				if (!Char.IsLetterOrDigit (rp.htmlID [0]))
					rp.htmlID = "x" + rp.htmlID;
			}
			
		}

				internal StateBag GetBag() 
		{
			return this.ViewState;
		}

		internal bool GetTrack() 
		{
			return this.IsTrackingViewState;
		}

		#endregion

		#region State Management

		/// <summary>
		/// Monitors changes to the object.
		/// </summary>
		/// <seealso cref="M:System.Web.UI.WebControls.WebControl.TrackViewState"></seealso>
		protected override void TrackViewState()
		{
			base.TrackViewState();
			rp.TrackState();
		}

		/// <summary>
		/// Returns the state of the point in time.
		/// </summary>
		/// <returns></returns>
		protected override object SaveViewState()
		{
			// make sure child controls are created before saving view state
			EnsureChildControls();
			object obj = base.SaveViewState ();
			return rp.SaveState (obj);
		}

		/// <summary>
		/// Restores view-state information.
		/// </summary>
		/// <param name="savedState"></param>
		protected override void LoadViewState(object savedState)
		{
			savedState = rp.LoadState (savedState);
			base.LoadViewState(savedState);
			this.previousSelectedTab = this.SelectedTabObject;
		}


		#endregion

		#region Render Methods

		/// <summary>
		/// Renders.
		/// </summary>
		protected override void Render (HtmlTextWriter output)
		{
			// Render nothing if Visible == false
			if (!this.Visible)
				return;

			GetRenderer().Render(output);
		}

		/// <summary>
		/// Finishes base prerendering.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);

			string js = JSFile;

			Page page = this.Page;
			if (page != null)
			{
				page.RegisterRequiresRaiseEvent (this);

				page.RegisterRequiresPostBack(this);
				page.GetPostBackEventReference(this);

				if (js == null)
				{
					// try to get the formID since we didn't do it with the script
					if (rp.formID.Length == 0)
					{
						for (int index = page.Controls.Count; index-- > 0;)
						{
							Control control = page.Controls [index];
							if (control is System.Web.UI.HtmlControls.HtmlForm)
							{
								this.rp.formID = ((System.Web.UI.HtmlControls.HtmlForm) control).Name;
								if (((System.Web.UI.HtmlControls.HtmlForm) control).Controls.IndexOf (this) >= 0)
									break;
							}
						}
					}

				}
				else
				{
					Shared.Util.ClientScript.ResolveAndRegisterClientScriptInclude ("/ig_common/20043/scripts/ig_webtab.js", string.Empty, js, "ig_webtab.js", this, "IGTab");
					js = JavaScriptFileNameCommon;
					if (js.Length < 3)
						js = "/ig_common/20043/scripts/ig_csom.js";
					Shared.Util.ClientScript.RegisterCommonScriptResource (page, js);
					if (((DhtmlRenderer)this.renderer).ShouldRegisterStartupScript ())
						page.RegisterStartupScript ("IGTabInit", "<script type=\"text/javascript\">igtab_init();</script>");
				}
			}

			rp.doPostBack = this.AutoPostBack;
			InitID ();
			EnsureChildControls ();
		}

		#region Private members

		private RendererBase GetRenderer ()
		{
			if (this.renderer != null)
				return this.renderer;
			
			InitID ();
			if ((this.BrowserTarget == BrowserTarget.UpLevel) ||
				(rp.client.IsUpLevel && this.BrowserTarget != BrowserTarget.DownLevel))
				this.renderer = new DhtmlRenderer (rp);
			else
				this.renderer = new DownLevelRenderer (rp);
			
			return this.renderer;
		}

		internal string JSFile
		{
			get
			{
				rp.hasScript = false;
				if (!this.GetRenderer().upLevel || this.rp.client.IsIE4)
					return null;

				string file = this.rp.JavaScript;
				if (file.Length == 0)
					file = "/ig_common/20043/scripts/ig_webtab.js";

				if (file.Length > 3)
					rp.hasScript = true;
				else
					file = null;

				return file;
			}
		}

		internal int [] FillRows ()
		{
			if (this.TabOrientation <= TabOrientation.BottomRight)
			{
				if (rp.DisplayMode == DisplayMode.Scrollable)
					return (!this.rp.hasScript && !rp.designMode) ? null : new int [0];

				if (rp.DisplayMode == DisplayMode.MultiRow)
				{
					ArrayList list = new ArrayList ();
					for (int index = 1; index < this.Tabs.Count; index++)
					{
						if (this.Tabs [index].NextRow)
						{
							if (this.Tabs [index - 1].isTab || !this.Tabs [index - 1].NextRow)
								list.Add (index);
						}
					}
					list.Insert (0, 0);
					return (int []) list.ToArray (typeof (int));
				}
			}

			return null;
		}



		#endregion

		#endregion

		#region Dispose

		/// <summary>
		/// Release unmanaged resources.
		/// </summary>
		public override void Dispose()
		{
			if (this.license != null)
				this.license.Dispose ();
			
			this.license = null;

			base.Dispose ();
		}

		#endregion

		#region Internal Methods

		/// <summary>
		/// Sets format to the ultraWebTab
		/// </summary>
		public void Preset (StylePreset style, bool reset)
		{
			if (reset)
			{
				this.rp.DefaultTabStyle.Reset();
				this.rp.HoverTabStyle.Reset();
				this.rp.SelectedTabStyle.Reset();
				this.rp.DisabledTabStyle.Reset();
				this.rp.DefaultTabSeparatorStyle.Reset();
				this.rp.RoundedImage.Reset();
				this.rp.ThreeDEffect = false;

				Style controlStyle = rp.ControlStyle;
				StyleHelper.ResetFont (controlStyle);
				controlStyle.BorderDetails.Reset();
				controlStyle.BackColor = Color.Empty;
				controlStyle.ForeColor = Color.Empty;
				controlStyle.BorderColor = Color.Empty;
				controlStyle.BorderWidth = Unit.Empty;
				controlStyle.BorderStyle = BorderStyle.NotSet;

				int index = this.rp.Tabs.Count;
				while (index-- > 0)
				{
					TabItem item = this.rp.Tabs [index];
					if (item is TabSeparator && "preset".Equals (item.Tag))
					{
						this.rp.Tabs.Remove (item);
						item = null;
					}

					if (item != null && item.Style.BackgroundImage.StartsWith ("ig_tab_msn"))
					{
						controlStyle = item.Style;
						controlStyle.Padding.Left = Unit.Empty;
						controlStyle.BackgroundImage = string.Empty;
						controlStyle.CustomRules = string.Empty;
					}
				}
			}
			
			if (style == StylePreset.NoChange)
				return;

			if (style == StylePreset.Default)
			{
				DoDefault ();
				return;
			}

			if (reset && style != StylePreset.DefaultRounded && (this.TabOrientation > TabOrientation.BottomRight))
				this.rp.TabOrientation = TabOrientation.TopLeft;

			Style defaultTabStyle = this.rp.DefaultTabStyle;
			if (defaultTabStyle.Font.Name != null && defaultTabStyle.Font.Name.Length == 0)
				defaultTabStyle.Font.Name = "Microsoft Sans Serif";

			if (defaultTabStyle.Font.Size.IsEmpty)
				defaultTabStyle.Font.Size = new FontUnit ("8pt");

			if (defaultTabStyle.ForeColor.IsEmpty)
				defaultTabStyle.ForeColor = Color.Black;

			string orient = (this.TabOrientation == TabOrientation.BottomLeft ||
				this.TabOrientation == TabOrientation.BottomRight) ? "Y" : "";
			switch (style)
			{
				case StylePreset.Windows2000:
					DoWindows2000 (orient);
					break;
				case StylePreset.WindowsXP:
					DoWindowsXP (orient, string.Empty);
					break;
				case StylePreset.DefaultRounded:
					DoDefaultRounded ();
					break;
				case StylePreset.WindowsXPOlive:
					DoWindowsXP (orient, "o");
					break;
				case StylePreset.WindowsXPSilver:
					DoWindowsXP (orient, "s");
					break;
				case StylePreset.Blue:
					DoColor (orient, "blue", Color.FromArgb(0xE1, 0xED, 0xFF), Color.Empty, Color.FromArgb(0x88B0E0));
					break;
				case StylePreset.BlueBorder:
					DoColor (orient, "blueb", Color.FromArgb(0xE1, 0xED, 0xFF), Color.FromArgb(0, 0x56, 0xD7), Color.FromArgb(0x88B0E0));
					break;
				case StylePreset.Light:
					DoColor (orient, "light", Color.FromArgb(0xF5, 0xF5, 0xF5), Color.Empty, Color.FromArgb(0xC6, 0xC3, 0xC5));
					break;
				case StylePreset.LightBorder:
					DoColor (orient, "lightb", Color.FromArgb(0xF5, 0xF5, 0xF5), Color.FromArgb(0x80, 0x80, 0x80), Color.FromArgb(0xC6, 0xC3, 0xC5));
					break;
				case StylePreset.Msn:
					DoMsn (orient);
					break;
			}
		}

		private void DoWindows2000 (string orient)
		{
			Style style = rp.DefaultTabStyle;
			if (orient.Length == 0)
			{
				style.Padding.Top = Unit.Pixel (1);
				style.Padding.Bottom = Unit.Pixel (0);
			}
			style.Height = Unit.Pixel (19);
			style.BackColor = Color.FromArgb (0xD2D0CC);

			style = rp.SelectedTabStyle;
			if (orient.Length == 0)
			{
				style.Padding.Bottom = Unit.Pixel (1);
				style.Padding.Top = Unit.Pixel (0);
			}

			style = rp.ControlStyle;
			style.BackColor = Color.FromArgb (0xD2D0CC);
			style.BorderStyle = BorderStyle.Ridge;
			style.BorderWidth = Unit.Pixel (2);
			style.BorderColor = Color.FromArgb (0xA0A0A0);

			style.BorderDetails.ColorTop = Color.White;
			style.BorderDetails.ColorLeft = Color.White;
			style.BorderDetails.WidthLeft = Unit.Pixel (1);
			style.BorderDetails.WidthTop = Unit.Pixel (1);
			style.BorderDetails.StyleTop = BorderStyle.Solid;
			style.BorderDetails.StyleLeft = BorderStyle.Solid;

			if (orient.Length == 0)
				rp.RoundedImage.ShiftOfImages = 2;

			rp.RoundedImage.RightSideWidth = 10;
			rp.RoundedImage.LeftSideWidth = 10;
			StringBuilder image = new StringBuilder ("ig_tab_win2000");
			image.Append (orient).Append (".gif");
			rp.RoundedImage.NormalImage = image.ToString ();
			rp.RoundedImage.FillStyle = RoundedImageStyle.LeftMergedWithCenter;
		}

		private void DoWindowsXP (string orient, string color)
		{
			Style style = rp.DefaultTabStyle;
			int argb = 0xFEFCFD;
			if (color.Length > 0)
			{
				if (orient.Length > 0)
					color = string.Empty;
				else
					argb = color.Equals ("o") ? 0xFFFFFF : 0xF8F8FF;
			}
			style.BackColor = Color.FromArgb (argb);
			if (orient.Length == 0)
			{
				style.Padding.Top = Unit.Pixel (1);
				style.Padding.Bottom = Unit.Pixel (0);
			}
			style.Height = Unit.Pixel (21);

			style = rp.SelectedTabStyle;
			if (orient.Length == 0)
			{
				style.Padding.Bottom = Unit.Pixel (1);
				style.Padding.Top = Unit.Pixel (0);
			}

			style = rp.ControlStyle;
			style.BorderStyle = BorderStyle.Solid;
			style.BorderWidth = Unit.Pixel (1);

			argb = 0x949878;
			if (color.Length > 0)
				argb = color.Equals ("o") ? 0xA0A0A4 : 0x949C9C;
			style.BorderColor = Color.FromArgb (argb);

			StringBuilder image = new StringBuilder ("ig_tab_winXP");
			image.Append (color).Append (orient).Append ("3.gif");
			rp.RoundedImage.NormalImage = image.ToString ();
			image.Length = 0;
			image.Append ("ig_tab_winXP").Append (color).Append (orient).Append ("2.gif");
			rp.RoundedImage.HoverImage = image.ToString ();
			image.Length = 0;
			image.Append ("ig_tab_winXP").Append (color).Append (orient).Append ("1.gif");
			rp.RoundedImage.SelectedImage = image.ToString ();

			if (orient.Length == 0)
				rp.RoundedImage.ShiftOfImages = 2;

			rp.RoundedImage.RightSideWidth = 6;
			rp.RoundedImage.LeftSideWidth = 7;
			rp.RoundedImage.FillStyle = RoundedImageStyle.LeftMergedWithCenter;

			int index = rp.Tabs.Count;
			while (index-- > 0)
			{
				TabItem item = rp.Tabs [index];
				bool next = item.NextRow;
				if (item.isTab)
				{
					if (index == 0 || next)
					{
						item = new TabSeparator (null, false);
						item.Tag = "preset";
						item.Style.Width = Unit.Pixel (2);
						if (next)
							item.NextRow = true;
						rp.Tabs.Insert (index, item);
					}
				}
			}
		}

		private void DoColor (string orient, string img, Color back, Color border, Color backControl)
		{
			StringBuilder imgBackground = new StringBuilder ("ig_tab_");
			imgBackground.Append (img).Append (orient).Append ("2.gif");
			rp.RoundedImage.SelectedImage = imgBackground.ToString ();
			imgBackground.Length = 0;
			imgBackground.Append ("ig_tab_").Append (img).Append (orient).Append ("1.gif");
			rp.RoundedImage.NormalImage = imgBackground.ToString ();

			rp.RoundedImage.FillStyle = RoundedImageStyle.LeftMergedWithCenter;

			Style style = rp.DefaultTabStyle;
			style.Height = Unit.Pixel (20);
			style.BackColor = back;

			style = rp.ControlStyle;
			style.BackColor = backControl;
			if (!border.IsEmpty)
			{
				style.BorderStyle = BorderStyle.Solid;
				style.BorderWidth = Unit.Pixel (1);
				style.BorderColor = border;
			}
		}

		private void DoDefaultRounded ()
		{
			Style style = rp.DefaultTabStyle;
			style.BackColor = Color.FromArgb (0x7F, 0x7F, 0x7F);
			style.Height = Unit.Pixel (18);

			style = rp.SelectedTabStyle;
			style.BackColor = Color.FromArgb (0xC0, 0xC0, 0xC0);

			style = rp.ControlStyle;
			style.BackColor = Color.FromArgb (0x80, 0x80, 0x80);
			style.BorderStyle = BorderStyle.Solid;
			style.BorderWidth = Unit.Pixel (1);
			style.BorderColor = Color.Black;

			style.BorderDetails.ColorTop = Color.White;
			style.BorderDetails.ColorLeft = Color.White;

			rp.RoundedImage.FillStyle = RoundedImageStyle.LeftMergedWithCenter;
		}

		private void DoDefault ()
		{
			Style style = rp.ControlStyle;
			style.BackColor = Color.Empty;
			style.ForeColor = Color.Empty;
			StyleHelper.ResetFont (style);
			rp.ThreeDEffect = true;
		}

		private void DoMsn (string orient)
		{
			Style style = rp.DefaultTabStyle;
			style.Font.Name = "Arial";
			style.Font.Size = new FontUnit ("9pt");
			style.Font.Bold = true;
			style.ForeColor = Color.White;
			style.BackColor = Color.Transparent;
			style.Padding.Left = Unit.Pixel (20);
			style.Padding.Right = Unit.Pixel (3);
			style.Height = Unit.Pixel (34);

			style.BackgroundImage = "ig_tab_msn" + orient + "2.gif";
			style.BorderStyle = BorderStyle.None;
			style.CustomRules = "background-repeat:no-repeat";
			if (orient.Length > 0)
				style.CustomRules += ";background-position:left bottom";

			style = rp.SelectedTabStyle;
			style.BackgroundImage = "ig_tab_msn" + orient + "1.gif";

			style = rp.ControlStyle;
			style.BackColor = Color.FromArgb (0x4A63A5);
			style.BorderStyle = BorderStyle.Solid;
			style.BorderWidth = Unit.Pixel (1);
			style.BorderColor = Color.FromArgb (0x819FAD);
			style.BorderDetails.ColorRight = Color.FromArgb (0x5A, 0x78, 0xA0);
			style.BorderDetails.ColorBottom = Color.FromArgb (0x5A, 0x78, 0xA0);

			TabItem t = rp.Tabs.GetTab (0);
			if (t == null)
				return;
			style = t.Style;
			style.Padding.Left = Unit.Pixel (45);
			style.BackgroundImage = "ig_tab_msn" + orient + "0.gif";

			if (this.TabOrientation == TabOrientation.TopLeft || this.TabOrientation == TabOrientation.BottomLeft)
			{
				int index = rp.Tabs.IndexOf (t) - 1;
				if (index < 0)
				{
					t = new TabSeparator (null, false);
					t.Tag = "preset";
					style = t.Style;
					style.Width = Unit.Pixel (20);
					rp.Tabs.Insert (0, t);
				}
			}

			t = this.rp.Tabs [rp.Tabs.Count - 1] as TabSeparator;
			if (t == null)
			{
				t = new TabSeparator (null, false);
				t.Tag = "preset";
				rp.Tabs.Add (t);
			}

			style = t.Style;
			style.BackgroundImage = "ig_tab_msn" + orient + "4.gif";
			style.CustomRules = "background-repeat:no-repeat";
			if (orient.Length > 0)
				style.CustomRules += ";background-position:left bottom";
			style.Width = Unit.Pixel (10);
		}


		internal void UpdateDesigner (string propName)
		{
			if (rp.designMode)
				Infragistics.WebUI.Shared.Style.UpdateDesigner (this, propName);
		}

		internal bool IsDesign
		{
			get
			{
				if (this.Site != null && this.Site.DesignMode)
					return true;

				return false;
			}
		}

		#endregion
	}
}
