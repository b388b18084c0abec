/*
 * Turns a license XML string into a list of CLicenseDetails records, one for each "key" element,
 * and then compares those records with the entries held in CStaticHelpers.keys. parseLicenseString
 * fills the list, getKeys returns it, and checkLicenseDuplicates uses it to fill gaps and to mark
 * duplicates. parseLicenseString must run first, because the list stays null until it does.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	public class CLicenseParser
	{
		/// <summary>
		/// Starts as null, and each call to parseLicenseString replaces it with a new list.
		/// </summary>
		private ArrayList keys;

		public CLicenseParser()
		{
		}

		public ArrayList getKeys()
		{
			return this.keys;
		}

		private String[] parseKey(String key)
		{
			// For example, "11-22-33-44-55" splits into five parts. Split never returns null.
			return key.Split(new Char[]{'-'});
		}

		/// <summary>
		/// Maps the seven known SKU strings to module-name constants. Any other SKU is returned
		/// unchanged.
		/// </summary>
		public String convertSkuToModuleName(String sku)
		{
			if (sku.Equals("MWConsole_base"))
			{
				sku = CStaticHelpers.module_baseProduct;
			}
			else if (sku.Equals("MWConsole_device"))
			{
				sku = CStaticHelpers.module_device;
			}
			else if (sku.Equals("MWConsole_kb"))
			{
				sku = CStaticHelpers.module_kb;
			}
			else if (sku.Equals("MWConsole_networktools"))
			{
				sku = CStaticHelpers.module_networkTools;
			}
			else if (sku.Equals("MWConsole_pixreports"))
			{
				sku = CStaticHelpers.module_pixReports;
			}
			else if (sku.Equals("MWConsole_views"))
			{
				sku = CStaticHelpers.module_views;
			}
			else if (sku.Equals("MWConsole_windowsreports"))
			{
				sku = CStaticHelpers.module_windowsReports;
			}

			return sku;
		}

		/// <summary>
		/// Returns true only when every element has been read without error. On false, keys holds
		/// just the records that were added before the failure.
		/// </summary>
		public Boolean parseLicenseString(String licStringToParse)
		{
			this.keys = new ArrayList();

			XmlTextReader reader = new XmlTextReader(new StringReader(licStringToParse));
			reader.WhitespaceHandling = WhitespaceHandling.None;
			reader.XmlResolver = null;

			CLicenseDetails lic = null;

			try 
			{
				reader.MoveToContent();

				while (reader.Read()) 
				{
					// A new record is created on every node, but it is stored only for "key"
					// elements.
					lic = new CLicenseDetails();
					if (reader.LocalName.Equals("key"))
					{					
						if (reader.MoveToAttribute("SKU"))
						{
							lic.ModuleName = this.convertSkuToModuleName(reader.ReadInnerXml());

							// An unknown SKU comes back from convertSkuToModuleName unchanged, so
							// this match ends the whole parse with false.
							if (lic.ModuleName == reader.ReadInnerXml())
							{
								return false;
							}
						}

						if (reader.MoveToAttribute("KEY"))
						{
							String key = reader.ReadInnerXml();

							String[] keyElements = this.parseKey(key);

							if (keyElements != null)
							{
								try
								{
									// Parsing stops at the first part that is missing or is not a
									// number. The earlier LicKey fields keep their values and the
									// later ones are left at their defaults.
									lic.LicKey1 = Int64.Parse(keyElements[0]);
									lic.LicKey2 = Int64.Parse(keyElements[1]);
									lic.LicKey3 = Int64.Parse(keyElements[2]);
									lic.LicKey4 = Int64.Parse(keyElements[3]);
									lic.LicKey5 = Int64.Parse(keyElements[4]);
								}
								catch (Exception)
								{
								}
							}
						}

						if (reader.MoveToAttribute("NAME"))
						{
							lic.LicName = reader.ReadInnerXml();
						}

						if (reader.MoveToAttribute("VERIFY"))
						{
							lic.VerifyLink = reader.ReadInnerXml();
						}

						if (reader.MoveToAttribute("UI-ID"))
						{
							lic.UID = reader.ReadInnerXml();
						}

						if (reader.MoveToAttribute("UI-END"))
						{
							// parse the date
							lic.UIEndDate = DateTime.ParseExact(reader.ReadInnerXml(),"yyyy-MM-dd", null);
						}

						if (reader.MoveToAttribute("ORDERID"))
						{
							lic.OrderId = reader.ReadInnerXml();
						}

						if (reader.MoveToAttribute("OLINEID"))
						{
							lic.OLineId = reader.ReadInnerXml();
						}

						if (reader.MoveToAttribute("OLINEPIN"))
						{
							lic.OLinePin = reader.ReadInnerXml();
						}

						// Keeps the registry path of an entry already stored for the same module
						// name.
						if (CStaticHelpers.keys.ContainsKey(lic.ModuleName))
						{
							CLicenseDetails tmpDet = (CLicenseDetails) CStaticHelpers.keys[lic.ModuleName];

							lic.RegistryPath = tmpDet.RegistryPath;
						}

						this.keys.Add(lic);
					}
				}
			}
			catch (Exception e)
			{
				// Covers malformed XML as well as failed attribute parses. The finally block
				// closes the reader on every path.
				CStaticHelpers.HandleException(e, false);

				return false;
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
            
			return true;
		}

		public Boolean checkLicenseDuplicates()
		{
			Boolean hasDuplicate = false;

			foreach (CLicenseDetails licDetailsFromSvr in this.keys)
			{
				CLicenseDetails licDetailsFromLocRegistry = (CLicenseDetails) CStaticHelpers.keys[licDetailsFromSvr.ModuleName];
				
				// A zero first key means none was parsed. In that case the key and state fields
				// are copied over from the stored entry for the module.
				if (licDetailsFromSvr.LicKey1 == 0)
				{
					licDetailsFromSvr.LicName = licDetailsFromLocRegistry.LicName;
					licDetailsFromSvr.LicKey1 = licDetailsFromLocRegistry.LicKey1;
					licDetailsFromSvr.LicKey2 = licDetailsFromLocRegistry.LicKey2;
					licDetailsFromSvr.LicKey3 = licDetailsFromLocRegistry.LicKey3;
					licDetailsFromSvr.LicKey4 = licDetailsFromLocRegistry.LicKey4;
					licDetailsFromSvr.LicKey5 = licDetailsFromLocRegistry.LicKey5;
					licDetailsFromSvr.DaysLeft = licDetailsFromLocRegistry.DaysLeft;
					licDetailsFromSvr.Trial = licDetailsFromLocRegistry.Trial;
					licDetailsFromSvr.NumberOfTimesTrialRequested = licDetailsFromLocRegistry.NumberOfTimesTrialRequested;
					licDetailsFromSvr.BTI = licDetailsFromLocRegistry.BTI;
					licDetailsFromSvr.Enable = licDetailsFromLocRegistry.Enable;
					licDetailsFromSvr.Licensed = licDetailsFromLocRegistry.Licensed;
				}
				else if (CStaticHelpers.keys.ContainsKey(licDetailsFromSvr.ModuleName) && !licDetailsFromLocRegistry.Trial && licDetailsFromLocRegistry.Licensed)
				{
					// Both records pass their first key and CStaticHelpers.ProductMagic to
					// checkLicenseKey. The new record is marked as a duplicate when its result is
					// not greater than the stored one.
					Int64 checkKeyVal1 = licDetailsFromLocRegistry.checkLicenseKey(licDetailsFromLocRegistry.LicKey1, CStaticHelpers.ProductMagic);

					Int64 checkKeyVal2 = licDetailsFromSvr.checkLicenseKey(licDetailsFromSvr.LicKey1, CStaticHelpers.ProductMagic);

					if (checkKeyVal2 <= checkKeyVal1)
					{
						licDetailsFromSvr.Duplicate = true;
						hasDuplicate = true;
					}
				}
			}

			return hasDuplicate;
		}
	}
}
