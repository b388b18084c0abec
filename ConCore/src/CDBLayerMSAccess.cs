/*
 * Access variant of the ODBC layer: it records the Access type, connects, limits rows by inserting
 * TOP after the leading SELECT, and writes dates as ODBC timestamp escapes.
 */
using System;

namespace Telvizo.DalteTro.Console
{
	internal class CDBLayerMSAccess : CDBLayer
	{
		public CDBLayerMSAccess(string szDSN, string szUser, string szPass)
			: base()
		{
			try
			{
                this.Type = DataSourceTypes.Access;
				Connect(szDSN, szUser, szPass);
			}
			catch(Exception e)
			{
				CDebugLogger.WriteDebugLog("CDBLayerMSAccess|Constructor| exception occured", DebugLevel.Exception);
				throw e;
			}
		}

		public override bool SetSelectWithLimitation(int limit)
		{
			bool retCode = false;
			if (base.SetSelectWithLimitation(limit))
			{
				// Substring(6) drops the first six characters, the select keyword. For example,
				// "SELECT a FROM t" with limit 10 becomes "SELECT TOP 10 a FROM t".
				this.CommandText = "SELECT TOP " + limit.ToString() + this.CommandText.Substring(6);
				retCode = true;
			}

			return retCode;
		}
		public override string SQLCastDateFormat(string dt)
		{
			return "{ ts '" + dt + "' }";
		}

	}
}
