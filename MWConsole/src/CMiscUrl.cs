/*
 * Holds one URL entry with its description, the link it had before editing, and three flags
 * marking it as new, updated or deleted. The properties are plain get/set wrappers over private
 * fields with no checks, and isEqual compares two entries field by field.
 */
using System;

namespace Telvizo.DalteTro.Console
{
    public class CMiscUrl
    {
        /// <summary>
        /// The three flags are independent, so nothing here stops an entry from being marked new,
        /// updated and deleted at once.
        /// </summary>
        private bool isDeleted;
        private bool isNewUrl;
        private bool isUpdated;
        private string Url;
        private string oldUrl;
        private string desc;

        public CMiscUrl()
        {
        }

        public bool IsDeleted
        {
            get
            {
                return isDeleted;
            }
            set
            {
                isDeleted = value;
            }
        }

        public bool IsNew
        {
            get
            {
                return isNewUrl;
            }
            set
            {
                isNewUrl = value;
            }
        }

        public bool IsUpdated
        {
            get
            {
                return isUpdated;
            }
            set
            {
                isUpdated = value;
            }
        }

        public string UrlLink
        {
            get
            {
                return Url;
            }
            set
            {
                Url = value;
            }
        }

        public string OldUrlLink
        {
            get
            {
                return oldUrl;
            }
            set
            {
                oldUrl = value;
            }
        }

        public string Description
        {
            get
            {
                return desc;
            }
            set
            {
                desc = value;
            }
        }

        /// <summary>
        /// Returns true only when all six values match, with strings compared by String.Equals,
        /// which is ordinal and case-sensitive. The constructor leaves the strings null, so this
        /// instance's Description, OldUrlLink and UrlLink must be set, and u must not be null, or a
        /// NullReferenceException is thrown.
        /// </summary>
        public bool isEqual(CMiscUrl u)
        {
            if (Description.Equals(u.Description) && IsDeleted == u.IsDeleted && IsNew == u.IsNew && IsUpdated == u.IsUpdated
                && OldUrlLink.Equals(u.OldUrlLink) && UrlLink.Equals(u.UrlLink))
                return true;
            else
                return false;
        }
    }
}
