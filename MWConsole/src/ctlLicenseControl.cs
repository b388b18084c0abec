/*
 * Lays out one license row with a check box, a UID label beside it and a description label
 * beneath. Public fields let the host fill the texts, read the check state and attach a
 * CLicenseDetails. The description sits at y 32, below the initial 24-pixel height, so it shows
 * only if the control is enlarged.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console {
	public class ctlLicenseControl : System.Windows.Forms.UserControl	{
		public System.Windows.Forms.CheckBox License_Check_box;
		public System.Windows.Forms.Label Description;
		public System.Windows.Forms.Label lblUID;
		public CLicenseDetails Mylicense;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ctlLicenseControl() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// Owned components are released only on explicit disposal; base cleanup runs in both
			// cases.
			if( disposing )	{
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()	{
			this.License_Check_box = new System.Windows.Forms.CheckBox();
			this.Description = new System.Windows.Forms.Label();
			this.lblUID = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// License_Check_box
			// 
			this.License_Check_box.Location = new System.Drawing.Point(8, 8);
			this.License_Check_box.Name = "License_Check_box";
			this.License_Check_box.Size = new System.Drawing.Size(16, 16);
			this.License_Check_box.TabIndex = 0;
			this.License_Check_box.Text = "checkBox1";
			// 
			// Description
			// 
			this.Description.Location = new System.Drawing.Point(24, 32);
			this.Description.Name = "Description";
			this.Description.Size = new System.Drawing.Size(360, 16);
			this.Description.TabIndex = 1;
			this.Description.Text = "Description";
			// 
			// lblUID
			// 
			this.lblUID.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblUID.Location = new System.Drawing.Point(32, 8);
			this.lblUID.Name = "lblUID";
			this.lblUID.Size = new System.Drawing.Size(352, 16);
			this.lblUID.TabIndex = 2;
			this.lblUID.Text = "UID";
			// 
			// ctlLicenseControl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.lblUID);
			this.Controls.Add(this.Description);
			this.Controls.Add(this.License_Check_box);
			this.Name = "ctlLicenseControl";
			this.Size = new System.Drawing.Size(400, 24);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
