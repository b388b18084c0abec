/*
 * A Windows Forms menu item that keeps an arbitrary object in its own Tag field.
 */
using System;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	public class CMWMenuItem : MenuItem
	{
		#region PROPERTIES
		object tag;
		public object Tag
		{
			get
			{
				return this.tag;
			}

			set
			{
				this.tag = value;
			}
		}
		#endregion

		public CMWMenuItem()
		{
		}
	}
}
