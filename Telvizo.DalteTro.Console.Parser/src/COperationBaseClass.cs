using System;
using System.Globalization;

namespace Telvizo.DalteTro.Console.Parser
{
    /// <summary>
    /// One rule of a key or a template: the operation (EOperationType), its value and the record
    /// property it reads. Each Parse helper reads at iPos and, only when it succeeds, moves iPos
    /// past what it read. Number, IP address, word and timestamps skip leading blanks; a character
    /// match must stand exactly at iPos; UpTo stops in front of its delimiter.
    /// </summary>
    abstract class COperationBaseClass
    {
        public int OperationType;
        public string StringVal = "";
        public string Property = "";

        private static int SkipBlanks(int iPos, string sz)
        {
            while (iPos < sz.Length && sz[iPos] == ' ')
                iPos++;
            return iPos;
        }

        public bool ParseInteger(ref int iPos, ref string sz, out int iValue)
        {
            int iStart = SkipBlanks(iPos, sz);
            int iEnd = iStart;
            if (iEnd < sz.Length && sz[iEnd] == '-')
                iEnd++;
            while (iEnd < sz.Length && Char.IsDigit(sz[iEnd]))
                iEnd++;
            if (!int.TryParse(sz.Substring(iStart, iEnd - iStart), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out iValue))
                return false;
            iPos = iEnd;
            return true;
        }

        /// <summary>four numbers 0-255 joined by dots, e.g. "192.168.0.1"</summary>
        public bool ParseIPV4Address(ref int iPos, ref string sz, out string szIP)
        {
            szIP = "";
            int iEnd = SkipBlanks(iPos, sz);
            int iStart = iEnd;
            for (int i = 0; i < 4; i++)
            {
                if (i > 0)
                {
                    if (iEnd >= sz.Length || sz[iEnd] != '.')
                        return false;
                    iEnd++;
                }
                int iDigits = iEnd;
                while (iEnd < sz.Length && Char.IsDigit(sz[iEnd]) && iEnd - iDigits < 3)
                    iEnd++;
                if (iEnd == iDigits || int.Parse(sz.Substring(iDigits, iEnd - iDigits)) > 255)
                    return false;
            }
            if (iEnd < sz.Length && Char.IsDigit(sz[iEnd]))
                return false;
            szIP = sz.Substring(iStart, iEnd - iStart);
            iPos = iEnd;
            return true;
        }

        public bool ParseCharMatch(ref int iPos, ref string sz, ref string szMatch)
        {
            if (iPos + szMatch.Length > sz.Length || String.CompareOrdinal(sz, iPos, szMatch, 0, szMatch.Length) != 0)
                return false;
            iPos += szMatch.Length;
            return true;
        }

        /// <summary>the characters up to the next blank or the end, at least one</summary>
        public bool ParseWord(ref int iPos, ref string sz, out string szWord)
        {
            int iStart = SkipBlanks(iPos, sz);
            int iEnd = iStart;
            while (iEnd < sz.Length && !Char.IsWhiteSpace(sz[iEnd]))
                iEnd++;
            szWord = sz.Substring(iStart, iEnd - iStart);
            if (szWord.Length == 0)
                return false;
            iPos = iEnd;
            return true;
        }

        /// <summary>the text from iPos to the delimiter, which is left in place for the next rule</summary>
        public bool ParseUpTo(ref int iPos, ref string sz, ref string szDelim, out string szValue)
        {
            szValue = "";
            int iFound = iPos <= sz.Length ? sz.IndexOf(szDelim, iPos, StringComparison.Ordinal) : -1;
            if (iFound == -1)
                return false;
            szValue = sz.Substring(iPos, iFound - iPos);
            iPos = iFound;
            return true;
        }

        /// <summary>the rest from iPos on, which must not be empty</summary>
        public bool ParseRestOfMessage(int iPos, ref string sz, out string szValue)
        {
            szValue = "";
            if (iPos >= sz.Length)
                return false;
            szValue = sz.Substring(iPos);
            return true;
        }

