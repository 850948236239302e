/*
 * ig_webdropdown.js - client script of the drop-down combo (needs ig_csom.js). It is also the base of
 * the date chooser's client object: igdc_dateChooser (written by the date chooser's renderer) calls
 * igdrp_combo.apply(this, [element, props]) and then replaces updateValue and setDropDownVisible.
 *
 * The renderer writes for a combo named N (its client name, made from the UniqueID):
 *   igdrp_N_Props = [...]   settings, slots 0-10 (see igdrp_prop); the date chooser adds 11-16.
 *   igdrp_N_Events = [[handler, postBack], ...]   in the order of igdrp_eventNames.
 *   <input type="hidden" id="<UniqueID>_hidden">   the client state posted back (see updatePostField).
 *   <table id="N" onmousedown=... > with the text box N_input and the drop button N_img,
 *   <div id="N_container">   the drop-down panel, absolutely placed and hidden at first.
 * The mouse handlers of the table (igdrp_onmousedown etc.) take the event and the combo's name.
 *
 * Client-side events get the combo first, then their argument and an event object whose cancel
 * the handler may set to true (Before* events: nothing happens then; ValueChanged: no postback).
 */

// Client objects of the combos on the page, by name.
var igdrp_comboState = {};

// Event order of igdrp_N_Events (the date chooser adds InvalidDateEntered as the eleventh).
var igdrp_eventNames = ["InitializeCombo", "BeforeDropDown", "AfterDropDown", "BeforeCloseUp", "AfterCloseUp",
	"EditKeyDown", "EditKeyUp", "ValueChanged", "TextChanged", "OnBlur"];

// Slots of igdrp_N_Props (RenderDHTMLCombo.RenderComboProps); DropDownAlignment 0 Left, 1 Center, 2 Right.
var igdrp_prop = { UniqueID: 0, Editable: 1, ReadOnly: 2, AutoCloseUp: 3, ShowDropDown: 4, DropDownAlignment: 5,
	PanelLayout: 6, HideDropDowns: 7, Enabled: 8, ImageUp: 9, ImageDown: 10 };

// The client object of a combo (oDropDown in the client-side events).
function igdrp_combo(element, props)
{
	this.element = element;
	this.Id = element.id;
	this.Props = props || [];
	this.inputBox = ig_csom.getElementById(this.Id + "_input");
	this.button = ig_csom.getElementById(this.Id + "_img");
	this.container = ig_csom.getElementById(this.Id + "_container");
	this.UniqueID = this.Props[igdrp_prop.UniqueID] || this.Id;
	this.postField = ig_csom.getElementById(this.UniqueID + "_hidden");
	this.stateNode = ig_ClientState.createRootNode();
	this.text = this.inputBox != null ? this.inputBox.value : "";
	this.value = null;
	this.dropDownVisible = false;
	this.Loaded = false;

	var eventArray = window["igdrp_" + this.Id + "_Events"] || [];
	this.Events = { eventArray: eventArray };
	for (var i = 0; i < igdrp_eventNames.length; i++)
		this.Events[igdrp_eventNames[i]] = eventArray[i] || ["", 0];

	this.getProp = igdrp_getProp;
	this.fireEvent = igdrp_fireComboEvent;
	this.updateValue = igdrp_updateValue;
	this.updatePostField = igdrp_updatePostField;
	this.setDropDownVisible = igdrp_setDropDownVisible;
	this.isDropDownVisible = function () { return this.dropDownVisible; };
	this.getAutoCloseUp = function () { return this.getProp("AutoCloseUp", true); };
	this.isEditable = function () { return this.getProp("Editable", true) && !this.getProp("ReadOnly", false); };
	this.isEnabled = function () { return this.getProp("Enabled", true) && !this.element.hasAttribute("disabled"); };
	this.setFocusTop = igdrp_setFocusTop;
	this.getText = function () { return this.inputBox != null ? this.inputBox.value : this.text; };
	this.onKeyDown = igdrp_onKeyDown;
	this.onKeyUp = igdrp_onKeyUp;
	this.onBlur = igdrp_onBlur;
	this.onFocus = igdrp_onFocus;
}

// A setting from igdrp_N_Props (true/false also as "true"/"false"/1/0); def when the slot is empty.
function igdrp_getProp(name, def)
{
	var v = this.Props[igdrp_prop[name]];
	if (v == null || v === "")
		return def;
	if (typeof def === "boolean")
		return v === true || v === 1 || v === "1" || ("" + v).toLowerCase() === "true";
	return v;
}

