/*
 * Lists UI languages from a resource folder: a fixed English (en-US) entry comes first, then one
 * entry for each subfolder whose name exactly matches a known culture name, shown by the parent
 * culture's native name. VALUE_MEMBER and DISPLAY_MEMBER name the two properties used to bind the
 * list to a list control.
 */
using System;
using System.IO;
using System.Collections;
using System.Globalization;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Summary description for CMiscLanguage.
	/// </summary>
	public class CMiscLanguage
	{
		private string strNativeName="";
		private string strShortName="";

		public CMiscLanguage()
		{
		}
		public CMiscLanguage(string nn, string sn)
		{
			strNativeName = nn;
			strShortName = sn;
		}

		public string NativeName
		{
			get
			{
				return strNativeName;
			}
			set
			{
				strNativeName = value;
			}
		}
		public string ShortName
		{
			get
			{
				return strShortName;
			}
			set
			{
				strShortName = value;
			}
		}

		public static System.Collections.ArrayList enumerateLanguages(string resPath)
		{
			System.Collections.ArrayList retArr = new System.Collections.ArrayList();
			CMiscLanguage cLang;
			CultureInfo ci;
			try
			{
				// Added before scanning, so a successful call never returns an empty list; an
				// en-US folder would add a second English entry, since nothing checks for it.
				cLang = new CMiscLanguage("English","en-US");
				retArr.Add(cLang);

				DirectoryInfo[] firstPathDirs = new DirectoryInfo(resPath).GetDirectories();
				foreach(DirectoryInfo folder in firstPathDirs)
				{
					if (verifyLanguageFolder(folder.Name) == true)
					{
						// A folder named "de-DE" has the parent culture "de", so it is shown as
						// "Deutsch" with "de-DE" as its value.
						ci = CultureInfo.CreateSpecificCulture(folder.Name);
						cLang = new CMiscLanguage(ci.Parent.NativeName,folder.Name);
						retArr.Add(cLang);
					}
				}
			}
			catch
			{
				retArr = null;
				throw;
			}
			return retArr;
		}
		private static bool verifyLanguageFolder(string lFolderName)
		{
			bool val = false;
			// Compares case-sensitively against every culture's Name, and the culture list is
			// fetched again for each folder checked.
			CultureInfo[] infos = CultureInfo.GetCultures(CultureTypes.AllCultures);
			foreach (CultureInfo info in infos)
			{
				if (info.Name == lFolderName)
				{
					val = true;
					break;
				}
			}
			return val;
		}
		public const string VALUE_MEMBER = "ShortName";
		public const string DISPLAY_MEMBER = "NativeName";
	}
}
