INSERT INTO WebSearch (Url, Title, Description) VALUES ('https://www.google.com/search?q=%Message%', 'Google: message', 'Searches the web for the message text')
INSERT INTO WebSearch (Url, Title, Description) VALUES ('https://www.google.com/search?q=event+id+%EventID%+%EventSource%', 'Google: event ID', 'Searches the web for the event ID and source of a Windows event')
