// Runs a rendered up-level date chooser page in jsdom with the client scripts from ig_common: leaves
// the text box unchanged, presses the drop button, clicks a day of the shown month and prints what
// the page holds afterwards, one "name=value" per line (read by tests/DateChooserClient).
// Usage: node datechooser.js <page.html> <client name> <day>
"use strict";
const load = require("./page");

const [file, name, day] = process.argv.slice(2);
const { window, document, errors, postBacks } = load(file, "http://localhost/DateChooser.aspx");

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
