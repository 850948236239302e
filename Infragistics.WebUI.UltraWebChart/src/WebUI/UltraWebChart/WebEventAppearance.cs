#region Using Directives
using System;
using System.ComponentModel;
using System.Drawing.Design;

using Infragistics.WebUI.Design;
#endregion Using Directives

namespace Infragistics.WebUI.UltraWebChart
{
	/// <summary>
	/// An appearance that controls the event settings of the Control.
	/// </summary>
	public class WebEventAppearance : Infragistics.UltraChart.Resources.Appearance.ChartAppearance
	{
		#region Variables
		/// <summary>
		/// The listeners hold client script handler text. The setters turn null into "", so the
		/// Length checks elsewhere never meet null.
		/// </summary>
		private String OverListener = "";
		private String OutListener = "";
		private String ClickListener = "";
		private String DrilledDownListener = "";
		private String CrosshairMoveListener = "";
		private String HideCrosshairListener = "";
		private String ShowCrosshairListener = "";
		private String HideTooltipListener = "";
		private String ShowTooltipListener = "";
		private String ChartScrollListener = "";
		#endregion Variables
		#region Constructors
		public WebEventAppearance()
		{

		}
		#endregion Constructors

		#region Properties
		/// <summary>
		/// Assembly-qualified editor type name, resolved by the designer from this string at design
		/// time.
		/// </summary>
		const string ClientSideEventEditor = "Infragistics.WebUI.Design.ClientSideEventEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.27, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";


		#region ClientOnMouseOver
		/// <summary>
		/// This sets up an event handler that will be attached to onmouseover. See the events documentation for the arguments.
		/// </summary>
		[
		ClientSideEventArguments("this_ref, row, column, value, row_label, column_label, evt_type, layer_id"),
		DefaultValue(""),
		LocalizedDescription("SR_147"),
		Editor(ClientSideEventEditor,typeof(System.Drawing.Design.UITypeEditor)),
		NotifyParentProperty(true) ]
		public String ClientOnMouseOver
		{
			get
			{
				return this.OverListener;
			}
			set
			{ 
				// Null is stored as "", the DefaultValue, so clearing a handler in the designer
				// equals resetting it.
				if ( value == null )
					value = "";
				this.OverListener = value;
			}
		}

		/// <summary>
		/// Internal method used by the property browser to
		/// query if the value was set.
		/// </summary>
		protected bool ShouldSerializeClientOnMouseOver()
		{
			// An empty string means no handler, which matches DefaultValue("").
			return (this.OverListener.Length > 0 );
		}

		/// <summary>
		/// Internal method for the property browser's reset context menu item.
		/// </summary>
		public void ResetClientOnMouseOver()
		{
			this.OverListener = "";
		}
		#endregion // ClientOnMouseOver

		#region ClientOnMouseOut
		/// <summary>
		/// This sets up an event handler that will be attached to onmouseout. See the events documentation for the arguments.
		/// </summary>
		[
		ClientSideEventArguments("this_ref, row, column, value, row_label, column_label, evt_type, layer_id"),
		DefaultValue(""),
		LocalizedDescription("SR_147"),
		Editor(ClientSideEventEditor,typeof(System.Drawing.Design.UITypeEditor)),
		NotifyParentProperty(true) ]
		public String ClientOnMouseOut
		{
			get
			{
				return this.OutListener;
			}
			set
			{ 
				if ( value == null )
					value = "";
				this.OutListener = value;
			}
		}

		/// <summary>
		/// Internal method used by the property browser to
		/// query if the value was set.
		/// </summary>
		protected bool ShouldSerializeClientOnMouseOut()
		{
			return (this.OutListener.Length > 0 );
		}

		/// <summary>
		/// Internal method for the property browser's reset context menu item.
		/// </summary>
		public void ResetClientOnMouseOut()
		{
			this.OutListener = "";
		}
		#endregion // ClientOnMouseOut

		#region ClientOnMouseClick
		/// <summary>
		/// This sets up an event handler that will be attached to onclick. See the events documentation for the arguments.
		/// </summary>
		[
		ClientSideEventArguments("this_ref, row, column, value, row_label, column_label, evt_type, layer_id"),
		DefaultValue(""),
		LocalizedDescription("SR_147"),
		Editor(ClientSideEventEditor,typeof(System.Drawing.Design.UITypeEditor)),
		NotifyParentProperty(true) ]
		public String ClientOnMouseClick
		{
			get
			{
				return this.ClickListener;
			}
			set
			{ 
				if ( value == null )
					value = "";
				this.ClickListener = value;
			}
		}

		/// <summary>
		/// Internal method used by the property browser to
		/// query if the value was set.
		/// </summary>
		protected bool ShouldSerializeClientOnMouseClick()
		{
			return (this.ClickListener.Length > 0 );
		}

