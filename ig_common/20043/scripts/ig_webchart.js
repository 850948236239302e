/*
 * ig_webchart.js - client script of the web chart (UltraChart). Holds only what the chart's markup and
 * its listener code call.
 *
 * The chart renders (id = its ID): the container div id_Container holding the base image id_BaseImage,
 * with scrolling the view div id_ScrollView around the scroll image id_ScrollImage, the image map
 * RxActImg_id on whichever image is data (areas call id.Over/Out/Click/DblClick(event, key), key =
 * "layerId_row_column"), the crosshair lines id_CrossHairX and id_CrossHairY and the tooltip box
 * id_Tooltip; then function Initializeid(), which fills TD (tooltip HTML by key) and ED (event data by
 * key: "row&column&value&rowLabel&columnLabel&layerId", labels URL-encoded), makes
 *   window.id = new IGChart(id, uniqueID, TD, ED, initValues, renderFlags, rowCount, colCount,
 *     tooltipDisplay, enableFade, tooltipOverflow, enableCrossHair, enableServerEvents, imageUrl)
 * and adds listeners with id.AddListener(name, handler).
 * initValues: [0] the grid rectangle; with scrolling also [1] x scroll bar origin, [2] x view width,
 * [3] x scroll bar height, [4] scroll rectangle (in the scroll image), [5] view rectangle (in the chart),
 * [6] x scroll minimum, [7] x scroll maximum, [8] y scroll bar origin, [9] y scroll bar width,
 * [10] y view height, [11] y scroll minimum, [12] y scroll maximum.
 * renderFlags: [0] horizontal scrolling, [1] vertical scrolling, ..., [5] the title rectangle.
 * tooltipDisplay: 0 never, 1 on mouse move, 2 on mouse click. tooltipOverflow: "None", "ChartArea"
 * (kept inside the chart) or "ClientArea" (kept inside the window).
 *
 * Listeners: "click", "dblclick", "mouseover", "mouseout", "drilldown", "showtooltip" and "hidetooltip"
 * get (chart, row, column, value, rowLabel, columnLabel, evtType, layerId); "showcrosshair",
 * "crosshairmove" and "hidecrosshair" get (chart, x, y) in chart pixels; "scroll" gets (chart, x, y),
 * the scroll positions.
 */

function IGRectangle(x, y, width, height)
{
	this.x = x;
	this.y = y;
	this.width = width;
	this.height = height;
}

IGRectangle.prototype.contains = function (x, y)
{
	return x >= this.x && y >= this.y && x < this.x + this.width && y < this.y + this.height;
};

function IGPoint(x, y)
{
	this.x = x;
	this.y = y;
}

// How long a click waits for a second click when the area also takes double clicks.
var IGChart_DblClickDelay = 300;

function IGChart(id, uniqueID, tooltipData, eventData, initValues, renderFlags, rowCount, colCount, tooltipDisplay, enableFade, tooltipOverflow, enableCrossHair, enableServerEvents, imageUrl)
{
	this.id = id;
	this.TD = tooltipData;
	this.ED = eventData;
	this.tooltipDisplay = tooltipDisplay;
	this.enableFade = enableFade;
	this.tooltipOverflow = tooltipOverflow;
	this.listeners = {};
	this.pendingClick = null;
	this.gridRect = initValues[0];

	this.container = document.getElementById(id + "_Container");
	this.tooltip = document.getElementById(id + "_Tooltip");
	this.crossX = document.getElementById(id + "_CrossHairX");
	this.crossY = document.getElementById(id + "_CrossHairY");

	// The crosshair and the tooltip lie above the map's image; they must not take its mouse events.
	var overlays = [this.tooltip, this.crossX, this.crossY];
	for (var i = 0; i < overlays.length; i++)
		overlays[i].style.pointerEvents = "none";

	if (renderFlags[0] || renderFlags[1])
		this.initScrolling(initValues, renderFlags[0], renderFlags[1]);

	if (enableCrossHair)
	{
		var chart = this;
		this.crossX.style.backgroundColor = this.crossY.style.backgroundColor = "#000000";
		this.container.addEventListener("mousemove", function (evt) { chart.moveCrossHair(evt); });
		this.container.addEventListener("mouseleave", function () { chart.hideCrossHair(); });
	}
}

