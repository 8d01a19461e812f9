using System;
using System.Drawing;
using System.Windows.Forms;

namespace eltaNia
{
	/// <summary>
	/// Product registration. The caller fills pTBOX_PDAID with the ID the user quotes and SNCHK
	/// with the code it expects, and reads RegOK after closing. With NeedREG (the 100-row limit)
	/// leaving without registering ends the program.
	/// </summary>
	public class FormREG : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem pMENU_CLOSE;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		internal System.Windows.Forms.TextBox pTBOX_PDAID;
		private System.Windows.Forms.TextBox pTBOX_REGCODE;
		private System.Windows.Forms.Button pBTN_REG;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
		internal string SNCHK = "";
		internal bool NeedREG;
		internal bool RegOK;

		public FormREG()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.pMENU_CLOSE = new System.Windows.Forms.MenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.pTBOX_PDAID = new System.Windows.Forms.TextBox();
			this.pTBOX_REGCODE = new System.Windows.Forms.TextBox();
			this.pBTN_REG = new System.Windows.Forms.Button();
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.pMENU_CLOSE);
			// 
			// pMENU_CLOSE
			// 
			this.pMENU_CLOSE.Text = "回主視窗";
			this.pMENU_CLOSE.Click += new System.EventHandler(this.pMENU_CLOSE_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(6, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(220, 20);
			this.label1.Text = "產品序號（註冊時請提供）";
			// 
			// pTBOX_PDAID
			// 
			this.pTBOX_PDAID.Location = new System.Drawing.Point(6, 32);
			this.pTBOX_PDAID.Multiline = true;
			this.pTBOX_PDAID.Name = "pTBOX_PDAID";
			this.pTBOX_PDAID.ReadOnly = true;
			this.pTBOX_PDAID.Size = new System.Drawing.Size(228, 40);
			this.pTBOX_PDAID.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(6, 82);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(220, 20);
			this.label2.Text = "請輸入註冊碼";
			// 
			// pTBOX_REGCODE
			// 
			this.pTBOX_REGCODE.Location = new System.Drawing.Point(6, 104);
			this.pTBOX_REGCODE.Name = "pTBOX_REGCODE";
			this.pTBOX_REGCODE.Size = new System.Drawing.Size(228, 21);
			this.pTBOX_REGCODE.TabIndex = 2;
			this.pTBOX_REGCODE.GotFocus += new System.EventHandler(this.pTBOX_REGCODE_GotFocus);
			this.pTBOX_REGCODE.LostFocus += new System.EventHandler(this.pTBOX_REGCODE_LostFocus);
			// 
			// pBTN_REG
			// 
			this.pBTN_REG.Location = new System.Drawing.Point(162, 131);
			this.pBTN_REG.Name = "pBTN_REG";
			this.pBTN_REG.Size = new System.Drawing.Size(72, 22);
			this.pBTN_REG.TabIndex = 3;
			this.pBTN_REG.Text = "註   冊";
			this.pBTN_REG.Click += new System.EventHandler(this.pBTN_REG_Click);
			// 
			// FormREG
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.pBTN_REG);
			this.Controls.Add(this.pTBOX_REGCODE);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.pTBOX_PDAID);
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.Name = "FormREG";
			this.Text = "產品註冊";
			this.Closed += new System.EventHandler(this.FormREG_Closed);
			this.ResumeLayout(false);
		}
		#endregion

		private void pTBOX_REGCODE_GotFocus(object sender, EventArgs e)
		{
			inputPanel1.Enabled = true;
		}

		private void pTBOX_REGCODE_LostFocus(object sender, EventArgs e)
		{
			inputPanel1.Enabled = false;
		}

		private void pBTN_REG_Click(object sender, EventArgs e)
		{
			if (SNCHK.Length > 0 && pTBOX_REGCODE.Text == SNCHK)
			{
				RegOK = true;
				Close();
			}
			else
			{
				MessageBox.Show("註冊碼錯誤，請確認後再輸入。");
			}
		}

		private void pMENU_CLOSE_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Opened by the 100-row limit, the screen is left only by registering or by ending the
		/// program.
		/// </summary>
		private void FormREG_Closed(object sender, EventArgs e)
		{
			inputPanel1.Enabled = false;
			if (NeedREG && !RegOK)
			{
				Application.Idle += new EventHandler(ExitWhenBack);
			}
		}

		/// <summary>
		/// Ends the program once its main loop is idle again: under Mono, Application.Exit inside
		/// this dialog's loop ends that loop only and leaves the main one running.
		/// </summary>
		private void ExitWhenBack(object sender, EventArgs e)
		{
			if (!Modal)
			{
				Application.Idle -= new EventHandler(ExitWhenBack);
				Application.Exit();
			}
		}
	}
}
