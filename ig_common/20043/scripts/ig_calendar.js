/*
 * ig_calendar.js - client script of the month calendar (WebCalendar; needs ig_csom.js). Holds only
 * what the calendar's markup and the date chooser's script call.
 *
 * The calendar renders (id = its htmlID): a table id whose first row holds id_prev, id_title and
 * id_next, the second the day names, then six week rows of seven day cells (class igcal_day, plus
 * igcal_other for days of the neighbouring months and igcal_selected for the selected date;
 * igdate="year,month,day", and igday="day" for the days of the visible month); the hidden field
 * id_hidden with the visible month "year,month"; then igcal_initCalendar(id, props).
 * props: [0] UniqueID, [1] selected date [y,m,d], [2] visible month [y,m], [3] first day of the week
 * (0 = Sunday), [4] month names, [5] handler names (InitializeCalendar, DateClicked, MonthChanged,
 * MonthChanging, ValueChanged, ValueChanging, RenderDay), [6] postback flags [VisibleMonthChanged,
 * ValueChanged].
 *
 * The client object (oCalendar in the events; igcal_getCalendarById(id)) has element,
 * setSelectedDate(date), MinDate and MaxDate (days outside can't be picked) and
 * onValueChanged(calendar, date), which the date chooser sets. Events get the calendar first, then
 * the date (RenderDay, fired for each day cell written: { element, date }) and an event object whose
 * cancel a handler may set (MonthChanging, ValueChanging).
 */

// Client objects of the calendars on the page, by id.
var igcal_all = {};

function igcal_initCalendar(id, props)
{
	var cal = new igcal_calendar(id, props);
	igcal_all[id] = cal;
	cal.render();
	cal.fire(0, cal);
	return cal;
}

function igcal_getCalendarById(id)
{
	return igcal_all[id] || null;
}

function igcal_calendar(id, props)
{
	this.id = id;
	this.element = ig_csom.getElementById(id);
	this.UniqueID = props[0];
	this.selected = igcal_date(props[1]);
	this.month = new Date(props[2][0], props[2][1] - 1, 1);
	this.firstDay = props[3] || 0;
	this.monthNames = props[4] || [];
	this.handlers = props[5] || [];
	this.postBack = props[6] || [0, 0];
	this.MinDate = null;
	this.MaxDate = null;
	this.onValueChanged = null;
	this.field = ig_csom.getElementById(id + "_hidden");
	var cal = this;
	if (this.element != null)
		this.element.addEventListener("click", function (evt) { cal.onClick(evt); }, false);
}

// A script Date from [year, month (1-based), day] or "year,month,day"; null for none.
function igcal_date(parts)
{
	if (parts == null || parts === "")
		return null;
	if (typeof parts === "string")
		parts = parts.split(",");
	var d = new Date(parts[0], parts[1] - 1, parts[2]);
	d.setFullYear(parts[0]);
	return d;
}

function igcal_sameDay(a, b)
{
	return a != null && b != null && a.getFullYear() == b.getFullYear() && a.getMonth() == b.getMonth() && a.getDate() == b.getDate();
}

// Fires the event of handler slot i (see props [5]) with arg; returns the event object.
igcal_calendar.prototype.fire = function (i, arg, domEvent)
{
	var oEvent = { cancel: false, event: domEvent || null };
	if (this.handlers[i])
	{
		if (i == 0)
			ig_fireEvent(this, this.handlers[i]);
		else
			ig_fireEvent(this, this.handlers[i], arg, oEvent);
	}
	return oEvent;
};

// Selects the date (null for none) and shows its month; fires no events.
igcal_calendar.prototype.setSelectedDate = function (date)
{
	this.selected = date instanceof Date && !isNaN(date.getTime()) ? new Date(date.getFullYear(), date.getMonth(), date.getDate()) : null;
	if (this.selected != null)
		this.month = new Date(this.selected.getFullYear(), this.selected.getMonth(), 1);
	this.render();
};

// Whether the date lies within MinDate..MaxDate.
igcal_calendar.prototype.inRange = function (date)
{
	var d = new Date(date.getFullYear(), date.getMonth(), date.getDate());
	return (this.MinDate == null || d >= new Date(this.MinDate.getFullYear(), this.MinDate.getMonth(), this.MinDate.getDate()))
		&& (this.MaxDate == null || d <= new Date(this.MaxDate.getFullYear(), this.MaxDate.getMonth(), this.MaxDate.getDate()));
};

// Clicks on a day cell select it, on id_prev / id_next change the month.
igcal_calendar.prototype.onClick = function (evt)
{
	for (var e = evt.target; e != null && e != this.element; e = e.parentNode)
	{
		if (e.id == this.id + "_prev" || e.id == this.id + "_next")
		{
			this.changeMonth(e.id == this.id + "_prev" ? -1 : 1, evt);
			return;
		}
		if (e.getAttribute != null && e.getAttribute("igdate") != null)
		{
			this.selectDay(igcal_date(e.getAttribute("igdate")), evt);
			return;
		}
	}
};

igcal_calendar.prototype.selectDay = function (date, evt)
{
	this.fire(1, date, evt);
	if (!this.inRange(date))
		return;
	if (this.fire(5, date, evt).cancel)
		return;
	this.selected = date;
	if (date.getMonth() != this.month.getMonth() || date.getFullYear() != this.month.getFullYear())
		this.month = new Date(date.getFullYear(), date.getMonth(), 1);
	this.render();
	this.fire(4, date, evt);
	if (typeof this.onValueChanged === "function")
		this.onValueChanged(this, new Date(date.getTime()));
	if (this.postBack[1] == 1)
		igcal_postBack(this);
};

igcal_calendar.prototype.changeMonth = function (delta, evt)
{
	var month = new Date(this.month.getFullYear(), this.month.getMonth() + delta, 1);
	if (this.fire(3, month, evt).cancel)
		return;
	this.month = month;
	this.render();
	this.fire(2, month, evt);
	if (this.postBack[0] == 1)
		igcal_postBack(this);
};

function igcal_postBack(cal)
{
	__doPostBack(cal.UniqueID, "");
}

// Writes the visible month into the title, the day cells and the hidden field.
igcal_calendar.prototype.render = function ()
{
	var y = this.month.getFullYear(), m = this.month.getMonth();
	var title = ig_csom.getElementById(this.id + "_title");
	if (title != null)
		title.textContent = this.monthNames[m] + " " + y;
	if (this.field != null)
		this.field.value = y + "," + (m + 1);
	if (this.element == null)
		return;
	var lead = (this.month.getDay() - this.firstDay + 7) % 7;
	var day = new Date(y, m, 1 - lead);
	for (var r = 2; r < this.element.rows.length; r++)
	{
		var cells = this.element.rows[r].cells;
		for (var c = 0; c < cells.length; c++, day = new Date(day.getFullYear(), day.getMonth(), day.getDate() + 1))
		{
			var cell = cells[c];
			var other = day.getMonth() != m;
			cell.textContent = day.getDate();
			cell.setAttribute("igdate", day.getFullYear() + "," + (day.getMonth() + 1) + "," + day.getDate());
			if (other)
				cell.removeAttribute("igday");
			else
				cell.setAttribute("igday", day.getDate());
			cell.className = "igcal_day" + (other ? " igcal_other" : "") + (igcal_sameDay(day, this.selected) ? " igcal_selected" : "");
			this.fire(6, { element: cell, date: new Date(day.getTime()) });
		}
	}
};
