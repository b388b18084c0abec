/*
 * Reads report records from a database and hands them out one at a time as hashtables keyed by
 * lower-cased column name. The constructor opens the connection, builds the SELECT from the report
 * properties and runs it, leaving an open reader on the DB layer object. Each GetRecord call then
 * advances that reader. When detail properties are queried, consecutive joined rows with the same
 * id are folded into one record, with each paramname becoming a key for its paramvalue. Exit
 * closes the connection.
 */
using System;
using System.Data.SqlClient;
using System.Collections;
using System.Collections.Generic;

using Telvizo.DalteTro.Console.Parser;
namespace Telvizo.DalteTro.Console.Parser
{
    class CIODriverDB : CIODriver
    {
        private CReportProperties oReportProperties;
        private CDataSource oDataSource;
        /// <summary>
        /// Created by InitDBCon; carries both the SQL text built by PrepareSQL and, after
        /// ExecuteQuery, the reader rdr that ReadFromDB advances.
        /// </summary>
        private CDBLayer oDBLayer;

        /// <summary>
        /// Stays false when the connection or query step did not succeed, and GetRecord then
        /// returns null on every call.
        /// </summary>
        private bool bInitSuccessful;

        
        // part of: read from db and write in hashtable
        private Hashtable ht = null;

        /// <summary>
        /// Look-ahead buffer between GetRecord calls: holds the record being assembled, or the
        /// first row of the next id that was read too far, or null once the reader is exhausted.
        /// </summary>
        private Hashtable htTempForReadingDetailProperties = null;

        public CIODriverDB(ref CReportProperties oReportProperties, CDataSource oDataSource)
        {
            CDebugLogger.WriteDebugLog("Parser|CIODriverDB|Constructor| report property id: " + oReportProperties.ReportPropertiesID, DebugLevel.Debug_Info);
            this.bInitSuccessful = false;

            this.oReportProperties = oReportProperties;
            this.oDataSource = oDataSource;

            // Connect, build SQL, execute must run in this order, because PrepareSQL writes
            // CommandText on the object InitDBCon creates and ExecuteQuery runs that text;
            // exceptions from either step propagate out of the constructor.
            bInitSuccessful = InitDBCon(this.oDataSource.DSN, this.oDataSource.UID, this.oDataSource.Pass);

            
                if (bInitSuccessful)
                {

                    PrepareSQL();

                    bInitSuccessful = ExecuteQuery();

                }
            
        }

        /// <summary>
        /// Returns null both at end of data and after a failed initialisation; PrepareSQL may have
        /// switched QueryPropertiesTable off, which selects the plain row reader here.
        /// </summary>
        public override Hashtable GetRecord()
        {

            if (bInitSuccessful)
            {
                if (oReportProperties.QueryPropertiesTable)
                {
                    ht = ReadFromDBWithDetailProperties();
                }
                else
                {
                    ht = ReadFromDB();
                }
            }
            else
                ht = null;

            return ht;
        }

