using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using Telvizo.DalteTro.Console.Parser;

namespace Telvizo.DalteTro.Console.Parser
{
    /// <summary>
    /// Pulls raw records from the IO layer, finds a matching key template, parses them into named
    /// properties and returns only records that pass the filter.
    /// </summary>
    class CParser
    {
        /// <summary>
        /// Starts at 0 so the key list is loaded on the first record, assuming no data source has
        /// id 0.
        /// </summary>
        private int iTempDataSourceID = 0;

        private CReportProperties oReportProperties;

        private Hashtable unparsedList;
        private Hashtable propertyList;
        private SortedList Template; //of CTemplate s

        private CIOLayer oIOLayer;

        private ArrayList arrKey;

        public CParser(ref CReportProperties oReportProperties)
        {
            CDebugLogger.WriteDebugLog("Parser|CParser|Constructor| report property id: " + oReportProperties.ReportPropertiesID, DebugLevel.Debug_Info);
            this.oReportProperties = oReportProperties;
            
            oIOLayer = new CIOLayer(ref oReportProperties);

        }
        public Hashtable GetRecord()
        {


            // Records with no matching template or failing the filter are skipped; null is
            // returned only when the source runs out.
            while(ReadRecords())
            {

                if (ReadTemplate())
                {
                    // A record whose parsing failed is skipped like one without a template.
                    if (Parse() && CheckFilter())
                    {
                        return propertyList;
                    }
                }
            }


            return null;

        }
        

        /// <summary>
        /// reads next record from datasource
        /// </summary>
        /// <returns>true if ok, false if end of data stream reached</returns>
        private bool ReadRecords()
        {
            
            unparsedList = oIOLayer.GetRecord();
            if (unparsedList == null)
                return false;

            return true;

        }

        /// <summary>
        /// tries to find a fitting template for readed record
        /// </summary>
        private bool ReadTemplate()
        {
            // The key list depends on the data source, so it is reloaded only when records start
            // coming from a different source.
            if (iTempDataSourceID != oIOLayer.GetCurrentDataSourceID())
            {
                iTempDataSourceID = oIOLayer.GetCurrentDataSourceID();
                ReadKeyListFromConfig();

            }

            // Keys are tried in list order and the first one that yields a template wins.
            for (int i = 0; i < arrKey.Count; i++)
            {


                CKey oKey = (CKey)arrKey[i];
                Template = oKey.getTemplate(unparsedList);
                if (Template != null)
                    return true;

            }

            CDebugLogger.WriteDebugLog("CParser|ReadTemplate| no template was found", DebugLevel.Debug_Info);

            return false;
        }

