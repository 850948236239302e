/*
 * Renders the client-side markup and script for a date chooser built on the drop-down combo
 * renderer. RenderGeneralJavaScript emits the shared script: a script include and the client
 * constructor igdc_dateChooser, which extends igdrp_combo with a masked date editor and keeps a
 * linked calendar in step. RenderSpecificJavaScript emits per-instance globals (Props slots 11 to
 * 16, an Events array and a DateFormatInfo array) that the constructor reads by position.
 * VisitObjects writes those globals first. RenderDateChooser then writes the CSS classes, the
 * table holding the input and button, the drop-down div, and finally the script that calls
 * igdc_initDateChooser. That script reads the globals through eval, so it must come after them.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.ComponentModel.Design;
using Infragistics.WebUI.Shared;
using Infragistics.WebUI.WebSchedule.Util;
using Infragistics.WebUI.WebDropDown;
using System.Text;

namespace Infragistics.WebUI.WebSchedule
{
	/// <summary>
	/// Built from the chooser's DropDown.rp, so every rp member (Name, Editable, DropButton, combo,
	/// PanelStyle) refers to the wrapped drop-down. dateChooser supplies the value, limits, styles
	/// and events.
	/// </summary>
	internal class RenderUpLevelDateChooser : RenderDHTMLCombo
	{
		WebDateChooser dateChooser;
		public RenderUpLevelDateChooser( WebDateChooser dateChooser):base(dateChooser.DropDown.rp)
		{
			this.dateChooser = dateChooser;
		}

		/// <summary>
		/// Returns the shared script as a string rather than writing it. The string holds a script
		/// include of rp.JavaScriptFileName and the two client functions.
		/// </summary>
		public override string RenderGeneralJavaScript()
		{
			StringBuilder sb = new StringBuilder(512);
			sb.Append(" ");
			sb.Append(newLine);
			String jscriptName = this.rp.JavaScriptFileName;
			sb.Append("<script type=text/javascript src='" + jscriptName + "'></script>\n");
			sb.Append("<script type=text/javascript>\n");
			// igdrp_combo.apply runs first so that base members such as inputBox, Events,
			// updateValue and stateNode exist before the lines below wrap or replace them.
			sb.Append("\nfunction igdc_dateChooser(_dcElement,dcProps)\n");
			sb.Append("{\n");
			
			sb.Append("\tigdrp_combo.apply(this,[_dcElement,dcProps]);\n");
			// Slots 11 to 13 hold [year, month, day] arrays with a 1-based month, while JavaScript
			// months are 0-based, hence the -1: a month of "12" becomes 11, which is December.
			// Slot 11 may be null, which leaves val null (no date). Slots 12 and 13 are always
			// written as arrays.
			sb.Append("\tvar dateParts=dcProps[11];\n");
			sb.Append("\tvar val=null;\n");
			sb.Append("\tif(dateParts!=null){\n");
			sb.Append("\t\tval=new Date(dateParts[0],dateParts[1]-1,dateParts[2]);\n");
			sb.Append("\t}\n");
			sb.Append("\tdateParts=dcProps[12];\n");
			sb.Append("\tvar minDate=new Date(dateParts[0],dateParts[1]-1,dateParts[2]);\n");
			sb.Append("\tdateParts=dcProps[13];\n");
			sb.Append("\tvar maxDate=new Date(dateParts[0],dateParts[1]-1,dateParts[2]);\n");
			// The array name is built from the combo id, so eval reads the
			// igdrp_<Name>_DateFormatInfo global written by RenderDateFormatInfoProps.
			sb.Append("\tvar DateFormatInfo=new ig_DateFormatInfo(eval(\"igdrp_\"+this.Id+\"_DateFormatInfo\"));\n");
			//store the old updateValue function
			sb.Append("\tthis.oldUpdateValue=this.updateValue;\n");
			//create an updateValue function to update the displayvalue of the editor when updateValue is called
			sb.Append("\tthis.updateValue=function(text,fireEvt){\n");
			// The wrapper replaces the incoming text with the editor's date as "year,month,day"
			// (1-based month), so the base combo stores a culture-independent value. When the
			// editor has no date, the text passes through unchanged.
			sb.Append("\tvar date=this.editor.getDate();\n");
			sb.Append("\tif(date!=null)text=date.getFullYear()+','+(date.getMonth()+1)+','+date.getDate();\n");			
			sb.Append("\tif(this.oldUpdateValue)this.oldUpdateValue(text,fireEvt);\n");
			sb.Append("\t}\n");

			// Slot 15 is the numeric Format value written as a string; the loose == makes "0"
			// equal 0, so 0 gives false and any other value gives true.
			sb.Append("\tthis.editor=new igmask_date(this.inputBox, DateFormatInfo,val, (dcProps[15]==0?false:true));\n");
			sb.Append("\tthis.editor.setMaxValue(maxDate);\n");
			sb.Append("\tthis.editor.setMinValue(minDate);\n");
			sb.Append("\tthis.editor.setNullText(dcProps[14]);\n");
			// Setting parent before the handlers are attached lets handlers that receive the
			// editor, such as onInvalidValue, reach the combo.
			sb.Append("\tthis.editor.parent=this;\n");
			sb.Append("\tthis.editor.addEventHandler('keyDown',this.onKeyDown);\n");
			sb.Append("\tthis.editor.addEventHandler('keyup',this.onKeyUp);\n");
			sb.Append("\tthis.editor.addEventHandler('blur',this.onBlur);\n");
			sb.Append("\tthis.editor.addEventHandler('focus',this.onFocus);\n");
			
			sb.Append("\tthis.getAllowNull=function(){return this.editor.allowNull;}\n");
			sb.Append("\tthis.setAllowNull=function(bAllowNull){this.editor.allowNull=bAllowNull;}\n");
			// Slot 16 is "true" or "false" from AllowNull.ToString().ToLower(), and eval turns it
			// into a boolean.
			sb.Append("\tthis.editor.allowNull=eval(dcProps[16]);\n");

			
			sb.Append("\tthis.onInvalidValue=function(oEditor,value,oEvent,oEventArgs){\n");
			sb.Append("\tvar oCombo=oEditor.parent;\n");
			sb.Append("\tif(oCombo)ig_fireEvent(oCombo, oCombo.Events.InvalidDateEntered[0],oEventArgs,oEvent);\n");
			sb.Append("\t}\n");
            
			// Slot 10 is the last pair written by RenderClientSideEvents (InvalidDateEntered). The
			// client indexes must match that server-side order.
			sb.Append("\tthis.Events.InvalidDateEntered=this.Events.eventArray[10];\n");
			sb.Append("\tthis.editor.addEventHandler('invalidvalue',this.onInvalidValue);\n");
			


			// setMaxDate and setMinDate update three places: the editor range, the linked calendar
			// if any, and the state node ("year,month,day" or 'null'). updatePostField then
			// carries the new limit into the posted data.
			sb.Append("\tthis.setMaxDate=function(date){\n");
			sb.Append("\t\tthis.editor.setMaxValue(date);\n");
			sb.Append("\t\tif(this.Calendar)this.Calendar.MaxDate=date;\n");
			sb.Append("\t\tvar text;\n");
			sb.Append("\t\ttext=date!=null?date.getFullYear()+','+(date.getMonth()+1)+','+date.getDate():'null';\n");
			sb.Append("\t\tig_ClientState.setPropertyValue(this.stateNode,\"MaxDate\",text);\n");
			sb.Append("\t\tthis.updatePostField();\n");
			sb.Append("\t}\n");
			sb.Append("\tthis.getMaxDate=function(){\n");
			sb.Append("\t\treturn this.editor.getMaxValue();\n");			
			sb.Append("\t}\n");
			sb.Append("\tthis.setMinDate=function(date){\n");
			sb.Append("\t\tthis.editor.setMinValue(date);\n");
			sb.Append("\t\tif(this.Calendar)this.Calendar.MinDate=date;\n");
			sb.Append("\t\tvar text;\n");
			sb.Append("\t\ttext=date!=null?date.getFullYear()+','+(date.getMonth()+1)+','+date.getDate():'null';\n");
			sb.Append("\t\tig_ClientState.setPropertyValue(this.stateNode,\"MinDate\",text);\n");
			sb.Append("\t\tthis.updatePostField();\n");
			sb.Append("\t}\n");
			sb.Append("\tthis.getMinDate=function(){\n");
			sb.Append("\t\treturn this.editor.getMinValue();\n");
			sb.Append("\t}\n");
			sb.Append("\tthis.getNullDateLabel=function(){return this.editor.getNullText();}\n");
			sb.Append("\tthis.setNullDateLabel=function(text){\n");
			sb.Append("\t\tthis.editor.setNullText(text);\n");
			sb.Append("\t\tig_ClientState.setPropertyValue(this.stateNode,\"NullDateLabel\",text);\n");
			sb.Append("\t}\n");
			sb.Append("\tthis.showCalendar=function(){\n");
			sb.Append("\t\tthis.setDropDownVisible(true);\n");
			sb.Append("\t}\n");
			sb.Append("\tthis.hideCalendar=function(){\n");
			sb.Append("\t\tthis.setDropDownVisible(false);\n");
			sb.Append("\t}\n");
			
			// The base show function is saved before being replaced so the override can still call
			// it. When opening, the calendar is first synced to the editor's date, then the base
			// runs with the calendar element as a third argument.
			sb.Append("\tthis.oldShowFunction=this.setDropDownVisible;\n");
			sb.Append("\tthis.setDropDownVisible=function(show,setFocus){\n");
			sb.Append("\t\tif(this.Calendar!=null&&show)this.Calendar.setSelectedDate(this.getValue());\n");
			// A custom calendar leaves Calendar null; the drop-down is then shown without its element.
			sb.Append("\t\tthis.oldShowFunction(show,setFocus,this.Calendar!=null?this.Calendar.element:null);\n");
			sb.Append("\t}\n");
			
			
			// renderInitialization wires this as the calendar's onValueChanged. It sets the value,
			// closes the drop-down only if AutoCloseUp is on and it is open, and returns focus to
			// the top when the combo is not editable or auto close-up is on.
			sb.Append("\tthis.onDateSelected=function(cal,date){\n");
			sb.Append("\t\tthis.setValue(date,true);\n");
			sb.Append("\t\tif(this.getAutoCloseUp()==true&&this.isDropDownVisible())this.setDropDownVisible(false,true);\n");
			sb.Append("\t\tif(!this.isEditable()||this.getAutoCloseUp()==true){\n");
			sb.Append("\t\t\tthis.setFocusTop();\n");
			sb.Append("\t\t}\n");
			sb.Append("\t}\n");

			// The flag is negated before it reaches updateValue's fireEvt parameter;
			// onDateSelected passes true, so updateValue receives false.
			sb.Append("\tthis.setValue=function(date,fireEvent){\n");
			sb.Append("\t\tthis.editor.setDate(date);\n");
			sb.Append("\t\tthis.updateValue(this.editor.getText(),!fireEvent);\n");
			sb.Append("\t}\n");

			sb.Append("\tthis.getValue=function(){\n");
			sb.Append("\t\treturn this.editor.getDate();\n");
			sb.Append("\t}\n");
								   			
			// Aliases the base InitializeCombo entry, which is slot 0 of the events array, where
			// InitializeDateChooser's handler is written.
			sb.Append("\tthis.Events.InitializeDateChooser=this.Events.InitializeCombo;\n");
			sb.Append("}\n");
			// Builds the client object from the element and its Props global, registers it in
			// igdrp_comboState under its id, fires InitializeDateChooser, and only then sets
			// Loaded.
			sb.Append("function igdc_initDateChooser(comboId){\n");
			sb.Append("\tvar comboElement = ig_csom.getElementById(comboId);\n");
			sb.Append("\tvar oCombo = new igdc_dateChooser(comboElement,eval(\"igdrp_\"+comboId+\"_Props\"));\n");
			sb.Append("\tigdrp_comboState[comboId] = oCombo;\n");
			sb.Append("\tig_fireEvent(oCombo, oCombo.Events.InitializeDateChooser[0], oCombo, comboId);\n");
			sb.Append("\toCombo.Loaded = true;\n");
			sb.Append("\treturn oCombo;\n");
			sb.Append("}\n");
			sb.Append("</script>");
			sb.Append(newLine);
			#region Trial License
			// In demo mode an extra script block raising an alert is appended after the shared
			// script.
			if(rp.demo)
			{
				sb.Append("<script type=\"text/javascript\">" + newLine);
				sb.Append("\talert(\"WebDropDown Trial Version.  Copyright 2003, Infragistics, Inc.  All rights reserved.\");");
				sb.Append("</script>");
			}
			#endregion
			return sb.ToString();
		}


		/// <summary>
		/// RenderComboProps creates igdrp_&lt;Name&gt;_Props first; the assignments that follow
		/// extend it at slots 11 to 16, so they must come after it. The events and format-info
		/// globals follow in the same block.
		/// </summary>
		public override string RenderSpecificJavaScript()
		{
			StringBuilder sb = new StringBuilder(256);
			sb.Append("<script type=\"text/javascript\"><!--");
			sb.Append("\n");
			sb.Append(this.RenderComboProps());

			sb.Append("\nigdrp_" + rp.Name + "_Props[11]=");
			// Value is an object; only a DateTime produces an array. Null or any other type writes
			// null, which the client constructor treats as no date.
			if (this.dateChooser.Value != null && this.dateChooser.Value is DateTime)
				sb.Append(this.RenderStringArray(DateUtil.ConvertDateToStringArray((DateTime)this.dateChooser.Value)) + ";\n");
			else
				sb.Append("null;\n");

			sb.Append("\nigdrp_" + rp.Name + "_Props[12]=");
			sb.Append(this.RenderStringArray(DateUtil.ConvertDateToStringArray(this.dateChooser.MinDate)) + ";\n");

			sb.Append("\nigdrp_" + rp.Name + "_Props[13]=");
			sb.Append(this.RenderStringArray(DateUtil.ConvertDateToStringArray(this.dateChooser.MaxDate)) + ";\n");
			
			// The label goes through JsString, while slots 15 and 16 are written as quoted strings
			// that the client converts itself.
			sb.AppendFormat("\nigdrp_" + rp.Name + "_Props[14]={0};\n",
				JsString(this.dateChooser.NullDateLabel));

			sb.AppendFormat("\nigdrp_" + rp.Name + "_Props[15]=\"{0}\";\n",
				((int)this.dateChooser.Format).ToString());

			sb.AppendFormat("\nigdrp_" + rp.Name + "_Props[16]=\"{0}\";\n",
				this.dateChooser.AllowNull.ToString().ToLower());
			
			sb.Append(RenderClientSideEvents());
			sb.Append(RenderDateFormatInfoProps());
			sb.Append(" --></script>");
			
			return sb.ToString();
		}

		/// <summary>
		/// Serializes the current culture's names and patterns as a positional array: four name
		/// arrays, then fourteen strings from FullDateTimePattern to TimeSeparator, in the fixed
		/// order passed to ig_DateFormatInfo. In .NET the month name arrays have 13 entries, the
		/// last empty for 12-month calendars, so those arrays carry 13 items.
		/// </summary>
		protected string RenderDateFormatInfoProps()
		{
			DateTimeFormatInfo info = DateTimeFormatInfo.CurrentInfo;
			StringBuilder sb = new StringBuilder();
			
			sb.Append("igdrp_" + rp.Name + "_DateFormatInfo = [");
			sb.Append(this.RenderStringArray(info.DayNames));
			sb.Append(",");
			sb.Append(this.RenderStringArray(info.AbbreviatedDayNames));
			sb.Append(",");
			sb.Append(this.RenderStringArray(info.MonthNames));
			sb.Append(",");
			sb.Append(this.RenderStringArray(info.AbbreviatedMonthNames));
			sb.Append(",");
			sb.AppendFormat("\"{0}\",",info.FullDateTimePattern);
			sb.AppendFormat("\"{0}\",",info.LongDatePattern);
			sb.AppendFormat("\"{0}\",",info.LongTimePattern);
			sb.AppendFormat("\"{0}\",",info.MonthDayPattern);
			sb.AppendFormat("\"{0}\",",info.RFC1123Pattern);
			sb.AppendFormat("\"{0}\",",info.ShortDatePattern);
			sb.AppendFormat("\"{0}\",",info.ShortTimePattern);
			sb.AppendFormat("\"{0}\",",info.SortableDateTimePattern);
			sb.AppendFormat("\"{0}\",",info.UniversalSortableDateTimePattern);
			sb.AppendFormat("\"{0}\",",info.YearMonthPattern);
			sb.AppendFormat("\"{0}\",",info.AMDesignator);
			sb.AppendFormat("\"{0}\",",info.PMDesignator);
			sb.AppendFormat("\"{0}\",",info.DateSeparator);
			sb.AppendFormat("\"{0}\",",info.TimeSeparator);
			sb.Append("];\n");
			return sb.ToString();
		}
		/// <summary>
		/// Each element is written as-is between double quotes with commas between, so {"a","b"}
		/// becomes ["a","b"] and an empty array becomes []. A null array throws at array.Length.
		/// </summary>
		private string RenderStringArray(string[] array)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("[");
			for(int x=0;x<array.Length;x++)
			{
				sb.AppendFormat("\"{0}\"",array[x]);
				if((x<array.Length-1))sb.Append(",");
			}
			sb.Append("]");
			return sb.ToString();
		}

		
		/// <summary>
		/// Writes eleven [handler, flag] pairs; the client looks handlers up by position (0 is
		/// InitializeDateChooser, 10 is InvalidDateEntered). Only ValueChanged takes its flag from
		/// AutoPostBack; every other pair has 0.
		/// </summary>
		protected String RenderClientSideEvents()
		{
			
			StringBuilder sb = new StringBuilder();
            
			sb.Append("igdrp_" + rp.Name + "_Events = [\n");

			sb.Append("[\"" + dateChooser.ClientSideEvents.InitializeDateChooser +"\",0],");
			sb.Append("[\"" + dateChooser.ClientSideEvents.BeforeDropDown +"\",0],");
			sb.Append("[\"" + dateChooser.ClientSideEvents.AfterDropDown +"\",0],");
			sb.Append("[\"" + dateChooser.ClientSideEvents.BeforeCloseUp +"\",0],");
			sb.Append("[\"" + dateChooser.ClientSideEvents.AfterCloseUp +"\",0],");
			sb.Append("[\"" + dateChooser.ClientSideEvents.EditKeyDown +"\",0],");
			sb.Append("[\"" + dateChooser.ClientSideEvents.EditKeyUp +"\",0],");
			sb.Append("[\"" + dateChooser.ClientSideEvents.ValueChanged +"\"," + (dateChooser.AutoPostBack.ValueChanged ? "1" : "0") + "],");
			sb.Append("[\"" + dateChooser.ClientSideEvents.TextChanged +"\",0],");
			sb.Append("[\"" + dateChooser.ClientSideEvents.OnBlur +"\",0],");
			sb.Append("[\"" + dateChooser.ClientSideEvents.InvalidDateEntered +"\",0]");
			sb.Append("];\r\n");
			return sb.ToString();
		}

		/// <summary>
		/// The per-instance script is written before the markup so that the globals exist when the
		/// init script at the end of RenderDateChooser runs.
		/// </summary>
		public override void VisitObjects(HtmlTextWriter o)
		{
			this.wl(this.RenderSpecificJavaScript());
			this.RenderDateChooser(o);
		}

		/// <summary>
		/// Writes, in order: the CSS classes, the hidden data field, the table with input and
		/// button, the absolutely positioned drop-down div holding the combo panel, and the init
		/// script.
		/// </summary>
		public void RenderDateChooser(HtmlTextWriter output)
		{
			this.WriteStyles();
			this.writeHiddenDataField();		
			
			//TABLE TAG
			this.wf("<table id='" + rp.Name + "' cellpadding=0 cellspacing=0 {0}", dateChooser.Enabled ? "" : "disabled ");
			this.addClientSideEvent("onmousedown","igdrp_onmousedown",this.rp.Name);
			this.addClientSideEvent("onmouseup","igdrp_onmouseup",this.rp.Name);
			this.addClientSideEvent("ondblclick","igdrp_ondblclick",this.rp.Name);
			this.addClientSideEvent("onmouseout","igdrp_onmouseout",this.rp.Name);
			this.addClientSideEvent("onmouseover","igdrp_onmouseover",this.rp.Name);

			String controlCssClass = dateChooser.CssClass;
			// A custom CssClass wins; otherwise the generated <Name>cntrl class from WriteStyles
			// is used.
			this.w(" class='" + ((controlCssClass!=null && controlCssClass.Length > 0) ? controlCssClass : rp.Name + "cntrl") + "'");
			this.w(" style='");
			// Inline ControlStyle is written only at design time or with a custom CssClass;
			// otherwise the generated class already carries it. The 120px default width is applied
			// only for this write and then reset to Unit.Empty, so the control's own style is left
			// unchanged.
			if((dateChooser.Site != null && dateChooser.Site.DesignMode)||(controlCssClass!=null && controlCssClass.Length>0))
			{
				bool setDefaultWidth = false;
				if(dateChooser.ControlStyle.Width.IsEmpty)
				{
					setDefaultWidth = true;
					dateChooser.ControlStyle.Width = Unit.Pixel(120);
				}
				this.w(writeStyles(dateChooser.ControlStyle));
				if(setDefaultWidth)
				{
					dateChooser.ControlStyle.Width = Unit.Empty;
				}
			}
			if(dateChooser.Attributes.CssStyle != null)
			{
				foreach(string key in dateChooser.Attributes.CssStyle.Keys)
				{
					string value = dateChooser.Attributes.CssStyle[key];
					if(key.ToLower(CultureInfo.InvariantCulture) == "height")
					{
						// Pixel heights under 22 are written as 22px so the button image still fits.
						Unit height = Unit.Parse(value);
						if(height.Type == UnitType.Pixel && height.Value < 22)
							value = "22px";
					}
					// An empty width value parses as Unit.Empty and is written as 120px.
					if(key.ToLower(CultureInfo.InvariantCulture) == "width")
					{
						if(Unit.Parse(value).IsEmpty)
							value = "120px";
					}
					this.w(key + ":" + value + ";");
				}
			}
			this.wl("'>");

			
			//TD TAG
			this.wl("<TR valign=middle>");
			this.wf("<TD style='width:100%;{0}' align='left' >", "");
		
			//INPUT TAG
			string inputID = rp.Name + "_input";
			// Text is encoded for the single-quoted value attribute. The input is readonly unless
			// rp is Editable and not ReadOnly.
			this.wf("<input type=text id='{0}' name='{0}' value='{1}' {2} ", inputID,EncodeAttributeValue(dateChooser.Text),(rp.Editable && !rp.ReadOnly) ? "":" readonly ");

			if(rp.Editable == false)
			{	
				//disable IE selection behavior that is triggered by the onselect event after a double click
				//stops the rendering of the end blue line that shows when you select the entire textbox contents (BR2387)
				this.addClientSideEvent("onselectstart","igdrp_cancelSelection",this.rp.Name);
				this.addClientSideEvent("onselect","igdrp_cancelSelection",this.rp.Name);
			}
			// A TabIndex of -1 is treated as unset and omitted. In the tooltip, double quotes are
			// replaced because title is double-quoted.
			if(dateChooser.TabIndex != -1)
				this.wf(" tabindex='{0}'", dateChooser.TabIndex );
			if(dateChooser.ToolTip != null && dateChooser.ToolTip.Length > 0)
				this.wf(" title=\"{0}\"",dateChooser.ToolTip.Replace("\"","&quot;"));
			Infragistics.WebUI.Shared.Style editStyle = dateChooser.EditStyleResolved;
			{
				StringBuilder sb=new StringBuilder();
				// Defaults are added only for unset properties: border-style none, border-width 0,
				// padding 3 and width 100%. Explicit styles follow them only at design time or
				// with a custom CssClass; otherwise the generated <Name>edit class applies.
				if(editStyle.BorderStyle == BorderStyle.NotSet)
				{
					sb.Append("border-style:none;");
				}
				if(editStyle.BorderWidth.IsEmpty)
					sb.Append("border-width:0;");
				if(editStyle.Padding.IsEmpty())
					sb.Append("padding:3;");
				if(editStyle.Width.IsEmpty)
					sb.Append("width:100%;");
				String cssClass = dateChooser.EditStyle.CssClass;
				if((dateChooser.Site != null && dateChooser.Site.DesignMode)||(cssClass!=null && cssClass.Length>0))
				{
					sb.Append(base.writeStyles(editStyle, ""));
				}
				this.wf(" style='{0}'", sb.ToString());
				this.wf(" class='{0}'", (cssClass!=null && cssClass.Length > 0) ? cssClass : rp.Name + "edit");
				
				this.wl(">");
				this.wl("</TD>");
			}

			//Drop Down Button
			this.wl("<TD valign='middle' align=\"right\" >");
			{
				//IMG TAG
				string imgId = rp.Name + "_img";
				this.wf("<img id='{0}' vspace='0' hspace='0' align='absmiddle' ", imgId);
				
				//render dropdown button imageurl
				string dropDownButton = rp.DropButton.ImageUrl1;
				// src goes through ImagePath. The class falls back to <Name>btnDef when the button
				// style has no CssClass.
				this.wf("src='{0}' class='{1}'>", 
					this.ImagePath(dropDownButton),
					rp.DropButton.Style.CssClass == string.Empty ? rp.Name + "btnDef" : rp.DropButton.Style.CssClass
					);

				this.wl("</TD>");
				this.wl("</TR>");
				this.wl("</TABLE>");

				// The panel is sized to 100% both ways before rendering so that it fills the
				// container div.
				rp.combo._panel.Height = Unit.Percentage(100);
				rp.combo._panel.Width = Unit.Percentage(100);
			

				//render calendar Div
				{
					Infragistics.WebUI.Shared.Style panelStyle = rp.PanelStyle;
					String cssClass = rp.PanelStyle.CssClass;
					StringBuilder sb=new StringBuilder();

					// When PanelStyle has no width, the container takes the control's width, or
					// 120px if that is empty too. This is collected in sb and written after any
					// position.
					if (panelStyle.Width.IsEmpty)
					{
						if(!dateChooser.Width.IsEmpty)
							sb.Append("width:" + dateChooser.Width + ";");
						else
							sb.Append("width:"+120+"px;");
					}
					string panelId = rp.Name + "_container";
					this.wf("<div id='{0}' class='{1}' style='z-index:10000;position:absolute;", panelId,(cssClass!=null && cssClass.Length > 0) ? cssClass : rp.Name + "drop");
					if (this.rp.combo.Page != null && this.rp.combo.Page.Site != null && this.rp.combo.Page.Site.DesignMode)
					{
						// At design time only: top is the TOP style plus the combo height, with
						// heights under 22 counted as 22, so the panel sits below the control.
						// Left shifts by alignment when the panel is narrower. For example, with
						// combo 200, panel 120 and left 10, Right gives 90 and Center gives 50.
						Unit top = new Unit(new Unit(rp.combo.Attributes.CssStyle["TOP"]).Value + (rp.combo.Height.Value <22? 22:rp.combo.Height.Value));
						Unit left = new Unit(rp.combo.Attributes.CssStyle["LEFT"]);
					
						if (this.rp.combo.Page != null && this.rp.combo.Page.Site != null && this.rp.combo.Page.Site.DesignMode)
						{
							double leftValue = left.Value;

							if (panelStyle.Width.Value < rp.combo.Width.Value)
							{
								if (rp.DropDownAlignment == Infragistics.WebUI.WebDropDown.DropDownAlignment.Right)
								{
									leftValue += rp.combo.Width.Value - panelStyle.Width.Value;
								}
								else if (rp.DropDownAlignment == Infragistics.WebUI.WebDropDown.DropDownAlignment.Center)
								{
									leftValue += (rp.combo.Width.Value - panelStyle.Width.Value)/2;
								}
							}
							left = new Unit(leftValue);
						}
						//render top/left since js couldn't provide a value for the combo div
						this.wf("TOP:{0};LEFT:{1};",top, left);
					}
			
					//render custom style
					if(cssClass!=null && cssClass.Length > 0)
					{
						sb.Append(base.writeStyles(rp.PanelStyle, ""));
					}
					wl(sb.ToString());
	
					// The drop-down starts hidden unless rp._showDesignTimeDropDown is set.
					if (!rp._showDesignTimeDropDown)
						this.w("display:none;visibility:hidden;");

				wl("'>");
				try{
				    // A failure while rendering the panel is rethrown with a message, keeping the
				    // original as the inner exception.
				    this.rp.combo._panel.RenderControl(output);
				}catch(Exception e){
					throw new Exception("There was an error creating the child controls:",e);
				}
				wl("</div>");
				this.renderInitialization();
				}

			}
		}
		private static string EncodeAttributeValue(string value)
		{
			if(value == null)
				return null;
			// HtmlEncode does not cover single quotes, and the attributes here are single-quoted,
			// so ' is turned into &#39;. Null passes through as null.
			return HttpUtility.HtmlEncode(value).Replace("'", "&#39;");
		}

		/// <summary>
		/// Creates the client object in the page global o&lt;Name&gt;. With the embedded calendar,
		/// it finds that calendar by htmlID; with a CustomCalendar, cal stays null, so Calendar is
		/// null and the client's calendar branches are skipped. The calendar's value changes are
		/// forwarded to onDateSelected.
		/// </summary>
		protected void renderInitialization()
		{
			iw("<script type='text/javascript'> <!--\n");
			
			iw("\tvar o" + rp.Name + " = igdc_initDateChooser('" + rp.Name + "');\n");
			
			iw("\tvar cal=null;\n");
			if(dateChooser.CustomCalendar==null)
			{	// embedded calendar
				wf("cal=igcal_getCalendarById('{0}');\n", dateChooser.calendar.htmlID);
			}
			
			iw("\to"+rp.Name+".Calendar=cal;\n");
			iw("\tif(cal!=null)cal.onValueChanged=function(calendar,date){ o"+rp.Name+".onDateSelected(calendar,date);}\n");
			iw("\tigdrp_initialize();\n"); //required to update the form data and other stuff
			// cal is declared at script top level, so it is a page global shared with other
			// instances' init blocks; it is cleared once linked.
			iw("cal=null;\n");
			iw("//--> </script>\n");
			
		}
		
		
		/// <summary>
		/// Writes one style block with the classes &lt;Name&gt;edit, drop, cntrl, btnDef and
		/// btnHov, the fallback names used in RenderDateChooser. cntrl gets the same temporary
		/// 120px width as the inline style.
		/// </summary>
		protected void WriteStyles()
		{
			StringBuilder sb = new StringBuilder(120);
			sb.Append("\n<style type='text/css'>\n");
			sb.Append(this.WriteCssClass(rp.Name + "edit", dateChooser.EditStyleResolved));
			sb.Append(this.WriteCssClass(rp.Name + "drop", dateChooser.DropDownStyle));
			bool setDefaultWidth = false;
			if(dateChooser.ControlStyle.Width.IsEmpty)
			{
				setDefaultWidth = true;
				dateChooser.ControlStyle.Width = Unit.Pixel(120);
			}
			sb.Append(this.WriteCssClass(rp.Name + "cntrl", dateChooser.ControlStyle));
			if(setDefaultWidth)
			{
				dateChooser.ControlStyle.Width = Unit.Empty;
			}

			sb.Append(this.WriteCssClass(rp.Name + "btnDef", dateChooser.DropButton.Style));
			sb.Append(this.WriteCssClass(rp.Name + "btnHov", dateChooser.DropButton.HoverStyle));
			sb.Append("</style>\n");
			this.w(sb.ToString());
		}

		/// <summary>
		/// Produces ".name{...}\n". An Infragistics Shared Style goes through the base writeStyles
		/// overload with an empty second argument; a plain WebControls Style goes through the
		/// single-argument writeStyles.
		/// </summary>
		protected String WriteCssClass(String name, System.Web.UI.WebControls.Style style)
		{
			StringBuilder sb=new StringBuilder();
			sb.Append("." + name);
			sb.Append("{");
			if(style is Infragistics.WebUI.Shared.Style)
			{
				sb.Append(base.writeStyles((Infragistics.WebUI.Shared.Style)style, ""));
			}
			else
			{
				sb.Append(writeStyles(style));
			}
			sb.Append("}");
			sb.Append("\n");
			return sb.ToString();	
		}

		protected override string ImagePath(string img)
		{
			//if img starts with common images path strip that out since it is set in the 
			//FunctionsFile and will be prefixed.
			if(img != null && img.StartsWith("/ig_common/images/"))
				img = img.Substring("/ig_common/images/".Length);

			// For example, "/ig_common/images/x.gif" arrives here as "x.gif". A null result
			// becomes an empty string, so src is never written as null.
			img = WebCalendar.ImagePath(img, dateChooser);
			if( img != null )
				return img;
			else
				return String.Empty;
		}
	}
}