        /// <summary>
        /// Example rows (id 1, a, x), (id 1, b, y), (id 2, c, z): call one returns {id 1, a x, b y}
        /// and buffers the id 2 row; call two returns {id 2, c z} when the reader runs dry; call
        /// three returns null.
        /// </summary>
        private Hashtable ReadFromDBWithDetailProperties()
        {
            Hashtable htSub;


            if (htTempForReadingDetailProperties == null)
            {
                if ((htTempForReadingDetailProperties = ReadFromDB()) == null)
                    return null;

            }

            // A buffered row still has raw paramname and paramvalue columns; they are turned into
            // one key/value pair and then removed so the record shows only the promoted pair.
            if (htTempForReadingDetailProperties.ContainsKey("paramname")
                && htTempForReadingDetailProperties.ContainsKey("paramvalue"))
            {
                // If the name is already a key, such as an existing column, the first value is
                // kept and this one is dropped.
                if (!htTempForReadingDetailProperties.ContainsKey(htTempForReadingDetailProperties["paramname"].ToString()))
                {

                    htTempForReadingDetailProperties.Add(
                        htTempForReadingDetailProperties["paramname"].ToString(),
                        htTempForReadingDetailProperties["paramvalue"].ToString());
                }
                htTempForReadingDetailProperties.Remove("paramname");
                htTempForReadingDetailProperties.Remove("paramvalue");
            }

            htSub = null;

            // Only consecutive rows are merged, so rows of one id that are not adjacent in the
            // result come back as separate records.
            while ((htSub = ReadFromDB()) != null)
            {
                if (!htSub.ContainsKey("id"))
                {
                    CDebugLogger.WriteDebugLog("CIODriverDB|ReadFromDBWithDetailProperties| No id column exist", DebugLevel.Debug_Error);
                    return null;
                }

                // Ids are compared as strings, so the comparison works across differing boxed
                // numeric types.
                if (htSub["id"].ToString() == htTempForReadingDetailProperties["id"].ToString())
                {
                    if (!htSub.ContainsKey("paramname"))
                    {
                        CDebugLogger.WriteDebugLog("CIODriverDB|ReadFromDBWithDetailProperties| paramname missing!", DebugLevel.Debug_Warning);
                        continue;
                    }
                    if (!htSub.ContainsKey("paramvalue"))
                    {
                        CDebugLogger.WriteDebugLog("CIODriverDB|ReadFromDBWithDetailProperties| paramname missing!", DebugLevel.Debug_Warning);
                        continue;
                    }

                    if (!htTempForReadingDetailProperties.ContainsKey(htSub["paramname"].ToString()))
                    {
                        htTempForReadingDetailProperties.Add(
                            htSub["paramname"].ToString(),
                            htSub["paramvalue"].ToString());
                    }

                }
                else //we have a new entry, so store the one we have and read new data
                {

                    // The finished record moves to htSub for return, and the newly read row
                    // becomes the buffer to be processed on the next call.
                    Hashtable helper = htSub;
                    htSub = htTempForReadingDetailProperties;
                    htTempForReadingDetailProperties = helper;


                    break;

                }
            }
            // Reader exhausted: the last assembled record is returned and the buffer is cleared so
            // that the following call reads again, gets null and ends the stream.
            if (htSub == null && htTempForReadingDetailProperties != null)
            {
                htSub = htTempForReadingDetailProperties;
                htTempForReadingDetailProperties = null;
            }


            return htSub;
        }

        //gelesene daten in hashmap ablegen.
        private Hashtable ReadFromDB()
        {
            Hashtable htRet = null;
            

            try
            {
                // Each call consumes exactly one row; a false Read and any exception both yield
                // null, which callers cannot tell apart from end of data.
                if (oDBLayer.rdr.Read())
                {

                    htRet = new Hashtable();



                    for (int i = 0; i < oDBLayer.rdr.FieldCount; i++)
                    {
                        try
                        {

                            // Keys are lower-cased, so "ID" is found as "id"; two columns whose
                            // names differ only in case make Add throw and the row is discarded as
                            // null.
                            htRet.Add(oDBLayer.rdr.GetName(i).ToLower(), oDBLayer.rdr.GetValue(i));

                        }
                        catch (Exception e)
                        {
                            CStaticHelpers.HandleException(e, true, "CIODriverDB|ReadFromDB| try to add to ht");
                            htRet = null;
                            break;
                        }

                    }

                }

            }
            catch (Exception e)
            {
                CStaticHelpers.HandleException(e, true, "CIODriverDB|ReadFromDB| ");
                htRet = null;
            }

        
            return htRet;

        }



        private bool InitDBCon(string szDSN, string szUser, string szPass)
        {

            bool bRet = true;

            try
            {

                // Since the catch rethrows, this method returns true whenever it returns at all.
                oDBLayer = CDBHelperObject.CreateDBObject(oDataSource.Type, szDSN, szUser, szPass);
                CDebugLogger.WriteDebugLog("Parser|CIODriverDB|InitDBCon| opend DSN: " + szDSN, DebugLevel.Debug_Info);

            }
            catch (Exception e)
            {
                bRet = false;
                throw e;
            }

            return bRet;
        }

