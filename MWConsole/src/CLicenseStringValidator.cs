/*
 * Reads text from the clipboard, cuts out the span from the first opening telvizolicensekeys tag
 * through the first closing one (case-insensitive), and parses it as XML. isCorrectFormat returns
 * a CLicenseErrorCodes value. Only on CorrectFormat does it store the cut span, which
 * getValidLicString then returns. Before that, the getter returns an empty string.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.IO;

namespace Telvizo.DalteTro.Console
{
	public class CLicenseStringValidator
	{
		string validLicString = "";
		public CLicenseStringValidator(){}

		/* 
		 * To be able to Tranlate the clipboard string, We need first to get licence string from the clip board.
		 * This method will get the license string from the clipboard.
		 */
		private string getStringFromClipBoard()
		{
			IDataObject iData = null;
			try
			{
				iData = Clipboard.GetDataObject();
		
				// A missing data object throws inside the try and also ends in null, which the
				// caller reports as IncorrectFormat.
				if (iData.GetDataPresent(DataFormats.Text))
				{
					return (string) iData.GetData(DataFormats.Text);
				}
				else
				{
					return null;
				}
			}
			catch(Exception)
			{
				return null;
			}
			finally
			{
				iData = null;
			}
		}
		public CLicenseErrorCodes isCorrectFormat()
		{
			string clipboardData = getStringFromClipBoard(); 

			if(clipboardData == null)
				return CLicenseErrorCodes.IncorrectFormat;

			//Cut the license keys block out of the surrounding text.
			int start = clipboardData.ToLower().IndexOf("<telvizolicensekeys>");
			int end = clipboardData.ToLower().IndexOf("</telvizolicensekeys>");

			if(start == -1 || end == -1)
				return CLicenseErrorCodes.IncorrectFormat;
			
			if(end < start)
				return CLicenseErrorCodes.IncorrectFormat;

			// Moves end past the closing tag so Substring keeps it. For example, start 5 and the
			// closing tag at 40 give end 61 and count 56.
			end = end + "</telvizolicensekeys>".Length; 
			
			int count = end - start;
			clipboardData = clipboardData.Substring(start, count);

			XmlTextReader licenseDoc = new XmlTextReader(new StringReader(clipboardData));           
			// With no resolver, the reader does not fetch external DTDs or entities.
			licenseDoc.XmlResolver = null;
			licenseDoc.WhitespaceHandling = WhitespaceHandling.None;
		
			int keyCount = 0;
			bool foundKey = false;

			try
			{
				licenseDoc.MoveToContent();
   
				while (licenseDoc.Read())
				{
					// A key element without an SKU attribute sets foundKey but is not counted, so
					// such input still returns NoLicenseInfo.
					if(licenseDoc.LocalName.Equals("key")) 
					{
						foundKey = true;
						if(licenseDoc.MoveToAttribute("SKU"))
							keyCount++;
					}
				}
			}
			catch(Exception)
			{
				// Malformed XML inside the block is reported as IncorrectFormat instead of being
				// thrown.
				return CLicenseErrorCodes.IncorrectFormat;
			}
			finally
			{
				if(licenseDoc != null)
				{
					licenseDoc.Close();
					licenseDoc = null;
				}
			}

			if(!foundKey)
				return CLicenseErrorCodes.NoLicenseInfo;

			if(keyCount == 0)
				return CLicenseErrorCodes.NoLicenseInfo;

			validLicString = clipboardData;
			return CLicenseErrorCodes.CorrectFormat;
		}

		public string getValidLicString() { return validLicString; }
	}
}
