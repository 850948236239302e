using System.Web.UI;
using System.ComponentModel;
using System.Drawing.Design;
using Infragistics.WebUI.Design;

namespace Infragistics.WebUI.WebDropDown

{
	/// <summary>
	/// Encapsulate appearance Button Attributes
	/// </summary>
	public class DropButton : IStateManager
	{
		
		internal const string DefImageUp = "/ig_common/images/igsch_xpblueup.gif";
		internal const string DefImageDown = "/ig_common/images/igsch_xpbluedn.gif";

		private Shared.Style	style;			// style for the "Button" element
		private Shared.Style	hoverStyle;		// style for the "Button" element 
		private bool			isTrackingViewState = false;
		
		public DropButton() 
		{
			
		}
		


		/// <summary>
		/// Gets or sets the image URL1.
		/// </summary>
		/// <value>The image URL1.</value>
		[DefaultValue(DefImageUp)]
		[Editor(typeof(Design.FilePathUIEditor), typeof(UITypeEditor))]
		[NotifyParentProperty(true)]
		[LocalizedCategory("LC_Images")]	// category name is "Images"
		[LocalizedDescription("LD_DropButton_P_ImageUrl1")]	// "The initial image of the Drop Button."
		public string ImageUrl1
		{ 
			get 
			{ 
				if ( ViewState["ImageUrl1"] == null )
					return DefImageUp;
				else
					return (string)ViewState["ImageUrl1"];
			} 
			set 
			{ 
				ViewState["ImageUrl1"] = value;
				

				
			}
		}



		/// <summary>
		/// Gets or sets the image URL2.
		/// </summary>
		/// <value>The image URL2.</value>
		[DefaultValue(DefImageDown)]
		[Editor(typeof(Design.FilePathUIEditor), typeof(UITypeEditor))]
		[NotifyParentProperty(true)]
		[LocalizedCategory("LC_Images")]	// category name is "Images"
		[LocalizedDescription("LD_DropButton_P_ImageUrl2")]	// "The altered image of the Drop Button."
		public string ImageUrl2
		{ 
			get 
			{ 
				if ( ViewState["ImageUrl2"] == null )
					return DefImageDown;
				else
					return (string)ViewState["ImageUrl2"];
			} 
			set 
			{ 
				ViewState["ImageUrl2"] = value;

				
			}
		}

//---------------------------------------------------------------------------------------------------

// Style Properties
		/// <summary>
		/// Gets or sets the style.
		/// </summary>
		/// <value>The style.</value>
		[NotifyParentProperty(true)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Editor("Infragistics.WebUI.Design.StyleEditor, " + AssemblyRef.InfragisticsDesignAssemblyRef, typeof(System.Drawing.Design.UITypeEditor))]
		[LocalizedDescription("LD_DropButton_P_Style")]	// "Contains style attributes."
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DefaultValue(null)]
		public Shared.Style Style
		{
			get
			{ 
				if (style == null)
				{   
					style = new Shared.Style();
					if (this.IsTrackingViewState)
						((IStateManager)style).TrackViewState();
				}
				
				return style;
			}
			set
			{ 
                style = value;

                if (this.IsTrackingViewState && style != null)
                    ((IStateManager)style).TrackViewState();
             }
		}


        /// <summary>
        /// Gets or sets the hover style.
        /// </summary>
        /// <value>The hover style.</value>
        [Editor("Infragistics.WebUI.Design.StyleEditor, " + AssemblyRef.InfragisticsDesignAssemblyRef, typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [NotifyParentProperty(true)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DefaultValue(null)]
        [LocalizedDescription("LD_DropButton_P_HoverStyle")]	// "Contains HoverStyle attributes"
        public Shared.Style HoverStyle
        {
            get
            {
                if (hoverStyle == null)
                {
                    hoverStyle = new Shared.Style();
                    if (this.IsTrackingViewState)
                        ((IStateManager)hoverStyle).TrackViewState();
                }

                return hoverStyle;
            }
            set
            {
                hoverStyle = value;

                if (this.IsTrackingViewState && hoverStyle != null)
                    ((IStateManager)hoverStyle).TrackViewState();
            }
        }


		/// <summary>
		/// OverRide ToString
		/// </summary>
		/// <returns></returns>
		public override string ToString() 
		{
			return "";
		}




        #region ViewState Management

		/// <summary>
		/// Gets a value indicating whether this instance is tracking view state.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is tracking view state; otherwise, <c>false</c>.
		/// </value>
		protected bool IsTrackingViewState
		{
			get { return isTrackingViewState; }
			set { isTrackingViewState = value; }
		}

		/// <summary>
		/// Gets the view state.
		/// </summary>
		/// <value>The view state.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		protected StateBag ViewState 
		{
			get
			{
				if (_viewState == null) 
				{
					_viewState = new StateBag(false);
					if (IsTrackingViewState)
						((IStateManager)_viewState).TrackViewState();
				}
				return _viewState;
			}
		}

		StateBag _viewState=null;



		/// <summary>
		/// Sets the dirty.
		/// </summary>
		internal void SetDirty()
		{
			if (_viewState != null)
			{
				System.Collections.ICollection keys = _viewState.Keys;

				foreach (string k in keys)
				{
					_viewState.SetItemDirty(k, true);
				}
			}
		}



		#region  Implmentations of IStateManager


		bool IStateManager.IsTrackingViewState
		{
			get { return IsTrackingViewState; }
		}

		void IStateManager.LoadViewState(object savedState)
		{
			object[] state = null;
			if (savedState == null)
				return;
		
			state = (object[]) savedState;
			if (state[0] != null)
				((IStateManager) ViewState).LoadViewState(state[0]);
			if (state[1] != null)
				((IStateManager) Style).LoadViewState(state[1]);
			if (state[2] != null)
				((IStateManager) HoverStyle).LoadViewState( state[2]);
		}


		object IStateManager.SaveViewState()
		{
			object[] state = new object[3];
			if (_viewState != null) 
				 state[0] = ((IStateManager) _viewState).SaveViewState();
			if (style != null) 
				state[1] = ((IStateManager) Style).SaveViewState();
			if (hoverStyle != null) 
				state[2] = ((IStateManager) HoverStyle).SaveViewState();
			return state;
		}

		void IStateManager.TrackViewState()
		{
			IsTrackingViewState = true;
			if (_viewState != null) 
				((IStateManager) _viewState).TrackViewState();
			if (style != null)
				((IStateManager) Style).TrackViewState();
			if (hoverStyle != null)
				((IStateManager) HoverStyle).TrackViewState();
		}
		#endregion  // Implmentations of IStateManager


        #endregion  // ViewState Management


	}
}