        private void PrepareSQL()
        {

            string szMaxExp = GetMaxExpression();
            // An empty MaxValue selects all container columns; otherwise the select list is the
            // max expression followed by the group-by columns.
            if (szMaxExp == "")

                oDBLayer.CommandText = "SELECT " + oDataSource.DataContainer + ".* ";
            else
            {
                oDBLayer.CommandText = "SELECT " + szMaxExp;
                for (int i = 0; i < oReportProperties.GroupBy.Length; i++)
                {
                    oDBLayer.CommandText += ("," + oReportProperties.GroupBy[i]);
                }
                oDBLayer.CommandText += " ";
            }

            //select fields in detail table
            if (oReportProperties.QueryPropertiesTable && (szMaxExp == ""))
            {
                oDBLayer.CommandText +=
                    "," +
                    oDataSource.DetailPropertyTable + ".systemeventid" +
                    "," +
                    oDataSource.DetailPropertyTable + ".paramname" +
                    "," +
                    oDataSource.DetailPropertyTable + ".paramvalue" +
                    " FROM " +
                    oDataSource.DataContainer +
                    " LEFT OUTER JOIN " +
                    oDataSource.DetailPropertyTable +
                    " ON " +
                    oDataSource.DataContainer +
                    ".ID=" +
                    oDataSource.DetailPropertyTable +
                    ".SystemEventID"; // id is generated by manager and transferred to detail property table

            }
            else
            {
                // Switching the flag off here makes GetRecord use the plain row reader, since
                // aggregated rows carry no detail columns.
                oReportProperties.QueryPropertiesTable = false;
                oDBLayer.CommandText +=
                    "FROM " +
                    oDataSource.DataContainer;
            }

            //optional add filter clauses to sql
            string szExpression = oReportProperties.RecordFilter.CreateSQLofThisFilter(ref oDBLayer);
            if (szExpression != "")
            {
                oDBLayer.CommandText +=
                    " where " + szExpression;
            }
            //tell filter class that it has inserted its content f.e. after select" filter is only applied to columns which come from [LogSink]
            oReportProperties.RecordFilter.FilterApplied = true;

            // Example with container Events, MaxValue prio, GroupBy host and no filter or sort:
            // "SELECT max(prio) as maxprio,host FROM Events  GROUP BY host ".
            oDBLayer.CommandText +=
                " " + GetGroupByString();
            oDBLayer.CommandText +=
                " " + GetSortOrderString();

            // Runs last, after the complete statement text has been assembled.
            oDBLayer.SetSelectWithLimitation(oReportProperties.ResultLimitation);

            

        }

        private string GetSortOrderString()
        {
            string szRet = "";
            string[] arrSortOrder = oReportProperties.SortOrder;

            // Example ["a", "b desc"] gives "ORDER BY a, b desc"; an empty array gives "".
            for (int i = 0; i < arrSortOrder.Length; i++)
            {

                szRet += arrSortOrder[i];
                if (i == 0)
                {
                    szRet = "ORDER BY " + szRet;
                }
                if (i != arrSortOrder.Length - 1)
                {
                    szRet += ", ";
                }
            }


            return szRet;

        }

        private string GetGroupByString()
        {
            string szRet = "";

            string[] arrGroupBy = oReportProperties.GroupBy;

            // Same joining as the sort order, but with a leading space; an empty array gives "".
            for (int i = 0; i < arrGroupBy.Length; i++)
            {

                szRet += arrGroupBy[i];
                if (i == 0)
                {
                    szRet = " GROUP BY " + szRet;
                }
                if (i != arrGroupBy.Length - 1)
                {
                    szRet += ", ";
                }
            }


            return szRet;
        }

        private string GetMaxExpression()
        {
            string szMaxField = oReportProperties.MaxValue;
            // Example prio becomes "max(prio) as maxprio", which ReadFromDB returns under the key
            // "maxprio".
            if (szMaxField != "")
                szMaxField = "max(" + szMaxField + ") as max" + szMaxField;

            return szMaxField;
        }

        private bool ExecuteQuery()
        {
            bool bRet = true;
            try
            {
                // The reader is stored on the DB layer object so that ReadFromDB can advance it on
                // each later call.
                oDBLayer.rdr = oDBLayer.ExecuteReader();

            }
            catch (Exception e)
            {
                bRet = false;
                throw e;
            }

            return bRet;
        }

        public override void Exit()
        {
            // Errors while closing are swallowed, so Exit never throws.
            try
            {
                oDBLayer.Close();
            }
            catch
            { }
        }


    }


}
