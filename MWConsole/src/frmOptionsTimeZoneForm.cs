using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// The time-zone table (HelperTZ): add, change and remove entries through
	/// CTimeZoneCollection; CMWGlobals.TimeZones is refreshed afterwards.
	/// </summary>
	public class frmOptionsTimeZoneForm : Form
	{
		public CTimeZoneCollection tzc;
		public ListBox lstTZ;
		public TextBox txtName;
		public TextBox txtShortName;
		public TextBox txtDSName;
		public TextBox txtShortDSName;
		public NumericUpDown nmOffset;
		public NumericUpDown nmDSOffset;
		public DateTimePicker dtDSBegin;
		public DateTimePicker dtDSEnd;
		private Button cmdNew;
		private Button cmdAdd;
		private Button cmdUpd;
		private Button cmdDel;
		private Button cmdClose;

		public frmOptionsTimeZoneForm()
		{
			InitializeComponent();
			tzc = new CTimeZoneCollection(CMWGlobals.ConnectionString);
			refreshList(-1);
		}

		private void InitializeComponent()
		{
			this.lstTZ = new ListBox();
			this.txtName = new TextBox();
			this.txtShortName = new TextBox();
			this.txtDSName = new TextBox();
			this.txtShortDSName = new TextBox();
			this.nmOffset = new NumericUpDown();
			this.nmDSOffset = new NumericUpDown();
			this.dtDSBegin = new DateTimePicker();
			this.dtDSEnd = new DateTimePicker();
			this.cmdNew = new Button();
			this.cmdAdd = new Button();
			this.cmdUpd = new Button();
			this.cmdDel = new Button();
			this.cmdClose = new Button();
			this.lstTZ.Location = new Point(8, 8);
			this.lstTZ.Size = new Size(260, 264);
			this.lstTZ.SelectedIndexChanged += new EventHandler(this.lstTZ_SelectedIndexChanged);
			string[] labels = { "Name:", "Short name:", "Daylight saving name:", "Short DS name:", "UTC offset (min):", "DS offset (min):", "DS begins:", "DS ends:" };
			Control[] fields = { txtName, txtShortName, txtDSName, txtShortDSName, nmOffset, nmDSOffset, dtDSBegin, dtDSEnd };
			for (int i = 0; i < fields.Length; i++)
			{
				Label l = new Label();
				l.Location = new Point(280, 10 + i * 30);
				l.Size = new Size(130, 20);
				l.Text = labels[i];
				fields[i].Location = new Point(412, 8 + i * 30);
				fields[i].Size = new Size(220, 20);
				this.Controls.Add(l);
				this.Controls.Add(fields[i]);
			}
			this.nmOffset.Minimum = this.nmDSOffset.Minimum = -900;
			this.nmOffset.Maximum = this.nmDSOffset.Maximum = 900;
			this.dtDSBegin.Format = this.dtDSEnd.Format = DateTimePickerFormat.Custom;
			this.dtDSBegin.CustomFormat = this.dtDSEnd.CustomFormat = "yyyy-MM-dd HH:mm";
			Button[] buttons = { cmdNew, cmdAdd, cmdUpd, cmdDel, cmdClose };
			string[] captions = { "&New", "&Add", "&Update", "&Remove", "&Close" };
			for (int i = 0; i < buttons.Length; i++)
			{
				buttons[i].Location = new Point(280 + i * 72, 248);
				buttons[i].Size = new Size(68, 24);
				buttons[i].Text = captions[i];
				this.Controls.Add(buttons[i]);
			}
			this.cmdNew.Click += new EventHandler(this.cmdNew_Click);
			this.cmdAdd.Click += new EventHandler(this.cmdAdd_Click);
			this.cmdUpd.Click += new EventHandler(this.cmdUpd_Click);
			this.cmdDel.Click += new EventHandler(this.cmdDel_Click);
			this.cmdClose.DialogResult = DialogResult.Cancel;
			this.CancelButton = this.cmdClose;
			this.Controls.Add(this.lstTZ);
			this.ClientSize = new Size(644, 282);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = CMWGlobals.GetMsg("cap_tz");
		}

		/// <summary>reads the table again and selects the entry with this ID (-1: the first)</summary>
		private void refreshList(int selectId)
		{
			tzc.getAllTimeZone();
			CMWGlobals.TimeZones = tzc;
			lstTZ.DataSource = null;
			lstTZ.DataSource = tzc.enumerateTimeZone();
			lstTZ.DisplayMember = CTimeZone.DISPLAY_MEMBER;
			lstTZ.ValueMember = CTimeZone.VALUE_MEMBER;
			if (selectId != -1)
				lstTZ.SelectedValue = selectId;
		}

		private void lstTZ_SelectedIndexChanged(object sender, EventArgs e)
		{
			CTimeZone tz = lstTZ.SelectedItem as CTimeZone;
			if (tz == null)
				return;
			txtName.Text = tz.Name;
			txtShortName.Text = tz.ShortNameStandardTime;
			txtDSName.Text = tz.DSName;
			txtShortDSName.Text = tz.ShortNameDSName;
			nmOffset.Value = Math.Max(nmOffset.Minimum, Math.Min(nmOffset.Maximum, tz.UTCOffset));
			nmDSOffset.Value = Math.Max(nmDSOffset.Minimum, Math.Min(nmDSOffset.Maximum, tz.DSOffset));
			dtDSBegin.Value = tz.DSStartTime < dtDSBegin.MinDate ? DateTime.Today : tz.DSStartTime;
			dtDSEnd.Value = tz.DSEndTime < dtDSEnd.MinDate ? DateTime.Today : tz.DSEndTime;
		}

		/// <summary>the entry as the fields show it, or null (with a message) without a name</summary>
		private CTimeZone fromFields()
		{
			if (txtName.Text.Trim().Length == 0)
			{
				MessageBox.Show(this, CMWGlobals.GetMsg("err_tz_name"), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return null;
			}
			CTimeZone tz = new CTimeZone();
			tz.Name = txtName.Text;
			tz.ShortNameStandardTime = txtShortName.Text;
			tz.DSName = txtDSName.Text;
			tz.ShortNameDSName = txtShortDSName.Text;
			tz.UTCOffset = (int)nmOffset.Value;
			tz.DSOffset = (int)nmDSOffset.Value;
			tz.DSStartTime = dtDSBegin.Value;
			tz.DSEndTime = dtDSEnd.Value;
			return tz;
		}

		private void cmdNew_Click(object sender, EventArgs e)
		{
			lstTZ.ClearSelected();
			txtName.Text = txtShortName.Text = txtDSName.Text = txtShortDSName.Text = "";
			nmOffset.Value = nmDSOffset.Value = 0;
			txtName.Focus();
		}

		private void cmdAdd_Click(object sender, EventArgs e)
		{
			try
			{
				CTimeZone tz = fromFields();
				if (tz == null)
					return;
				if (tzc.addTimeZone(tz))
					refreshList(tz.TimeZoneID);
				else
					MessageBox.Show(this, CMWGlobals.GetMsg("msg_tz_fail"), Text);
			}
			catch (Exception ex)
			{
				CStaticHelpers.HandleException(ex, true);
			}
		}

		private void cmdUpd_Click(object sender, EventArgs e)
		{
			try
			{
				CTimeZone old = lstTZ.SelectedItem as CTimeZone;
				if (old == null)
				{
					MessageBox.Show(this, CMWGlobals.GetMsg("msg_vld_tz"), Text);
					return;
				}
				CTimeZone tz = fromFields();
				if (tz == null)
					return;
				tz.TimeZoneID = old.TimeZoneID;
				if (tzc.updateTimeZone(tz))
					refreshList(tz.TimeZoneID);
				else
					MessageBox.Show(this, CMWGlobals.GetMsg("msg_tz_nupd"), Text);
			}
			catch (Exception ex)
			{
				CStaticHelpers.HandleException(ex, true);
			}
		}

		private void cmdDel_Click(object sender, EventArgs e)
		{
			try
			{
				CTimeZone tz = lstTZ.SelectedItem as CTimeZone;
				if (tz == null)
				{
					MessageBox.Show(this, CMWGlobals.GetMsg("msg_vld_tz"), Text);
					return;
				}
				if (MessageBox.Show(this, CMWGlobals.GetMsg("msg_del_tz"), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
					return;
				if (tzc.removeTimeZone(tz.TimeZoneID))
					refreshList(-1);
				else
					MessageBox.Show(this, CMWGlobals.GetMsg("msg_tz_nrmv"), Text);
			}
			catch (Exception ex)
			{
				CStaticHelpers.HandleException(ex, true);
			}
		}
	}
}
