using System;
using System.Data.Odbc;
using System.Windows.Forms;
using Telvizo.DalteTro.Console;


namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Plain holder for one console account; it never reads or writes the database itself.
	/// </summary>
	public class CUser	
	{
		private string name;
		private string password;
		private string displayName ;
		private DateTime lastLogon;
		private Int32 type ;
		private Int32 myTimeZone;
		private string language;
		/// <summary>
		/// Starts at -1 and has no setter, so ID stays -1 for every instance built here.
		/// </summary>
		private Int32 CUserID = -1;	

		public enum UserTypes { User = 0, Administrator = 1 }

		public CUser(){}
		public string UserIDText {get {return name;} set {name = value;}}
		public string Password {get {return password;} set {password=value;}}
		public string DisplayName {get{return displayName;} set{displayName=value;}}
		public Int32 UserType {get{return type;}set{type = value;}}
		public Int32 TimeZone {get {return myTimeZone;} set {myTimeZone = value;}}
		public string UserLanguage {get {return language;} set {language = value;}}
		public DateTime LastLogon {get{return lastLogon;}set {lastLogon = value;}}
		public Int32 ID {get{return CUserID;}} 		
	}
}