// The combo of that name, or null.
function igdrp_getComboById(id)
{
	return igdrp_comboState[id] || null;
}

// Fires a client-side event ([handler, postBack]) with the combo first, then arg (left out when
// undefined) and the event object; returns the event object.
function igdrp_fireComboEvent(entry, arg, domEvent)
{
	var oEvent = { cancel: false, event: domEvent || null, needPostBack: entry != null && entry[1] == 1 };
	if (entry != null && entry[0])
	{
		if (arg === undefined)
			ig_fireEvent(this, entry[0], oEvent);
		else
			ig_fireEvent(this, entry[0], arg, oEvent);
	}
	return oEvent;
}

// Takes a new value (the date chooser passes "year,month,day"), writes it into the client state and,
// unless noEvent, fires ValueChanged when it differs and posts back when that event asks for it.
function igdrp_updateValue(text, noEvent)
{
	var old = this.value;
	this.value = text;
	this.text = this.getText();
	ig_ClientState.setPropertyValue(this.stateNode, "Value", text);
	this.updatePostField();
	if (noEvent || old === text)
		return;
	var oEvent = this.fireEvent(this.Events.ValueChanged, text);
	if (oEvent.needPostBack && !oEvent.cancel)
		igdrp_postBack(this, "ValueChanged");
}

// Writes the client state (XML, URL-encoded) into the hidden field the server reads.
function igdrp_updatePostField()
{
	if (this.postField != null)
		this.postField.value = encodeURIComponent(ig_ClientState.getText(this.stateNode));
}

// Posts the page back with the combo as event target.
function igdrp_postBack(combo, arg)
{
	combo.updatePostField();
	__doPostBack(combo.UniqueID, arg);
}

// Shows or hides the drop-down panel under the combo (elem: the panel's content, e.g. the calendar).
function igdrp_setDropDownVisible(show, setFocus, elem)
{
	var panel = this.container;
	show = !!show;
	if (panel != null && show != this.dropDownVisible)
	{
		var oEvent = this.fireEvent(show ? this.Events.BeforeDropDown : this.Events.BeforeCloseUp, panel);
		if (oEvent.cancel)
			return;
		if (show)
		{
			igdrp_placePanel(this, panel);
			panel.style.display = "";
			panel.style.visibility = "visible";
			if (elem != null && elem.style != null && elem.style.display == "none")
				elem.style.display = "";
		}
		else
		{
			panel.style.display = "none";
			panel.style.visibility = "hidden";
		}
		this.dropDownVisible = show;
		this.fireEvent(show ? this.Events.AfterDropDown : this.Events.AfterCloseUp, panel);
	}
	if (setFocus)
		this.setFocusTop();
}

// Places the panel right under the combo's table, aligned left, right or centred (DropDownAlignment).
function igdrp_placePanel(combo, panel)
{
	var r = combo.element.getBoundingClientRect();
	var parent = panel.offsetParent || document.body;
	var p = parent == document.body ? { left: -window.pageXOffset, top: -window.pageYOffset } : parent.getBoundingClientRect();
	var left = r.left - p.left;
	var align = combo.getProp("DropDownAlignment", 0);
	if (align == 2)
		left += r.width - panel.offsetWidth;
	else if (align == 1)
		left += (r.width - panel.offsetWidth) / 2;
	panel.style.left = Math.round(left) + "px";
	panel.style.top = Math.round(r.bottom - p.top) + "px";
}

function igdrp_setFocusTop()
{
	if (this.inputBox != null && this.inputBox.focus)
	{
		try { this.inputBox.focus(); } catch (e) { }
	}
}

// Text box handlers: the date chooser's editor calls them with itself first (oEditor.parent is the
// combo), then the value and the browser event.
function igdrp_comboOf(owner, self)
{
	return owner != null && owner.parent != null ? owner.parent : self;
}

function igdrp_onKeyDown(oEditor, keyCode, oEvent)
{
	var combo = igdrp_comboOf(oEditor, this);
	var key = oEvent != null ? oEvent.keyCode : keyCode;
	var e = combo.fireEvent(combo.Events.EditKeyDown, key, oEvent);
	if (e.cancel)
		return;
	// Alt+Down or F4 opens the drop-down, Escape closes it.
	if ((key == 40 && oEvent != null && oEvent.altKey) || key == 115)
		combo.setDropDownVisible(!combo.isDropDownVisible(), true);
	else if (key == 27 && combo.isDropDownVisible())
		combo.setDropDownVisible(false, true);
}

