/*
 * Shows coded numeric columns of a Windows Forms DataGrid as readable text. The grid gets each
 * cell through GetColumnValueAtRow, and the override reads the stored value there. The column name
 * given at construction then picks one of three decoders, which turn syslog priority, syslog
 * facility or Windows event-log severity numbers into names. Null and DBNull cells pass through
 * unchanged.
 */
using System;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
    public class CViewDataGridCodedColumns:DataGridTextBoxColumn
    {
        /// <summary>
        /// Compared case-sensitively against "Facility", "NTSeverity" and "Priority" to choose the
        /// decoder.
        /// </summary>
        private String columnName;

        public CViewDataGridCodedColumns(String columnName) : base()
        {
            this.columnName = columnName;
        }

        /// <summary>
        /// The returned string is what the column hands back for the cell. The bound data source
        /// still holds the number, since nothing is written back to it.
        /// </summary>
        protected override object GetColumnValueAtRow(CurrencyManager cmgr, int row)
        {
            object retVal = null;
            try
            {
                object val = base.GetColumnValueAtRow(cmgr, row);
                // DBNull marks an empty database cell. Such values, and null, are returned as they
                // are without decoding.
                if (val != null && !DBNull.Value.Equals(val))
                {
                    if (columnName.Equals("Facility"))
                        retVal = decodeFacility(val);
                    else if (columnName.Equals("NTSeverity"))
                        retVal = decodeNTSeverity(val);
                    else if (columnName.Equals("Priority"))
                        retVal = decodePriority(val);
                }
                else retVal = val;
            }
            catch (Exception ex) { CStaticHelpers.HandleException(ex, true); }
            // If the base lookup or a decoder throws, the exception goes to
            // CStaticHelpers.HandleException, and retVal keeps whatever it held at that point,
            // normally null.
            return retVal;
        }

        private String decodePriority(object o)
        {
            short p=0;
            try
            {
                // Unboxing needs the exact stored type, so a value boxed as int or byte fails here
                // and the method returns null. For example, a boxed short 3 gives "ERR" while a
                // boxed int 3 gives null.
                p = (short)o;
            }
            catch (Exception) {
                return null;
            }

            // Values outside 0 to 7 fall through every branch and return this empty string.
            String retVal = "";
            if (p == 0)
            {
                retVal = "EMERG";
            }
            else if (p == 1)
            {
                retVal = "ALERT";
            }
            else if (p == 2)
            {
                retVal = "CRIT";
            }
            else if (p == 3)
            {
                retVal = "ERR";
            }
            else if (p == 4)
            {
                retVal = "WARNING";
            }
            else if (p == 5)
            {
                retVal = "NOTICE";
            }
            else if (p == 6)
            {
                retVal = "INFO";
            }
            else if (p == 7)
            {
                retVal = "DEBUG";
            }
            
            return retVal;
        }

        private String decodeFacility(object o)
        {
            short p = 0;
            try
            {
                p = (short)o;
            }
            catch (Exception)
            {
                return null;
            }

            // Only 0 to 9 and 16 to 23 are mapped. For example, 12 or 30 leaves the empty string,
            // while 20 gives "LOCAL4".
            String retVal = "";

            if (p == 0)
            {
                retVal = "KERN";
            }
            else if (p == 1)
            {
                retVal = "User";
            }
            else if (p == 2)
            {
                retVal = "MAIL";
            }
            else if (p == 3)
            {
                retVal = "DAEMON";
            }
            else if (p == 4)
            {
                retVal = "AUTH";
            }
            else if (p == 5)
            {
                retVal = "SYSLOG";
            }
            else if (p == 6)
            {
                retVal = "LPR";
            }
            else if (p == 7)
            {
                retVal = "NEWS";
            }
            else if (p == 8)
            {
                retVal = "UUCP";
            }
            else if (p == 9)
            {
                retVal = "CRON";
            }
            else if (p == 16)
            {
                retVal = "LOCAL0";
            }
            else if (p == 17)
            {
                retVal = "LOCAL1";
            }
            else if (p == 18)
            {
                retVal = "LOCAL2";
            }
            else if (p == 19)
            {
                retVal = "LOCAL3";
            }
            else if (p == 20)
            {
                retVal = "LOCAL4";
            }
            else if (p == 21)
            {
                retVal = "LOCAL5";
            }
            else if (p == 22)
            {
                retVal = "LOCAL6";
            }
            else if (p == 23)
            {
                retVal = "LOG_LOCAL7";
            }
            
            return retVal;
        }

        private String decodeNTSeverity(object o)
        {
            int p = 0;
            try
            {
                // Unlike the other two decoders, this one unboxes an int, so the severity column
                // must hold Int32 values; a boxed short here gives null.
                p = (int)o;
            }
            catch (Exception)
            {
                return null;
            }

            String retVal = "";

            // The codes are 0 and the single bits 1, 2, 4, 8 and 16, each matched exactly. A
            // combined value such as 6 is not split into flags and returns the empty string.
            if (p == 0)
            {
                retVal = "Success";
            }
            else if (p == 1)
            {
                retVal = "Error";
            }
            else if (p == 2)
            {
                retVal = "Warning";
            }
            else if (p == 4)
            {
                retVal = "Information";
            }
            else if (p == 8)
            {
                retVal = "Audit_Success";
            }
            else if (p == 16)
            {
                retVal = "Audit_Failure";
            }
            
            return retVal;
        }
    }
}
