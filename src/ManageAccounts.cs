/*
 * Edits the saved Quickbooks and Offset account lists and the IIF date format through the main
 * window's xmldoc, dateFormat and path fields. Each list box mirrors the children of one xmldoc
 * element, so list index i names child node i. Save writes DF to the registry and the xmldoc over
 * mainForm.path, and any close calls the main window's InitComboBoxes.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;

namespace QIF2IIF
{
	public class ManageAccounts : Form
	{
		private Label lblDateFormat;
		private ComboBox cbDateFormat;
		private Label lblQBAccts;
		private ListBox lstQBAccts;
		private TextBox txtQBAcct;
		private Button btnQBAdd;
		private Button btnQBRemove;
		private Label lblOSAccts;
		private ListBox lstOSAccts;
		private TextBox txtOSAcct;
		private Button btnOSAdd;
		private Button btnOSRemove;
		private Button btnSave;
		private Form1 mainForm;
		
		private void InitializeComponent()
		{
            this.lblDateFormat = new System.Windows.Forms.Label();
            this.cbDateFormat = new System.Windows.Forms.ComboBox();
            this.lblQBAccts = new System.Windows.Forms.Label();
            this.lstQBAccts = new System.Windows.Forms.ListBox();
            this.txtQBAcct = new System.Windows.Forms.TextBox();
            this.btnQBAdd = new System.Windows.Forms.Button();
            this.btnQBRemove = new System.Windows.Forms.Button();
            this.lblOSAccts = new System.Windows.Forms.Label();
            this.lstOSAccts = new System.Windows.Forms.ListBox();
            this.txtOSAcct = new System.Windows.Forms.TextBox();
            this.btnOSAdd = new System.Windows.Forms.Button();
            this.btnOSRemove = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblDateFormat
            // 
            this.lblDateFormat.AutoSize = true;
            this.lblDateFormat.Location = new System.Drawing.Point(12, 15);
            this.lblDateFormat.Name = "lblDateFormat";
            this.lblDateFormat.Size = new System.Drawing.Size(107, 13);
            this.lblDateFormat.TabIndex = 0;
            this.lblDateFormat.Text = "Date format of the IIF file:";
            // 
            // cbDateFormat
            // 
            this.cbDateFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDateFormat.Items.AddRange(new object[] {
            "mm/dd/yyyy",
            "mm/dd/yy",
            "dd/mm/yyyy",
            "dd/mm/yy",
            "yyyy/mm/dd",
            "yy/mm/dd"});
            this.cbDateFormat.Location = new System.Drawing.Point(160, 12);
            this.cbDateFormat.Name = "cbDateFormat";
            this.cbDateFormat.Size = new System.Drawing.Size(121, 21);
            this.cbDateFormat.TabIndex = 1;
            // 
            // lblQBAccts
            // 
            this.lblQBAccts.AutoSize = true;
            this.lblQBAccts.Location = new System.Drawing.Point(12, 48);
            this.lblQBAccts.Name = "lblQBAccts";
            this.lblQBAccts.Size = new System.Drawing.Size(140, 13);
            this.lblQBAccts.TabIndex = 2;
            this.lblQBAccts.Text = "Saved Quickbooks accounts:";
            // 
            // lstQBAccts
            // 
            this.lstQBAccts.Location = new System.Drawing.Point(15, 66);
            this.lstQBAccts.Name = "lstQBAccts";
            this.lstQBAccts.Size = new System.Drawing.Size(200, 121);
            this.lstQBAccts.TabIndex = 3;
            // 
            // txtQBAcct
            // 
            this.txtQBAcct.Location = new System.Drawing.Point(15, 193);
            this.txtQBAcct.Name = "txtQBAcct";
            this.txtQBAcct.Size = new System.Drawing.Size(200, 20);
            this.txtQBAcct.TabIndex = 4;
            // 
            // btnQBAdd
            // 
            this.btnQBAdd.Location = new System.Drawing.Point(15, 219);
            this.btnQBAdd.Name = "btnQBAdd";
            this.btnQBAdd.Size = new System.Drawing.Size(75, 23);
            this.btnQBAdd.TabIndex = 5;
            this.btnQBAdd.Text = "Add";
            this.btnQBAdd.UseVisualStyleBackColor = true;
            this.btnQBAdd.Click += new System.EventHandler(this.btnQBAdd_Click);
            // 
            // btnQBRemove
            // 
            this.btnQBRemove.Location = new System.Drawing.Point(140, 219);
            this.btnQBRemove.Name = "btnQBRemove";
            this.btnQBRemove.Size = new System.Drawing.Size(75, 23);
            this.btnQBRemove.TabIndex = 6;
            this.btnQBRemove.Text = "Remove";
            this.btnQBRemove.UseVisualStyleBackColor = true;
            this.btnQBRemove.Click += new System.EventHandler(this.btnQBRemove_Click);
            // 
            // lblOSAccts
            // 
            this.lblOSAccts.AutoSize = true;
            this.lblOSAccts.Location = new System.Drawing.Point(237, 48);
            this.lblOSAccts.Name = "lblOSAccts";
            this.lblOSAccts.Size = new System.Drawing.Size(122, 13);
            this.lblOSAccts.TabIndex = 7;
            this.lblOSAccts.Text = "Saved Offset accounts:";
            // 
            // lstOSAccts
            // 
            this.lstOSAccts.Location = new System.Drawing.Point(240, 66);
            this.lstOSAccts.Name = "lstOSAccts";
            this.lstOSAccts.Size = new System.Drawing.Size(200, 121);
            this.lstOSAccts.TabIndex = 8;
            // 
            // txtOSAcct
            // 
            this.txtOSAcct.Location = new System.Drawing.Point(240, 193);
            this.txtOSAcct.Name = "txtOSAcct";
            this.txtOSAcct.Size = new System.Drawing.Size(200, 20);
            this.txtOSAcct.TabIndex = 9;
            // 
            // btnOSAdd
            // 
            this.btnOSAdd.Location = new System.Drawing.Point(240, 219);
            this.btnOSAdd.Name = "btnOSAdd";
            this.btnOSAdd.Size = new System.Drawing.Size(75, 23);
            this.btnOSAdd.TabIndex = 10;
            this.btnOSAdd.Text = "Add";
            this.btnOSAdd.UseVisualStyleBackColor = true;
            this.btnOSAdd.Click += new System.EventHandler(this.btnOSAdd_Click);
            // 
            // btnOSRemove
            // 
            this.btnOSRemove.Location = new System.Drawing.Point(365, 219);
            this.btnOSRemove.Name = "btnOSRemove";
            this.btnOSRemove.Size = new System.Drawing.Size(75, 23);
            this.btnOSRemove.TabIndex = 11;
            this.btnOSRemove.Text = "Remove";
            this.btnOSRemove.UseVisualStyleBackColor = true;
            this.btnOSRemove.Click += new System.EventHandler(this.btnOSRemove_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(190, 258);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 12;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // ManageAccounts
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(455, 293);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnOSRemove);
            this.Controls.Add(this.btnOSAdd);
            this.Controls.Add(this.txtOSAcct);
            this.Controls.Add(this.lstOSAccts);
            this.Controls.Add(this.lblOSAccts);
            this.Controls.Add(this.btnQBRemove);
            this.Controls.Add(this.btnQBAdd);
            this.Controls.Add(this.txtQBAcct);
            this.Controls.Add(this.lstQBAccts);
            this.Controls.Add(this.lblQBAccts);
            this.Controls.Add(this.cbDateFormat);
            this.Controls.Add(this.lblDateFormat);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "ManageAccounts";
            this.Text = "Settings And Accounts";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ManageAccounts_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		
		public ManageAccounts(Form1 f)
		{
			mainForm = f;
			InitializeComponent();
			// With a DropDownList, a stored format that is not one of the six entries leaves
			// nothing selected.
			cbDateFormat.SelectedItem = mainForm.dateFormat;
			FillList(lstQBAccts, "quickbooks");
			FillList(lstOSAccts, "offset");
		}
		
		void FillList(ListBox lst, string list)
		{
			// GetElementsByTagName(list)[0] is the first element with that tag; an xmldoc without
			// one gives null and this line throws.
			foreach(XmlNode account in mainForm.xmldoc.GetElementsByTagName(list)[0].ChildNodes)
				lst.Items.Add(account.InnerText);
		}
		
		/// <summary>
		/// Appends the typed name to the main window's xmldoc as an Account that is not the
		/// default; nothing reaches Accounts.xml until Save.
		/// </summary>
		void AddAccount(ListBox lst, TextBox txt, string list)
		{
			// Empty text adds nothing; there is no duplicate check, so the same name can be listed
			// twice.
			if(txt.Text == "")
				return;
			
			XmlElement newAccount = mainForm.xmldoc.CreateElement("Account");
			newAccount.InnerText = txt.Text;
			XmlAttribute xa = mainForm.xmldoc.CreateAttribute("default");
			xa.Value = "0";
			newAccount.SetAttributeNode(xa);
			mainForm.xmldoc.GetElementsByTagName(list)[0].AppendChild(newAccount);
			lst.Items.Add(txt.Text);
			txt.Text = "";
		}
		
		void RemoveAccount(ListBox lst, string list)
		{
			if(lst.SelectedIndex < 0)
				return;
			
			XmlNode accounts = mainForm.xmldoc.GetElementsByTagName(list)[0];
			// Removal is by position, so the XML child goes first, while the selection still
			// points at the entry being removed.
			accounts.RemoveChild(accounts.ChildNodes[lst.SelectedIndex]);
			lst.Items.RemoveAt(lst.SelectedIndex);
		}
		
		void btnQBAdd_Click(object sender, EventArgs e)
		{
			AddAccount(lstQBAccts, txtQBAcct, "quickbooks");
		}
		
		void btnQBRemove_Click(object sender, EventArgs e)
		{
			RemoveAccount(lstQBAccts, "quickbooks");
		}
		
		void btnOSAdd_Click(object sender, EventArgs e)
		{
			AddAccount(lstOSAccts, txtOSAcct, "offset");
		}
		
		void btnOSRemove_Click(object sender, EventArgs e)
		{
			RemoveAccount(lstOSAccts, "offset");
		}
		
		void btnSave_Click(object sender, EventArgs e)
		{
			RegistryKey rk = Registry.CurrentUser.OpenSubKey("Software\\Harborline Software\\QIFtoIIF",true);
			rk.SetValue("DF", cbDateFormat.Text);
			rk.Close();
			mainForm.dateFormat = cbDateFormat.Text;
			
			// FileMode.Truncate needs an existing file and empties it, so the saved xmldoc
			// replaces the old contents.
			FileStream fs1 = new FileStream(mainForm.path, FileMode.Truncate, FileAccess.Write, FileShare.ReadWrite);
			mainForm.xmldoc.Save(fs1);
			fs1.Close();
			Close();
		}
		
		/// <summary>
		/// Reloads the main window's accounts from Accounts.xml, so that closing without Save
		/// drops the changes made here.
		/// </summary>
		void ManageAccounts_FormClosed(object sender, FormClosedEventArgs e)
		{
			mainForm.InitComboBoxes();
		}
	}
}
