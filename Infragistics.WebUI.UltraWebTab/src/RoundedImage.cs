namespace Infragistics.WebUI.UltraWebTab {
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Web.UI;
	using Infragistics.WebUI.Shared;
	using Infragistics.WebUI.Design;

	/// <summary>
	///  Rounded edge images of the tabs.
	/// </summary>
	public class RoundedImage : IStateManager {

		// the standard Properties
		private static readonly string Normal_Image		 = "R_A";
		private static readonly string Hover_Image		 = "R_B";
		private static readonly string Selected_Image	 = "R_C";
		private static readonly string Disabled_Image	 = "R_D";
		private static readonly string DownLevelNormalRight_Image = "R_E";
		private static readonly string DownLevelSelectedRight_Image = "R_F";
		private static readonly string LeftSide_Width	 = "R_G";
		private static readonly string RightSide_Width	 = "R_K";
		private static readonly string Shift_OfImages	 = "R_L";
		private static readonly string Fill_Style		 = "R_M";

		// default values
		private static readonly int Def_Size = 5;
		/// <summary>
		/// This default and Def_Size must match the DefaultValue attributes and the checks in
		/// HasData.
		/// </summary>
		private static readonly RoundedImageStyle Def_Style = RoundedImageStyle.None;

		internal System.Web.UI.StateBag viewState;
		internal RenderProps owner;
		internal bool isTrackingViewState = false;

		/// <summary>
		/// RoundedImage C'tor
		/// </summary>
		public RoundedImage() {}

		/// <summary>
		/// Internal RoundedImage constructor
		/// </summary>
		internal RoundedImage(RenderProps owner) {
			this.owner = owner;
			// This follows the owner's tracking state, so an image created after tracking began
			// still records its changes.
			if ( owner.IsTrackingViewState ) {
				((IStateManager)this).TrackViewState();
			}
		}

		// Normal image
		/// <summary>
		/// The URL of an image file to display in the tab when displayed normally.
		/// </summary>
		[
		LocalizedDescription("LD_RoundedImage_P_NormalImage")
		,Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(UITypeEditor))
		,NotifyParentProperty(true)
		,DefaultValue("")
		]
		public string NormalImage {
			get {
				return StyleHelper.GetProp(this.ViewState, Normal_Image, string.Empty);
			}
			set {
				StyleHelper.SetProp(this.ViewState, Normal_Image, value, string.Empty);
			}
		}

		// Hover image
		/// <summary>
		/// The URL of an image file to display in the tab when the mouse pointer hovers over the image.
		/// </summary>
		[
		LocalizedDescription("LD_RoundedImage_P_HoverImage")
		,Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(UITypeEditor))
		,NotifyParentProperty(true)
		,DefaultValue("")
		]
		public string HoverImage {
			get {
				return StyleHelper.GetProp(this.ViewState, Hover_Image, string.Empty);
			}
			set {
				StyleHelper.SetProp(this.ViewState, Hover_Image, value, string.Empty);
			}
		}

		// Selected image
		/// <summary>
		/// The URL of an image file to display in the tab when the corresponding tab is selected.
		/// </summary>
		[
		LocalizedDescription("LD_RoundedImage_P_SelectedImage")
		,Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(UITypeEditor))
		,NotifyParentProperty(true)
		,DefaultValue("")
		]
		public string SelectedImage {
			get {
				return StyleHelper.GetProp(this.ViewState, Selected_Image, string.Empty);
			}
			set {
				StyleHelper.SetProp(this.ViewState, Selected_Image, value, string.Empty);
			}
		}

		/// <summary>
		/// The URL of an image file to display in the tab when the corresponding tab is disabled.
		/// </summary>
		[
		LocalizedDescription("LD_RoundedImage_P_DisabledImage")
		,Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(UITypeEditor))
		,NotifyParentProperty(true)
		,DefaultValue("")
		]
		public string DisabledImage {
			get {
				return StyleHelper.GetProp(this.ViewState, Disabled_Image, string.Empty);
			}
			set {
				StyleHelper.SetProp(this.ViewState, Disabled_Image, value, string.Empty);
			}
		}
		/// <summary>
		/// DownLevel normal right Image
		/// </summary>
		[
		LocalizedDescription("LD_RoundedImage_P_DownLevelNormalRightImage")
		,Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(UITypeEditor))
		,NotifyParentProperty(true)
		,DefaultValue("")
		]
		public string DownLevelNormalRightImage {
			get {
				return StyleHelper.GetProp(this.ViewState, DownLevelNormalRight_Image, string.Empty);
			}
			set {
				StyleHelper.SetProp(this.ViewState, DownLevelNormalRight_Image, value, string.Empty);
			}
		}

		// downLevel selected right Image
		/// <summary>
		/// The URL of a imahe file to display in the tab when the tab is selected.
		/// </summary>
		[
		LocalizedDescription("LD_RoundedImage_P_DownLevelSelectedRightImage")
		,Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(UITypeEditor))
		,NotifyParentProperty(true)
		,DefaultValue("")
		]
		public string DownLevelSelectedRightImage {
			get {
				return StyleHelper.GetProp(this.ViewState, DownLevelSelectedRight_Image, string.Empty);
			}
			set {
				StyleHelper.SetProp(this.ViewState, DownLevelSelectedRight_Image, value, string.Empty);
			}
		}

		// left Side width
		/// <summary>
		/// The width of the rounded edge image at the tab left end.
		/// </summary>
		[
		LocalizedDescription("LD_RoundedImage_P_LeftSideWidth")
		,NotifyParentProperty(true)
		,DefaultValue(5)
		]
		public int LeftSideWidth {
			get {
				return StyleHelper.GetProp(this.ViewState, LeftSide_Width, Def_Size);
			}
			set {
				StyleHelper.SetProp(this.ViewState, LeftSide_Width, value, Def_Size);
			}
		}

		// right Side width
		/// <summary>
		/// TThe width of the rounded edge image at the tab right end. 
		/// </summary>
		[
		LocalizedDescription("LD_RoundedImage_P_RightSideWidth")
		,NotifyParentProperty(true)
		,DefaultValue(5)
		]
		public int RightSideWidth {
			get {
				return StyleHelper.GetProp(this.ViewState, RightSide_Width, Def_Size);
			}
			set {
				StyleHelper.SetProp(this.ViewState, RightSide_Width, value, Def_Size);
			}
		}

		// shift width
		/// <summary>
		/// Corrects the position of rounded image regarding the separators between tabs. 
		/// </summary>
		[
		LocalizedDescription("LD_RoundedImage_P_ShiftOfImages")
		,NotifyParentProperty(true)
		,DefaultValue(0)
		]
		public int ShiftOfImages {
			get {
				return StyleHelper.GetProp(this.ViewState, Shift_OfImages, 0);
			}
			set {
				StyleHelper.SetProp(this.ViewState, Shift_OfImages, value, 0);
			}
		}

		/// <summary>
		/// Determines the fill of the tab between left and right images.
		/// </summary>
		[
		LocalizedDescription("LD_RoundedImage_P_FillCenter")
		,NotifyParentProperty(true)
		,DefaultValue(RoundedImageStyle.None)
		]
		public RoundedImageStyle FillStyle {
			get {
				return (RoundedImageStyle)StyleHelper.GetProp(this.ViewState, Fill_Style, (int)Def_Style);
			}
			set {
				StyleHelper.SetProp(this.ViewState, Fill_Style, (int)value, (int)Def_Style);
			}
		}

		/// <summary>
		/// Returns the name of the FillStyle image type.
		/// </summary>
		public override string ToString() {
			return this.FillStyle.ToString();
		}

		/// <summary>
		/// Resets properties to their default values. 
		/// </summary>
		public void Reset() {
			this.NormalImage = string.Empty;
			this.HoverImage = string.Empty;
			this.SelectedImage = string.Empty;
			this.DisabledImage = string.Empty;
			this.DownLevelNormalRightImage = string.Empty;
			this.DownLevelSelectedRightImage = string.Empty;
			this.LeftSideWidth = Def_Size;
			this.RightSideWidth = Def_Size;
			this.ShiftOfImages = 0;
			this.FillStyle = RoundedImage.Def_Style;
		}
		/// <summary>
		/// Copies the properties of a specified RoundedImage to this object. 
		/// </summary>
		public void CopyFrom(RoundedImage source) {
			// A null source resets every property to its default instead of throwing.
			if ( source == null ) {
				this.Reset();
				return;
			}
			this.NormalImage = source.NormalImage;
			this.HoverImage = source.HoverImage;
			this.SelectedImage = source.SelectedImage;
			this.DisabledImage = source.DisabledImage;
			this.DownLevelNormalRightImage = source.DownLevelNormalRightImage;
			this.DownLevelSelectedRightImage = source.DownLevelSelectedRightImage;
			this.LeftSideWidth = source.LeftSideWidth;
			this.RightSideWidth = source.RightSideWidth;
			this.ShiftOfImages = source.ShiftOfImages;
			this.FillStyle = source.FillStyle;
		}

		/// <summary>
		/// Indicates the RoundedImage has data
		/// </summary>
		internal static bool HasData(RoundedImage obj) {
			if ( obj == null ) {
				return false;
			}
			// ShiftOfImages is not checked, so a non-zero shift alone does not count as data.
			return obj.NormalImage.Length > 0 || obj.HoverImage.Length > 0 || obj.SelectedImage.Length > 0 ||
				obj.DisabledImage.Length > 0 ||
				obj.DownLevelNormalRightImage.Length > 0 ||  obj.DownLevelSelectedRightImage.Length > 0 ||
				obj.LeftSideWidth != RoundedImage.Def_Size ||
				obj.RightSideWidth != RoundedImage.Def_Size ||
				obj.FillStyle != RoundedImage.Def_Style;
		}

		/// <summary>
		/// Returns the string with the name of default images
		/// </summary>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		LocalizedDescription("LD_RoundedImage_P_DefaultImages")
		]
		public string DefaultImages {
			get {
				string first  = this.GetDefaultImage();
				// Example: a top, horizontal, LeftRightOnly strip gives "ig_tab_deftc", so second
				// is "ig_tab_deftr". Without 'c', for example "ig_tab_deft", second becomes
				// "ig_tab_deftr" by appending.
				string second = ( first.IndexOf('c') > 0 ?  first.Replace('c', 'r') : first + 'r' ); // c as corner
				// This yields four space-separated file names. For the top case without 'c' the
				// result is "ig_tab_deft1.gif ig_tab_deft2.gif ig_tab_deftr1.gif
				// ig_tab_deftr2.gif".
				return first + "1.gif " + first + "2.gif " + second + "1.gif " + second + "2.gif";
			}
		}

		internal string GetDefaultImage() {
			string image = "ig_tab_def";
			// Without an owner, for example from the public parameterless constructor, only the
			// base name "ig_tab_def" is returned.
			if ( this.owner != null ) {
				RoundedImageStyle fillStyle = this.FillStyle;
				TabOrientation orientation = this.owner.TabOrientation;

				// This relies on the enum order. Values up to BottomRight are horizontal, and of
				// those, values from BottomLeft on are bottom ('b') and the rest top ('t'). Larger
				// values below RightTop are left ('l'), and the rest right ('r').
				image += ( orientation <= TabOrientation.BottomRight ? 
					(orientation >= TabOrientation.BottomLeft  ? 'b' : 't') : 
					(orientation <  TabOrientation.RightTop    ? 'l' : 'r') );
				if ( this.owner.TextOrientation == TextOrientation.Vertical ) {
					image += 'v';
				}
				if ( fillStyle == RoundedImageStyle.LeftRightOnly ) {
					image += 'c';
				}
			}
			return image;
		}

		/// <summary>
		/// Returns the view state for a RoundedImage.
		/// </summary>
		internal System.Web.UI.StateBag ViewState {
			get {
				if ( this.viewState == null ) {
					// The bag is created lazily. If tracking has already begun, the new bag must
					// track too, or values set now would not be saved.
					this.viewState = new System.Web.UI.StateBag(false);
					if ( this.isTrackingViewState ) {
						((IStateManager)this.viewState).TrackViewState();
					}
				}
				return this.viewState;
			}
		}

		// Indicates if the view state is tracked.
		bool IStateManager.IsTrackingViewState {
			get {
				return this.isTrackingViewState;
			}
		}

		// Loads previosuly saved view state
		void IStateManager.LoadViewState(object savedState) {
			((IStateManager)this.ViewState).LoadViewState(savedState);
		}

		// Saves current state of the object
		object IStateManager.SaveViewState() {
			// Null is returned when no property was ever touched, which lets RenderProps trim this
			// slot.
			return ( this.viewState != null ? ((IStateManager)this.viewState).SaveViewState() : null );
		}

		// Activates state saving
		void IStateManager.TrackViewState() {
			// Repeated calls have no effect. A bag created later starts tracking through the
			// ViewState getter.
			if ( this.isTrackingViewState ) {
				return;
			}
			this.isTrackingViewState = true;
			if ( this.viewState != null ) {
				((IStateManager)this.viewState).TrackViewState();
			}
		}
	} // class RoundedImage
}