		/// <summary>
		/// Internal method for the property browser's reset context menu item.
		/// </summary>
		public void ResetClientOnMouseClick()
		{
			this.ClickListener = "";
		}
		#endregion // ClientOnMouseClick

		#region ClientOnDrilledDown
		/// <summary>
		/// This sets up an event handler that will be attached to client events. See the events documentation for the arguments.
		/// </summary>
		[
		ClientSideEventArguments("this_ref, row, column, value, row_label, column_label, evt_type, layer_id"),
		DefaultValue(""),
		LocalizedDescription("SR_147"),
		Editor(ClientSideEventEditor,typeof(System.Drawing.Design.UITypeEditor)),
		NotifyParentProperty(true) ]
		public String ClientOnDrilledDown
		{
			get
			{
				return this.DrilledDownListener;
			}
			set
			{ 
				if ( value == null )
					value = "";
				this.DrilledDownListener = value;
			}
		}

		/// <summary>
		/// Internal method used by the property browser to
		/// query if the value was set.
		/// </summary>
		protected bool ShouldSerializeClientOnDrilledDown()
		{
			return (this.DrilledDownListener.Length > 0 );
		}

		/// <summary>
		/// Internal method for the property browser's reset context menu item.
		/// </summary>
		public void ResetClientOnDrilledDown()
		{
			this.DrilledDownListener = "";
		}
		#endregion // ClientOnDrilledDown
		#endregion Properties

		#region Methods
		public override string ToString() 
		{
			// Only the mouse over, out and click handlers are listed. The other handlers never
			// show in this summary.
			String res = "";

			res += (this.OverListener.Length > 0) ? "OVER(" + this.OverListener + ") " : "";
			res += (this.OutListener.Length > 0 ) ? "OUT(" + this.OutListener + ") " : "";
			res += (this.ClickListener.Length > 0 ) ? "CLICK(" + this.ClickListener + ") " : "";

			// With none of those three set, a localized placeholder string is shown instead.
			if ( res.Length < 1 ) 
			{
				res += Infragistics.WebUI.UltraWebChart.SR.GetString("SR_3");
			}

			return res;
		}

		/// <summary>
		/// Internal method used to determine whether the value has changed or not.
		/// </summary>
		public bool ShouldSerialize() 
		{
			// True if any handler is non-empty.
			return this.ShouldSerializeClientOnMouseClick()
				|| this.ShouldSerializeClientOnMouseOut()
				|| this.ShouldSerializeClientOnMouseOver()

					// internal 
					|| this.ShouldSerializeClientOnChartScroll()
					|| this.ShouldSerializeClientOnCrosshairMove()
					|| this.ShouldSerializeClientOnDrilledDown()
					|| this.ShouldSerializeClientOnHideCrosshair()
					|| this.ShouldSerializeClientOnHideTooltip()
					|| this.ShouldSerializeClientOnShowCrosshair()
					|| this.ShouldSerializeClientOnShowTooltip();
		}
		#endregion Methods

		// Internal Events
		#region ClientOnShowTooltip
		/// <summary>
		/// This sets up an event handler that will be attached to client events. See the events documentation for the arguments.
		/// </summary>
		[
		ClientSideEventArguments("text, tooltip_ref"),
		DefaultValue(""),
		LocalizedDescription("SR_147"),
		Editor(ClientSideEventEditor,typeof(System.Drawing.Design.UITypeEditor)),
		NotifyParentProperty(true) ]
		public String ClientOnShowTooltip
		{
			get
			{
				return this.ShowTooltipListener;
			}
			set
			{ 
				if ( value == null )
					value = "";
				this.ShowTooltipListener = value;
			}
		}

		/// <summary>
		/// Internal method used by the property browser to
		/// query if the value was set.
		/// </summary>
		protected bool ShouldSerializeClientOnShowTooltip()
		{
			return (this.ShowTooltipListener.Length > 0 );
		}

		/// <summary>
		/// Internal method for the property browser's reset context menu item.
		/// </summary>
		public void ResetClientOnShowTooltip()
		{
			this.ShowTooltipListener = "";
		}
		#endregion // ClientOnShowTooltip

		#region ClientOnHideTooltip
		/// <summary>
		/// This sets up an event handler that will be attached to client events. See the events documentation for the arguments.
		/// </summary>
		[
		ClientSideEventArguments("text, tooltip_ref"),
		DefaultValue(""),
		LocalizedDescription("SR_147"),
		Editor(ClientSideEventEditor,typeof(System.Drawing.Design.UITypeEditor)),
		NotifyParentProperty(true) ]
		public String ClientOnHideTooltip
		{
			get
			{
				return this.HideTooltipListener;
			}
			set
			{ 
				if ( value == null )
					value = "";
				this.HideTooltipListener = value;
			}
		}

		/// <summary>
		/// Internal method used by the property browser to
		/// query if the value was set.
		/// </summary>
		protected bool ShouldSerializeClientOnHideTooltip()
		{
			return (this.HideTooltipListener.Length > 0 );
		}

