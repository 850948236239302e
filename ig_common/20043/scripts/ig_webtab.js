/*
 * ig_webtab.js - client script of the up-level tab control (needs ig_csom.js).
 *
 * The renderer writes, after the control's markup:
 *   igtab_init("<htmlID>", <selected>, "<Sep1><Sep2>", [<props>, <tab 0>, <tab 1>, ...], "<events>")
 * and, for the scrollable layout, igtab_init() once the page is loaded.
 * Every string is split by Sep1; Sep2 stands for a double quote in texts and keys.
 *
 * props:  0 UniqueID, 1 enabled, 2 AutoPostBack, 3 LoadAllTargetUrls, 4 "def+hov+sel+dis" classes,
 *         5 rounded-edge classes (1 left, 2 right, 4 disabled), 6 no hover class, 7 DummyTargetUrl,
 *         8 TabIndex; then either (multi-row, dynamic) 9 orientation / 2, [10 back color]
 *         or (scrollable) 9 button styles (1 base, 2 hover, 4 pressed, 8 disabled), 10 delay,
 *         11 hide partial tabs, 12 allow scroll to last tab, 13 "normal+hover+pressed+disabled"
 *         button classes, 14 left button images "n;h;p;d", 15 right button images.
 * tab:    0 visible, 1 enabled, 2 own classes (1 def, 2 hov, 4 sel, 8 dis), 3 "def+hov+sel+dis"
 *         classes, 4 TargetUrl, 5 images "def;hov;sel;dis", 6 text, 7 back color, 8 key,
 *         9 image align.
 * events: AfterSelectedTabChange, BeforeSelectedTabChange, InitializeTabs, MouseOut, MouseOver,
 *         Click (handler names; oWebTab first, then oTab and oEvent).
 *
 * Elements: igtab<id> (table), <id> (hidden field with the selected index), <id>td<i>[L|R] (tab
 * cells and rounded edges), <id>_cp (content cell), <id>_div<i> (content pane), <id>_frame<i>
 * (TargetUrl iframe), <id>_empty, <id>_r<i> (rows of dynamic multi-row tabs), <id>_b0/_b1 (scroll
 * buttons), <id>more2/<id>more3 (more-tabs cells).
 */

// Client objects of the tab controls on the page, by htmlID.
var igtab_all = {};

var igtab_stateClass = ["DefT", "HovT", "SelT", "DisT"];

function igtab_init(id, selected, seps, props, events)
{
	if (arguments.length == 0)
	{
		for (var key in igtab_all)
		{
			if (igtab_all[key].scroll != null)
				igtab_all[key].layoutScroll();
		}
		return;
	}
	var oWebTab = new igtab_control(id, selected, seps, props, events);
	igtab_all[id] = oWebTab;
	ig_fireEvent(oWebTab, oWebTab.events[2]);
	return oWebTab;
}

// The client object of a tab control (oWebTab in the client-side events).
function igtab_control(id, selected, seps, props, events)
{
	var sep1 = seps.charAt(0);
	var p = props[0].split(sep1);

	this.ID = id;
	this.uniqueId = p[0];
	this.enabled = p[1] == "1";
	this.autoPostBack = p[2] == "1";
	this.css = p[4].length > 0 ? p[4].split("+") : null;
	this.roundedCss = p[5].length > 0 ? parseInt(p[5], 10) : 0;
	this.hoverClass = p[6] != "1";
	this.tabIndex = parseInt(p[8], 10);
	this.selected = selected;
	this.element = ig_csom.getElementById("igtab" + id);
	this.events = (events || "").split(sep1);
	this.rowsOrientation = -1;
	this.scroll = null;

	if (p.length == 10 || p.length == 11)
		this.rowsOrientation = parseInt(p[9], 10);
	else if (p.length >= 16)
	{
		var css = p[13].split("+");
		this.scroll = {
			styles: parseInt(p[9], 10),
			delay: parseInt(p[10], 10) || 0,
			hidePartial: p[11] == "1",
			toLast: p[12] == "1",
			css: css.length == 4 ? css : null,
			images: [p[14].length > 0 ? p[14].split(";") : null, p[15].length > 0 ? p[15].split(";") : null],
			first: 0,
			timer: null
		};
	}

	this.Tabs = [];
	for (var i = 1; i < props.length; i++)
		this.Tabs.push(new igtab_tab(this, i - 1, props[i].split(sep1)));

	if (this.enabled)
	{
		for (var j = 0; j < this.Tabs.length; j++)
			this.Tabs[j].attach();
		if (this.scroll != null)
		{
			this.attachButton(0);
			this.attachButton(1);
			this.attachMore(2, -1);
			this.attachMore(3, 1);
		}
	}
	if (this.tabIndex >= 0 && this.getSelectedTab() != null)
		this.getSelectedTab().element.tabIndex = this.tabIndex;
}

