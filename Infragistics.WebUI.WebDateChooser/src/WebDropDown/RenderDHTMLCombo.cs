using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.WebDropDown
{
	/// <summary>
	/// Up-level (DHTML) output of a WebDropDown; the base of the date chooser's renderer.
	/// </summary>
	/// <remarks>
	/// <para>The client side is ig_webdropdown.js (rp.JavaScriptFileName), which the general script
	/// includes. The specific script defines two arrays per control, read by
	/// <c>new igdrp_combo(element, props)</c>:</para>
	/// <para><c>igdrp_&lt;Name&gt;_Props</c>, slots 0-10 (RenderComboProps): [0] UniqueID (the
	/// postback target; the hidden field is UniqueID + "_hidden"), [1] Editable, [2] ReadOnly,
	/// [3] AutoCloseUp, [4] ShowDropDown, [5] DropDownAlignment (0 Left, 1 Center, 2 Right),
	/// [6] PanelLayout (0 Auto, 1 Fixed), [7] HideDropDowns, [8] Enabled (booleans as script
	/// literals), [9] the drop button's image, [10] its pressed image. The date chooser adds
	/// slots 11-16.</para>
	/// <para><c>igdrp_&lt;Name&gt;_Events</c>: [handler, postback flag] pairs in the order
	/// InitializeCombo, BeforeDropDown, AfterDropDown, BeforeCloseUp, AfterCloseUp, EditKeyDown,
	/// EditKeyUp, ValueChanged, TextChanged, OnBlur (the date chooser writes the same order and
	/// adds InvalidDateEntered).</para>
	/// <para>Markup of a plain combo (VisitObjects): the hidden field, a table id=Name whose mouse
	/// events call igdrp_onmousedown/onmouseup/ondblclick/onmouseout/onmouseover(event, Name), a
	/// text input id=Name_input named UniqueID (the field LoadPostData reads), the drop button
	/// img id=Name_img, the hidden panel div id=Name_container, then the init script.</para>
	/// </remarks>
	internal class RenderDHTMLCombo : ComboRendererBase
	{
		public RenderDHTMLCombo(RenderProps rp) : base(rp)
		{
		}

		#region Scripts

		/// <summary>
		/// Includes the drop-down script file.
		/// </summary>
		public override string RenderGeneralJavaScript()
		{
			return "<script type=text/javascript src='" + rp.JavaScriptFileName + "'></script>" + newLine;
		}

		public override string RenderSpecificJavaScript()
		{
			StringBuilder sb = new StringBuilder(256);
			sb.Append("<script type=\"text/javascript\"><!--\n");
			sb.Append(this.RenderComboProps());
			sb.Append(this.RenderComboEvents());
			sb.Append(" --></script>");
			return sb.ToString();
		}

		/// <summary>
		/// Writes "igdrp_&lt;Name&gt;_Props=[...];" with slots 0-10 (see the class remarks).
		/// </summary>
		public string RenderComboProps()
		{
			StringBuilder sb = new StringBuilder(256);
			sb.Append("igdrp_" + rp.Name + "_Props=[");
			sb.Append(JsString(rp.UniqueID) + ",");
			sb.Append(JsBool(rp.Editable) + ",");
			sb.Append(JsBool(rp.ReadOnly) + ",");
			sb.Append(JsBool(rp.AutoCloseUp) + ",");
			sb.Append(JsBool(rp.ShowDropDown) + ",");
			sb.Append(((int)rp.DropDownAlignment).ToString() + ",");
			sb.Append(((int)rp.PanelLayout).ToString() + ",");
			sb.Append(JsBool(rp.HideDropDowns) + ",");
			sb.Append(JsBool(rp.combo.Enabled) + ",");
			sb.Append(JsString(this.ImagePath(rp.DropButton.ImageUrl1)) + ",");
			sb.Append(JsString(this.ImagePath(rp.DropButton.ImageUrl2)));
			sb.Append("];\n");
			return sb.ToString();
		}

		/// <summary>
		/// The event array of a plain combo; it has no postback flags and no OnBlur handler.
		/// </summary>
		protected string RenderComboEvents()
		{
			ClientSideEvents e = rp.ClientSideEvents;
			string[] handlers = { e.InitializeCombo, e.BeforeDropDown, e.AfterDropDown, e.BeforeCloseUp, e.AfterCloseUp,
									e.EditKeyDown, e.EditKeyUp, e.ValueChanged, e.TextChanged, "" };
			StringBuilder sb = new StringBuilder("igdrp_" + rp.Name + "_Events = [");
			for (int i = 0; i < handlers.Length; i++)
			{
				if (i > 0)
					sb.Append(",");
				sb.Append("[" + JsString(handlers[i]) + ",0]");
			}
			sb.Append("];\n");
			return sb.ToString();
		}

		private static string JsBool(bool b)
		{
			return b ? "true" : "false";
		}

		/// <summary>
		/// A quoted script string (null as ""; "&lt;" escaped, so no text ends the script block);
		/// the calendar writes its strings with it too.
		/// </summary>
		internal static string JsString(string s)
		{
			if (s == null)
				s = "";
			return "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n").Replace("<", "\\u003c") + "\"";
		}

		#endregion

		#region Markup

		/// <summary>
		/// Writes an event attribute into the open tag: htmlEvent="jsFunc(event,'name')".
		/// </summary>
		public void addClientSideEvent(string htmlEvent, string jsFunc, string name)
		{
			this.w(" " + htmlEvent + "=\"" + jsFunc + "(event,'" + name + "')\"");
		}

		/// <summary>
		/// The markup of a plain combo; its scripts are registered by WebDropDown.OnPreRender.
		/// </summary>
		public override void VisitObjects(HtmlTextWriter output)
		{
			this.writeHiddenDataField();
			this.wl();

			this.w("<table id='" + rp.Name + "' cellpadding=0 cellspacing=0" + (rp.combo.Enabled ? "" : " disabled"));
			this.addClientSideEvent("onmousedown", "igdrp_onmousedown", rp.Name);
			this.addClientSideEvent("onmouseup", "igdrp_onmouseup", rp.Name);
			this.addClientSideEvent("ondblclick", "igdrp_ondblclick", rp.Name);
			this.addClientSideEvent("onmouseout", "igdrp_onmouseout", rp.Name);
			this.addClientSideEvent("onmouseover", "igdrp_onmouseover", rp.Name);
			this.wl(" style='" + writeStyles(rp.Style) + "'>");

			this.wl("<tr valign=middle><td style='width:100%;'>");
			this.w("<input type=text id='" + rp.Name + "_input' name='" + rp.UniqueID + "' value='"
				+ HttpUtility.HtmlAttributeEncode(rp.Text).Replace("'", "&#39;") + "'"
				+ ((rp.Editable && !rp.ReadOnly) ? "" : " readonly"));
			if (!rp.Editable)
			{
				this.addClientSideEvent("onselectstart", "igdrp_cancelSelection", rp.Name);
				this.addClientSideEvent("onselect", "igdrp_cancelSelection", rp.Name);
			}
			this.wl(" style='border-style:none;width:100%;" + writeStyles(rp.EditStyle) + "'></td>");
			this.wl("<td valign='middle' align='right'><img id='" + rp.Name + "_img' align='absmiddle' src='"
				+ this.ImagePath(rp.DropButton.ImageUrl1) + "'></td></tr>");
			this.wl("</table>");

			this.w("<div id='" + rp.Name + "_container' style='z-index:10000;position:absolute;" + writeStyles(rp.PanelStyle));
			if (!rp._showDesignTimeDropDown)
				this.w("display:none;visibility:hidden;");
			this.wl("'>");
			if (rp.combo._panel != null)
				rp.combo._panel.RenderControl(output);
			this.wl("</div>");

			this.wl("<script type='text/javascript'><!--");
			this.wl("var o" + rp.Name + " = new igdrp_combo(ig_csom.getElementById('" + rp.Name + "'), igdrp_" + rp.Name + "_Props);");
			this.wl("igdrp_comboState['" + rp.Name + "'] = o" + rp.Name + ";");
			this.wl("ig_fireEvent(o" + rp.Name + ", o" + rp.Name + ".Events.InitializeCombo[0], o" + rp.Name + ", '" + rp.Name + "');");
			this.wl("igdrp_initialize();");
			this.wl("//--></script>");
		}

		#endregion
	}
}
