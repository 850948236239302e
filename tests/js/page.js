// Loads a rendered page into jsdom for the runners beside it: the page's script includes that name
// ig_common are put inline from the repository's files, script errors are collected and __doPostBack
// records "target:argument" instead of posting.
"use strict";
const fs = require("fs");
const path = require("path");
const { JSDOM, VirtualConsole } = require("jsdom");

const root = path.resolve(__dirname, "..", "..");

module.exports = function load(file, url) {
	const html = fs.readFileSync(file, "utf8").replace(
		/<script[^>]*\ssrc=["']?[^"'>]*?(ig_common\/[^"'?> ]+)[^>]*>\s*<\/script>/gi,
		(tag, src) => "<script type=\"text/javascript\">" + fs.readFileSync(path.join(root, src), "utf8") + "</script>");

	const errors = [];
	const virtualConsole = new VirtualConsole();
	virtualConsole.on("jsdomError", e => errors.push(String(e.message)));
	virtualConsole.on("error", e => errors.push(String(e)));

	const window = new JSDOM(html, { runScripts: "dangerously", url: url, virtualConsole }).window;
	const postBacks = [];
	window.__doPostBack = (target, argument) => postBacks.push(target + ":" + argument);
	return { window, document: window.document, errors, postBacks };
};