function igdrp_onKeyUp(oEditor, keyCode, oEvent)
{
	var combo = igdrp_comboOf(oEditor, this);
	var key = oEvent != null ? oEvent.keyCode : keyCode;
	combo.fireEvent(combo.Events.EditKeyUp, key, oEvent);
	var text = combo.getText();
	if (text != combo.text)
	{
		combo.text = text;
		combo.fireEvent(combo.Events.TextChanged, text, oEvent);
	}
}

// Leaving the text box takes its text as the new value.
function igdrp_onBlur(oEditor, value, oEvent)
{
	var combo = igdrp_comboOf(oEditor, this);
	combo.updateValue(combo.getText(), false);
	combo.fireEvent(combo.Events.OnBlur, undefined, oEvent);
}

function igdrp_onFocus(oEditor, value, oEvent)
{
	var combo = igdrp_comboOf(oEditor, this);
	combo.text = combo.getText();
}

// The markup's handlers get (event, name).
function igdrp_handlerArgs(evt, id)
{
	return { evt: evt, combo: igdrp_getComboById(id), src: evt.target };
}

// Pressing the drop button (or a text box that can't be edited) opens or closes the drop-down.
function igdrp_onmousedown(evt, id)
{
	var h = igdrp_handlerArgs(evt, id);
	var combo = h.combo;
	if (combo == null || !combo.isEnabled())
		return;
	if (h.src == combo.button || (h.src == combo.inputBox && !combo.isEditable()))
	{
		if (h.src == combo.button)
			igdrp_setButtonImage(combo, true);
		combo.setDropDownVisible(!combo.isDropDownVisible(), true);
	}
}

function igdrp_onmouseup(evt, id)
{
	var h = igdrp_handlerArgs(evt, id);
	if (h.combo != null)
		igdrp_setButtonImage(h.combo, false);
}

function igdrp_ondblclick(evt, id)
{
	var h = igdrp_handlerArgs(evt, id);
	if (h.combo != null && !h.combo.isEditable())
		h.evt.preventDefault();
}

function igdrp_onmouseover(evt, id)
{
	var h = igdrp_handlerArgs(evt, id);
	if (h.combo != null && h.src == h.combo.button && h.combo.isEnabled())
		igdrp_setButtonClass(h.combo, true);
}

function igdrp_onmouseout(evt, id)
{
	var h = igdrp_handlerArgs(evt, id);
	if (h.combo != null && h.src == h.combo.button)
	{
		igdrp_setButtonClass(h.combo, false);
		igdrp_setButtonImage(h.combo, false);
	}
}

// Stops text selection in a text box that can't be edited.
function igdrp_cancelSelection(evt, id)
{
	evt.preventDefault();
	return false;
}

// Pressed (ImageDown) or normal (ImageUp) image of the drop button.
function igdrp_setButtonImage(combo, pressed)
{
	var src = combo.getProp(pressed ? "ImageDown" : "ImageUp", "");
	if (combo.button != null && src)
		combo.button.src = src;
}

// Hover or default class of the drop button (the classes N + "btnHov" / "btnDef" the date chooser
// writes; a button with its own class keeps it).
function igdrp_setButtonClass(combo, hover)
{
	var b = combo.button;
	if (b != null && (b.className == combo.Id + "btnDef" || b.className == combo.Id + "btnHov"))
		b.className = combo.Id + (hover ? "btnHov" : "btnDef");
}

// Called after each combo's init script: writes every combo's state into its hidden field, drops
// down a new combo whose ShowDropDown is set, and (once per page) closes an open drop-down when the
// user presses the mouse outside it.
function igdrp_initialize()
{
	for (var id in igdrp_comboState)
	{
		var combo = igdrp_comboState[id];
		// The value shown at load is the current value: leaving the text box unchanged changes nothing.
		if (!combo.initialized)
			combo.updateValue(combo.getText(), true);
		combo.updatePostField();
		if (!combo.initialized && combo.getProp("ShowDropDown", false))
			combo.setDropDownVisible(true, false);
		combo.initialized = true;
	}
	if (window.igdrp_initialized)
		return;
	window.igdrp_initialized = true;
	document.addEventListener("mousedown", function (evt)
	{
		for (var id in igdrp_comboState)
		{
			var combo = igdrp_comboState[id];
			if (combo.isDropDownVisible() && !combo.element.contains(evt.target)
				&& (combo.container == null || !combo.container.contains(evt.target)))
				combo.setDropDownVisible(false, false);
		}
	}, false);
}
