/*
 * Shows a read-only, fixed-size text of the conversion steps and trial limit; Close dismisses it.
 */
using System;
using System.Windows.Forms;

namespace QIF2IIF
{
	public class HowToUse : Form
	{
		private TextBox txtHowTo;
		private Button btnClose;
		
		private void InitializeComponent()
		{
            this.txtHowTo = new System.Windows.Forms.TextBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtHowTo
            // 
            this.txtHowTo.Location = new System.Drawing.Point(12, 12);
            this.txtHowTo.Multiline = true;
            this.txtHowTo.Name = "txtHowTo";
            this.txtHowTo.ReadOnly = true;
            this.txtHowTo.Size = new System.Drawing.Size(460, 210);
            this.txtHowTo.TabIndex = 1;
            this.txtHowTo.Text = "1. Enter the source path to the QIF file, or click Browse to choose it.\r\n" +
                "2. Enter the target path for the IIF file (Browse fills it in beside the source file).\r\n" +
                "3. Select or enter your Quickbooks account.\r\n" +
                "4. Select or enter your Offset account.\r\n" +
                "5. Click Convert To IIF. An account that is not saved yet is offered for adding.\r\n" +
                "6. Import the .iif file into Quickbooks.\r\n\r\n" +
                "Options > Settings And Accounts holds your saved accounts and the date format of the IIF file.\r\n\r\n" +
                "The trial version only allows you to convert five transactions at a time.";
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(205, 232);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // HowToUse
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 267);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.txtHowTo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "HowToUse";
            this.Text = "How To Use QIFtoIIF";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		
		public HowToUse()
		{
			InitializeComponent();
		}
		
		void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}
