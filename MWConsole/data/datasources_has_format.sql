INSERT INTO datasources_has_format (datasources_id, format_formatname) VALUES (1, 'MonitorWare SystemEvents')