        /// <summary>"yyyy-MM-dd HH:mm:ss" or "yyyy-MM-ddTHH:mm:ss", with optional fractions of a second</summary>
        public bool ParseISODateTime(ref int iPos, ref string sz, out DateTime dtValue)
        {
            dtValue = DateTime.MinValue;
            int iStart = SkipBlanks(iPos, sz);
            if (iStart + 19 > sz.Length)
                return false;
            string szStamp = sz.Substring(iStart, 19).Replace('T', ' ');
            int iEnd = iStart + 19;
            if (iEnd + 1 < sz.Length && sz[iEnd] == '.' && Char.IsDigit(sz[iEnd + 1]))
            {
                szStamp += ".";
                for (iEnd++; iEnd < sz.Length && Char.IsDigit(sz[iEnd]); iEnd++)
                    szStamp += sz[iEnd];
            }
            string szFormat = "yyyy-MM-dd HH:mm:ss" + (szStamp.Length > 20 ? "." + new string('F', Math.Min(7, szStamp.Length - 20)) : "");
            if (szStamp.Length > 27 || !DateTime.TryParseExact(szStamp, szFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out dtValue))
                return false;
            iPos = iEnd;
            return true;
        }

        /// <summary>the syslog (unix) timestamp "MMM dd HH:mm:ss", e.g. "Mar  5 14:07:09", in the current year</summary>
        public bool ParseUnixTimestamp(ref int iPos, ref string sz, out DateTime dtValue)
        {
            dtValue = DateTime.MinValue;
            int iStart = SkipBlanks(iPos, sz);
            if (iStart + 15 > sz.Length
                || !DateTime.TryParseExact(sz.Substring(iStart, 15), "MMM d HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AllowInnerWhite, out dtValue))
                return false;
            iPos = iStart + 15;
            return true;
        }

        /// <summary>the longest text from iPos on that is a date in the given format (DateTime format string)</summary>
        public bool ParseDateTimeByFormat(ref int iPos, ref string sz, ref string szFormat, out DateTime dtValue)
        {
            dtValue = DateTime.MinValue;
            int iStart = SkipBlanks(iPos, sz);
            for (int iLen = Math.Min(sz.Length - iStart, 64); iLen > 0; iLen--)
            {
                if (DateTime.TryParseExact(sz.Substring(iStart, iLen), szFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out dtValue))
                {
                    iPos = iStart + iLen;
                    return true;
                }
            }
            return false;
        }

        /// <summary>the content of the next element with this name, e.g. "user" in "&lt;user&gt;bob&lt;/user&gt;"</summary>
        public bool ParseXMLElement(ref int iPos, ref string sz, ref string szElement, out string szValue)
        {
            szValue = "";
            string szOpen = "<" + szElement + ">";
            string szClose = "</" + szElement + ">";
            int iOpen = iPos <= sz.Length ? sz.IndexOf(szOpen, iPos, StringComparison.Ordinal) : -1;
            if (iOpen == -1)
                return false;
            int iStart = iOpen + szOpen.Length;
            int iClose = sz.IndexOf(szClose, iStart, StringComparison.Ordinal);
            if (iClose == -1)
                return false;
            szValue = sz.Substring(iStart, iClose - iStart);
            iPos = iClose + szClose.Length;
            return true;
        }

        /// <summary>the field up to the next separator (which is consumed) or the end</summary>
        public bool ParseCSV(ref int iPos, ref string sz, char cSeparator, out string szValue)
        {
            szValue = "";
            if (iPos >= sz.Length)
                return false;
            int iEnd = sz.IndexOf(cSeparator, iPos);
            if (iEnd == -1)
                iEnd = sz.Length;
            szValue = sz.Substring(iPos, iEnd - iPos);
            iPos = Math.Min(iEnd + 1, sz.Length);
            return true;
        }
    }
}
