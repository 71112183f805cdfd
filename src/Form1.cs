/*
 * Runs the main window that converts a QIF bank file into an IIF transaction file. The constructor
 * reads a registry key for an unlock code and a date format before the controls are built. On
 * load, the form fills two account combo boxes from Accounts.xml beside the executable and
 * rewrites that file with every default flag cleared. Convert marks the chosen accounts as
 * default, offering to add new ones, and saves the XML again. It then parses the QIF lines into a
 * shared StringDictionary and emits a TRNS/SPL/ENDTRNS group per transaction, stopping after five
 * while showPurchase is true.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using QIF2IIF.Properties;

namespace QIF2IIF
{
	public class Form1 : Form
	{
		public ComboBox cbQBAcct;
		private Label lblQBAcct;
		private Label lblOSacct;
		public ComboBox cbOSAcct;
		private Button btnConvert;
		private TextBox txtSource;
		private Label lblSource;
		private Button btnSourceBrowse;
		private TextBox txtTarget;
		private Label lblTarget;
		private Label lblCopyright;
		public MenuStrip menuStrip1;
		private ToolStripMenuItem mnHelp;
		private ToolStripMenuItem mnAbout;
		private ToolStripMenuItem mnHowUse;
		private ToolStripMenuItem mnPurchase;
		private ToolStripMenuItem mnVisit;
		private ToolStripMenuItem mnUnlock;
		private ToolStripMenuItem mnOptions;
		private ToolStripMenuItem mnManageAccounts;
		/// <summary>
		/// Filled from the registry value DF by CheckKey; ConvertQif picks an output date pattern
		/// by comparing it with six lower-case spellings such as "mm/dd/yyyy".
		/// </summary>
		public string dateFormat;
		
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.cbQBAcct = new System.Windows.Forms.ComboBox();
            this.lblQBAcct = new System.Windows.Forms.Label();
            this.lblOSacct = new System.Windows.Forms.Label();
            this.cbOSAcct = new System.Windows.Forms.ComboBox();
            this.btnConvert = new System.Windows.Forms.Button();
            this.txtSource = new System.Windows.Forms.TextBox();
            this.lblSource = new System.Windows.Forms.Label();
            this.btnSourceBrowse = new System.Windows.Forms.Button();
            this.txtTarget = new System.Windows.Forms.TextBox();
            this.lblTarget = new System.Windows.Forms.Label();
            this.lblCopyright = new System.Windows.Forms.Label();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.mnHowUse = new System.Windows.Forms.ToolStripMenuItem();
            this.mnOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.mnManageAccounts = new System.Windows.Forms.ToolStripMenuItem();
            this.mnPurchase = new System.Windows.Forms.ToolStripMenuItem();
            this.mnVisit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnUnlock = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbQBAcct
            // 
            this.cbQBAcct.FormattingEnabled = true;
            this.cbQBAcct.Location = new System.Drawing.Point(406, 278);
            this.cbQBAcct.Name = "cbQBAcct";
            this.cbQBAcct.Size = new System.Drawing.Size(204, 21);
            this.cbQBAcct.TabIndex = 0;
            // 
            // lblQBAcct
            // 
            this.lblQBAcct.AutoSize = true;
            this.lblQBAcct.BackColor = System.Drawing.Color.Transparent;
            this.lblQBAcct.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQBAcct.Location = new System.Drawing.Point(19, 279);
            this.lblQBAcct.Name = "lblQBAcct";
            this.lblQBAcct.Size = new System.Drawing.Size(261, 19);
            this.lblQBAcct.TabIndex = 1;
            this.lblQBAcct.Text = "Select or enter your Quickbooks account:";
            // 
            // lblOSacct
            // 
            this.lblOSacct.AutoSize = true;
            this.lblOSacct.BackColor = System.Drawing.Color.Transparent;
            this.lblOSacct.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOSacct.Location = new System.Drawing.Point(19, 307);
            this.lblOSacct.Name = "lblOSacct";
            this.lblOSacct.Size = new System.Drawing.Size(223, 19);
            this.lblOSacct.TabIndex = 3;
            this.lblOSacct.Text = "Select or enter your Offset account:";
            // 
            // cbOSAcct
            // 
            this.cbOSAcct.FormattingEnabled = true;
            this.cbOSAcct.Location = new System.Drawing.Point(406, 306);
            this.cbOSAcct.Name = "cbOSAcct";
            this.cbOSAcct.Size = new System.Drawing.Size(204, 21);
            this.cbOSAcct.TabIndex = 2;
            // 
            // btnConvert
            // 
            this.btnConvert.Font = new System.Drawing.Font("Book Antiqua", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnConvert.Location = new System.Drawing.Point(272, 363);
            this.btnConvert.Name = "btnConvert";
            this.btnConvert.Size = new System.Drawing.Size(145, 51);
            this.btnConvert.TabIndex = 4;
            this.btnConvert.Text = "Convert To IIF";
            this.btnConvert.UseVisualStyleBackColor = true;
            this.btnConvert.Click += new System.EventHandler(this.btnConvert_Click);
            // 
            // txtSource
            // 
            this.txtSource.Location = new System.Drawing.Point(286, 199);
            this.txtSource.Name = "txtSource";
            this.txtSource.Size = new System.Drawing.Size(324, 20);
            this.txtSource.TabIndex = 5;
            // 
            // lblSource
            // 
            this.lblSource.AutoSize = true;
            this.lblSource.BackColor = System.Drawing.Color.Transparent;
            this.lblSource.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSource.Location = new System.Drawing.Point(19, 197);
            this.lblSource.Name = "lblSource";
            this.lblSource.Size = new System.Drawing.Size(229, 19);
            this.lblSource.TabIndex = 6;
            this.lblSource.Text = "Enter the source path to the QIF file:";
            // 
            // btnSourceBrowse
            // 
            this.btnSourceBrowse.Location = new System.Drawing.Point(616, 200);
            this.btnSourceBrowse.Name = "btnSourceBrowse";
            this.btnSourceBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnSourceBrowse.TabIndex = 7;
            this.btnSourceBrowse.Text = "Browse";
            this.btnSourceBrowse.UseVisualStyleBackColor = true;
            this.btnSourceBrowse.Click += new System.EventHandler(this.btnSourceBrowse_Click);
            // 
            // txtTarget
            // 
            this.txtTarget.Location = new System.Drawing.Point(286, 226);
            this.txtTarget.Name = "txtTarget";
            this.txtTarget.Size = new System.Drawing.Size(324, 20);
            this.txtTarget.TabIndex = 8;
            // 
            // lblTarget
            // 
            this.lblTarget.AutoSize = true;
            this.lblTarget.BackColor = System.Drawing.Color.Transparent;
            this.lblTarget.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTarget.Location = new System.Drawing.Point(19, 226);
            this.lblTarget.Name = "lblTarget";
            this.lblTarget.Size = new System.Drawing.Size(221, 19);
            this.lblTarget.TabIndex = 9;
            this.lblTarget.Text = "Enter the target path for the IIF file:";
            // 
            // lblCopyright
            // 
            this.lblCopyright.AutoSize = true;
            this.lblCopyright.BackColor = System.Drawing.Color.Transparent;
            this.lblCopyright.Font = new System.Drawing.Font("Times New Roman", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCopyright.Location = new System.Drawing.Point(231, 439);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new System.Drawing.Size(244, 12);
            this.lblCopyright.TabIndex = 10;
            this.lblCopyright.Text = "QIFtoIIF v2.25 © Copyright Harborline Software 2000-2009 ";
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.Color.LightGray;
            this.menuStrip1.BackgroundImage = global::QIF2IIF.Properties.Resources.menubar;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnHelp,
            this.mnOptions,
            this.mnPurchase});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(711, 24);
            this.menuStrip1.TabIndex = 11;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuStrip1_ItemClicked);
            // 
            // mnHelp
            // 
            this.mnHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnAbout,
            this.mnHowUse});
            this.mnHelp.Name = "mnHelp";
            this.mnHelp.Size = new System.Drawing.Size(44, 20);
            this.mnHelp.Text = "Help";
            // 
            // mnAbout
            // 
            this.mnAbout.Name = "mnAbout";
            this.mnAbout.Size = new System.Drawing.Size(182, 22);
            this.mnAbout.Text = "About QIFtoIIF";
            this.mnAbout.Click += new System.EventHandler(this.mnAbout_Click);
            // 
            // mnHowUse
            // 
            this.mnHowUse.Name = "mnHowUse";
            this.mnHowUse.Size = new System.Drawing.Size(182, 22);
            this.mnHowUse.Text = "How To Use QIFtoIIF";
            this.mnHowUse.Click += new System.EventHandler(this.mnHowUse_Click);
            // 
            // mnOptions
            // 
            this.mnOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnManageAccounts});
            this.mnOptions.Name = "mnOptions";
            this.mnOptions.Size = new System.Drawing.Size(61, 20);
            this.mnOptions.Text = "Options";
            this.mnOptions.Click += new System.EventHandler(this.mnOptions_Click);
            // 
            // mnManageAccounts
            // 
            this.mnManageAccounts.Name = "mnManageAccounts";
            this.mnManageAccounts.Size = new System.Drawing.Size(194, 22);
            this.mnManageAccounts.Text = "Settings And Accounts";
            this.mnManageAccounts.Click += new System.EventHandler(this.mnManageAccounts_Click);
            // 
            // mnPurchase
            // 
            this.mnPurchase.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnVisit,
            this.mnUnlock});
            this.mnPurchase.Name = "mnPurchase";
            this.mnPurchase.Size = new System.Drawing.Size(67, 20);
            this.mnPurchase.Text = "Purchase";
            // 
            // mnVisit
            // 
            this.mnVisit.Name = "mnVisit";
            this.mnVisit.Size = new System.Drawing.Size(236, 22);
            this.mnVisit.Text = "Visit The Web Site To Purchase";
            this.mnVisit.Click += new System.EventHandler(this.mnVisit_Click);
            // 
            // mnUnlock
            // 
            this.mnUnlock.Name = "mnUnlock";
            this.mnUnlock.Size = new System.Drawing.Size(236, 22);
            this.mnUnlock.Text = "Enter Unlock Code";
            this.mnUnlock.Click += new System.EventHandler(this.mnUnlock_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.BackgroundImage = global::QIF2IIF.Properties.Resources.background;
            this.ClientSize = new System.Drawing.Size(711, 459);
            this.Controls.Add(this.lblCopyright);
            this.Controls.Add(this.lblTarget);
            this.Controls.Add(this.txtTarget);
            this.Controls.Add(this.btnSourceBrowse);
            this.Controls.Add(this.lblSource);
            this.Controls.Add(this.txtSource);
            this.Controls.Add(this.btnConvert);
            this.Controls.Add(this.lblOSacct);
            this.Controls.Add(this.cbOSAcct);
            this.Controls.Add(this.lblQBAcct);
            this.Controls.Add(this.cbQBAcct);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.Text = "QIFtoIIF";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
        private System.ComponentModel.IContainer components = null;

		
		/// <summary>
		/// Unlock values accepted by CheckKey; a registry UC value equal to any entry clears
		/// showPurchase.
		/// </summary>
		public string[] unCodes = {"UNLOCK_CODE_PLACEHOLDER_1", "UNLOCK_CODE_PLACEHOLDER_2", "UNLOCK_CODE_PLACEHOLDER_3",
                                "UNLOCK_CODE_PLACEHOLDER_4", "UNLOCK_CODE_PLACEHOLDER_5", "UNLOCK_CODE_PLACEHOLDER_6",
                                    "UNLOCK_CODE_PLACEHOLDER_7"};
		
		/// <summary>
		/// True means trial mode: the notice is shown on load, the Purchase menu stays, and
		/// ConvertQif stops after five transactions. Only CheckKey sets it false here.
		/// </summary>
		public bool showPurchase = true;
		
		
		
		/// <summary>
		/// Opens the per-user registry subkey with write access, reads UC and DF as strings, and
		/// scans unCodes for an exact, case-sensitive match with UC.
		/// </summary>
		private void CheckKey()
		{
			RegistryKey sk1 = Microsoft.Win32.Registry.CurrentUser;
			RegistryKey rk = sk1.OpenSubKey("Software\\Harborline Software\\QIFtoIIF",true);
			string s = rk.GetValue("UC").ToString();
			dateFormat = rk.GetValue("DF").ToString();
			foreach(string s1 in unCodes)
			{
				if(s1 == s)
				{
					showPurchase = false;
					break;
				}
			}
		}
		
		public Form1()
		{
            // CheckKey runs before the controls exist, so showPurchase and dateFormat are ready by
            // the time Form1_Load reads them.
            CheckKey();
            InitializeComponent();
		}
		
        /// <summary>
        /// Kept loaded for the form's lifetime: InitComboBoxes fills it, and btnConvert_Click edits
        /// and resaves the same instance, so both write the whole document back to path.
        /// </summary>
        public XmlDocument xmldoc = new XmlDocument();
        public string path = Application.StartupPath + "\\Accounts.xml";
		
		void Form1_Load(object sender, EventArgs e)
		{
            string[] commandLineArgs = Environment.GetCommandLineArgs();

            // Index 0 is the executable path, so index 1 is the first argument, taken as the
            // source file; e.g. C:\data\bank.qif sets the target to C:\data\bank.iif by dropping
            // the last four characters.
            if (commandLineArgs.Length > 1)
            {
                txtSource.Text = commandLineArgs[1];
                txtTarget.Text = commandLineArgs[1].Substring(0, commandLineArgs[1].Length - 4) + ".iif";
            }
			if(showPurchase)
			{
				 MessageBox.Show("The trial version only allows you to convert five transactions at a time.  To order the full "+								        "version which will convert unlimited transactions, please click the purchase menu and visit our website.",			                    "Trial Version Notice");
			}
			else
			{
                RemovePurchaseInit();
			}
            InitComboBoxes();
		}


        public void RemovePurchaseInit()
        {
            // Index 2 is mnPurchase because InitializeComponent adds Help, Options and Purchase in
            // that order; reordering the menu would remove a different item.
            menuStrip1.Items.RemoveAt(2);
        }
		
        public void InitComboBoxes()
        {
            // Opened read-only with ReadWrite sharing; the file must already exist at path, or
            // opening it throws.
            FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            xmldoc.Load(fs);
            fs.Close();

            //Create load the default quickbooks account to the combobox.
            cbQBAcct.Items.Clear();
            XmlNodeList qbaccounts = xmldoc.GetElementsByTagName("quickbooks");
            int defaultFound = 0;

            // Each child of the first quickbooks element becomes one item, and its first attribute
            // is the default flag. The last child flagged "1" wins, otherwise index 0, and every
            // flag is reset to "0" in memory.
            for (int j = 0; j < qbaccounts[0].ChildNodes.Count; j++)
            {
                cbQBAcct.Items.Add(qbaccounts[0].ChildNodes[j].InnerText);
                XmlAttributeCollection attribs = qbaccounts[0].ChildNodes[j].Attributes;
                if (attribs[0].Value == "1")
                    defaultFound = j;

                attribs[0].Value = "0";
            }

            // At least one account child is needed, since index 0 on an empty list is out of
            // range.
            cbQBAcct.SelectedIndex = defaultFound;


            //Create load the default offset account to the combobox.
            cbOSAcct.Items.Clear();
            XmlNodeList osaccounts = xmldoc.GetElementsByTagName("offset");
            defaultFound = 0;

            for (int j = 0; j < osaccounts[0].ChildNodes.Count; j++)
            {
                cbOSAcct.Items.Add(osaccounts[0].ChildNodes[j].InnerText);
                XmlAttributeCollection attribs = osaccounts[0].ChildNodes[j].Attributes;
                if (attribs[0].Value == "1")
                    defaultFound = j;

                attribs[0].Value = "0";
            }

            cbOSAcct.SelectedIndex = defaultFound;


            // Truncate rewrites the file with all flags now "0", so a default survives to the next
            // start only if btnConvert_Click sets it again.
            FileStream fs1 = new FileStream(path, FileMode.Truncate, FileAccess.Write, FileShare.ReadWrite);
            xmldoc.Save(fs1);
            fs1.Close();
        } 
		void btnConvert_Click(object sender, EventArgs e)
		{
            //first check which quickbooks account is set. if match then set default.
            XmlNodeList qbaccounts = xmldoc.GetElementsByTagName("quickbooks");
            bool found = false;

            for (int j = 0; j < qbaccounts[0].ChildNodes.Count; j++)
            {
                // Matching is by exact InnerText, and the first match gets its flag set to "1".
                // Flags on other entries are not cleared, so after several conversions with
                // different accounts more than one can be "1", and InitComboBoxes then picks the
                // last.
                if (qbaccounts[0].ChildNodes[j].InnerText == cbQBAcct.Text)
                {
                    XmlAttributeCollection attribs = qbaccounts[0].ChildNodes[j].Attributes;
                    attribs[0].Value = "1";
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                // Declining keeps the typed name for this conversion but leaves it out of
                // Accounts.xml.
                if (MessageBox.Show("The account: \"" + cbQBAcct.Text + "\" does NOT exist in your saved Quickbooks accounts, would you like to add it?", "Add New Saved Account", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // The new element is named Account and has a default attribute of "1",
                    // matching the first-attribute layout InitComboBoxes reads.
                    XmlElement newAccount = xmldoc.CreateElement("Account");
                    newAccount.InnerText = cbQBAcct.Text;
                    XmlAttribute xa = xmldoc.CreateAttribute("default");
                    xa.Value = "1";
                    newAccount.SetAttributeNode(xa);
                    qbaccounts[0].AppendChild(newAccount);
                }
            }

            XmlNodeList osaccounts = xmldoc.GetElementsByTagName("offset");
            found = false;

            for (int j = 0; j < osaccounts[0].ChildNodes.Count; j++)
            {
                if (osaccounts[0].ChildNodes[j].InnerText == cbOSAcct.Text)
                {
                    XmlAttributeCollection attribs = osaccounts[0].ChildNodes[j].Attributes;
                    attribs[0].Value = "1";
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                if (MessageBox.Show("The account: \"" + cbOSAcct.Text + "\" does NOT exist in your saved offset accounts, would you like to add it?", "Add New Saved Account", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    XmlElement newAccount = xmldoc.CreateElement("Account");
                    newAccount.InnerText = cbOSAcct.Text;
                    XmlAttribute xa = xmldoc.CreateAttribute("default");
                    xa.Value = "1";
                    newAccount.SetAttributeNode(xa);
                    osaccounts[0].AppendChild(newAccount);
                }
            }

            // Saved before converting, so account changes persist even if the conversion fails
            // afterwards.
            FileStream fs1 = new FileStream(path, FileMode.Truncate, FileAccess.Write, FileShare.ReadWrite);
            xmldoc.Save(fs1);
            fs1.Close();

			ConvertQif();
		}
		
		protected void ConvertQif()
		{
			if(txtSource.Text == "")
			{
				MessageBox.Show("You Must Select A .QIF File To Convert","Selection Error");
			}
			else
			{
				TextReader reader = new StreamReader(txtSource.Text);
				
				String s = reader.ReadToEnd();
				reader.Close();
				
				// Normalising CRLF to LF lets a single "\n" split handle both Windows and Unix
				// line endings.
				s = s.Replace("\r\n","\n");
				
				// Header rows declare the IIF columns; each TRNS and SPL row below fills them in
				// the same order, with TRNSID and SPLID left blank.
				String s1 = "!TRNS\tTRNSID\tTRNSTYPE\tDATE\tACCNT\tNAME\tAMOUNT\tDOCNUM\tADDR1\tADDR2\tADDR3\tMEMO\n";
				       s1 = s1 +    "!SPL\tSPLID\tACCNT\tAMOUNT\tMEMO\n";
				       s1 = s1 +    "!ENDTRNS\n";
				// Holds the fields of the transaction being read; they accumulate until a caret
				// line and are then reset to empty strings.
				StringDictionary ss = new StringDictionary();
					
				string[] sLines = s.Split(new String[]{"\n"},StringSplitOptions.None);
				int lineCount = 0;
				int counter = 0;
				
				ss["date"] = "";
				ss["amount"] = "";
				ss["checknum"] = "";
				ss["payee"] = "";
				ss["memo"] = "";
				ss["address1"] = "";
				ss["address2"] = "";
				ss["address3"] = "";
				
				int addresscounter = 1;

				foreach(string myStr in sLines)
				{
					// The first line is skipped, being the QIF type header such as !Type:Bank.
					if(lineCount == 0)
					{
						lineCount++;
						continue;
					}
					// Blank lines, including the empty piece after a trailing newline, are
					// ignored.
					if(myStr == "")
					{
						lineCount++;
						continue;
					}
					
					// The first character, lower-cased, picks the field, and the rest of the line
					// is its value.
					string subStr = myStr.Substring(0,1).ToLower();
					bool continueTrans = false;
					
					switch(subStr)
					{
						case "d":
							ss["date"] = myStr.Substring(1,myStr.Length - 1);
							// The date is read as month/day/year; e.g. "D3/15/2009" gives 15 March
							// 2009, written as "15/03/09" when dateFormat is "dd/mm/yy". If
							// dateFormat matches none of the six patterns, the QIF text is kept as
							// is.
							string[] aTmp = ss["date"].Split('/');								
							int m,d,y;
							m = Convert.ToInt32(aTmp[0]);
							d = Convert.ToInt32(aTmp[1]);
							y = Convert.ToInt32(aTmp[2]);
							
							DateTime dt = new DateTime(y,m,d);
							
							if(dateFormat == "mm/dd/yyyy")
								ss["date"] = dt.ToString("MM/dd/yyyy");
							else if (dateFormat == "mm/dd/yy")
								ss["date"] = dt.ToString("MM/dd/yy");
							else if (dateFormat == "dd/mm/yyyy")
								ss["date"] = dt.ToString("dd/MM/yyyy");
							else if (dateFormat == "dd/mm/yy")
								ss["date"] = dt.ToString("dd/MM/yy");
							else if (dateFormat == "yyyy/mm/dd")
							    ss["date"] = dt.ToString("yyyy/MM/dd");
							else if (dateFormat == "yy/mm/dd")
								ss["date"] = dt.ToString("yy/MM/dd");
								
							break;							
						case "t":
							ss["amount"] = myStr.Substring(1,myStr.Length - 1);
							break;
						case "n":
							ss["checknum"] = myStr.Substring(1,myStr.Length - 1);
							break;
						case "p":
							ss["payee"] = myStr.Substring(1,myStr.Length - 1);
							break;
						case "m":
							ss["memo"] = myStr.Substring(1,myStr.Length - 1);
							break;
						case "a":
							// Only three address lines are stored; a fourth or later A line hits
							// continue, which moves straight to the next line of the file.
							if(addresscounter > 3)
								continue;
						
							ss["address" + addresscounter.ToString()] = myStr.Substring(1,myStr.Length - 1);
							addresscounter++;
							break;
						// A caret ends a QIF record and triggers output of the collected fields.
						case "^":
							continueTrans = true;
							break;
						default:
							break;
					}
				
					if(continueTrans)
					{
						// The TRNS row posts the amount, with type Check, to the account typed or
						// chosen in cbQBAcct.
						s1 = s1 + 	"TRNS\t\tCheck\t";
						s1 = s1 +	    ss["date"];
						s1 = s1 +	    "\t";
						s1 = s1 +	    cbQBAcct.Text;
						s1 = s1 +	    "\t";
						s1 = s1 +	    ss["payee"];
						s1 = s1 +	    "\t";
						s1 = s1 +	    ss["amount"];
						s1 = s1 +	    "\t";
						s1 = s1 +	    ss["checknum"];
						s1 = s1 +	    "\t";
						s1 = s1 +	    ss["address1"];
						s1 = s1 +	    "\t";
						s1 = s1 +	    ss["address2"];
						s1 = s1 +	    "\t";
						s1 = s1 +	    ss["address3"];
						s1 = s1 +	    "\t";
						s1 = s1 +	    ss["memo"];
 						s1 = s1 +	    "\n";
						
						s1 = s1 + "SPL\t\t";
						s1 = s1 + cbOSAcct.Text;
						s1 = s1 + "\t";
						// The split carries the opposite sign so the transaction balances:
						// "-25.00" becomes "25.00" and "25.00" becomes "-25.00".
						s1 = s1 + (ss["amount"].Substring(0,1) == "-" ? ss["amount"].Substring(1,ss["amount"].Length - 1) : "-" + ss["amount"]);
						s1 = s1 + "\t";
						s1 = s1 + "\n";
						
						s1 = s1 + "ENDTRNS\n";
						
						ss["date"] = "";
						ss["amount"] = "";
						ss["checknum"] = "";
						ss["payee"] = "";
						ss["memo"] = "";
						ss["address1"] = "";
						ss["address2"] = "";
						ss["address3"] = "";
						
						addresscounter = 1;
						counter++;
						
						if(showPurchase)
						{
							// In trial mode the loop stops right after the fifth transaction, so
							// later records are neither counted nor written.
							if(counter == 5)
							{
								break;
							}
						}
					}
					lineCount++;
				}
						// The count is reported before the file is written.
						MessageBox.Show(counter.ToString() + " Transactions Converted","Conversion Complete");
			
			try
			{
				// Any exception while creating or writing the target, such as a bad path, is
				// reported as an invalid location.
				StreamWriter writer = new StreamWriter(txtTarget.Text);
				writer.Write(s1);
				writer.Close();
			}
			catch(Exception)
			{
				MessageBox.Show("Invalid target location to save IIF file","Invalid Location");
			}
			}
		}
		
		void btnSourceBrowse_Click(object sender, EventArgs e)
		{
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "QIF Files|*.qif";
			ofd.Multiselect = false;
			
			if(ofd.ShowDialog() == DialogResult.OK)
			{
				// Same naming rule as a command-line argument: the last four characters are
				// replaced with .iif.
				string s = ofd.FileName.Substring(0,ofd.FileName.Length - 4);
				   
				txtTarget.Text = s + ".iif";
				txtSource.Text = ofd.FileName;
			}
		}
		
		void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			
		}
		
		void mnHowUse_Click(object sender, EventArgs e)
		{
			HowToUse hto = new HowToUse();
			hto.Show();
		}
		
		void mnAbout_Click(object sender, EventArgs e)
		{
			AboutApp ab = new AboutApp();
			ab.Show();
		}
		
		void mnVisit_Click(object sender, EventArgs e)
		{
			System.Diagnostics.Process.Start(@"http://www.converter-shop.example/qif-to-iif-license.aspx?onl=f");
		}
		
		void mnUnlock_Click(object sender, EventArgs e)
		{
			// The unlock and account windows each receive this form and are shown modelessly.
			Unlock ul = new Unlock(this);
			ul.Show();
		}
		
		void mnManageAccounts_Click(object sender, EventArgs e)
		{
            ManageAccounts ma = new ManageAccounts(this);
			ma.Show();
		}
		
		void mnOptions_Click(object sender, EventArgs e)
		{
			
		}
	}
}