// Adds a handler called on the named event (see the top of the file).
IGChart.prototype.AddListener = function (name, handler)
{
	(this.listeners[name] || (this.listeners[name] = [])).push(handler);
};

IGChart.prototype.fire = function (name, args)
{
	var handlers = this.listeners[name];
	if (!handlers)
		return;
	args = [this].concat(args);
	for (var i = 0; i < handlers.length; i++)
		handlers[i].apply(window, args);
};

// The data of an area: [row, column, value, rowLabel, columnLabel, evtType, layerId], from its ED entry,
// else from its key.
IGChart.prototype.dataOf = function (key, evtType)
{
	var entry = this.ED ? this.ED[key] : undefined;
	if (typeof (entry) == "string")
	{
		var fields = entry.split("&");
		var value = fields[2];
		if (value !== "" && !isNaN(Number(value)))
			value = Number(value);
		return [Number(fields[0]), Number(fields[1]), value, IGChart_decode(fields[3]), IGChart_decode(fields[4]), evtType, IGChart_decode(fields[5])];
	}
	var parts = key.split("_");
	var column = Number(parts.pop());
	var row = Number(parts.pop());
	return [row, column, null, "", "", evtType, parts.join("_")];
};

function IGChart_decode(text)
{
	return decodeURIComponent(text.replace(/\+/g, " "));
}

IGChart.prototype.Over = function (evt, key)
{
	if (this.tooltipDisplay == 1)
		this.showTooltip(evt, key);
	this.fire("mouseover", this.dataOf(key, "mouseover"));
};

IGChart.prototype.Out = function (evt, key)
{
	this.hideTooltip(key);
	this.fire("mouseout", this.dataOf(key, "mouseout"));
};

IGChart.prototype.Click = function (evt, key)
{
	if (this.tooltipDisplay == 2)
		this.showTooltip(evt, key);

	var chart = this;
	var click = function ()
	{
		chart.pendingClick = null;
		chart.fire("click", chart.dataOf(key, "click"));
		chart.fire("drilldown", chart.dataOf(key, "drilldown"));
	};
	// An area that also takes double clicks waits a moment, so that a double click is not taken for a click.
	var area = evt ? evt.currentTarget || evt.target : null;
	if (this.listeners["dblclick"] && area && area.getAttribute && area.getAttribute("ondblclick"))
	{
		if (this.pendingClick)
			clearTimeout(this.pendingClick);
		this.pendingClick = setTimeout(click, IGChart_DblClickDelay);
	}
	else
		click();
	return false;
};

IGChart.prototype.DblClick = function (evt, key)
{
	if (this.pendingClick)
	{
		clearTimeout(this.pendingClick);
		this.pendingClick = null;
	}
	this.fire("dblclick", this.dataOf(key, "dblclick"));
	return false;
};

// The mouse position of evt in chart pixels.
IGChart.prototype.position = function (evt)
{
	var box = this.container.getBoundingClientRect();
	return new IGPoint(evt.clientX - box.left, evt.clientY - box.top);
};

IGChart.prototype.showTooltip = function (evt, key)
{
	var text = this.TD ? this.TD[key] : undefined;
	if (typeof (text) != "string")
		return;
	var tip = this.tooltip;
	tip.innerHTML = text;
	tip.shownKey = key;

	var at = this.position(evt);
	var left = at.x + 12, top = at.y + 12;
	if (this.tooltipOverflow == "ChartArea")
	{
		left = Math.max(0, Math.min(left, this.container.offsetWidth - tip.offsetWidth));
		top = Math.max(0, Math.min(top, this.container.offsetHeight - tip.offsetHeight));
	}
	else if (this.tooltipOverflow == "ClientArea")
	{
		var box = this.container.getBoundingClientRect();
		left = Math.max(-box.left, Math.min(left, window.innerWidth - box.left - tip.offsetWidth));
		top = Math.max(-box.top, Math.min(top, window.innerHeight - box.top - tip.offsetHeight));
	}
	tip.style.left = left + "px";
	tip.style.top = top + "px";

	if (this.enableFade)
	{
		tip.style.transition = "none";
		tip.style.opacity = "0";
		tip.style.visibility = "visible";
		void tip.offsetWidth;
		tip.style.transition = "opacity 0.3s";
		tip.style.opacity = "1";
	}
	else
		tip.style.visibility = "visible";
	this.fire("showtooltip", this.dataOf(key, "showtooltip"));
};

