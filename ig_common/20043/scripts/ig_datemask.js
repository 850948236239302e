/*
 * ig_datemask.js - date mask script: the date text box of the date chooser. Holds only what the
 * date chooser's script (igdc_dateChooser) calls:
 *   new ig_DateFormatInfo(array)   the culture's names and patterns (igdrp_N_DateFormatInfo)
 *   new igmask_date(input, info, date, longFormat)   shows a date in the text box in the short or long
 *     date pattern, reads a typed date back when the box loses focus; get/setDate, getText,
 *     get/setMinValue, get/setMaxValue, get/setNullText, allowNull, parent, addEventHandler.
 * Handlers added with addEventHandler(name, fn) (keydown, keyup, focus, blur, invalidvalue; any case)
 * are called as fn(editor, value, domEvent, eventArgs).
 */

// array: 0 DayNames, 1 AbbreviatedDayNames, 2 MonthNames, 3 AbbreviatedMonthNames,
// 4 FullDateTimePattern, 5 LongDatePattern, 6 LongTimePattern, 7 MonthDayPattern, 8 RFC1123Pattern,
// 9 ShortDatePattern, 10 ShortTimePattern, 11 SortableDateTimePattern,
// 12 UniversalSortableDateTimePattern, 13 YearMonthPattern, 14 AMDesignator, 15 PMDesignator,
// 16 DateSeparator, 17 TimeSeparator; the editor reads the names, the long and short date patterns and
// the date separator.
function ig_DateFormatInfo(array)
{
	var a = array || [];
	this.DayNames = a[0] || [];
	this.AbbreviatedDayNames = a[1] || [];
	this.MonthNames = a[2] || [];
	this.AbbreviatedMonthNames = a[3] || [];
	this.LongDatePattern = a[5] || "dddd, MMMM d, yyyy";
	this.ShortDatePattern = a[9] || "M/d/yyyy";
	this.DateSeparator = a[16] || "/";
}

// Splits a .NET date pattern into fields (d, dd, ddd, dddd, M.., y.., g) and literal texts.
ig_DateFormatInfo.prototype.tokens = function (pattern)
{
	var list = [];
	for (var i = 0; i < pattern.length;)
	{
		var c = pattern.charAt(i);
		if (c == "'" || c == "\"")
		{
			var end = pattern.indexOf(c, i + 1);
			if (end < 0)
				end = pattern.length;
			list.push({ text: pattern.substring(i + 1, end) });
			i = end + 1;
		}
		else if (c == "\\")
		{
			list.push({ text: pattern.charAt(i + 1) });
			i += 2;
		}
		else if (c == "d" || c == "M" || c == "y")
		{
			var j = i;
			while (j < pattern.length && pattern.charAt(j) == c)
				j++;
			list.push({ field: c, count: j - i });
			i = j;
		}
		else
		{
			list.push({ text: c == "/" ? this.DateSeparator : c });
			i++;
		}
	}
	return list;
};

function ig_pad(n, width)
{
	var s = "" + n;
	while (s.length < width)
		s = "0" + s;
	return s;
}

// The date written in the pattern.
ig_DateFormatInfo.prototype.format = function (date, pattern)
{
	var list = this.tokens(pattern), s = "";
	for (var i = 0; i < list.length; i++)
	{
		var t = list[i];
		if (t.text != null)
			s += t.text;
		else if (t.field == "d")
			s += t.count == 1 ? date.getDate() : t.count == 2 ? ig_pad(date.getDate(), 2)
				: (t.count == 3 ? this.AbbreviatedDayNames : this.DayNames)[date.getDay()];
		else if (t.field == "M")
			s += t.count == 1 ? date.getMonth() + 1 : t.count == 2 ? ig_pad(date.getMonth() + 1, 2)
				: (t.count == 3 ? this.AbbreviatedMonthNames : this.MonthNames)[date.getMonth()];
		else
			s += t.count <= 2 ? ig_pad(date.getFullYear() % 100, t.count) : ig_pad(date.getFullYear(), t.count);
	}
	return s;
};