igtab_control.prototype.getSelectedTab = function ()
{
	return this.selected >= 0 && this.selected < this.Tabs.length ? this.Tabs[this.selected] : null;
};

igtab_control.prototype.getTab = function (index)
{
	return index >= 0 && index < this.Tabs.length ? this.Tabs[index] : null;
};

// Selects a tab as a click does: BeforeSelectedTabChange may cancel (oEvent.cancel = true); then the
// panes and classes change, the hidden field gets the index, AfterSelectedTabChange fires and, with
// AutoPostBack, the page posts back to the control. Returns true when the selection changed.
igtab_control.prototype.setSelectedIndex = function (index, domEvent)
{
	var oTab = this.getTab(index);
	if (oTab == null || index == this.selected || !oTab.enabled || !oTab.visible || !this.enabled)
		return false;

	var oEvent = { cancel: false, event: domEvent || null };
	ig_fireEvent(this, this.events[1], oTab, oEvent);
	if (oEvent.cancel)
		return false;

	var old = this.getSelectedTab();
	this.selected = index;
	if (old != null)
	{
		old.setState(old.enabled ? 0 : 3);
		if (this.tabIndex >= 0)
			old.element.tabIndex = -1;
	}
	oTab.setState(2);
	if (this.tabIndex >= 0)
		oTab.element.tabIndex = this.tabIndex;
	this.showPane(index);
	this.moveRow(oTab);
	if (this.scroll != null)
		this.scrollTo(index);

	var field = ig_csom.getElementById(this.ID);
	if (field != null)
		field.value = "" + index;

	ig_fireEvent(this, this.events[0], oTab, { cancel: false, event: domEvent || null });

	if (this.autoPostBack && typeof __doPostBack == "function")
		__doPostBack(this.uniqueId, "" + index);
	return true;
};

// Shows the content of the tab at index (its pane, or its iframe for a TargetUrl) and hides the rest.
igtab_control.prototype.showPane = function (index)
{
	var shown = false;
	for (var i = 0; i < this.Tabs.length; i++)
	{
		var sel = i == index;
		var div = ig_csom.getElementById(this.ID + "_div" + i);
		if (div != null)
		{
			div.style.display = sel ? "" : "none";
			shown = shown || sel;
		}
		var frame = ig_csom.getElementById(this.ID + "_frame" + i);
		var url = this.Tabs[i].targetUrl;
		if (frame != null)
		{
			if (sel && url.length > 0)
			{
				if (frame.getAttribute("src") != url)
					frame.setAttribute("src", url);
				frame.style.display = "";
				shown = true;
			}
			else
				frame.style.display = "none";
		}
	}
	var empty = ig_csom.getElementById(this.ID + "_empty");
	if (empty != null)
		empty.style.display = shown ? "none" : "";
	var cp = ig_csom.getElementById(this.ID + "_cp");
	var oTab = this.getTab(index);
	if (cp != null && oTab != null && oTab.backColor.length > 0)
	{
		cp.style.backgroundColor = oTab.backColor;
		cp.setAttribute("bgcolor", oTab.backColor);
	}
};

// Dynamic multi-row tabs: the row holding the selected tab changes places with the row next to
// the content (<id>_r0), and only that row keeps its border towards the content.
igtab_control.prototype.moveRow = function (oTab)
{
	if (this.rowsOrientation < 0)
		return;
	var first = ig_csom.getElementById(this.ID + "_r0");
	var row = oTab.element;
	while (row != null && !(row.id && row.id.indexOf(this.ID + "_r") == 0))
		row = row.parentNode;
	if (first == null || row == null || row == first)
		return;
	var a = first.firstChild, b = row.firstChild;
	first.appendChild(b);
	row.appendChild(a);
	while (first.firstChild != b)
		row.appendChild(first.firstChild);
	var border = this.rowsOrientation == 0 ? "borderBottomWidth" : "borderTopWidth";
	this.setRowBorder(first, border, "");
	this.setRowBorder(row, border, "0px");
};

