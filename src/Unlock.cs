/*
 * Checks a typed unlock code against the main window's unCodes list. On a match it stores the code
 * under UC, clears showPurchase and calls RemovePurchaseInit; otherwise the dialog stays open for
 * another try.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace QIF2IIF
{
	public class Unlock : Form
	{
		private Label lblCode;
		private TextBox txtCode;
		private Button btnOK;
		private Form1 mainForm;
		
		private void InitializeComponent()
		{
            this.lblCode = new System.Windows.Forms.Label();
            this.txtCode = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblCode
            // 
            this.lblCode.AutoSize = true;
            this.lblCode.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCode.Location = new System.Drawing.Point(12, 9);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(180, 19);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = "Enter your unlock code:";
            // 
            // txtCode
            // 
            this.txtCode.Location = new System.Drawing.Point(16, 36);
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(300, 20);
            this.txtCode.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(128, 66);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // Unlock
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(334, 101);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtCode);
            this.Controls.Add(this.lblCode);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Unlock";
            this.Text = "Enter Unlock Code";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		
		public Unlock(Form1 f)
		{
			mainForm = f;
			InitializeComponent();
		}
		
		/// <summary>
		/// A code that equals one of the main window's unCodes is stored as "UC", so that the
		/// next start's CheckKey lifts the trial, and the Purchase menu goes at once.
		/// </summary>
		void btnOK_Click(object sender, EventArgs e)
		{
			foreach(string s1 in mainForm.unCodes)
			{
				// Equality is exact and case-sensitive, and spaces typed around the code are not
				// trimmed.
				if(s1 == txtCode.Text)
				{
					RegistryKey rk = Registry.CurrentUser.OpenSubKey("Software\\Harborline Software\\QIFtoIIF",true);
					rk.SetValue("UC", s1);
					rk.Close();
					mainForm.showPurchase = false;
					mainForm.RemovePurchaseInit();
					MessageBox.Show("Thank you for purchasing QIFtoIIF.  The full version is now unlocked.","Unlock Successful");
					Close();
					return;
				}
			}
			// Reached only after every code failed to match.
			MessageBox.Show("The unlock code you entered is not valid.","Invalid Unlock Code");
		}
	}
}
