using System;
using System.Collections;
using System.Text.RegularExpressions;

namespace Parser
{
	/// <summary>
	/// One Cisco VPN Concentrator event of the VPN reports (locked accounts, logon failures,
	/// successful sessions): time, source address, user and group. Sorts by user, then time, when
	/// SortOn is "user"; by time otherwise (as their FilterForms set it).
	/// </summary>
	public class Key : IComparable
	{
		public DateTime DateTimeStamp;
		public string IP;
		public string User;
		public string GroupID;
		private string sortOn;

		public Key(DateTime dateTimeStamp, string ip, string user, string groupID, string sortOn)
		{
			DateTimeStamp = dateTimeStamp;
			IP = ip;
			User = user;
			GroupID = groupID;
			this.sortOn = sortOn;
		}

		public int CompareTo(object obj)
		{
			Key other = (Key) obj;
			int result = 0;
			if (sortOn == "user")
				result = String.Compare(User, other.User, StringComparison.OrdinalIgnoreCase);
			if (result == 0)
				result = DateTimeStamp.CompareTo(other.DateTimeStamp);
			return result;
		}

		/// <summary>
		/// Keys of the records whose message matches eventPattern, sorted. The source address is
		/// the first IPv4 address of the message (else the sending host), the user is read from
		/// "user = x" or "User [x]", the group from "Group [x]".
		/// </summary>
		public static ArrayList FromRecords(ArrayList records, string eventPattern, string sortOn)
		{
			ArrayList keys = new ArrayList();
			foreach (Hashtable record in records)
			{
				string message = Convert.ToString(record["message"]);
				if (!Regex.IsMatch(message, eventPattern, RegexOptions.IgnoreCase))
					continue;
				Match ip = Regex.Match(message, @"\b\d{1,3}(\.\d{1,3}){3}\b");
				Match user = Regex.Match(message, @"\buser\s*(=\s*|\[\s*)([^,\]\s]+)", RegexOptions.IgnoreCase);
				Match group = Regex.Match(message, @"\bgroup\s*\[\s*([^\]]*?)\s*\]", RegexOptions.IgnoreCase);
				keys.Add(new Key(Convert.ToDateTime(record["devicereportedtime"]),
					ip.Success ? ip.Value : Convert.ToString(record["fromhost"]),
					user.Groups[2].Value, group.Groups[1].Value, sortOn));
			}
			keys.Sort();
			return keys;
		}
	}
}
