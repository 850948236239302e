// Runs a rendered up-level tab page in jsdom with the client scripts from ig_common, clicks tabs and
// prints what the page shows first and after each click, one line each (read by tests/TabClient).
// Usage: node tabclient.js <page.html> <htmlID> [tab index to click, or b0/b1 to press a scroll button]...
"use strict";
const load = require("./page");

const [file, id, ...clicks] = process.argv.slice(2);
const { window, document, errors, postBacks } = load(file, "http://localhost/Page.aspx");

// One line per state: the selected index, the hidden field, the visible content (pane, frame with
// its src, or the empty pane), the tab classes without the id prefix, the postbacks requested and,
// when some are, the tabs scrolled out of the strip.
function state() {
	const control = window.igtab_all && window.igtab_all[id];
	const shown = [];
	const classes = [];
	const out = [];
	const visible = suffix => {
		const element = document.getElementById(id + suffix);
		return element != null && element.style.display != "none";
	};
	for (let i = 0; document.getElementById(id + "td" + i) != null; i++) {
		classes.push(document.getElementById(id + "td" + i).className.split(id).join(""));
		let cell = document.getElementById(id + "td" + i);
		while (cell.id != "igtab" + id && cell.style.display != "none")
			cell = cell.parentNode;
		if (cell.id != "igtab" + id)
			out.push(i);
		if (visible("_div" + i))
			shown.push("_div" + i);
		if (visible("_frame" + i))
			shown.push("_frame" + i + ":" + document.getElementById(id + "_frame" + i).getAttribute("src"));
	}
	if (visible("_empty"))
		shown.push("_empty");
	const field = document.getElementById(id);
	return "selected=" + (control ? control.selected : "none") + " field=" + (field ? field.value : "none") +
		" shown=" + shown.join(",") + " classes=" + classes.join("|") + " postbacks=" + postBacks.join(",") + (out.length > 0 ? " out=" + out.join(",") : "");
}

const lines = [state()];
for (const index of clicks) {
	if (index[0] == "b") {
		const button = document.getElementById(id + "_" + index);
		button.dispatchEvent(new window.MouseEvent("mousedown", { bubbles: true }));
		button.dispatchEvent(new window.MouseEvent("mouseup", { bubbles: true }));
	}
	else
		document.getElementById(id + "td" + index).dispatchEvent(new window.MouseEvent("click", { bubbles: true }));
	lines.push(state());
}
if (!(window.igtab_all && window.igtab_all[id]))
	errors.push("igtab_init did not set up " + id);
process.stdout.write(lines.concat(errors.map(e => "error: " + e)).join("\n") + "\n");
