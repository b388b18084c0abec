/*
 * Holds the record of one device: identifiers, names, main IP address, type, descriptions,
 * location, time zone, administrator contact details, status codes and four dates. Every member is
 * a get/set property over a private field with no checks or logic, so the class only carries data
 * that other code fills and reads. Numeric fields start at -1, strings at empty and dates at the
 * moment of construction. A fresh instance therefore carries -1 ids until they are assigned.
 */
using System;

namespace Telvizo.DalteTro.Console
{
    public class Device
    {
        /// <summary>
        /// Unlike the other int fields, this one starts at 0, not -1.
        /// </summary>
        private int auto;
        /// <summary>
        /// Stays -1 until a caller assigns an id, and nothing here checks that ids are positive or
        /// unique.
        /// </summary>
        private int dID = -1;
        private int sID = -1;
        private string dRName = "";
        private string dAName = "";
        /// <summary>
        /// Kept as a plain string, with no check on the address format.
        /// </summary>
        private string dIPMain = "";
        private int dType = -1;
        private string sDesc = "";
        private string lDesc = "";
        private string loc = "";
        /// <summary>
        /// Stays -1 until set, and the code gives no units or range for this value.
        /// </summary>
        private int dTZ = -1;
        private string aName = "";
        private string aOffPh = "";
        private string aMobPh = "";
        private string aHomPh = "";
        private string aEmail = "";
        private string aPager = "";
        private int dStat = -1;
        /// <summary>
        /// Each of the four dates reads DateTime.Now (local time) separately while the object is
        /// built, so they can differ by a few ticks. None is a real purchase, retirement or
        /// last-seen date until it is assigned.
        /// </summary>
        private DateTime datCreated = DateTime.Now;
        private DateTime datLSeen = DateTime.Now;
        private DateTime datPur = DateTime.Now;
        private DateTime datRt = DateTime.Now;
        private int rStat = -1;

        public Device() { }

        public int DeviceID
        {
            get
            {
                return dID;
            }
            set
            {
                dID = value;
            }
        }
        public int SystemID
        {
            get
            {
                return sID;
            }
            set { sID = value; }
        }
        public string DeviceReportedName
        {
            get
            {
                return dRName;
            }
            set { dRName = value; }
        }
        public string DeviceAssignedName
        {
            get
            {
                return dAName;
            }
            set { dAName = value; }
        }
        public string DeviceIPMain
        {
            get
            {
                return dIPMain;
            }
            set { dIPMain = value; }
        }
        public int DeviceType
        {
            get
            {
                return dType;
            }
            set { dType = value; }
        }
        public string ShortDescription
        {
            get
            {
                return sDesc;
            }
            set { sDesc = value; }
        }
        public string LongDescription
        {
            get
            {
                return lDesc;
            }
            set { lDesc = value; }
        }
        public string Location
        {
            get
            {
                return loc;
            }
            set { loc = value; }
        }
        public int DeviceTimeZone
        {
            get
            {
                return dTZ;
            }
            set { dTZ = value; }
        }
        public string AdminName
        {
            get
            {
                return aName;
            }
            set { aName = value; }
        }
        public string AdminOfficePhone
        {
            get
            {
                return aOffPh;
            }
            set { aOffPh = value; }
        }
        public string AdminMobilePhone
        {
            get
            {
                return aMobPh;
            }
            set { aMobPh = value; }
        }
        public string AdminHomePhone
        {
            get
            {
                return aHomPh;
            }
            set { aHomPh = value; }
        }
        public string AdminEmail
        {
            get
            {
                return aEmail;
            }
            set { aEmail = value; }
        }
        public string AdminPager
        {
            get
            {
                return aPager;
            }
            set { aPager = value; }
        }
        public int DeviceStatus
        {
            get
            {
                return dStat;
            }
            set { dStat = value; }
        }
        /// <summary>
        /// Exposes the 0-defaulted auto field as an int rather than a bool, so any integer is
        /// accepted.
        /// </summary>
        public int AutoCreated
        {
            get
            {
                return auto;
            }
            set { auto = value; }
        }
        public DateTime DateCreated
        {
            get
            {
                return datCreated;
            }
            set { datCreated = value; }
        }
        public DateTime DateLastSeen
        {
            get
            {
                return datLSeen;
            }
            set { datLSeen = value; }
        }
        public DateTime DatePurchased
        {
            get
            {
                return datPur;
            }
            set { datPur = value; }
        }
        public DateTime DateRetired
        {
            get
            {
                return datRt;
            }
            set { datRt = value; }
        }
        public int RecordStatus
        {
            get
            {
                return rStat;
            }
            set { rStat = value; }
        }
    }
}
