/*
 * One node of a record filter tree. An EVAL node compares one record property, looked up in a
 * Hashtable under its lowercased name, against a string value that is interpreted by property
 * type. Any other operation delegates to a nested CRecordFilter. Each node can give an in-memory
 * verdict for one record, emit a SQL condition whose date literal comes from the CDBLayer
 * subclass, and widen a start date for text-file reading. TIME values are relative expressions
 * resolved against the report start time captured by the constructor.
 */
using System;
using System.Collections;
using System.Xml;

namespace Telvizo.DalteTro.Console
{
	public class CRecordFilterOperation
	{
		private FILTER_OPERATIONS operation;
		private FILTER_COMPARE_TYPE compare_type;
		private PROPERTY_TYPES property_type;
		private string strProperty;
		private string strValue;
		private int iValue;
		private int iBeginVal;
		private int iEndVal;

		private bool isLeaf = false;
		private int iNodeLevel = 0;
		private CRecordFilter oRecordFilter = null;
		private DateTime oReportStartTime = DateTime.Now;

		/// <summary>
		/// DateTime is a value type, so the time is copied and later changes to the caller's
		/// variable do not reach this node.
		/// </summary>
		public CRecordFilterOperation(ref DateTime ReportStartTime)
		{
			oReportStartTime = ReportStartTime;
		}

		public FILTER_OPERATIONS Operation
		{
			get { return operation; }
			set { this.operation = value; }
		}

		public FILTER_COMPARE_TYPE Compare_type
		{
			get { return compare_type; }
			set { this.compare_type = value; }
		}

		public PROPERTY_TYPES Property_type
		{
			get { return property_type; }
			set { this.property_type = value; }
		}

		public string Property
		{
			get { return strProperty; }
			// Lowercased so it matches the record keys used in EvaluateFilterOperation; a null
			// value throws.
			set { this.strProperty = value.ToLower(); }
		}

		public string StringValue
		{
			get { return strValue; }
			set { this.strValue = value; }
		}

		public int IntValue
		{
			get { return iValue; }
			// For INT properties, EvaluateFilterOperation overwrites this with the parsed
			// StringValue.
			set { this.iValue = value; }
		}

		public int BeginVal
		{
			get { return iBeginVal; }
			set { this.iBeginVal = value; }
		}

		public int EndVal
		{
			get { return iEndVal; }
			set { this.iEndVal = value; }
		}

		public bool IsLeaf
		{
			get { return isLeaf; }
			set { this.isLeaf = value; }
		}

		public int NodeLevel
		{
			get { return iNodeLevel; }
			set { this.iNodeLevel = value; }
		}

		/// <summary>
		/// Creates the nested filter only if none exists yet; otherwise it keeps the existing one
		/// and returns false.
		/// </summary>
		public bool NewRecordFilter(ref CRecordFilterOperation[] arrRec, ref int index)
		{
			bool retCode = false;
			if (oRecordFilter == null)
			{
				oRecordFilter = new CRecordFilter(ref arrRec, ref index);
				retCode = true;
			}
			return retCode;
		}

		public bool NewRecordFilter(XmlNode node, FILTER_OPERATIONS operation)
		{
			bool retCode = false;
			if (oRecordFilter == null)
			{
				oRecordFilter = new CRecordFilter(node, operation, ref oReportStartTime);
				retCode = true;
			}
			return retCode;
		}

		/// <summary>
		/// Replaces the nested filter unconditionally; passing null makes GenerateSQL and
		/// FindAndSetDateForTextFile use this node's own fields again.
		/// </summary>
		public void SetRecordFilter(CRecordFilter o)
		{
			oRecordFilter = o;
		}

