/*
 * Tests whether the input at a given position matches this operation's configured token type, such
 * as a number, IPv4 address, word, date, XML element or CSV field. CheckMatch dispatches on
 * OperationType to a parse helper from the base class and passes iPos by reference so the helper
 * can move it. It reports only whether the match succeeded and discards the parsed values.
 */
using System;

using Telvizo.DalteTro.Console.Parser;


namespace Telvizo.DalteTro.Console.Parser
{
    class CKeyOperation : COperationBaseClass
    {

        public bool CheckMatch(ref int iPos, string strToParse)
        {
            
            string szTemp = "";
            string szTemp2 = "";

            DateTime dtTemp;
            int iTemp;
            char cSeparator;

            switch (OperationType)
            {
                

                case (int)EOperationType.CHKMatch_Number:
                    return ParseInteger(ref iPos, ref strToParse, out iTemp);


                case (int)EOperationType.CHKMatch_IPv4:
                    return ParseIPV4Address(ref iPos, ref strToParse, out szTemp);

                case (int)EOperationType.CHKMatch_CharMatch:
                    // StringVal is copied into a local because the helpers take it by reference,
                    // so the property itself is never modified.
                    szTemp = StringVal;
                    return ParseCharMatch(ref iPos, ref strToParse, ref szTemp);

                case (int)EOperationType.CHKMatch_Word:
                    return ParseWord(ref iPos, ref strToParse, out szTemp);

                case (int)EOperationType.CHKMatch_Find:
                    szTemp = StringVal;
                    return ParseUpTo(ref iPos, ref strToParse, ref szTemp, out szTemp2);

                case (int)EOperationType.CHKMatch_RestOfMessage:
                    // iPos goes in by value here, so this case leaves the caller's position
                    // unchanged.
                    return ParseRestOfMessage(iPos, ref strToParse, out szTemp);




                case (int)EOperationType.CHKMatch_ISODateTime:
                    return ParseISODateTime(ref iPos, ref strToParse, out dtTemp);

                case (int)EOperationType.CHKMatch_UnixTimestamp:
                    return ParseUnixTimestamp(ref iPos, ref strToParse, out dtTemp);

                case (int)EOperationType.CHKMatch_DateTimeByFormat:
                    szTemp = StringVal;
                    return ParseDateTimeByFormat(ref iPos, ref strToParse, ref szTemp, out dtTemp);


                case (int)EOperationType.CHKMatch_XMLElement:
                    szTemp = StringVal;
                    return ParseXMLElement(ref iPos, ref strToParse, ref szTemp, out szTemp2);


                // values below are not Used: VarIsString

                case (int)EOperationType.CHKMatch_CSV:
                    // The separator defaults to a comma; a one-character StringVal replaces it,
                    // while an empty or longer value keeps the comma, and the longer case also
                    // logs a warning.
                    cSeparator = ',';


                    if (StringVal.Length > 1)
                    {
                        CDebugLogger.WriteDebugLog("CKeyOperation|CheckMatch| cvs separator (" + StringVal + ") is too long, only 1 char is permitted, switch back to default", DebugLevel.Debug_Warning);
                    }
                    else
                    {
                        if (StringVal.Length == 1)
                        {
                            cSeparator = StringVal[0];
                        }
                    }

                   
                    return ParseCSV(ref iPos, ref strToParse, cSeparator, out szTemp2);

                
            }
            // Operation types with no case, including any unknown value, never match.
            return false;
        }
    }
}
