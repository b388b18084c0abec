// Stand-in for the ICMP element lookup SOAP web service (CIcmpElementLookup.asmx) that the
// console's client CIcmpElementLookup calls: a small HTTP listener on 127.0.0.1 answering
// LookupElement(strType "ICMP", strID = type, strIDSub = code) from a table of the ICMP types
// and codes. Start: mono IcmpElementLookup.exe [port] (default 80), with the client's host name
// (lookup.services.example) pointed at 127.0.0.1, e.g. in /etc/hosts.
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;

namespace IcmpElementLookup
{
	public class CIcmpElementLookupServer
	{
		const string ns = "http://services.example/daltetro/webservices/";
		static readonly Hashtable table = new Hashtable();

		static CIcmpElementLookupServer()
		{
			string[] rows = {
				"0|0|Echo Reply|RFC 792",
				"3|0|Destination Unreachable: Net Unreachable|RFC 792", "3|1|Destination Unreachable: Host Unreachable|RFC 792",
				"3|2|Destination Unreachable: Protocol Unreachable|RFC 792", "3|3|Destination Unreachable: Port Unreachable - the destination host has no process listening on the UDP/TCP port|RFC 792",
				"3|4|Destination Unreachable: Fragmentation Needed and Don't Fragment was Set|RFC 792, RFC 1191", "3|5|Destination Unreachable: Source Route Failed|RFC 792",
				"3|6|Destination Unreachable: Destination Network Unknown|RFC 1122", "3|7|Destination Unreachable: Destination Host Unknown|RFC 1122",
				"3|8|Destination Unreachable: Source Host Isolated|RFC 1122", "3|9|Destination Unreachable: Communication with Destination Network is Administratively Prohibited|RFC 1122",
				"3|10|Destination Unreachable: Communication with Destination Host is Administratively Prohibited|RFC 1122", "3|11|Destination Unreachable: Destination Network Unreachable for Type of Service|RFC 1122",
				"3|12|Destination Unreachable: Destination Host Unreachable for Type of Service|RFC 1122", "3|13|Destination Unreachable: Communication Administratively Prohibited|RFC 1812",
				"3|14|Destination Unreachable: Host Precedence Violation|RFC 1812", "3|15|Destination Unreachable: Precedence cutoff in effect|RFC 1812",
				"4|0|Source Quench|RFC 792",
				"5|0|Redirect Datagram for the Network|RFC 792", "5|1|Redirect Datagram for the Host|RFC 792",
				"5|2|Redirect Datagram for the Type of Service and Network|RFC 792", "5|3|Redirect Datagram for the Type of Service and Host|RFC 792",
				"8|0|Echo (request)|RFC 792", "9|0|Router Advertisement|RFC 1256", "10|0|Router Solicitation|RFC 1256",
				"11|0|Time Exceeded: Time to Live exceeded in Transit|RFC 792", "11|1|Time Exceeded: Fragment Reassembly Time Exceeded|RFC 792",
				"12|0|Parameter Problem: Pointer indicates the error|RFC 792", "12|1|Parameter Problem: Missing a Required Option|RFC 1108",
				"12|2|Parameter Problem: Bad Length|RFC 792", "13|0|Timestamp|RFC 792", "14|0|Timestamp Reply|RFC 792",
				"15|0|Information Request|RFC 792", "16|0|Information Reply|RFC 792", "17|0|Address Mask Request|RFC 950",
				"18|0|Address Mask Reply|RFC 950", "30|0|Traceroute|RFC 1393" };
			foreach (string row in rows)
			{
				string[] f = row.Split('|');
				table[f[0] + "/" + f[1]] = new string[] { "ICMP type " + f[0] + ", code " + f[1] + ": " + f[2], f[3] };
			}
		}

		/// <summary>The service's answer: 1 and the texts when the type and code are known, else 0.</summary>
		public static int LookupElement(string strType, string strID, string strIDSub, out string strDescription, out string strSeeAlso, out string strCopyright)
		{
			string[] found = strType.Trim().ToUpper() == "ICMP" ? (string[])table[strID.Trim() + "/" + strIDSub.Trim()] : null;
			strDescription = found == null ? "" : found[0];
			strSeeAlso = found == null ? "" : found[1];
			strCopyright = "ICMP lookup stand-in (stubs/IcmpElementLookup)";
			return found == null ? 0 : 1;
		}

		static void Main(string[] args)
		{
			Listen(args.Length > 0 ? int.Parse(args[0]) : 80).Join();
		}

		/// <summary>Serves on 127.0.0.1:port from a background thread (tests start it this way).</summary>
		public static Thread Listen(int port)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Thread t = new Thread(delegate()
			{
				while (true)
				{
					TcpClient client = listener.AcceptTcpClient();
					ThreadPool.QueueUserWorkItem(delegate { Serve(client); });
				}
			});
			t.IsBackground = true;
			t.Start();
			return t;
		}

		static void Serve(TcpClient client)
		{
			using (client)
			using (NetworkStream stream = client.GetStream())
			{
				try
				{
					int length = 0;
					string line;
					bool expectContinue = false;
					while ((line = ReadLine(stream)).Length > 0)
					{
						if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
							length = int.Parse(line.Substring(15).Trim());
						if (line.StartsWith("Expect:", StringComparison.OrdinalIgnoreCase))
							expectContinue = true;
					}
					if (expectContinue)
						Write(stream, "HTTP/1.1 100 Continue\r\n\r\n");
					byte[] body = new byte[length];
					for (int read = 0; read < length; )
						read += stream.Read(body, read, length - read);
					Write(stream, Answer(Encoding.UTF8.GetString(body)));
				}
				catch (Exception ex)
				{
					System.Console.Error.WriteLine(ex.Message);
				}
			}
		}

		static string Answer(string request)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(request);
			XmlNamespaceManager nsm = new XmlNamespaceManager(doc.NameTable);
			nsm.AddNamespace("w", ns);
			string d, s, c;
			int result = LookupElement(Text(doc, nsm, "strType"), Text(doc, nsm, "strID"), Text(doc, nsm, "strIDSub"), out d, out s, out c);
			string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
				+ "<LookupElementResponse xmlns=\"" + ns + "\"><LookupElementResult>" + result + "</LookupElementResult>"
				+ "<strDescription>" + SecurityElement.Escape(d) + "</strDescription><strSeeAlso>" + SecurityElement.Escape(s)
				+ "</strSeeAlso><strCopyright>" + SecurityElement.Escape(c) + "</strCopyright></LookupElementResponse></soap:Body></soap:Envelope>";
			return "HTTP/1.1 200 OK\r\nContent-Type: text/xml; charset=utf-8\r\nContent-Length: " + Encoding.UTF8.GetByteCount(xml)
				+ "\r\nConnection: close\r\n\r\n" + xml;
		}

		static string Text(XmlDocument doc, XmlNamespaceManager nsm, string name)
		{
			XmlNode node = doc.SelectSingleNode("//w:" + name, nsm);
			return node == null ? "" : node.InnerText;
		}

		static string ReadLine(Stream stream)
		{
			StringBuilder sb = new StringBuilder();
			int b;
			while ((b = stream.ReadByte()) >= 0 && b != '\n')
				if (b != '\r')
					sb.Append((char)b);
			return sb.ToString();
		}

		static void Write(Stream stream, string text)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(text);
			stream.Write(bytes, 0, bytes.Length);
		}
	}
}
