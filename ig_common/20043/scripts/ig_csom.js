/*
 * ig_csom.js - common client script shared by the controls' scripts.
 * Holds only what the rendered markup and the other scripts call:
 *   ig_csom.getElementById(id)
 *   ig_fireEvent(owner, handler, arg1, arg2, ...)
 *   ig_ClientState: the client-state tree that is posted back as XML
 *     (createRootNode, setPropertyValue, getText).
 */

var ig_csom = {
	// Element by id; null for an empty id or when nothing matches.
	getElementById: function (id)
	{
		if (id == null || id === "")
			return null;
		return document.getElementById(id);
	}
};

/*
 * Calls a client-side event handler with the owner first and the rest of the arguments after it:
 * handler(owner, arg1, arg2, ...). The handler is a function or the name of a global function
 * (a dotted name is looked up from window). An empty or unknown handler does nothing.
 * Returns what the handler returns.
 */
function ig_fireEvent(owner, handler, arg1)
{
	if (handler == null || handler === "")
		return;
	var fn = handler;
	if (typeof fn !== "function")
	{
		var parts = ("" + handler).replace(/^\s+|\s+$/g, "").split(".");
		fn = window;
		for (var i = 0; i < parts.length && fn != null; i++)
			fn = fn[parts[i]];
		if (typeof fn !== "function")
			return;
	}
	var args = [owner];
	for (var j = 2; j < arguments.length; j++)
		args.push(arguments[j]);
	return fn.apply(owner, args);
}

/*
 * Client state: one node with properties. getText writes it as XML whose
 * attribute values are URL-encoded (the server decodes each attribute value; see ProcessXmlData),
 * e.g. <ClientState MaxDate="2024%2C12%2C31"/>. A control writes the text (itself URL-encoded)
 * into its hidden field before the form is posted.
 */
var ig_ClientState = {
	// A new node named "ClientState".
	createRootNode: function ()
	{
		return { name: "ClientState", props: {}, propNames: [] };
	},

	// Sets a property (written as an attribute) on a node.
	setPropertyValue: function (node, name, value)
	{
		if (!Object.prototype.hasOwnProperty.call(node.props, name))
			node.propNames.push(name);
		node.props[name] = value == null ? "" : "" + value;
	},

	// The XML text of node.
	getText: function (node)
	{
		var s = "<" + node.name;
		for (var i = 0; i < node.propNames.length; i++)
		{
			var name = node.propNames[i];
			s += " " + name + "=\"" + encodeURIComponent(node.props[name]) + "\"";
		}
		return s + "/>";
	}
};
