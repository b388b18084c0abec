INSERT INTO format (formatname, description) VALUES ('MonitorWare SystemEvents', 'Events the log collector writes into SystemEvents and SystemEventsProperties')