igtab_control.prototype.setRowBorder = function (row, border, value)
{
	var cells = row.getElementsByTagName("td");
	for (var i = 0; i < cells.length; i++)
		cells[i].style[border] = value;
};

// Scroll buttons (button 0 left, 1 right): a click moves the strip by one tab; held down it repeats
// after the delay.
igtab_control.prototype.attachButton = function (side)
{
	var button = ig_csom.getElementById(this.ID + "_b" + side);
	if (button == null || button.style.display == "none")
		return;
	var me = this;
	var stop = function ()
	{
		if (me.scroll.timer != null)
			clearInterval(me.scroll.timer);
		me.scroll.timer = null;
	};
	button.addEventListener("mousedown", function ()
	{
		if (!me.scrollBy(side == 0 ? -1 : 1))
			return;
		if (me.canScroll(side))
			me.setButtonState(side, 2);
		stop();
		if (me.scroll.delay > 0)
			me.scroll.timer = setInterval(function ()
			{
				if (!me.scrollBy(side == 0 ? -1 : 1))
					stop();
			}, me.scroll.delay);
	}, false);
	button.addEventListener("mouseup", function ()
	{
		stop();
		me.setButtonState(side, me.canScroll(side) ? 1 : 3);
	}, false);
	button.addEventListener("mouseover", function ()
	{
		if (me.canScroll(side))
			me.setButtonState(side, 1);
	}, false);
	button.addEventListener("mouseout", function ()
	{
		stop();
		me.setButtonState(side, me.canScroll(side) ? 0 : 3);
	}, false);
};

// The more-tabs cells scroll by one tab when clicked.
igtab_control.prototype.attachMore = function (n, delta)
{
	var more = ig_csom.getElementById(this.ID + "more" + n);
	var me = this;
	if (more != null)
		more.addEventListener("click", function () { me.scrollBy(delta); }, false);
};

// Cells of the scrolling strip that hold tab i (rounded edges and wrapping cells included).
igtab_control.prototype.stripCells = function (i)
{
	var cells = [];
	var ids = [this.ID + "td" + i + "L", this.ID + "td" + i, this.ID + "td" + i + "R"];
	for (var j = 0; j < ids.length; j++)
	{
		var td = ig_csom.getElementById(ids[j]);
		if (td == null)
			continue;
		var strip = this.stripRow();
		while (td != null && td.parentNode != strip)
			td = td.parentNode;
		if (td != null && cells.indexOf(td) < 0)
			cells.push(td);
	}
	return cells;
};

// The table row that holds the tabs inside the scrolling div.
igtab_control.prototype.stripRow = function ()
{
	var td = ig_csom.getElementById(this.ID + "td0");
	while (td != null && td.tagName != "DIV")
	{
		if (td.tagName == "TR" && td.parentNode != null)
		{
			var p = td.parentNode.parentNode;
			if (p != null && p.parentNode != null && p.parentNode.tagName == "DIV")
				return td;
		}
		td = td.parentNode;
	}
	return null;
};

// Index of the last visible tab.
igtab_control.prototype.lastVisible = function ()
{
	for (var i = this.Tabs.length; i-- > 0;)
	{
		if (this.Tabs[i].visible)
			return i;
	}
	return -1;
};

igtab_control.prototype.canScroll = function (side)
{
	if (this.scroll == null)
		return false;
	if (side == 0)
		return this.scroll.first > 0;
	if (this.scroll.first >= this.lastVisible())
		return false;
	if (this.scroll.toLast)
		return true;
	var row = this.stripRow();
	var div = row == null ? null : row.parentNode.parentNode.parentNode;
	if (div == null)
		return false;
	var width = 0;
	for (var c = row.firstChild; c != null; c = c.nextSibling)
	{
		if (c.nodeType == 1 && c.style.display != "none")
			width += c.offsetWidth;
	}
	return width > div.clientWidth;
};

