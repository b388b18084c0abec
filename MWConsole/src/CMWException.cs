/*
 * Exception that also carries an event-log entry type and a numeric event ID; neither constructor
 * sets them, so callers assign both through the properties afterwards, and they stay zero until
 * then.
 */
using System;
using System.Diagnostics;
using System.Security.Permissions;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Summary description for CMWException.
	/// </summary>
	public class CMWException : System.Exception
	{
		private EventLogEntryType messageType;
		private int eventId;

		public CMWException() {}

		/// <param name="s"></param>
		/// <param name="e"></param>
		public CMWException(System.String s, System.Exception e): base(s,e) {}

		public int EventID
		{
			set
			{
				this.eventId = value;
			}
			get
			{
				return eventId;
			}
		}
		
		public EventLogEntryType MessageType
		{
			set
			{
				this.messageType = value;
			}
			get
			{
				return messageType;
			}
		}
	}
}