        /// <summary>
        /// sucht assoziiert eigenschaften aus strMessage assoziiert mit eigenschaften
        /// in strKeyList
        /// </summary>
        private bool Parse()
        {
            bool bResult = true;
            
            propertyList = new Hashtable();

            CTemplate oTemplate;
            int iPos = 0;

            string szDelim = "";
            string szReadProperty = ""; // remind the last property you read in your hashtable unparsedList - improves performance
            string szRemWord = "";

            string szTemp;

            int iTemp;
            DateTime dtTemp;

            // The templates run in SortedList order; operations on the same source property
            // continue from the position where the previous one stopped.
            for (int i = 0; i < Template.Count; i++)
            {
                oTemplate = (CTemplate)Template.GetByIndex(i);

                if (unparsedList.ContainsKey(oTemplate.Property))
                {

                    // Position and delimiter reset only when the source property changes, so
                    // consecutive operations on one property must sit next to each other in the
                    // list.
                    if (szReadProperty != oTemplate.Property)
                    {
                        iPos = 0;
                        szDelim = "";
                        szReadProperty = oTemplate.Property;
                    }

                    // The remaining text is reloaded from the original value on every step;
                    // progress is carried only by iPos.
                    szRemWord = unparsedList[oTemplate.Property].ToString();


                    switch (oTemplate.OperationType)
                    {
                        case (int)EOperationType.CHKMatch_Number:
                            bResult = oTemplate.ParseInteger(ref iPos, ref szRemWord, out iTemp);
                            if (bResult)
                                propertyList.Add(oTemplate.OutputProperty, iTemp);
                            break;

         
                        case (int)EOperationType.CHKMatch_IPv4:
                            bResult = oTemplate.ParseIPV4Address(ref iPos, ref szRemWord, out szTemp);
                            if (bResult)
                                AddStringToPropertyList(oTemplate, szTemp);
                            break;

                        case (int)EOperationType.CHKMatch_CharMatch:
                            szDelim = oTemplate.StringVal;
                            if (bResult = oTemplate.ParseCharMatch(ref iPos, ref szRemWord, ref szDelim))
                                AddStringToPropertyList(oTemplate, szDelim);
                            break;


                        case (int)EOperationType.CHKMatch_RestOfMessage:
                            bResult = oTemplate.ParseRestOfMessage(iPos, ref szRemWord, out szTemp);
                            if (bResult)
                                AddStringToPropertyList(oTemplate, szTemp);
                            break;

                        case (int)EOperationType.CHKMatch_Word:
                            bResult = oTemplate.ParseWord(ref iPos, ref szRemWord, out szTemp);
                            if (bResult)
                                AddStringToPropertyList(oTemplate, szTemp);
                            break;

                        case (int)EOperationType.CHKMatch_Find:
                            szDelim = oTemplate.StringVal;
                            bResult = oTemplate.ParseUpTo(ref iPos, ref szRemWord, ref szDelim, out szTemp);
                            if (bResult)
                                AddStringToPropertyList(oTemplate, szTemp);
                            break;
                        case (int)EOperationType.CHKMatch_ISODateTime:

                            if (bResult = oTemplate.ParseISODateTime(ref iPos, ref szRemWord, out dtTemp))
                                propertyList.Add(oTemplate.OutputProperty, dtTemp);
                            break;

                        case (int)EOperationType.CHKMatch_UnixTimestamp:
                            if (bResult = oTemplate.ParseUnixTimestamp(ref iPos, ref szRemWord, out dtTemp))
                                propertyList.Add(oTemplate.OutputProperty, dtTemp);
                            break;

                        case (int)EOperationType.CHKMatch_DateTimeByFormat:
                            szDelim = oTemplate.StringVal;

                            if (bResult = oTemplate.ParseDateTimeByFormat(ref iPos, ref szRemWord, ref szDelim, out dtTemp))
                                propertyList.Add(oTemplate.OutputProperty, dtTemp);

                            break;
                        case (int)EOperationType.CHKMatch_VarIsString:
                            // Copies the raw value unchanged and keeps its original type, not a
                            // string.
                            propertyList.Add(oTemplate.OutputProperty, unparsedList[oTemplate.Property]);
                            break;
                        case (int)EOperationType.CHKMatch_XMLElement:
                            szDelim = oTemplate.StringVal;
                            if (bResult = oTemplate.ParseXMLElement(ref iPos, ref szRemWord, ref szDelim, out szTemp))
                                AddStringToPropertyList(oTemplate, szTemp);
                            break;

                        case (int)EOperationType.CHKMatch_CSV:

                            char cSeperator = ',';

                            // Separators longer than one character fall back to a comma with a
                            // warning, and an empty StringVal also means comma.
                            if (oTemplate.StringVal.Length > 1)
                            {
                                CDebugLogger.WriteDebugLog("CParser|Parse| cvs separator (" + oTemplate.StringVal + ") is too long, only 1 char is permitted, switch back to default", DebugLevel.Debug_Warning);
                            }
                            else
                            {
                                if (oTemplate.StringVal.Length == 1)
                                {
                                    cSeperator = oTemplate.StringVal[0];
                                }
                            }

                            if (bResult = oTemplate.ParseCSV(ref iPos, ref szRemWord, cSeperator, out szTemp))
                                AddStringToPropertyList(oTemplate, szTemp);

                            break;
                            

                    }
                }



                // A failed optional step is skipped; any other failure stops parsing of the
                // remaining templates.
                if (!bResult)
                {
                    if (oTemplate.Optional)
                    {
                        CDebugLogger.WriteDebugLog("CParser|Parse| Optional selected, go on!", DebugLevel.Debug_Info);
                        bResult = true;
                        continue;
                    }

                    CDebugLogger.WriteDebugLog("CParser|Parse| parsing template failed!", DebugLevel.Debug_Error);
                    break; //a template was parsed unsuccesful, swiched to new template
                }

            }// for loop


            return bResult;
        }

