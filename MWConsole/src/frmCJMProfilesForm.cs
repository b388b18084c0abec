using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Lists the Job Manager profiles (the default one first) and adds, renames and deletes them.
	/// </summary>
	public class frmCJMProfilesForm : System.Windows.Forms.Form
	{
		private CJMProfilesCollection profiles;
		private System.Windows.Forms.ListBox lbProfiles;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.TextBox txtDescription;
		private System.Windows.Forms.Button cmdNew;
		private System.Windows.Forms.Button cmdSave;
		private System.Windows.Forms.Button cmdDelete;
		private System.Windows.Forms.Button cmdClose;

		public frmCJMProfilesForm(CJMProfilesCollection profiles)
		{
			this.profiles = profiles;
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lbProfiles = new System.Windows.Forms.ListBox();
			this.lblName = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.lblDescription = new System.Windows.Forms.Label();
			this.txtDescription = new System.Windows.Forms.TextBox();
			this.cmdNew = new System.Windows.Forms.Button();
			this.cmdSave = new System.Windows.Forms.Button();
			this.cmdDelete = new System.Windows.Forms.Button();
			this.cmdClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbProfiles
			// 
			this.lbProfiles.DisplayMember = "Name";
			this.lbProfiles.Location = new System.Drawing.Point(12, 12);
			this.lbProfiles.Name = "lbProfiles";
			this.lbProfiles.Size = new System.Drawing.Size(160, 160);
			this.lbProfiles.SelectedIndexChanged += new System.EventHandler(this.lbProfiles_SelectedIndexChanged);
			// 
			// lblName
			// 
			this.lblName.Location = new System.Drawing.Point(185, 12);
			this.lblName.Size = new System.Drawing.Size(200, 18);
			this.lblName.Text = "Profile name:";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(185, 32);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(230, 20);
			// 
			// lblDescription
			// 
			this.lblDescription.Location = new System.Drawing.Point(185, 62);
			this.lblDescription.Size = new System.Drawing.Size(200, 18);
			this.lblDescription.Text = "Description:";
			// 
			// txtDescription
			// 
			this.txtDescription.Location = new System.Drawing.Point(185, 82);
			this.txtDescription.Multiline = true;
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.Size = new System.Drawing.Size(230, 60);
			// 
			// cmdNew
			// 
			this.cmdNew.Location = new System.Drawing.Point(185, 150);
			this.cmdNew.Name = "cmdNew";
			this.cmdNew.Text = "New";
			this.cmdNew.Click += new System.EventHandler(this.cmdNew_Click);
			// 
			// cmdSave
			// 
			this.cmdSave.Location = new System.Drawing.Point(263, 150);
			this.cmdSave.Name = "cmdSave";
			this.cmdSave.Text = "Save";
			this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
			// 
			// cmdDelete
			// 
			this.cmdDelete.Location = new System.Drawing.Point(341, 150);
			this.cmdDelete.Name = "cmdDelete";
			this.cmdDelete.Text = "Delete";
			this.cmdDelete.Click += new System.EventHandler(this.cmdDelete_Click);
			// 
			// cmdClose
			// 
			this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.cmdClose.Location = new System.Drawing.Point(341, 185);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.Text = "Close";
			// 
			// frmCJMProfilesForm
			// 
			this.CancelButton = this.cmdClose;
			this.ClientSize = new System.Drawing.Size(427, 220);
			this.Controls.Add(this.lbProfiles);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.txtDescription);
			this.Controls.Add(this.cmdNew);
			this.Controls.Add(this.cmdSave);
			this.Controls.Add(this.cmdDelete);
			this.Controls.Add(this.cmdClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmCJMProfilesForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Job Manager Profiles";
			this.Load += new System.EventHandler(this.frmCJMProfilesForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void frmCJMProfilesForm_Load(object sender, System.EventArgs e)
		{
			fillList(0);
		}

		/// <summary>
		/// reloads the profiles and selects the one at index.
		/// </summary>
		private void fillList(int index)
		{
			profiles.refresh();
			lbProfiles.Items.Clear();
			foreach(CJMProfile p in profiles.GetValueList())
				lbProfiles.Items.Add(p);
			if(lbProfiles.Items.Count > 0)
				lbProfiles.SelectedIndex = Math.Min(Math.Max(index, 0), lbProfiles.Items.Count - 1);
		}

		private void lbProfiles_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			CJMProfile p = (CJMProfile)lbProfiles.SelectedItem;
			if(p == null) return;
			txtName.Text = p.Name;
			txtDescription.Text = p.Description;
		}

		/// <summary>
		/// checks the name: not empty, no "_" or "-" (the Job Manager splits its setting names
		/// at them) and not used by another profile.
		/// </summary>
		private bool isValidName(string name, CJMProfile self)
		{
			string msg = null;
			if(name.Length == 0 || name.IndexOf("_") != -1 || name.IndexOf("-") != -1)
				msg = "Please enter a profile name without \"_\" and \"-\".";
			foreach(CJMProfile p in profiles.GetValueList())
				if(p != self && String.Compare(p.Name, name, true) == 0)
					msg = "A profile named \"" + name + "\" exists already.";
			if(msg != null)
				CStaticHelpers.ShowInfoMessage(msg, "Job Manager Profiles");
			return msg == null;
		}

		private void cmdNew_Click(object sender, System.EventArgs e)
		{
			string name = txtName.Text.Trim();
			if(!isValidName(name, null)) return;
			CJMProfile p = new CJMProfile(name, txtDescription.Text);
			if(p.insert())
				fillList(int.MaxValue);
		}

		private void cmdSave_Click(object sender, System.EventArgs e)
		{
			CJMProfile p = (CJMProfile)lbProfiles.SelectedItem;
			string name = txtName.Text.Trim();
			if(p == null || !isValidName(name, p)) return;
			p.Name = name;
			p.Description = txtDescription.Text;
			if(p.updated())
				fillList(lbProfiles.SelectedIndex);
		}

		private void cmdDelete_Click(object sender, System.EventArgs e)
		{
			CJMProfile p = (CJMProfile)lbProfiles.SelectedItem;
			if(p == null) return;
			// The first profile is the default one the settings form falls back to.
			if(lbProfiles.SelectedIndex == 0)
			{
				CStaticHelpers.ShowInfoMessage("The default profile cannot be deleted.", "Job Manager Profiles");
				return;
			}
			if(MessageBox.Show("Delete the profile \"" + p.Name + "\"?", "Job Manager Profiles", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes && p.delete())
				fillList(lbProfiles.SelectedIndex - 1);
		}
	}
}