IGChart.prototype.hideTooltip = function (key)
{
	var tip = this.tooltip;
	if (!tip || tip.style.visibility != "visible")
		return;
	tip.style.visibility = "hidden";
	tip.shownKey = null;
	this.fire("hidetooltip", this.dataOf(key, "hidetooltip"));
};

IGChart.prototype.moveCrossHair = function (evt)
{
	var at = this.position(evt);
	var grid = this.gridRect;
	if (!grid || !grid.contains(at.x, at.y))
	{
		this.hideCrossHair();
		return;
	}
	var x = this.crossX.style, y = this.crossY.style;
	x.left = at.x + "px";
	x.top = grid.y + "px";
	x.width = "1px";
	x.height = grid.height + "px";
	y.left = grid.x + "px";
	y.top = at.y + "px";
	y.width = grid.width + "px";
	y.height = "1px";
	if (x.display == "none")
	{
		x.display = y.display = "";
		this.fire("showcrosshair", [at.x, at.y]);
	}
	this.fire("crosshairmove", [at.x, at.y]);
};

IGChart.prototype.hideCrossHair = function ()
{
	if (this.crossX.style.display == "none")
		return;
	this.crossX.style.display = this.crossY.style.display = "none";
	this.fire("hidecrosshair", [0, 0]);
};

// Places the view over the scroll image and adds a scroll bar for each scrolling direction; the scroll
// image then shows the part of the scroll grid the bars select.
IGChart.prototype.initScrolling = function (values, horizontal, vertical)
{
	var view = document.getElementById(this.id + "_ScrollView");
	this.scrollImage = document.getElementById(this.id + "_ScrollImage");
	this.scrollRect = values[4];
	var viewRect = values[5];
	view.style.left = viewRect.x + "px";
	view.style.top = viewRect.y + "px";
	view.style.width = viewRect.width + "px";
	view.style.height = viewRect.height + "px";
	this.scrollX = horizontal ? values[6] : this.scrollRect.x;
	this.scrollY = vertical ? values[11] : this.scrollRect.y;

	var zIndex = (parseInt(view.style.zIndex, 10) || 0) + 1;
	if (horizontal)
		this.scrollBar(values[1], values[2], values[3], values[6], values[7], zIndex, true);
	if (vertical)
		this.scrollBar(values[8], values[9], values[10], values[11], values[12], zIndex, false);
	this.placeScrollImage();
};

IGChart.prototype.scrollBar = function (origin, length, thickness, min, max, zIndex, horizontal)
{
	var bar = document.createElement("div");
	bar.id = this.id + (horizontal ? "_ScrollBarX" : "_ScrollBarY");
	var style = bar.style;
	style.position = "absolute";
	style.left = origin.x + "px";
	style.top = origin.y + "px";
	style.width = (horizontal ? length : thickness) + "px";
	style.height = (horizontal ? thickness : length) + "px";
	style.zIndex = zIndex;
	style.overflowX = horizontal ? "scroll" : "hidden";
	style.overflowY = horizontal ? "hidden" : "scroll";

	var content = document.createElement("div");
	content.style.width = (horizontal ? length + max - min : 1) + "px";
	content.style.height = (horizontal ? 1 : length + max - min) + "px";
	bar.appendChild(content);
	this.container.appendChild(bar);

	var chart = this;
	bar.addEventListener("scroll", function ()
	{
		if (horizontal)
			chart.scrollX = min + Math.min(bar.scrollLeft, max - min);
		else
			chart.scrollY = min + Math.min(bar.scrollTop, max - min);
		chart.placeScrollImage();
		chart.fire("scroll", [chart.scrollX, chart.scrollY]);
	});
};

IGChart.prototype.placeScrollImage = function ()
{
	this.scrollImage.style.left = -this.scrollX + "px";
	this.scrollImage.style.top = -this.scrollY + "px";
};