        /// <summary>
        /// Several steps that write to the same output property are joined by appending, e.g. "ab"
        /// then "cd" gives "abcd".
        /// </summary>
        private void AddStringToPropertyList(CTemplate oTemplate, string str)
        {
            if (propertyList.ContainsKey(oTemplate.OutputProperty))
            {
                str = propertyList[oTemplate.OutputProperty].ToString() + str;
                propertyList[oTemplate.OutputProperty] = str;
            }
            else
                propertyList.Add(oTemplate.OutputProperty, str);
        }

        //filters complete records which are have an invalid filter expression
        private bool CheckFilter()
        {
            

            // When the filter already ran as SQL, every parsed record passes.
            if (oReportProperties.RecordFilter.FilterApplied)
                return true;  //do nothing

            EVALSUM bEval = oReportProperties.RecordFilter.ApplayFilters(propertyList);
            
            if (bEval == EVALSUM.TRUE)
                return true;
            
            // A FALSE result rejects the record, as does an invalid expression result.
            if (bEval == EVALSUM.FALSE)
            {
 
                return false;
                
            }


            return false;    //invalid expression
        }


        /// <summary>
        /// Loads the keys that belong both to formats of the current data source and to the
        /// report's sem-object libraries. An empty list makes ReadTemplate match nothing, so every
        /// record from that source is skipped.
        /// </summary>
        private bool ReadKeyListFromConfig()
        {
            bool bResult = true;
            CDBLayer rdr = null;

            

            try
            {
                arrKey = new ArrayList();


                CKey oKey;

                CDBHelperObject myDBHelper = new CDBHelperObject();
                myDBHelper.CreateDBObject(ref rdr);

                // The ids are numbers produced by ToString, so only numeric text goes into the
                // statement.
                rdr.CommandText = "SELECT name FROM keylist WHERE (keylist.format_formatname IN (SELECT format_formatname FROM datasources_has_format WHERE (datasources_id = "
                + oIOLayer.GetCurrentDataSourceID().ToString() + "))AND (keylist.name IN (SELECT semobjlib_has_keylist.keylist_name FROM semobjlib_has_keylist INNER JOIN reportproperties_has_semobjlib ON semobjlib_has_keylist.semobjlib_name = reportproperties_has_semobjlib.semobjlib_name WHERE (reportproperties_has_semobjlib.reportproperties_id = "
                + oReportProperties.ReportPropertiesID.ToString() + "))))";
                

                CDebugLogger.WriteDebugLog("CParser|ReadTemplate| read all keys in: " + rdr.CommandText, DebugLevel.Debug_Info);


                rdr.rdr = rdr.ExecuteReader();

                while (rdr.rdr.Read())
                {

                    // Names for which InitKey returns null are left out.
                    oKey = CKey.InitKey(rdr.GetString(0));
                    if (oKey != null)
                    {
                        arrKey.Add(oKey);
                    }

                } //while

                rdr.Close();

                if (arrKey.Count == 0)
                {
                    CDebugLogger.WriteDebugLog("CParser|ReadTemplate| no keys available!", DebugLevel.Debug_Warning);
                    bResult = false;
                }
            }
            catch (Exception e)
            {
                CDebugLogger.WriteDebugLog("CParser|ReadKeyListFromConfig| error: " + e.ToString(), DebugLevel.Debug_Error);
                bResult = false;
            }
            finally
            {
                // Closes the reader a second time after the close in the try block, so Close must
                // handle repeated calls.
                if (rdr != null)
                    rdr.Close();
            }
            

            return bResult;
        }
    }
}
