namespace ReportViewer {
    using System;

    partial class frmDummy {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.pbinit = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pbinit)).BeginInit();
            this.SuspendLayout();
            // 
            // pbinit
            // 
            this.pbinit.BackColor = System.Drawing.Color.Transparent;
            this.pbinit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pbinit.Image = global::ReportViewer.Properties.Resources.cup;
            this.pbinit.Location = new System.Drawing.Point(176, 48);
            this.pbinit.Name = "pbinit";
            this.pbinit.Size = new System.Drawing.Size(48, 48);
            this.pbinit.TabIndex = 0;
            this.pbinit.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(95, 99);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(221, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "Please wait, report is loading...";
            // 
            // frmDummy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::ReportViewer.Properties.Resources.Waiting;
            this.ClientSize = new System.Drawing.Size(400, 150);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pbinit);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmDummy";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmDummy";
            this.Load += new System.EventHandler(this.frmDummy_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbinit)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pbinit;
        private System.Windows.Forms.Label label1;

    }
}
