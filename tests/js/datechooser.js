// Runs a rendered up-level date chooser page in jsdom with the client scripts from ig_common: leaves
// the text box unchanged, presses the drop button, clicks a day of the shown month and prints what
// the page holds afterwards, one "name=value" per line (read by tests/DateChooserClient).
// Usage: node datechooser.js <page.html> <client name> <day>
"use strict";
const fs = require("fs");
const path = require("path");
const { JSDOM, VirtualConsole } = require("jsdom");

const root = path.resolve(__dirname, "..", "..");
const [file, name, day] = process.argv.slice(2);

// The page's script includes that name ig_common are put inline from the repository's files.
const html = fs.readFileSync(file, "utf8").replace(
	/<script[^>]*\ssrc=["']?[^"'>]*?(ig_common\/[^"'?> ]+)[^>]*>\s*<\/script>/gi,
	(tag, src) => "<script type=\"text/javascript\">" + fs.readFileSync(path.join(root, src), "utf8") + "</script>");

const errors = [];
const virtualConsole = new VirtualConsole();
virtualConsole.on("jsdomError", e => errors.push(String(e.message)));
virtualConsole.on("error", e => errors.push(String(e)));

const dom = new JSDOM(html, { runScripts: "dangerously", url: "http://localhost/DateChooser.aspx", virtualConsole });
const window = dom.window;
const document = window.document;
const postBacks = [];
window.__doPostBack = (target, argument) => postBacks.push(target + ":" + argument);

function mouse(element, type) {
	element.dispatchEvent(new window.MouseEvent(type, { bubbles: true, cancelable: true }));
}

// Leaving the text box unchanged changes no value (and so posts nothing back).
const input = document.getElementById(name + "_input");
input.focus();
input.blur();

const container = document.getElementById(name + "_container");
mouse(document.getElementById(name + "_img"), "mousedown");
mouse(document.getElementById(name + "_img"), "mouseup");
const shown = container != null && container.style.display != "none";

// The day cell of the shown month (the calendar marks days of other months).
const cell = Array.from(container ? container.querySelectorAll("[igday]") : [])
	.find(e => e.getAttribute("igday") == day);
if (cell != null)
	mouse(cell, "click");

const field = document.querySelector("input[type=hidden][name$=_hidden]");
process.stdout.write([
	"shown=" + shown,
	"input=" + (input ? input.value : null),
	"state=" + (field ? decodeURIComponent(field.value) : null),
	"field=" + (field ? field.value : null),
	"closed=" + (container != null && container.style.display == "none"),
	"postbacks=" + postBacks.join(","),
	"errors=" + errors.join("|")
].join("\n") + "\n");