// Moves the strip by delta tabs; returns false when it cannot move.
igtab_control.prototype.scrollBy = function (delta)
{
	if (!this.canScroll(delta < 0 ? 0 : 1))
		return false;
	var first = this.scroll.first + delta;
	while (first > 0 && first < this.Tabs.length && !this.Tabs[first].visible)
		first += delta;
	this.scroll.first = Math.max(0, first);
	this.layoutScroll();
	return true;
};

// Brings tab index into the strip when it is scrolled out on the left.
igtab_control.prototype.scrollTo = function (index)
{
	if (index < this.scroll.first)
	{
		this.scroll.first = index;
		this.layoutScroll();
	}
};

// Hides the tabs before the first one shown (and, when partial tabs are not shown, those cut off
// on the right), then sets the buttons and more-tabs cells.
igtab_control.prototype.layoutScroll = function ()
{
	var s = this.scroll;
	var row = this.stripRow();
	if (row == null)
		return;
	var firstCell = s.first > 0 ? this.stripCells(s.first)[0] : null;
	var hide = firstCell != null;
	for (var c = row.firstChild; c != null; c = c.nextSibling)
	{
		if (c.nodeType != 1)
			continue;
		if (c == firstCell)
			hide = false;
		if (c.id != this.ID + "more2")
			c.style.visibility = "";
		if (hide && c.id != this.ID + "more2")
			c.style.display = "none";
		else if (c.style.display == "none" && this.isShownCell(c))
			c.style.display = "";
	}
	if (s.hidePartial)
	{
		var div = row.parentNode.parentNode.parentNode;
		for (var d = row.firstChild; d != null; d = d.nextSibling)
		{
			if (d.nodeType == 1 && d.offsetWidth > 0 && d.offsetLeft + d.offsetWidth > div.clientWidth)
				d.style.visibility = "hidden";
		}
	}
	var more = ig_csom.getElementById(this.ID + "more2");
	if (more != null)
		more.style.display = this.canScroll(0) ? "" : "none";
	more = ig_csom.getElementById(this.ID + "more3");
	if (more != null)
		more.style.display = this.canScroll(1) ? "" : "none";
	this.setButtonState(0, this.canScroll(0) ? 0 : 3);
	this.setButtonState(1, this.canScroll(1) ? 0 : 3);
};

// Whether a strip cell may be shown again (cells of invisible tabs stay hidden).
igtab_control.prototype.isShownCell = function (cell)
{
	for (var i = 0; i < this.Tabs.length; i++)
	{
		if (!this.Tabs[i].visible && this.stripCells(i).indexOf(cell) >= 0)
			return false;
	}
	return true;
};

// Button state: 0 normal, 1 hover, 2 pressed, 3 disabled (class <id>But<state> when rendered,
// image from the button images).
igtab_control.prototype.setButtonState = function (side, state)
{
	var s = this.scroll;
	var button = ig_csom.getElementById(this.ID + "_b" + side);
	if (button == null || s.styles <= 0)
		return;
	var cls = (state == 0 || (s.styles & (1 << state)) != 0) ? state : 0;
	var name = this.ID + "But" + cls;
	if (s.css != null)
	{
		var extra = s.css[state] || s.css[0];
		if (extra)
			name += " " + extra;
	}
	button.className = name;
	var images = s.images[side];
	var img = button.getElementsByTagName("img")[0];
	if (images != null && img != null)
	{
		var src = images[state] || images[0];
		if (src)
			img.setAttribute("src", src);
	}
};

// One tab on the client (oTab in the client-side events).
function igtab_tab(owner, index, f)
{
	this.owner = owner;
	this.index = index;
	this.visible = f[0] == "1";
	this.enabled = f[1] == "1";
	this.css = parseInt(f[2], 10) || 0;
	this.cssClasses = f[3].length > 0 ? f[3].split("+") : null;
	this.targetUrl = f[4];
	this.images = f[5].length > 0 ? f[5].split(";") : null;
	this.backColor = f[7];
	this.imageAlign = f[9] || "";
	this.element = ig_csom.getElementById(owner.ID + "td" + index);
	this.hovered = false;
}

// The tab's cells: the rounded left edge, the tab cell and the rounded right edge.
igtab_tab.prototype.cells = function ()
{
	var list = [];
	var ids = ["td" + this.index + "L", "td" + this.index, "td" + this.index + "R"];
	for (var i = 0; i < ids.length; i++)
	{
		var td = ig_csom.getElementById(this.owner.ID + ids[i]);
		if (td != null)
			list.push(td);
	}
	return list;
};

