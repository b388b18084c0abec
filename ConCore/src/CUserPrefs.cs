/*
 * Holds one preference entry: a key, its stored value as an untyped object, and IsNew and IsDirty
 * flags that only callers set.
 */
using System;

namespace Telvizo.DalteTro.Console
{
	public class CUserPrefs
	{
		private object dbValue = null;
		private string key = "";
		private bool isNew = false;
		private bool isDirty = false;

		public CUserPrefs()
		{
		}

		public bool IsNew
		{
			get { return isNew;	}
			set { this.isNew = value; }
		}

		public bool IsDirty
		{
			get { return isDirty; }
			set { this.isDirty = value; }
		}

		public object DBValue
		{
			get { return this.dbValue; }
			set { this.dbValue = value; }
		}

		public string Key
		{
			get	{ return this.key; }
			set	{ this.key = value; }
		}
	}
}
