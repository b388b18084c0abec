using System;
using System.Collections;
using System.Data;

namespace Telvizo.DalteTro.Console.Parser
{
    /// <summary>
    /// A key of a format (a keylist row): its key operations decide whether a raw record is of
    /// this kind, its templates (by pos) say how to parse it.
    /// </summary>
    class CKey
    {
        private string szName;
        private ArrayList arrKeyOperations = new ArrayList();
        private SortedList slTemplates = new SortedList();

        private CKey(string szName)
        {
            this.szName = szName;
        }

        /// <summary>loads the key's operations and templates; null when it has no templates or can't be read</summary>
        public static CKey InitKey(string szKeyName)
        {
            CKey oKey = new CKey(szKeyName);
            try
            {
                foreach (DataRow dr in CIOLayer.ReadConfig("SELECT property, operationtype, stringval FROM keyoperations WHERE keylist_name = ? ORDER BY pos", szKeyName).Rows)
                {
                    CKeyOperation oOperation = new CKeyOperation();
                    Init(oOperation, dr);
                    oKey.arrKeyOperations.Add(oOperation);
                }
                foreach (DataRow dr in CIOLayer.ReadConfig("SELECT property, operationtype, stringval, pos, propertyout, optional FROM templates WHERE keylist_name = ?", szKeyName).Rows)
                {
                    CTemplate oTemplate = new CTemplate();
                    Init(oTemplate, dr);
                    oTemplate.OutputProperty = dr["propertyout"].ToString();
                    oTemplate.Optional = !(dr["optional"] is DBNull) && Convert.ToInt32(dr["optional"]) != 0;
                    oKey.slTemplates.Add(Convert.ToInt32(dr["pos"]), oTemplate);
                }
            }
            catch (Exception e)
            {
                CStaticHelpers.HandleException(e, false, "CKey|InitKey| " + szKeyName);
                return null;
            }
            if (oKey.slTemplates.Count == 0)
            {
                CDebugLogger.WriteDebugLog("CKey|InitKey| key " + szKeyName + " has no templates", DebugLevel.Debug_Warning);
                return null;
            }
            return oKey;
        }

        private static void Init(COperationBaseClass oOperation, DataRow dr)
        {
            oOperation.Property = dr["property"].ToString();
            oOperation.OperationType = Convert.ToInt32(dr["operationtype"]);
            oOperation.StringVal = dr["stringval"].ToString();
        }

        /// <summary>
        /// The templates (CTemplate by pos) when every key operation matches the raw record, else
        /// null. Operations on one property continue from where the previous one stopped.
        /// </summary>
        public SortedList getTemplate(Hashtable htRaw)
        {
            string szProperty = null;
            int iPos = 0;
            foreach (CKeyOperation oOperation in arrKeyOperations)
            {
                if (htRaw[oOperation.Property] == null)
                    return null;
                if (oOperation.Property != szProperty)
                {
                    szProperty = oOperation.Property;
                    iPos = 0;
                }
                if (!oOperation.CheckMatch(ref iPos, htRaw[oOperation.Property].ToString()))
                    return null;
            }
            return slTemplates;
        }
    }
}
