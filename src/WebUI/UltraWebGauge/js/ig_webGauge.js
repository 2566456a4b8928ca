// The client half of the web gauge.
