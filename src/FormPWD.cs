/*
 * Lets the user either set a new startup password or cancel the current one, and hands the outcome
 * back to the caller through fields instead of storing it. At load, pmCHANGEType picks which of
 * two hidden control groups is shown. Setting needs at least three characters typed identically
 * twice. Cancelling needs the old password to match pmDBPWD, which the caller fills in beforehand.
 * The soft input panel is switched on at load and off while closing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using eltaNia;
using System.Data.SqlServerCe;

namespace eltaNia
{
	/// <summary>
	/// Sets or cancels the startup password. The caller sets pmCHANGEType before showing it to pick
	/// a mode: true means cancel and false means set. After closing, the caller reads pmToDB,
	/// pmCHANGEType and pTBOX_PWD.
	/// </summary>
	public class FormPWD : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MenuItem pMENU_CLOSE;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		internal System.Windows.Forms.TextBox pTBOX_PWD;
		/// <summary>
		/// Compared for exact, case-sensitive equality with the old-password box when cancelling.
		/// </summary>
		internal string  pmDBPWD = "" ;
		private System.Windows.Forms.TextBox pTBOX_PWD2;
		private System.Windows.Forms.Button pBTN_SETPWD;
		private System.Windows.Forms.TextBox pTBOX_OldPWD;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button pBTN_CancelPWD;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
		/// <summary>
		/// Read once in Load to choose the mode, then overwritten by whichever button succeeds:
		/// false after a set, true after a cancel.
		/// </summary>
		internal bool pmCHANGEType ;
		/// <summary>
		/// Only ever set to true here and never reset, so closing through the menu leaves it as it
		/// was, which is false on a new form.
		/// </summary>
		internal bool pmToDB ;
		private System.Windows.Forms.MainMenu mainMenu1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public FormPWD()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.pMENU_CLOSE = new System.Windows.Forms.MenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.pTBOX_PWD = new System.Windows.Forms.TextBox();
			this.pTBOX_PWD2 = new System.Windows.Forms.TextBox();
			this.pBTN_SETPWD = new System.Windows.Forms.Button();
			this.pTBOX_OldPWD = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.pBTN_CancelPWD = new System.Windows.Forms.Button();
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
			this.label1.Location = new System.Drawing.Point(26, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(36, 23);
			this.label1.Text = "密碼";
			this.label1.Visible = false;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(26, 42);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(36, 23);
			this.label2.Text = "確認";
			this.label2.Visible = false;
			// 
			// pTBOX_PWD
			// 
			this.pTBOX_PWD.Location = new System.Drawing.Point(64, 15);
			this.pTBOX_PWD.Name = "pTBOX_PWD";
			this.pTBOX_PWD.PasswordChar = '*';
			this.pTBOX_PWD.Size = new System.Drawing.Size(136, 21);
			this.pTBOX_PWD.TabIndex = 3;
			this.pTBOX_PWD.Visible = false;
			// 
			// pTBOX_PWD2
			// 
			this.pTBOX_PWD2.Location = new System.Drawing.Point(64, 42);
			this.pTBOX_PWD2.Name = "pTBOX_PWD2";
			this.pTBOX_PWD2.PasswordChar = '*';
			this.pTBOX_PWD2.Size = new System.Drawing.Size(136, 21);
			this.pTBOX_PWD2.TabIndex = 4;
			this.pTBOX_PWD2.Visible = false;
			// 
			// pBTN_SETPWD
			// 
			this.pBTN_SETPWD.Location = new System.Drawing.Point(128, 69);
			this.pBTN_SETPWD.Name = "pBTN_SETPWD";
			this.pBTN_SETPWD.Size = new System.Drawing.Size(72, 22);
			this.pBTN_SETPWD.TabIndex = 5;
			this.pBTN_SETPWD.Text = "設   定";
			this.pBTN_SETPWD.Visible = false;
			this.pBTN_SETPWD.Click += new System.EventHandler(this.pBTN_SETPWD_Click);
			// 
			// pTBOX_OldPWD
			// 
			this.pTBOX_OldPWD.Location = new System.Drawing.Point(64, 95);
			this.pTBOX_OldPWD.Name = "pTBOX_OldPWD";
			this.pTBOX_OldPWD.PasswordChar = '*';
			this.pTBOX_OldPWD.Size = new System.Drawing.Size(136, 21);
			this.pTBOX_OldPWD.TabIndex = 7;
			this.pTBOX_OldPWD.Visible = false;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 96);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(46, 23);
			this.label3.Text = "原密碼";
			this.label3.Visible = false;
			// 
			// pBTN_CancelPWD
			// 
			this.pBTN_CancelPWD.Location = new System.Drawing.Point(106, 122);
			this.pBTN_CancelPWD.Name = "pBTN_CancelPWD";
			this.pBTN_CancelPWD.Size = new System.Drawing.Size(94, 22);
			this.pBTN_CancelPWD.TabIndex = 9;
			this.pBTN_CancelPWD.Text = "取消啟動密碼";
			this.pBTN_CancelPWD.Visible = false;
			this.pBTN_CancelPWD.Click += new System.EventHandler(this.pBTN_CancelPWD_Click);
			// 
			// FormPWD
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.pBTN_CancelPWD);
			this.Controls.Add(this.pTBOX_OldPWD);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.pBTN_SETPWD);
			this.Controls.Add(this.pTBOX_PWD2);
			this.Controls.Add(this.pTBOX_PWD);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.Name = "FormPWD";
			this.Text = "設定啟動時密碼";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormPWD_Closing);
			this.Load += new System.EventHandler(this.FormPWD_Load);
			this.ResumeLayout(false);

		}
		#endregion

        private void pMENU_CLOSE_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void pBTN_SETPWD_Click(object sender, EventArgs e)
        {
            // Length is checked before the two entries are compared. For example, "ab" is rejected
            // as too short even if the confirmation matches, while "abc" entered twice passes.
            if (pTBOX_PWD.Text.Length > 2)
            {
                if (pTBOX_PWD.Text == pTBOX_PWD2.Text)
                {
					pmToDB = true;

                    MessageBox.Show("密碼設定完成");
                    pmCHANGEType = false;
                    Close();
                }
                else
                {
                    MessageBox.Show("密碼不相同");
                }
            }
            else
            {
                MessageBox.Show("密碼長度不足");

            }
        }

        private void pBTN_CancelPWD_Click(object sender, EventArgs e)
        {
            if (pTBOX_OldPWD.Text == pmDBPWD)
            {
                MessageBox.Show("密碼設定完成");
                pmCHANGEType = true;
                pmToDB = true;
                Close();
            }

            else
            {
                MessageBox.Show("密碼錯誤");

            }
        }

        private void FormPWD_Load(object sender, EventArgs e)
        {
            // The designer hides every input control, so Load reveals only one group and the other
            // mode's controls stay unreachable.
            if (pmCHANGEType)
            {
                pTBOX_OldPWD.Visible = true;
                pBTN_CancelPWD.Visible = true;
                label3.Visible = true;


            }
            else
            {
                pTBOX_PWD.Visible = true;
                pTBOX_PWD2.Visible = true;
                pBTN_SETPWD.Visible = true;
                label1.Visible = true;
                label2.Visible = true;
            }
            inputPanel1.Enabled = true;
        }

        private void FormPWD_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Turns off the soft keyboard that Load turned on, so it does not stay up after the
            // form closes.
            inputPanel1.Enabled = false;

        }

 
    }
}
