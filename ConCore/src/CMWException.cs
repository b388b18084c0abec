/*
 * Exception that carries an event log entry type and an event ID along with its message and inner
 * exception; callers set both through properties after constructing it.
 */
using System;
using System.Diagnostics;


namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Summary description for CMWException.
	/// </summary>
	public class CMWException : Exception
	{

		/// <summary>
		/// Stays zero, which matches no EventLogEntryType member, until MessageType is set.
		/// </summary>
		private EventLogEntryType messageType;
		private int eventId;

		public CMWException()
		{
		}
		
		public CMWException(string s, Exception e) : base(s, e)
		{
		}

		public int EventID 
		{
			get
			{
				return eventId;
			}
			set
			{
				eventId = value;
			}
		}

		public EventLogEntryType MessageType
		{
			get
			{
				return messageType;
			}
			set
			{
				this.messageType = value;
			}
		}
	}
}
