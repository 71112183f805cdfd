/*
 * Runs the program's forms in-process against a temporary folder and the current user's QIFtoIIF
 * registry key. The constructor records UC and DF before forcing them; Dispose closes every open
 * form, restores or deletes those values and removes the folder. Answer lets modal message boxes
 * run unattended, and Start and Convert assert the exact captions shown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using QIF2IIF;
using Xunit;

namespace QIF2IIF.Tests
{
	/// <summary>
	/// Drives the program's windows through their controls, each test in the trial state with its
	/// own copy of the shipped Accounts.xml and its own registry values.
	/// </summary>
	public class Form1Tests : IDisposable
	{
		const string KeyName = "Software\\Harborline Software\\QIFtoIIF";
		/// <summary>
		/// One QIF record ended by ^: D date, T amount, N number, P payee, M memo and four A lines,
		/// of which the expected output keeps only the first three as ADDR1 to ADDR3.
		/// </summary>
		const string Record = "D1/15/2009\nT-12.50\nN101\nPCorner Store\nMGroceries\nA12 Main St\nASpringfield\nAIL 62701\nAExtra line\n^\n";
		readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		/// <summary>
		/// Field initializers run before the constructor creates the key, so this records whether
		/// Dispose should restore values or delete the whole key.
		/// </summary>
		readonly bool keyExisted = Registry.CurrentUser.OpenSubKey(KeyName) != null;
		/// <summary>
		/// Null means the value was absent, so Dispose deletes it instead of restoring it.
		/// </summary>
		readonly object oldUC, oldDF;
		
		public Form1Tests()
		{
			Directory.CreateDirectory(dir);
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Accounts.xml"), Path.Combine(dir, "Accounts.xml"));
			RegistryKey rk = Registry.CurrentUser.CreateSubKey(KeyName);
			oldUC = rk.GetValue("UC");
			oldDF = rk.GetValue("DF");
			rk.SetValue("UC", "");
			rk.SetValue("DF", "mm/dd/yyyy");
			rk.Close();
		}
		
		public void Dispose()
		{
			// The list is copied because closing changes OpenForms, and reversed so the most
			// recently opened forms, such as dialogs, close before the windows that opened them.
			foreach(Form f in Application.OpenForms.Cast<Form>().Reverse().ToList())
				f.Close();
			if(keyExisted)
			{
				RegistryKey rk = Registry.CurrentUser.CreateSubKey(KeyName);
				if(oldUC == null) rk.DeleteValue("UC", false); else rk.SetValue("UC", oldUC);
				if(oldDF == null) rk.DeleteValue("DF", false); else rk.SetValue("DF", oldDF);
				rk.Close();
			}
			else
				Registry.CurrentUser.DeleteSubKeyTree(KeyName);
			Directory.Delete(dir, true);
		}
		
		/// <summary>Answers each message box that opens while action runs; returns their captions.</summary>
		static List<string> Answer(DialogResult answer, Action action)
		{
			List<string> captions = new List<string>();
			// A WinForms timer ticks on this thread's message loop, which a modal message box
			// keeps pumping, so ticks can answer a box while action is still blocked inside it.
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate {
				foreach(Form f in Application.OpenForms.Cast<Form>().ToList())
				{
					// A box already given a result is skipped so it is not counted twice; setting
					// DialogResult on a modal form closes it.
					if(f.GetType().Name == "MessageBoxForm" && f.DialogResult == DialogResult.None)
					{
						captions.Add(f.Text);
						f.DialogResult = answer;
					}
				}
			};
			timer.Start();
			try { action(); } finally { timer.Dispose(); }
			return captions;
		}
		
		static Control Find(Form form, string name)
		{
			return form.Controls.Find(name, true)[0];
		}
		
		static void Click(Form form, string name)
		{
			((Button)Find(form, name)).PerformClick();
		}
		
		static void ClickMenu(Form1 form, string menu, string item)
		{
			// Single throws unless exactly one item has the text, so a renamed or duplicated menu
			// fails here.
			ToolStripMenuItem top = form.menuStrip1.Items.Cast<ToolStripMenuItem>().Single(m => m.Text == menu);
			top.DropDownItems.Cast<ToolStripItem>().Single(m => m.Text == item).PerformClick();
		}
		
		static Form Window(string title)
		{
			return Application.OpenForms.Cast<Form>().SingleOrDefault(f => f.Text == title);
		}
		
		string AccountsPath { get { return Path.Combine(dir, "Accounts.xml"); } }
		
		Form1 Start()
		{
			Form1 form = new Form1();
			form.path = AccountsPath;
			// Showing the window must raise exactly one message box, the trial notice, answered
			// with OK.
			Assert.Equal(new[] { "Trial Version Notice" }, Answer(DialogResult.OK, form.Show));
			return form;
		}
		
		/// <summary>Converts qif from a file in the test's folder; returns the message box captions.</summary>
		List<string> Convert(Form1 form, string qif, string target, DialogResult answer = DialogResult.Yes)
		{
			File.WriteAllText(Path.Combine(dir, "in.qif"), qif);
			Find(form, "txtSource").Text = Path.Combine(dir, "in.qif");
			Find(form, "txtTarget").Text = target;
			// Every box gets the same answer; the default Yes accepts adding an unsaved account.
			return Answer(answer, () => Click(form, "btnConvert"));
		}
		
		string[] Defaults(string list)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(AccountsPath);
			// Each child becomes name=default, such as "Petty Cash=1".
			return doc.GetElementsByTagName(list)[0].ChildNodes.Cast<XmlNode>()
				.Select(n => n.InnerText + "=" + n.Attributes["default"].Value).ToArray();
		}
		
		[Fact]
		public void StartFillsSavedAccountsAndSelectsTheDefaults()
		{
			Form1 form = Start();
			Assert.Equal(new object[] { "Checking", "Savings" }, form.cbQBAcct.Items.Cast<object>());
			Assert.Equal("Checking", form.cbQBAcct.Text);
			Assert.Equal(new object[] { "Ask My Accountant", "Uncategorized Expenses" }, form.cbOSAcct.Items.Cast<object>());
			Assert.Equal("Ask My Accountant", form.cbOSAcct.Text);
			Assert.Equal(3, form.menuStrip1.Items.Count);
		}
		
		[Fact]
		public void ConvertWritesIifMarksChosenAccountsAndAddsNewOne()
		{
			Form1 form = Start();
			// Petty Cash is not saved yet, which raises the Add New Saved Account box.
			form.cbQBAcct.Text = "Petty Cash";
			form.cbOSAcct.SelectedItem = "Uncategorized Expenses";
			string target = Path.Combine(dir, "out.iif");
			
			// The first record uses CRLF line ends and the second LF, so both kinds are read from
			// one file.
			Assert.Equal(new[] { "Add New Saved Account", "Conversion Complete" },
				Convert(form, "!Type:Bank\r\n" + Record.Replace("\n", "\r\n") + "D2/3/2009\nT40.00\nPSmith Payroll\n^\n", target));
			
			// Worked: 1/15/2009 becomes 01/15/2009 under mm/dd/yyyy, the SPL amount is the TRNS
			// amount negated (-12.50 to 12.50, 40.00 to -40.00), and the second record, lacking N,
			// M and A, leaves DOCNUM, the three ADDR fields and MEMO empty. Both records are typed
			// Check.
			Assert.Equal("!TRNS\tTRNSID\tTRNSTYPE\tDATE\tACCNT\tNAME\tAMOUNT\tDOCNUM\tADDR1\tADDR2\tADDR3\tMEMO\n" +
				"!SPL\tSPLID\tACCNT\tAMOUNT\tMEMO\n!ENDTRNS\n" +
				"TRNS\t\tCheck\t01/15/2009\tPetty Cash\tCorner Store\t-12.50\t101\t12 Main St\tSpringfield\tIL 62701\tGroceries\n" +
				"SPL\t\tUncategorized Expenses\t12.50\t\nENDTRNS\n" +
				"TRNS\t\tCheck\t02/03/2009\tPetty Cash\tSmith Payroll\t40.00\t\t\t\t\t\n" +
				"SPL\t\tUncategorized Expenses\t-40.00\t\nENDTRNS\n", File.ReadAllText(target));
			// Converting marks the chosen accounts default 1 and the others 0, and appends the new
			// account last.
			Assert.Equal(new[] { "Checking=0", "Savings=0", "Petty Cash=1" }, Defaults("quickbooks"));
			Assert.Equal(new[] { "Ask My Accountant=0", "Uncategorized Expenses=1" }, Defaults("offset"));
			
			Form1 next = Start();
			Assert.Equal("Petty Cash", next.cbQBAcct.Text);
			Assert.Equal("Uncategorized Expenses", next.cbOSAcct.Text);
		}
		
		[Fact]
		public void TrialConvertsOnlyFiveRecords()
		{
			Form1 form = Start();
			string target = Path.Combine(dir, "out.iif");
			// Six records go in and five TRNS lines come out, with a single Conversion Complete
			// box.
			Assert.Equal(new[] { "Conversion Complete" }, Convert(form, "!Type:Bank\n" + string.Concat(Enumerable.Repeat(Record, 6)), target));
			Assert.Equal(5, File.ReadAllLines(target).Count(l => l.StartsWith("TRNS\t")));
		}
		
		[Fact]
		public void EmptySourceIsRefused()
		{
			Form1 form = Start();
			Find(form, "txtSource").Text = "";
			Assert.Equal(new[] { "Selection Error" }, Answer(DialogResult.OK, () => Click(form, "btnConvert")));
		}
		
		[Fact]
		public void UnwritableTargetIsReported()
		{
			Form1 form = Start();
			// In the asserted order, Conversion Complete is shown before Invalid Location when the
			// target folder is missing.
			Assert.Equal(new[] { "Conversion Complete", "Invalid Location" },
				Convert(form, "!Type:Bank\n" + Record, Path.Combine(dir, "missing", "out.iif")));
		}
		
		[Fact]
		public void HelpMenuOpensAboutAndHowToUse()
		{
			Form1 form = Start();
			ClickMenu(form, "Help", "About QIFtoIIF");
			Click(Window("About QIFtoIIF"), "btnOK");
			ClickMenu(form, "Help", "How To Use QIFtoIIF");
			Click(Window("How To Use QIFtoIIF"), "btnClose");
			Assert.Null(Window("About QIFtoIIF"));
			Assert.Null(Window("How To Use QIFtoIIF"));
		}
		
		[Fact]
		public void UnlockRefusesWrongAndEmptyCodes()
		{
			Form1 form = Start();
			ClickMenu(form, "Purchase", "Enter Unlock Code");
			Form unlock = Window("Enter Unlock Code");
			foreach(string code in new[] { "WRONG-CODE", "" })
			{
				Find(unlock, "txtCode").Text = code;
				Assert.Equal(new[] { "Invalid Unlock Code" }, Answer(DialogResult.OK, () => Click(unlock, "btnOK")));
			}
			Assert.Same(unlock, Window("Enter Unlock Code"));
			Assert.True(form.showPurchase);
			Assert.Equal("Purchase", form.menuStrip1.Items[2].Text);
			Assert.Equal("", Registry.CurrentUser.OpenSubKey(KeyName).GetValue("UC"));
		}
		
		[Fact]
		public void SettingsAndAccountsSavesAccountsAndDateFormat()
		{
			Form1 form = Start();
			ClickMenu(form, "Options", "Settings And Accounts");
			Form settings = Window("Settings And Accounts");
			Find(settings, "txtQBAcct").Text = "Petty Cash";
			Click(settings, "btnQBAdd");
			// The offset text box is empty, so this Add changes nothing, as the offset asserts
			// below show.
			Click(settings, "btnOSAdd");
			((ListBox)Find(settings, "lstQBAccts")).SelectedItem = "Savings";
			// Savings is removed by its list position, which matches its child position in the
			// xmldoc.
			Click(settings, "btnQBRemove");
			((ComboBox)Find(settings, "cbDateFormat")).SelectedItem = "dd/mm/yyyy";
			Click(settings, "btnSave");
			
			Assert.Null(Window("Settings And Accounts"));
			Assert.Equal(new[] { "Checking=0", "Petty Cash=0" }, Defaults("quickbooks"));
			Assert.Equal(new[] { "Ask My Accountant=0", "Uncategorized Expenses=0" }, Defaults("offset"));
			Assert.Equal(new object[] { "Checking", "Petty Cash" }, form.cbQBAcct.Items.Cast<object>());
			Assert.Equal("dd/mm/yyyy", Registry.CurrentUser.OpenSubKey(KeyName).GetValue("DF"));
			
			string target = Path.Combine(dir, "out.iif");
			Convert(form, "!Type:Bank\n" + Record, target);
			// 1/15/2009 now comes out as 15/01/2009, so the saved format takes effect in the same
			// window without a restart.
			Assert.Contains("TRNS\t\tCheck\t15/01/2009\t", File.ReadAllText(target));
		}
	}
}