		public EVALSUM EvaluateFilterOperation(Hashtable htRecord)
		{
			if (operation == FILTER_OPERATIONS.EVAL)
			{
				CDebugLogger.WriteDebugLog("CRecordFilterOperation|EvaluateFilterOperation| Type: " + property_type.ToString() + " PropertyName: " + strProperty + " CompareType: " + compare_type.ToString(), DebugLevel.Debug);

				// A missing key is reported before any type or comparison check.
				if (!htRecord.ContainsKey(strProperty))
					return EVALSUM.PROP_NOT_FOUND;

				if (property_type == PROPERTY_TYPES.STRING)
				{
					string recordValue = "";
					switch (compare_type)
					{
						// String comparisons are case-sensitive and compare the record value's
						// text form.
						case FILTER_COMPARE_TYPE.IS_EQUAL_TO:
							if (htRecord[strProperty].ToString() == strValue)
								return EVALSUM.TRUE;
							return EVALSUM.FALSE;
						case FILTER_COMPARE_TYPE.IS_NOT_EQUAL_TO:
							if (htRecord[strProperty].ToString() == strValue)
								return EVALSUM.FALSE;
							return EVALSUM.TRUE;
						case FILTER_COMPARE_TYPE.CONTAINS:
							recordValue = htRecord[strProperty].ToString();
							if (recordValue.IndexOf(strValue) == -1)
								return EVALSUM.FALSE;
							return EVALSUM.TRUE;
						case FILTER_COMPARE_TYPE.NOT_CONTAINS:
							recordValue = htRecord[strProperty].ToString();
							if (recordValue.IndexOf(strValue) == -1)
								return EVALSUM.TRUE;
							return EVALSUM.FALSE;
						default:
							return EVALSUM.CANNOT_HAPPEN;
					}
				}

				if (property_type == PROPERTY_TYPES.INT)
				{
					iValue = int.Parse(strValue);
					switch (compare_type)
					{
						// For integers, CONTAINS acts as equality and NOT_CONTAINS as inequality.
						// Both values go through int.Parse, so non-integer text throws here. For
						// example, value "5" against record "7" with IS_GREATER_THAN gives TRUE.
						case FILTER_COMPARE_TYPE.CONTAINS:
						case FILTER_COMPARE_TYPE.IS_EQUAL_TO:
							if (int.Parse(htRecord[strProperty].ToString()) == iValue)
								return EVALSUM.TRUE;
							return EVALSUM.FALSE;
						case FILTER_COMPARE_TYPE.NOT_CONTAINS:
						case FILTER_COMPARE_TYPE.IS_NOT_EQUAL_TO:
							if (int.Parse(htRecord[strProperty].ToString()) == iValue)
								return EVALSUM.FALSE;
							return EVALSUM.TRUE;
						case FILTER_COMPARE_TYPE.IS_GREATER_THAN:
							if (int.Parse(htRecord[strProperty].ToString()) > iValue)
								return EVALSUM.TRUE;
							return EVALSUM.FALSE;
						case FILTER_COMPARE_TYPE.IS_LESS_THAN:
							if (int.Parse(htRecord[strProperty].ToString()) < iValue)
								return EVALSUM.TRUE;
							return EVALSUM.FALSE;
						case FILTER_COMPARE_TYPE.IS_GREATER_THAN_OR_EQUAL_TO:
							if (int.Parse(htRecord[strProperty].ToString()) >= iValue)
								return EVALSUM.TRUE;
							return EVALSUM.FALSE;
						case FILTER_COMPARE_TYPE.IS_LESS_THAN_OR_EQUAL_TO:
							if (int.Parse(htRecord[strProperty].ToString()) <= iValue)
								return EVALSUM.TRUE;
							return EVALSUM.FALSE;
						default:
							return EVALSUM.CANNOT_HAPPEN;
					}
				}

				if (property_type == PROPERTY_TYPES.TIME)
				{
					DateTime recordTime;
					DateTime compareTime;
					try
					{
						// A record value that cannot be parsed as a date is logged and reported as
						// CANNOT_HAPPEN.
						recordTime = DateTime.Parse(htRecord[strProperty].ToString());
					}
					catch
					{
						CDebugLogger.WriteDebugLog("CRecordFilterOperation|EvaluateFilterOperation| Could not convert property: " + strProperty + " value: " + htRecord[strProperty] + " to DateTime", DebugLevel.Exception);
						return EVALSUM.CANNOT_HAPPEN;
					}
					compareTime = CalcDateByExpression(oReportStartTime, strValue);
					// Whatever the compare type, TIME is true only when the record is strictly
					// later than the computed time. With "week", a record three days before the
					// report start is later than start minus seven days, so the result is TRUE.
					if (recordTime > compareTime)
						return EVALSUM.TRUE;
					return EVALSUM.FALSE;
				}
			}
			else
			{
				if (oRecordFilter == null)
					return EVALSUM.NO_FILTER_FOUND;
				return oRecordFilter.ApplayFilters(htRecord);
			}

			// Reached only for an EVAL node whose property type is none of STRING, INT or TIME.
			return EVALSUM.CANNOT_HAPPEN;
		}

		public string GenerateSQL(ref CDBLayer dblayer)
		{
			string sql = "";
			// A nested filter takes precedence over this node's own fields.
			if (oRecordFilter == null)
				sql = GenerateSQLforThisOperation(ref dblayer);
			else
				sql = oRecordFilter.CreateSQLofThisFilter(ref dblayer);
			return sql;
		}

