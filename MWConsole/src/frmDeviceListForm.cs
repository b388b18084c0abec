using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// The device list (MDI child): shows the devices of the collection it is given and adds,
	/// opens, deletes and reloads them; it follows the collection's DeviceListChanged event.
	/// </summary>
	public class frmDeviceListForm : System.Windows.Forms.Form
	{
		private CDeviceCollection devices;
		private ToolBar tbrDevices;
		private ListView lvwDevices;

		public frmDeviceListForm()
		{
			InitializeComponent();
		}

		public CDeviceCollection DeviceDataSource
		{
			get { return devices; }
			set
			{
				if (devices != null)
					devices.DeviceListChanged -= new EventHandler(devices_DeviceListChanged);
				devices = value;
				if (devices != null)
					devices.DeviceListChanged += new EventHandler(devices_DeviceListChanged);
				fillList();
			}
		}

		public StatusBar StatusBar
		{
			get { return CMWGlobals.StatusBar; }
		}

		private void InitializeComponent()
		{
			this.tbrDevices = new ToolBar();
			this.lvwDevices = new ListView();

			string[] tags = {"Add", "Open", "Delete", "DeleteAll", "Refresh"};
			string[] texts = {"Add Device", "Open", "Delete", "Delete All", "Refresh"};
			for (int i = 0; i < tags.Length; i++)
			{
				ToolBarButton b = new ToolBarButton(texts[i]);
				b.Tag = tags[i];
				this.tbrDevices.Buttons.Add(b);
			}
			this.tbrDevices.Appearance = ToolBarAppearance.Flat;
			this.tbrDevices.TextAlign = ToolBarTextAlign.Right;
			this.tbrDevices.ButtonClick += new ToolBarButtonClickEventHandler(this.tbrDevices_ButtonClick);

			this.lvwDevices.Dock = DockStyle.Fill;
			this.lvwDevices.View = View.Details;
			this.lvwDevices.FullRowSelect = true;
			this.lvwDevices.HideSelection = false;
			this.lvwDevices.MultiSelect = false;
			this.lvwDevices.Columns.Add("ID", 50, HorizontalAlignment.Left);
			this.lvwDevices.Columns.Add("Assigned Name", 160, HorizontalAlignment.Left);
			this.lvwDevices.Columns.Add("Reported Name", 160, HorizontalAlignment.Left);
			this.lvwDevices.Columns.Add("IP Address", 110, HorizontalAlignment.Left);
			this.lvwDevices.Columns.Add("Location", 140, HorizontalAlignment.Left);
			this.lvwDevices.Columns.Add("Short Description", 250, HorizontalAlignment.Left);
			this.lvwDevices.DoubleClick += new System.EventHandler(this.lvwDevices_DoubleClick);

			this.Controls.Add(this.lvwDevices);
			this.Controls.Add(this.tbrDevices);
			this.ClientSize = new System.Drawing.Size(800, 500);
			this.Name = "frmDeviceListForm";
			this.Text = CMWGlobals.GetMsg("cap_dev_mngr");
			this.Activated += new System.EventHandler(this.frmDeviceListForm_Activated);
			this.Closed += new System.EventHandler(this.frmDeviceListForm_Closed);
		}

		/// <summary>
		/// Shows the devices of the collection, one row each.
		/// </summary>
		private void fillList()
		{
			lvwDevices.Items.Clear();
			if (devices == null)
				return;
			foreach (Device d in devices.GetValueList())
			{
				ListViewItem item = new ListViewItem(new string[] {d.DeviceID.ToString(), d.DeviceAssignedName,
					d.DeviceReportedName, d.DeviceIPMain, d.Location, d.ShortDescription});
				item.Tag = d.DeviceID;
				lvwDevices.Items.Add(item);
			}
		}

		private void devices_DeviceListChanged(object sender, System.EventArgs e)
		{
			fillList();
		}

		private void tbrDevices_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			switch (e.Button.Tag.ToString())
			{
				case "Add":
					openDevice(-1);
					break;
				case "Open":
					if (selectedID() != -1)
						openDevice(selectedID());
					break;
				case "Delete":
					deleteDevice();
					break;
				case "DeleteAll":
					if (MessageBox.Show(CMWGlobals.GetMsg("msg_dev_delAll"), CMWGlobals.GetMsg("cap_dev_mngr"),
						MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						try
						{
							devices.Clear();
						}
						catch (Exception fail)
						{
							MessageBox.Show(CMWGlobals.GetMsg("msg_dev_ex") + fail.Message, CMWGlobals.GetMsg("cap_dev_mngr"));
						}
					}
					break;
				case "Refresh":
					try
					{
						devices.getAllDevices();
					}
					catch (Exception fail)
					{
						MessageBox.Show(CMWGlobals.GetMsg("msg_devColl") + " " + fail.Message, CMWGlobals.GetMsg("cap_dev_mngr"));
					}
					break;
			}
		}

		/// <summary>
		/// The ID of the selected device; -1 (after telling the user) when none is selected.
		/// </summary>
		private int selectedID()
		{
			if (lvwDevices.SelectedItems.Count == 0)
			{
				MessageBox.Show(CMWGlobals.GetMsg("msg_dev_norowsel"), CMWGlobals.GetMsg("cap_dev_mngr"));
				return -1;
			}
			return (int)lvwDevices.SelectedItems[0].Tag;
		}

		private void deleteDevice()
		{
			int id = selectedID();
			if (id == -1)
				return;
			if (MessageBox.Show(CMWGlobals.GetMsg("msg_del_dv"), CMWGlobals.GetMsg("cap_dev_mngr"),
				MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				try
				{
					devices.remove(id);
				}
				catch (Exception fail)
				{
					MessageBox.Show(CMWGlobals.GetMsg("msg_dev_ex") + fail.Message, CMWGlobals.GetMsg("cap_dev_mngr"));
				}
			}
		}

		/// <summary>
		/// Opens the device form of a device (activating one already open), or an empty one for -1.
		/// </summary>
		private void openDevice(int id)
		{
			if (id != -1)
			{
				foreach (Form child in this.MdiParent.MdiChildren)
				{
					if (child.GetType() == typeof(frmDeviceForm) && ((frmDeviceForm)child).DeviceID == id)
					{
						child.Activate();
						return;
					}
				}
			}
			frmDeviceForm device = new frmDeviceForm();
			device.DeviceDataSource = devices;
			device.MdiParent = this.MdiParent;
			if (id != -1)
				device.DeviceID = id;
			device.Show();
		}

		private void lvwDevices_DoubleClick(object sender, System.EventArgs e)
		{
			if (lvwDevices.SelectedItems.Count > 0)
				openDevice((int)lvwDevices.SelectedItems[0].Tag);
		}

		private void frmDeviceListForm_Activated(object sender, System.EventArgs e)
		{
			StatusBar.Panels[0].Text = CMWGlobals.GetMsg("cap_dev_mngr");
			StatusBar.Panels[1].Text = devices == null ? "" : "Devices: " + devices.Count;
		}

		private void frmDeviceListForm_Closed(object sender, System.EventArgs e)
		{
			if (devices != null)
				devices.DeviceListChanged -= new EventHandler(devices_DeviceListChanged);
		}
	}
}
