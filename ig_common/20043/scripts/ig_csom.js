/*
 * ig_csom.js - common client script shared by the controls' scripts.
 * Holds only what the rendered markup and the other scripts call:
 *   ig_csom.getElementById(id)
 *   ig_fireEvent(owner, handler, arg1, arg2, ...)
 *   ig_ClientState: the client-state tree that is posted back as XML
 *     (createRootNode, addNode, findNode, setPropertyValue, getPropertyValue, getText).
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
 * Client state: a small tree of named nodes with properties. getText writes it as XML whose
 * attribute values are URL-encoded (the server decodes each attribute value; see ProcessXmlData),
 * e.g. <WebDateChooser1 MaxDate="2024%2C12%2C31"/>. A control writes the text (itself URL-encoded)
 * into its hidden field before the form is posted.
 */
var ig_ClientState = {
	// A new root node with the given name ("ClientState" when none).
	createRootNode: function (name)
	{
		return { name: name || "ClientState", props: {}, propNames: [], children: [] };
	},

	// Adds a child node to parent and returns it.
	addNode: function (parent, name)
	{
		var node = this.createRootNode(name);
		if (parent != null)
			parent.children.push(node);
		return node;
	},

	// The first child of parent with that name, or null.
	findNode: function (parent, name)
	{
		if (parent == null)
			return null;
		for (var i = 0; i < parent.children.length; i++)
		{
			if (parent.children[i].name == name)
				return parent.children[i];
		}
		return null;
	},

	// Sets a property (written as an attribute) on a node.
	setPropertyValue: function (node, name, value)
	{
		if (node == null || name == null)
			return;
		if (!Object.prototype.hasOwnProperty.call(node.props, name))
			node.propNames.push(name);
		node.props[name] = value == null ? "" : "" + value;
	},

	// A property of a node; null when it was never set.
	getPropertyValue: function (node, name)
	{
		if (node == null || !Object.prototype.hasOwnProperty.call(node.props, name))
			return null;
		return node.props[name];
	},

	// The XML text of node and its children.
	getText: function (node)
	{
		if (node == null)
			return "";
		var s = "<" + node.name;
		for (var i = 0; i < node.propNames.length; i++)
		{
			var name = node.propNames[i];
			s += " " + name + "=\"" + encodeURIComponent(node.props[name]) + "\"";
		}
		if (node.children.length == 0)
			return s + "/>";
		s += ">";
		for (var j = 0; j < node.children.length; j++)
			s += this.getText(node.children[j]);
		return s + "</" + node.name + ">";
	}
};
