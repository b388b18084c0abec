/*
 * Holds one event-log entry's identifying fields, plus an occurrence counter, a date range and an
 * end flag. Hashing combines host, log type, source, id and message, each lower-cased and trimmed.
 * Ordering instead compares host, log type, source and id exactly as stored, without the message.
 */
using System;

public class Key : IComparable
{
	private string fromHost;
	private int eventId;
	private string eventSource;
	private string message;
	private string eventLogType;
	private DateTime minDate;
	private DateTime maxDate;
	/// <summary>
	/// Starts at 1; only the setter and the copy constructor change it.
	/// </summary>
	private int counter = 1;
	private bool eof = false;
	private int ntSeverity;

	public DateTime MinDate 
	{
		get
		{
			return minDate;
		}
		set
		{
			minDate = value;
		}
	}

	public DateTime MaxDate
	{
		get
		{
			return maxDate;
		}
		set
		{
			maxDate = value;
		}
	}

	public string EventLogType 
	{
		get
		{
			return eventLogType;
		}
		set
		{
			eventLogType = value;
		}
	}

	public int NTSeverity
	{
		get
		{
			return ntSeverity;
		}
		set
		{
			ntSeverity = value;
		} 
	}

	public bool EOF 
	{
		get 
		{
			return eof;
		}
		set 
		{
			eof = value;
		}
	}

	public int Counter
	{
		get
		{
			return counter;
		}
		set
		{
			counter = value;
		}
	}
	public string FromHost
	{
		get
		{
			return fromHost;
		}
		set
		{
			fromHost = value;
		}
	}

	public int EventId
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

	public string EventSource
	{
		get
		{
			return eventSource;
		}
		set
		{
			eventSource = value;
		}
	}

	public string Message
	{
		get
		{
			return message;
		}
		set
		{
			message = value;
		}
	}

	public Key()
	{
	}

	/// <summary>
	/// Leaves the counter at 1 and EOF false, so the new key stands for a single occurrence.
	/// </summary>
	public Key(string fromHost, int eventId, string eventSource, string message, string eventLogType, int ntSeverity, DateTime min, DateTime max)
	{
		this.fromHost = fromHost;
		this.eventId = eventId;
		this.eventSource = eventSource;
		this.message = message;
		this.eventLogType = eventLogType;
		minDate = min;
		maxDate = max;
		this.ntSeverity = ntSeverity;
	}

	/// <summary>
	/// Copies every field, including the counter and EOF; the string fields share the source key's
	/// references.
	/// </summary>
	public Key(Key key)
	{
		eof = key.EOF;
		counter = key.Counter;
		fromHost = key.FromHost;
		eventId = key.EventId;
		eventSource = key.EventSource;
		message = key.Message;
		ntSeverity = key.NTSeverity;
		minDate = key.MinDate;
		maxDate = key.MaxDate;
		eventLogType = key.EventLogType;
	}

	public override int GetHashCode() 
	{
		// All four strings must be non-null or ToLower throws. The id is appended as decimal text
		// between source and message.
		string key = fromHost.ToLower().Trim()+eventLogType.ToLower().Trim()+eventSource.ToLower().Trim()+eventId+message.ToLower().Trim();
		return key.GetHashCode();
	}

	public int CompareTo(object key)
	{
		// Any argument that is not a Key throws InvalidCastException.
		Key k = (Key)key;
		string myKey = (fromHost+eventLogType+eventSource+eventId);
		string incomingKey = (k.FromHost+k.EventLogType+k.EventSource+k.EventId);
		// String.CompareTo uses the current culture, so the order is case-sensitive and
		// culture-dependent, unlike the normalized hash.
		return myKey.CompareTo(incomingKey);
	}
}
