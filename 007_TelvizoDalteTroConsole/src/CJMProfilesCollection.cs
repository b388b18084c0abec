using System;
using System.Collections;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// The Job Manager profiles (JMProfiles). Only the members its caller uses so far; its job is
	/// the Job Manager issue's.
	/// </summary>
	public class CJMProfilesCollection : SortedList
	{
		public void fill()
		{
			throw new NotImplementedException("CJMProfilesCollection.fill");
		}

		public void refresh()
		{
			throw new NotImplementedException("CJMProfilesCollection.refresh");
		}
	}
}
