/*
 * A bordered row that shows a checkbox, a clickable link and a description beneath them, for use
 * as one selectable entry. Callers set LinkURL and Description, read IsSelected for the checkbox
 * state, and set MyWidth to resize the row. The Load handler and MyWidth both keep the inner panel
 * as wide as the control, because the designer leaves it 8 pixels narrower.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Summary description for ctlURLInfoControl.
	/// </summary>
	public class ctlURLInfoControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.Windows.Forms.CheckBox checkBox1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		public LinkLabel LinkLabel
		{
			get
			{
				return this.linkLabel1;
			}
		}
		public int MyWidth
		{
			set
			{
				this.Width = value;
				this.panel1.Width = value;
			}
		}

		public string LinkURL
		{
			get
			{
				return linkLabel1.Text;
			}
			set
			{
				linkLabel1.Text = value;

				// clear eventual existent links
				linkLabel1.Links.Clear();
				// One link spans the whole text and carries the URL as its link data, so a click
				// anywhere on the text yields the URL.
				linkLabel1.Links.Add( 0, linkLabel1.Text.Length, value );
			}
		}

		public string Description
		{
			get
			{
				return label1.Text;
			}
			set
			{
				label1.Text = value;
			}
		}

		public bool IsSelected
		{
			get
			{
				return checkBox1.Checked;
			}
		}

		public ctlURLInfoControl()
		{
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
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
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.label1,
																				 this.linkLabel1,
																				 this.checkBox1});
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(552, 80);
			this.panel1.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.White;
			this.label1.Location = new System.Drawing.Point(0, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(552, 40);
			this.label1.TabIndex = 11;
			this.label1.Text = "label1";
			// 
			// linkLabel1
			// 
			this.linkLabel1.BackColor = System.Drawing.Color.White;
			this.linkLabel1.Location = new System.Drawing.Point(32, 8);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(512, 24);
			this.linkLabel1.TabIndex = 10;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "linkLabel1";
			// 
			// checkBox1
			// 
			this.checkBox1.BackColor = System.Drawing.Color.White;
			this.checkBox1.Location = new System.Drawing.Point(8, 8);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(16, 24);
			this.checkBox1.TabIndex = 9;
			// 
			// ctlURLInfoControl
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.panel1});
			this.Name = "ctlURLInfoControl";
			this.Size = new System.Drawing.Size(560, 80);
			this.Load += new System.EventHandler(this.ctlURLInfoControl_Load);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void ctlURLInfoControl_Load(object sender, System.EventArgs e)
		{
			// Widens the 552-pixel designer panel to the control's actual width, for example 560.
			this.panel1.Width = this.Width;

		}
	}
}
