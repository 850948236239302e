// Runs a rendered chart page in jsdom with the chart's client script from ig_common (read by
// tests/ChartClient): hovers the area of a key, clicks it, leaves it, and with a scroll amount moves the
// horizontal scroll bar. Prints one line per step.
// Usage: node chartclient.js <page.html> <chart id> <area key> [pixels to scroll]
"use strict";
const fs = require("fs");
const path = require("path");
const { JSDOM, VirtualConsole } = require("jsdom");

const root = path.resolve(__dirname, "..", "..");
const [file, id, key, scroll] = process.argv.slice(2);

// The page's script includes that name ig_common are put inline from the repository's files.
const html = fs.readFileSync(file, "utf8").replace(
	/<script[^>]*\ssrc="[^"]*?(ig_common\/[^"?]+)[^"]*"[^>]*>\s*<\/script>/gi,
	(tag, src) => "<script type=\"text/javascript\">" + fs.readFileSync(path.join(root, src), "utf8") + "</script>");

const errors = [];
const virtualConsole = new VirtualConsole();
virtualConsole.on("jsdomError", e => errors.push(String(e.message)));
virtualConsole.on("error", e => errors.push(String(e)));

const dom = new JSDOM(html, { runScripts: "dangerously", url: "http://localhost/Chart.aspx", virtualConsole });
const window = dom.window;
const document = window.document;
const postBacks = [];
window.__doPostBack = (target, argument) => postBacks.push(target + ":" + argument);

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
