/*
 * Asks for the startup password before the program goes on. The soft keyboard comes up when the
 * form loads, since the password box is its only input, and goes away however the form closes. The
 * OK button compares the typed text with CHK_PWD. A match sets RunPass and closes the form, and a
 * mismatch shows 密碼錯誤 and keeps the form open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace eltaNia
{
	/// <summary>
	/// The startup password prompt. The caller sets CHK_PWD and reads RunPass after closing: it is
	/// true only when the typed password equals CHK_PWD.
	/// </summary>
	public class FormSplash : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem pMENU_EXIT;
		internal System.Windows.Forms.Label LB_Version;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox pTBOX_PWD;
		private System.Windows.Forms.Button pBTN_OK;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
		internal string CHK_PWD = "";
		/// <summary>
		/// Stays false when the form is left by the 離開 menu item or by closing the window, so the
		/// caller can tell a refused start from a passed one.
		/// </summary>
		internal bool RunPass;

		public FormSplash()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.pMENU_EXIT = new System.Windows.Forms.MenuItem();
			this.LB_Version = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.pTBOX_PWD = new System.Windows.Forms.TextBox();
			this.pBTN_OK = new System.Windows.Forms.Button();
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.pMENU_EXIT);
			// 
			// pMENU_EXIT
			// 
			this.pMENU_EXIT.Text = "離開";
			this.pMENU_EXIT.Click += new System.EventHandler(this.pMENU_EXIT_Click);
			// 
			// LB_Version
			// 
			this.LB_Version.Location = new System.Drawing.Point(26, 20);
			this.LB_Version.Name = "LB_Version";
			this.LB_Version.Size = new System.Drawing.Size(190, 20);
			this.LB_Version.Text = "eltaNia個人理財 版本 ";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(26, 55);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(120, 20);
			this.label1.Text = "請輸入啟動密碼";
			// 
			// pTBOX_PWD
			// 
			this.pTBOX_PWD.Location = new System.Drawing.Point(26, 78);
			this.pTBOX_PWD.Name = "pTBOX_PWD";
			this.pTBOX_PWD.PasswordChar = '*';
			this.pTBOX_PWD.Size = new System.Drawing.Size(174, 21);
			this.pTBOX_PWD.TabIndex = 1;
			// 
			// pBTN_OK
			// 
			this.pBTN_OK.Location = new System.Drawing.Point(128, 105);
			this.pBTN_OK.Name = "pBTN_OK";
			this.pBTN_OK.Size = new System.Drawing.Size(72, 22);
			this.pBTN_OK.TabIndex = 2;
			this.pBTN_OK.Text = "確   定";
			this.pBTN_OK.Click += new System.EventHandler(this.pBTN_OK_Click);
			// 
			// FormSplash
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.pBTN_OK);
			this.Controls.Add(this.pTBOX_PWD);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.LB_Version);
			this.Menu = this.mainMenu1;
			this.Name = "FormSplash";
			this.Text = "eltaNia個人理財";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormSplash_Closing);
			this.Load += new System.EventHandler(this.FormSplash_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void FormSplash_Load(object sender, EventArgs e)
		{
			inputPanel1.Enabled = true;
		}

		private void FormSplash_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			inputPanel1.Enabled = false;
		}

		private void pBTN_OK_Click(object sender, EventArgs e)
		{
			// An exact, case-sensitive string comparison. Nothing is trimmed, so a trailing space
			// fails.
			if (pTBOX_PWD.Text == CHK_PWD)
			{
				RunPass = true;
				Close();
			}
			else
			{
				MessageBox.Show("密碼錯誤");
			}
		}

		private void pMENU_EXIT_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}
