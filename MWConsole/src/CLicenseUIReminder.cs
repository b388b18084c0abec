using System;
using System.Collections;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Finds the licences whose upgrade insurance (UID, UIEndDate) ends within ReminderDays or has
	/// ended, for the reminder the main window shows at start.
	/// </summary>
	public class CLicenseUIReminder
	{
		public const int ReminderDays = 30;
		public const string RenewalLink = "https://secure.vendor.example/eCommerce/MWConsProdOrder.asp";

		private bool afterExpiryCheck = false;

		/// <summary>true once getExpiryDaysAndRenwalLinks has walked every licence</summary>
		public bool After_Expiry_Check
		{
			get { return afterExpiryCheck; }
		}

		/// <summary>module name -> CLicenseDetails with DaysToExpiryOfUI and UIRenewalLink set</summary>
		public SortedList getExpiryDaysAndRenwalLinks()
		{
			SortedList list = new SortedList();
			afterExpiryCheck = false;
			if (CStaticHelpers.keys == null)
				return list;
			foreach (CLicenseDetails detail in CStaticHelpers.keys.Values)
			{
				if (detail.UID.Trim().Length == 0)
					continue;
				int days = (detail.UIEndDate.Date - DateTime.Today).Days;
				if (days <= ReminderDays)
				{
					detail.DaysToExpiryOfUI = days;
					detail.UIRenewalLink = RenewalLink;
					list.Add(detail.ModuleName, detail);
				}
			}
			afterExpiryCheck = true;
			return list;
		}
	}
}
