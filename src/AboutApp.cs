using System;
using System.Windows.Forms;

namespace QIF2IIF
{
	/// <summary>
	/// Fixed-size dialog opened from the Help menu; OK closes only it.
	/// </summary>
	public class AboutApp : Form
	{
		private Label lblAbout;
		private Button btnOK;
		
		private void InitializeComponent()
		{
            this.lblAbout = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblAbout
            // 
            this.lblAbout.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAbout.Location = new System.Drawing.Point(12, 9);
            this.lblAbout.Name = "lblAbout";
            this.lblAbout.Size = new System.Drawing.Size(310, 60);
            this.lblAbout.TabIndex = 0;
            this.lblAbout.Text = "QIFtoIIF v2.25\n© Copyright Harborline Software 2000-2009";
            this.lblAbout.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(130, 80);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // AboutApp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(334, 115);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblAbout);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutApp";
            this.Text = "About QIFtoIIF";
            this.ResumeLayout(false);

		}
		
		public AboutApp()
		{
			InitializeComponent();
		}
		
		void btnOK_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}
