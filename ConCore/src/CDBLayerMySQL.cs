/*
 * MySQL variant of the ODBC layer: it records the MySQL type, connects, limits rows by appending a
 * limit clause, and writes dates as plain quoted strings.
 */
using System;

namespace Telvizo.DalteTro.Console
{
	internal class CDBLayerMySQL : CDBLayer
	{
		public CDBLayerMySQL(string szDSN, string szUser, string szPass)
			: base()
		{
			try
			{
				this.Type = DataSourceTypes.MySQL;
				Connect(szDSN, szUser, szPass);
			}
			catch(Exception e)
			{
				CDebugLogger.WriteDebugLog("CDBLayerMySQL|Constructor| exception occured", DebugLevel.Exception);
				throw e;
			}
		}

		public override bool SetSelectWithLimitation(int limit)
		{
			bool retCode = false;
			if (base.SetSelectWithLimitation(limit))
			{
				// Offset 0, then the row count. For example, "select * from t" with limit 50
				// becomes "select * from t limit 0,50".
				this.CommandText += " limit 0," + limit.ToString() ;
				retCode = true;
			}

			return retCode;
		}

		public override string SQLCastDateFormat(string dt)
		{
			return "'" + dt + "'";
		}
	}
}
