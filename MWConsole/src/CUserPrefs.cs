namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Summary description for CUserPrefs.
	/// </summary>
	public class CUserPrefs
	{
		#region private variables
		/// <summary>
		/// DBValue holds whatever the reader returned. write() calls ToString on it, so it must not
		/// be null there.
		/// </summary>
		private object dbValue = null;
		private string key = "";
		private bool isNew = false;
		private bool isDirty = false;
		#endregion
		/// <summary>
		/// Provides a data structure for reading and storing individual setting values.
		/// </summary>
		public CUserPrefs()
		{
		}
		#region properties
		public bool IsNew
		{
			set
			{
				isNew = value;
			}
			get
			{
				return isNew;
			}
		}
		public bool IsDirty
		{
			set
			{
				isDirty = value;
			}
			get
			{
				return isDirty;
			}
		}
		public object DBValue
		{
			get
			{
				return dbValue;
			}
			set
			{
				dbValue = value;
			}
		}
		public string Key
		{
			set
			{
				key = value;
			}
			get
			{
				return key;
			}
		}
		#endregion
	}
}