igtab_tab.prototype.contains = function (node)
{
	var cells = this.cells();
	for (; node != null; node = node.parentNode)
	{
		if (cells.indexOf(node) >= 0)
			return true;
	}
	return false;
};

igtab_tab.prototype.attach = function ()
{
	var me = this;
	var owner = this.owner;
	var cells = this.cells();
	for (var i = 0; i < cells.length; i++)
	{
		cells[i].addEventListener("click", function (e)
		{
			var oEvent = { cancel: false, event: e };
			ig_fireEvent(owner, owner.events[5], me, oEvent);
			owner.setSelectedIndex(me.index, e);
		}, false);
		cells[i].addEventListener("mouseover", function (e)
		{
			if (me.hovered)
				return;
			me.hovered = true;
			if (me.enabled && owner.selected != me.index)
				me.setState(1);
			ig_fireEvent(owner, owner.events[4], me, { cancel: false, event: e });
		}, false);
		cells[i].addEventListener("mouseout", function (e)
		{
			if (!me.hovered || me.contains(e.relatedTarget))
				return;
			me.hovered = false;
			if (me.enabled && owner.selected != me.index)
				me.setState(0);
			ig_fireEvent(owner, owner.events[3], me, { cancel: false, event: e });
		}, false);
	}
	if (owner.tabIndex >= 0 && this.element != null)
	{
		this.element.addEventListener("keydown", function (e)
		{
			var k = e.keyCode;
			if (k == 13 || k == 32)
				owner.setSelectedIndex(me.index, e);
			else if (k == 37 || k == 39)
			{
				for (var j = me.index + (k == 37 ? -1 : 1); j >= 0 && j < owner.Tabs.length; j += (k == 37 ? -1 : 1))
				{
					var t = owner.Tabs[j];
					if (t.visible && t.enabled && t.element != null)
					{
						t.element.focus();
						break;
					}
				}
			}
		}, false);
	}
};

// Class of the tab for a state (0 default, 1 hover, 2 selected, 3 disabled): <id>DefT/HovT/SelT/DisT,
// with the tab index when the tab has its own class for it, and the tab's or control's CssClass.
igtab_tab.prototype.className = function (state)
{
	var owner = this.owner;
	if (state == 1 && !owner.hoverClass && (this.css & 2) == 0)
		state = 0;
	var name = owner.ID + igtab_stateClass[state];
	if ((this.css & (1 << state)) != 0)
		name += this.index;
	var t = this.cssClasses || ["", "", "", ""];
	var g = owner.css || ["", "", "", ""];
	var extra = t[state] || (!this.enabled && t[3]) || t[0] || g[state] || (!this.enabled && g[3]) || g[0];
	return extra ? name + " " + extra : name;
};

igtab_tab.prototype.setState = function (state)
{
	var owner = this.owner;
	if (this.element != null)
		this.element.className = this.className(state);
	var edge = "DefT";
	if (state == 2)
		edge = "SelT";
	else if (state == 3 && (owner.roundedCss & 4) != 0)
		edge = "DisT";
	else if (state == 1 && owner.hoverClass)
		edge = "HovT";
	var sides = ["L", "R"];
	for (var i = 0; i < 2; i++)
	{
		var td = ig_csom.getElementById(owner.ID + "td" + this.index + sides[i]);
		if (td != null)
			td.className = owner.ID + edge + sides[i];
	}
	this.setImage(state);
};

// The tab image for a state falls back to the default image.
igtab_tab.prototype.setImage = function (state)
{
	if (this.images == null || this.element == null)
		return;
	var src = this.images[state] || this.images[0];
	var img = this.element.getElementsByTagName("img")[0];
	if (!src)
	{
		if (img != null)
			img.style.display = "none";
		return;
	}
	if (img == null)
	{
		img = document.createElement("img");
		img.setAttribute("border", "0");
		if (this.imageAlign.length > 0)
			img.setAttribute("align", this.imageAlign);
		this.element.insertBefore(img, this.element.firstChild);
	}
	img.style.display = "";
	img.setAttribute("src", src);
};
