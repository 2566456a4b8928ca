// The client half of the web gauge. The server's create script builds one object a gauge:
//   var o{ClientID} = new WebGauge("{ClientID}", [["click","handler",false],...], [properties], callback);
// where callback(arg, ctx, oncomplete, onerror) posts a callback to the gauge on the server.

// Builds the client object on the gauge's img, wires its events and calls initialize.
function WebGauge(id, events, props, callback)
{
	this.id = id;
	this.events = events || [];
	this.props = props || [];
	this.callback = callback;
	this.element = document.getElementById(id);
	this.dataField = document.getElementById(id + "_data");
	this.valueFromClient = "";
	this.asyncValues = "";
	this.refreshInterval = -1;
	this.timer = null;
	var gauge = this;
	var names = ["click", "dblclick", "mousedown", "mouseup", "mousemove", "mouseover", "mouseout"];
	for (var i = 0; this.element && i < names.length; i++)
	{
		this.element.addEventListener(names[i], function (e) { gauge.onMouse(e); }, false);
	}
	this.fire("initialize", [this]);
}

// Calls the handler set for the named event with the arguments given.
WebGauge.prototype.fire = function (name, args)
{
	for (var i = 0; i < this.events.length; i++)
	{
		if (this.events[i][0] == name)
		{
			var handler = window[this.events[i][1]];
			if (typeof handler == "function")
				handler.apply(window, args);
		}
	}
};

// Calls the event's handler with x and y in the image; a click also refreshes the gauge.
WebGauge.prototype.onMouse = function (e)
{
	var rect = this.element.getBoundingClientRect();
	var x = Math.round(e.clientX - rect.left - this.element.clientLeft);
	var y = Math.round(e.clientY - rect.top - this.element.clientTop);
	var modifiers = (e.shiftKey ? 1 : 0) | (e.ctrlKey ? 2 : 0) | (e.altKey ? 4 : 0) | ((e.buttons & 1) ? 8 : 0);
	this.fire(e.type, [this, e, x, y]);
	if (e.type == "click")
	{
		this.valueFromClient = [x, y, this.element.clientWidth, this.element.clientHeight, modifiers, e.type].join(":");
		this.refresh();
	}
};

// The client state as the server reads it, from a callback or from the post-data field.
WebGauge.prototype.getState = function ()
{
	return "ValueFromClient=" + encodeURIComponent(this.valueFromClient) + "&AsyncValues=" + encodeURIComponent(this.asyncValues);
};

// Asks the server for a new image through a Refresh callback.
WebGauge.prototype.refresh = function ()
{
	if (this.dataField)
		this.dataField.value = this.getState();
	if (this.callback)
		this.callback("operation=Refresh&" + this.getState(), this, WebGauge.onCallbackComplete, null);
};

// Takes the server's answer: the image URL, the marker lines, and "aR|" with the refresh interval.
WebGauge.onCallbackComplete = function (result, gauge)
{
	var answer = JSON.parse("[" + result + "]");
	gauge.element.src = answer[0];
	for (var i = 1; i < answer.length; i++)
	{
		if (answer[i].indexOf("aR|") == 0)
			gauge.setRefreshInterval(parseInt(answer[i].substring(3), 10));
		else
			gauge.asyncValues = answer[i];
	}
	gauge.valueFromClient = "";
	if (gauge.dataField)
		gauge.dataField.value = gauge.getState();
};

// Refreshes the gauge every ms milliseconds; 0 or less stops the timer.
WebGauge.prototype.setRefreshInterval = function (ms)
{
	if (ms == this.refreshInterval)
		return;
	this.refreshInterval = ms;
	if (this.timer)
		clearInterval(this.timer);
	this.timer = null;
	var gauge = this;
	if (ms > 0)
		this.timer = setInterval(function () { gauge.refresh(); }, ms);
};