		/// <summary>
		/// Internal method for the property browser's reset context menu item.
		/// </summary>
		public void ResetClientOnHideTooltip()
		{
			this.HideTooltipListener = "";
		}
		#endregion // ClientOnHideTooltip

		#region ClientOnShowCrosshair
		/// <summary>
		/// This sets up an event handler that will be attached to client events. See the events documentation for the arguments.
		/// </summary>
		[
		ClientSideEventArguments("x, y"),
		DefaultValue(""),
		LocalizedDescription("SR_147"),
		Editor(ClientSideEventEditor,typeof(System.Drawing.Design.UITypeEditor)),
		NotifyParentProperty(true) ]
		public string ClientOnShowCrosshair
		{
			get
			{
				return this.ShowCrosshairListener;
			}
			set
			{ 
				if ( value == null )
					value = "";
				this.ShowCrosshairListener = value;
			}
		}

		/// <summary>
		/// Internal method used by the property browser to
		/// query if the value was set.
		/// </summary>
		protected bool ShouldSerializeClientOnShowCrosshair()
		{
			return (this.ShowCrosshairListener.Length > 0 );
		}

		/// <summary>
		/// Internal method for the property browser's reset context menu item.
		/// </summary>
		public void ResetClientOnShowCrosshair()
		{
			this.ShowCrosshairListener = "";
		}
		#endregion // ClientOnShowCrosshair

		#region ClientOnHideCrosshair
		/// <summary>
		/// This sets up an event handler that will be attached to client events. See the events documentation for the arguments.
		/// </summary>
		[
		ClientSideEventArguments("x, y"),
		DefaultValue(""),
		LocalizedDescription("SR_147"),
		Editor(ClientSideEventEditor,typeof(System.Drawing.Design.UITypeEditor)),
		NotifyParentProperty(true) ]
		public String ClientOnHideCrosshair
		{
			get
			{
				return this.HideCrosshairListener;
			}
			set
			{ 
				if ( value == null )
					value = "";
				this.HideCrosshairListener = value;
			}
		}

		/// <summary>
		/// Internal method used by the property browser to
		/// query if the value was set.
		/// </summary>
		protected bool ShouldSerializeClientOnHideCrosshair()
		{
			return (this.HideCrosshairListener.Length > 0 );
		}

		/// <summary>
		/// Internal method for the property browser's reset context menu item.
		/// </summary>
		public void ResetClientOnHideCrosshair()
		{
			this.HideCrosshairListener = "";
		}
		#endregion // ClientOnHideCrosshair

		#region ClientOnCrosshairMove
		/// <summary>
		/// This sets up an event handler that will be attached to client events. See the events documentation for the arguments.
		/// </summary>
		[
		ClientSideEventArguments("x, y"),
		DefaultValue(""),
		LocalizedDescription("SR_147"),
		Editor(ClientSideEventEditor,typeof(System.Drawing.Design.UITypeEditor)),
		NotifyParentProperty(true) ]
		public String ClientOnCrosshairMove
		{
			get
			{
				return this.CrosshairMoveListener;
			}
			set
			{ 
				if ( value == null )
					value = "";
				this.CrosshairMoveListener = value;
			}
		}

		/// <summary>
		/// Internal method used by the property browser to
		/// query if the value was set.
		/// </summary>
		protected bool ShouldSerializeClientOnCrosshairMove()
		{
			return (this.CrosshairMoveListener.Length > 0 );
		}

		/// <summary>
		/// Internal method for the property browser's reset context menu item.
		/// </summary>
		public void ResetClientOnCrosshairMove()
		{
			this.CrosshairMoveListener = "";
		}
		#endregion // ClientOnCrosshairMove

		#region ClientOnChartScroll		
		/// <summary>
		/// This sets up an event handler that will be attached to client events. See the events documentation for the arguments.
		/// </summary>
		[
		ClientSideEventArguments("oIGScrollBar"),
		DefaultValue(""),
		LocalizedDescription("SR_147"),
		Editor(ClientSideEventEditor,typeof(System.Drawing.Design.UITypeEditor)),
		NotifyParentProperty(true) ]
		public String ClientOnChartScroll
		{
			get
			{
				return this.ChartScrollListener;
			}
			set
			{ 
				if ( value == null )
					value = "";
				this.ChartScrollListener = value;
			}
		}

		/// <summary>
		/// Internal method used by the property browser to
		/// query if the value was set.
		/// </summary>
		protected bool ShouldSerializeClientOnChartScroll()
		{
			return (this.ChartScrollListener.Length > 0 );
		}

		/// <summary>
		/// Internal method for the property browser's reset context menu item.
		/// </summary>
		public void ResetClientOnChartScroll()
		{
			this.ChartScrollListener = "";
		}
		#endregion // ClientOnChartScroll
	}
}
