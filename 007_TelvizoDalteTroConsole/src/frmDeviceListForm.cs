using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// The device list (MDI child). Only the members its callers use so far; its job is the devices issue's.
	/// </summary>
	public class frmDeviceListForm : System.Windows.Forms.Form
	{
		private CDeviceCollection devices;

		public CDeviceCollection DeviceDataSource
		{
			get { return devices; }
			set { devices = value; }
		}

		public StatusBar StatusBar
		{
			get { return CMWGlobals.StatusBar; }
		}
	}
}
