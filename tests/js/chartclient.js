// Runs a rendered chart page in jsdom with the chart's client script from ig_common (read by
// tests/ChartClient): hovers the area of a key, clicks it, leaves it, and with a scroll amount moves the
// horizontal scroll bar. Prints one line per step.
// Usage: node chartclient.js <page.html> <chart id> <area key> [pixels to scroll]
"use strict";
const load = require("./page");

const [file, id, key, scroll] = process.argv.slice(2);
const { window, document, errors, postBacks } = load(file, "http://localhost/Chart.aspx");

const area = [...document.querySelectorAll("map[name='RxActImg_" + id + "'] area")]
	.find(a => (a.getAttribute("onmouseover") || a.getAttribute("onclick") || "").indexOf("'" + key + "'") >= 0);
const tooltip = document.getElementById(id + "_Tooltip");
const mouse = type => area.dispatchEvent(new window.MouseEvent(type, { bubbles: true, clientX: 40, clientY: 30 }));
const tip = () => "tooltip " + (tooltip ? tooltip.style.visibility + " " + tooltip.innerHTML + " at " + tooltip.style.left + "," + tooltip.style.top : "none");

const lines = [];
if (!area)
	errors.push("no area for " + key);
else {
	mouse("mouseover");
	lines.push(tip());
	mouse("click");
	lines.push("postbacks " + postBacks.join(","));
	mouse("mouseout");
	lines.push(tip());
}
if (scroll) {
	const bar = document.getElementById(id + "_ScrollBarX");
	const image = document.getElementById(id + "_ScrollImage").style;
	const view = document.getElementById(id + "_ScrollView").style;
	lines.push("view " + [view.left, view.top, view.width, view.height].join(","));
	lines.push("image " + image.left + "," + image.top);
	if (bar) {
		bar.scrollLeft = Number(scroll);
		bar.dispatchEvent(new window.Event("scroll"));
	}
	lines.push("image " + image.left + "," + image.top);
}
if (!window[id])
	errors.push("Initialize" + id + " did not make the client object");
process.stdout.write(lines.concat(errors.map(e => "error: " + e)).join("\n") + "\n");
