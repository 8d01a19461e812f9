/*
 * Keeps a list of account names in a SQL Server Compact database. The text box and Add button
 * insert a row into the account table and append the name to pLIST_ACC. The list's context menu
 * deletes the selected account together with its rows in the amount table. Each handler opens a
 * new connection from DBconnStr and closes it in finally. pLIST_ACC is internal, and nothing in
 * this class fills it at load. The input panel is enabled only while the text box has focus.
 */
using System;
using System.Drawing;
using System.Data.SqlServerCe;
using System.Windows.Forms;

namespace eltaNia
{
	/// <summary>
	/// Form_ACC 帳號管理視窗
	/// </summary>
	public class FormACC : System.Windows.Forms.Form
	{
		#region Windows Form Designer Generated Code

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox pTBox_ACC;
		private System.Windows.Forms.Button pBTN_NEW;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
		private System.Windows.Forms.MenuItem pMENU_EXIT;
		internal System.Windows.Forms.ListBox pLIST_ACC;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem CMENU_DEL;

		/// <summary>
		///		Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.pMENU_EXIT = new System.Windows.Forms.MenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.pTBox_ACC = new System.Windows.Forms.TextBox();
			this.pBTN_NEW = new System.Windows.Forms.Button();
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
			this.pLIST_ACC = new System.Windows.Forms.ListBox();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.CMENU_DEL = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.pMENU_EXIT);
			// 
			// pMENU_EXIT
			// 
			this.pMENU_EXIT.Text = "回主視窗";
			this.pMENU_EXIT.Click += new System.EventHandler(this.pMENU_EXIT_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(3, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 20);
			this.label1.Text = "新增帳號";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(4, 37);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(213, 20);
			this.label2.Text = "帳號明細 ( 點住不放會出現刪除選單 )";
			// 
			// pTBox_ACC
			// 
			this.pTBox_ACC.Location = new System.Drawing.Point(59, 8);
			this.pTBox_ACC.Name = "pTBox_ACC";
			this.pTBox_ACC.Size = new System.Drawing.Size(129, 21);
			this.pTBox_ACC.TabIndex = 3;
			this.pTBox_ACC.LostFocus += new System.EventHandler(this.pTBox_ACC_LostFocus);
			this.pTBox_ACC.GotFocus += new System.EventHandler(this.pTBox_ACC_GotFocus);
			// 
			// pBTN_NEW
			// 
			this.pBTN_NEW.Location = new System.Drawing.Point(194, 8);
			this.pBTN_NEW.Name = "pBTN_NEW";
			this.pBTN_NEW.Size = new System.Drawing.Size(43, 22);
			this.pBTN_NEW.TabIndex = 6;
			this.pBTN_NEW.Text = "新增";
			this.pBTN_NEW.Click += new System.EventHandler(this.pBTN_NEW_Click);
			// 
			// pLIST_ACC
			// 
			this.pLIST_ACC.ContextMenu = this.contextMenu1;
			this.pLIST_ACC.Location = new System.Drawing.Point(4, 56);
			this.pLIST_ACC.Name = "pLIST_ACC";
			this.pLIST_ACC.Size = new System.Drawing.Size(234, 100);
			this.pLIST_ACC.TabIndex = 9;
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.Add(this.CMENU_DEL);
			// 
			// CMENU_DEL
			// 
			this.CMENU_DEL.Text = "刪除";
			this.CMENU_DEL.Click += new System.EventHandler(this.CMENU_DEL_Click);
			// 
			// FormACC
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.pLIST_ACC);
			this.Controls.Add(this.pBTN_NEW);
			this.Controls.Add(this.pTBox_ACC);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.Name = "FormACC";
			this.Text = "帳號管理";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Set true after each successful insert or delete and never cleared in this class.
		/// </summary>
		internal bool onChange;
		internal int onChangeType;

		/// <summary>
		/// DB Connection string
		/// </summary>
		internal string DBconnStr = "";

		public FormACC()
		{
			InitializeComponent();
		}
		
		private void pTBox_ACC_GotFocus(object sender, EventArgs e)
		{
			inputPanel1.Enabled = true;
		}
		
		private void pTBox_ACC_LostFocus(object sender, EventArgs e)
		{
			inputPanel1.Enabled = false;
		}
		
		private void pMENU_EXIT_Click(object sender, EventArgs e)
		{
			this.Close();
		}
		
		private void pBTN_NEW_Click(object sender, EventArgs e)
		{
			// Names shorter than two characters are ignored with no message: "A" (length 1)
			// returns at once, while "AB" goes on to the insert.
			if (this.pTBox_ACC.Text.Length>1)
			{

				SqlCeConnection conn = new SqlCeConnection(DBconnStr);

				try
				{
					conn.Open();
				
					SqlCeCommand ceCMD = conn.CreateCommand();
				
					ceCMD.CommandText = "insert account (account) values (@acc)";
					// The name goes in as the @acc parameter and is not concatenated into the SQL
					// text.
					ceCMD.Parameters.Add(new SqlCeParameter("@acc", this.pTBox_ACC.Text));
					ceCMD.ExecuteNonQuery();

					// Reached only if ExecuteNonQuery did not throw, so a failed insert leaves the
					// list unchanged.
					this.pLIST_ACC.Items.Add(this.pTBox_ACC.Text);

					onChange = true;
					MessageBox.Show("新增成功");

				}
				catch (SqlCeException ex)
				{
					MessageBox.Show(ex.Message);
				}
				finally
				{
					conn.Close();
				}
		
			}
			else
			{
				return;
			}
		
		}
		
		private void CMENU_DEL_Click(object sender, EventArgs e)
		{
			// A long press with nothing selected still opens the menu, but Delete then does
			// nothing.
			if (this.pLIST_ACC.SelectedItem == null)
			{
				return;
			}
			string strTmp = this.pLIST_ACC.SelectedItem.ToString();

			string strTitle = "注意";
			string Msg = "您確定要刪除【" + strTmp + "】這個帳號嗎？如果刪除相關的收支紀錄也將一並刪除。";
			MessageBoxButtons Btn = MessageBoxButtons.YesNo;

			DialogResult Res = MessageBox.Show(Msg,strTitle,Btn,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1);
			if (Res == DialogResult.Yes ) 
			{

				SqlCeConnection conn = new SqlCeConnection(DBconnStr);
				try
				{

					conn.Open();


					SqlCeCommand ceCMD = conn.CreateCommand();
					// One @acc parameter serves both statements; only CommandText changes between
					// them.
					ceCMD.Parameters.Add(new SqlCeParameter("@acc", strTmp));
				
					ceCMD.CommandText = "Delete From account Where account = @acc ;";
					ceCMD.ExecuteNonQuery();

					// Amount rows for the account are removed after the account row, as a separate
					// statement; if this one throws, the account row is already gone and only the
					// error is shown.
					ceCMD.CommandText = "Delete From amount Where amount_account = @acc ;";
					ceCMD.ExecuteNonQuery();

					onChange = true;

					MessageBox.Show("帳號與資料已刪除完成");

					// The list entry is removed last, and only if both deletes finished without an
					// exception.
					this.pLIST_ACC.Items.Remove(strTmp);
				}
				catch(SqlCeException ex)
				{
					MessageBox.Show(ex.Message);
				}
				finally
				{
					conn.Close();
				}  

			}

		}
		

	}
}