// The date read from text in the pattern's order of day, month and year (numbers or month names,
// any separators; a day name is skipped); null when it isn't a date.
ig_DateFormatInfo.prototype.parse = function (text, pattern)
{
	var list = this.tokens(pattern), order = [];
	for (var i = 0; i < list.length; i++)
	{
		var t = list[i];
		if (t.field != null && !(t.field == "d" && t.count > 2))
			order.push(t);
	}
	var parts = ("" + text).match(/\d+|[^\d\s.,\/\-:'"]+/g) || [];
	var day = null, month = null, year = null, k = 0;
	for (var p = 0; p < parts.length; p++)
	{
		var part = parts[p];
		if (!/^\d+$/.test(part))
		{
			var m = this.monthIndex(part);
			if (m >= 0)
				month = m;
			else if (this.dayIndex(part) < 0)
				return null;
			continue;
		}
		while (k < order.length && order[k].field == "M" && order[k].count > 2 && month != null)
			k++;
		if (k >= order.length)
			return null;
		var f = order[k++];
		var n = parseInt(part, 10);
		if (f.field == "d")
			day = n;
		else if (f.field == "M")
			month = n - 1;
		else
			year = part.length <= 2 ? 2000 + n - (n >= 30 ? 100 : 0) : n;
	}
	if (day == null || month == null || year == null)
		return null;
	var date = new Date(year, month, day);
	date.setFullYear(year);
	if (date.getFullYear() != year || date.getMonth() != month || date.getDate() != day)
		return null;
	return date;
};

ig_DateFormatInfo.prototype.monthIndex = function (name)
{
	name = name.toLowerCase();
	for (var i = 0; i < 12; i++)
	{
		if (("" + this.MonthNames[i]).toLowerCase() == name || ("" + this.AbbreviatedMonthNames[i]).toLowerCase() == name)
			return i;
	}
	return -1;
};

ig_DateFormatInfo.prototype.dayIndex = function (name)
{
	name = name.toLowerCase();
	for (var i = 0; i < 7; i++)
	{
		if (("" + this.DayNames[i]).toLowerCase() == name || ("" + this.AbbreviatedDayNames[i]).toLowerCase() == name)
			return i;
	}
	return -1;
};

// The date editor over a text box; longFormat picks the long date pattern instead of the short one.
function igmask_date(input, info, date, longFormat)
{
	this.input = input;
	this.info = info;
	this.pattern = longFormat ? info.LongDatePattern : info.ShortDatePattern;
	this.date = igmask_copyDate(date);
	this.minValue = null;
	this.maxValue = null;
	this.nullText = "";
	this.allowNull = true;
	this.parent = null;
	this.handlers = {};
	var editor = this;
	if (input != null)
	{
		input.addEventListener("keydown", function (e) { editor.fire("keydown", e.keyCode, e); }, false);
		input.addEventListener("keyup", function (e) { editor.fire("keyup", e.keyCode, e); }, false);
		input.addEventListener("focus", function (e) { editor.fire("focus", editor.getText(), e); }, false);
		input.addEventListener("blur", function (e) { editor.commit(e); editor.fire("blur", editor.getText(), e); }, false);
	}
	this.show();
}

function igmask_copyDate(date)
{
	return date instanceof Date && !isNaN(date.getTime()) ? new Date(date.getTime()) : null;
}

igmask_date.prototype.addEventHandler = function (name, fn)
{
	name = ("" + name).toLowerCase();
	(this.handlers[name] = this.handlers[name] || []).push(fn);
};

igmask_date.prototype.fire = function (name, value, domEvent, eventArgs)
{
	var list = this.handlers[name] || [];
	for (var i = 0; i < list.length; i++)
	{
		if (typeof list[i] === "function")
			list[i].call(this.parent || this, this, value, domEvent, eventArgs);
	}
};

// Writes the date (or the null text) into the text box.
igmask_date.prototype.show = function ()
{
	if (this.input != null)
		this.input.value = this.getText();
};

// The text shown for the current date; the null text when there is none.
igmask_date.prototype.getText = function ()
{
	return this.date == null ? this.nullText : this.info.format(this.date, this.pattern);
};

igmask_date.prototype.getDate = function ()
{
	return igmask_copyDate(this.date);
};

// Sets the date (null clears it) and shows it; a date outside MinValue..MaxValue is refused.
igmask_date.prototype.setDate = function (date)
{
	date = igmask_copyDate(date);
	if (date == null || this.inRange(date))
		this.date = date;
	this.show();
};

igmask_date.prototype.inRange = function (date)
{
	return (this.minValue == null || date >= this.minValue) && (this.maxValue == null || date <= this.maxValue);
};

igmask_date.prototype.getMinValue = function () { return igmask_copyDate(this.minValue); };
igmask_date.prototype.setMinValue = function (date) { this.minValue = igmask_copyDate(date); };
igmask_date.prototype.getMaxValue = function () { return igmask_copyDate(this.maxValue); };
igmask_date.prototype.setMaxValue = function (date) { this.maxValue = igmask_copyDate(date); };
igmask_date.prototype.getNullText = function () { return this.nullText; };
igmask_date.prototype.setNullText = function (text)
{
	this.nullText = text == null ? "" : "" + text;
	if (this.date == null)
		this.show();
};

// Reads the typed text back: an empty text (or the null text) clears the date when nulls are
// allowed; a text that is no date in the pattern, or lies outside MinValue..MaxValue, fires
// invalidvalue (eventArgs: text, date) and the box shows the last good date again.
igmask_date.prototype.commit = function (domEvent)
{
	if (this.input == null)
		return;
	var text = this.input.value.replace(/^\s+|\s+$/g, "");
	if (text == this.getText())
		return;
	var date = text == "" || text == this.nullText ? null : this.info.parse(text, this.pattern);
	var valid = date != null ? this.inRange(date) : (text == "" || text == this.nullText) && this.allowNull;
	if (valid)
	{
		this.date = date;
		this.show();
		return;
	}
	this.fire("invalidvalue", text, domEvent, { text: text, date: date });
	this.show();
};