		public void FindAndSetDateForTextFile(ref DateTime startDate, ref DateTime endDate)
		{
			if (oRecordFilter == null)
			{
				// Only TIME leaves take part. Their date can move `startDate` earlier but never
				// later, and `endDate` is not changed here. For example, a start one day back and
				// a "week" filter move the start to seven days back.
				if (Property_type == PROPERTY_TYPES.TIME)
				{
					DateTime filterDate = CalcDateByExpression(oReportStartTime, strValue);
					if (filterDate < startDate)
						startDate = filterDate;
				}
			}
			else
			{
				oRecordFilter.FindAndSetDateForTextFile(ref startDate, ref endDate);
			}
		}

		/// <summary>
		/// Doubles single quotes so the value stays inside one quoted literal; for example, it's
		/// becomes it''s. Null is returned as is.
		/// </summary>
		private static string EscapeSqlString(string value)
		{
			if (value == null)
				return value;
			return value.Replace("'", "''");
		}

		private string GenerateSQLforThisOperation(ref CDBLayer dblayer)
		{
			// The leading space lets callers concatenate fragments directly.
			string sql = " " + strProperty;
			if (compare_type == FILTER_COMPARE_TYPE.CONTAINS || compare_type == FILTER_COMPARE_TYPE.NOT_CONTAINS)
			{
				if (compare_type == FILTER_COMPARE_TYPE.NOT_CONTAINS)
					sql += " NOT";
				// CONTAINS types always produce a quoted LIKE pattern, whatever the property type.
				// For example, NOT_CONTAINS "ab" on name gives " name NOT LIKE '%ab%'".
				sql += " LIKE '%" + EscapeSqlString(strValue) + "%'";
			}
			else
			{
				switch (compare_type)
				{
					case FILTER_COMPARE_TYPE.IS_EQUAL_TO:
						sql += "=";
						break;
					case FILTER_COMPARE_TYPE.IS_NOT_EQUAL_TO:
						sql += "!=";
						break;
					case FILTER_COMPARE_TYPE.IS_GREATER_THAN:
						sql += ">";
						break;
					case FILTER_COMPARE_TYPE.IS_GREATER_THAN_OR_EQUAL_TO:
						sql += ">=";
						break;
					case FILTER_COMPARE_TYPE.IS_LESS_THAN:
						sql += "<";
						break;
					case FILTER_COMPARE_TYPE.IS_LESS_THAN_OR_EQUAL_TO:
						sql += "<=";
						break;
				}

				switch (property_type)
				{
					case PROPERTY_TYPES.STRING:
						sql += "'" + EscapeSqlString(strValue) + "'";
						break;
					case PROPERTY_TYPES.INT:
						// Round-tripping through int normalises the text, so "007" becomes 7, and
						// non-integer text throws. For example, IS_GREATER_THAN "5" on count gives
						// " count>5".
						sql += int.Parse(strValue).ToString();
						break;
					case PROPERTY_TYPES.TIME:
						// The computed DateTime goes through the layer's formatting, giving a
						// quoted string for MySQL and a ts escape for Access.
						sql += dblayer.SQLCastDateFormat(CalcDateByExpression(oReportStartTime, strValue));
						break;
					default:
						CDebugLogger.WriteDebugLog("CRecordFilterOperations|GenerateSQLforThisOperation| property_type switch, default reached", DebugLevel.Error);
						break;
				}
			}
			return sql;
		}

		private DateTime CalcDateByExpression(DateTime dt, string strDateExpression)
		{
			DateTime retDate = dt;
			// Keywords must match exactly and in lowercase; a month counts as 30 days and a year
			// as 365.
			switch (strDateExpression)
			{
				case "day":
					retDate = dt.Subtract(TimeSpan.FromDays(1));
					break;
				case "week":
					retDate = dt.Subtract(TimeSpan.FromDays(7));
					break;
				case "month":
					retDate = dt.Subtract(TimeSpan.FromDays(30));
					break;
				case "year":
					retDate = dt.Subtract(TimeSpan.FromDays(365));
					break;
				default:
					// Any other text is read as a number of days in the current culture. "1.5"
					// moves back 36 hours, a negative number moves forward, and non-numeric text
					// throws.
					retDate = dt.Subtract(TimeSpan.FromDays(double.Parse(strDateExpression)));
					break;
			}
			return retDate;
		}
	}
}
