/*
 * Maintains subcategories in the amounttype2 table under the main category chosen in pmCoboxTYPE1,
 * and keeps the amount table in step when a subcategory is renamed or deleted. Changing the main
 * category reloads pmCoboxTYPE2 from the database. Picking a subcategory copies it into the
 * disabled old-name box and enables Edit and Delete. Add, rename (through the edit panel) and
 * delete all call ToDataBase, which opens its own connection from DBconnStr and reports whether
 * the first statement changed a row. The handlers update the combo box items only when it returns
 * true. Items for pmCoboxTYPE1 are not filled in this class.
 */
using System;
using System.Drawing;
using System.Data.SqlServerCe;
using System.Windows.Forms;

namespace eltaNia
{
	/// <summary>
	/// Form_Type2 小分類維護視窗
	/// </summary>
	public class FormTYPE2 : System.Windows.Forms.Form
	{

		#region Windows Form Designer Generated Code

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Panel pmPanel;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button pmBtnEDITCancel;
		private System.Windows.Forms.Button pmBtnEDIT2;
		private System.Windows.Forms.TextBox pmTxboxEDITold;
		private System.Windows.Forms.TextBox pmTxBoxEDITName;
		private System.Windows.Forms.Label label1;
		internal System.Windows.Forms.ComboBox pmCoboxTYPE2;
		private System.Windows.Forms.Button pmBtnDEL;
		private System.Windows.Forms.Button pmBtnEDIT1;
		private System.Windows.Forms.Button pmBtnADD;
		private System.Windows.Forms.TextBox pmTxboxADD;
		private System.Windows.Forms.Label pmLabTXBOX;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.MenuItem pmMenuClose;
		private System.Windows.Forms.Label label4;
		internal System.Windows.Forms.ComboBox pmCoboxTYPE1;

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
			this.pmMenuClose = new System.Windows.Forms.MenuItem();
			this.pmPanel = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.pmBtnEDITCancel = new System.Windows.Forms.Button();
			this.pmBtnEDIT2 = new System.Windows.Forms.Button();
			this.pmTxboxEDITold = new System.Windows.Forms.TextBox();
			this.pmTxBoxEDITName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.pmCoboxTYPE2 = new System.Windows.Forms.ComboBox();
			this.pmBtnDEL = new System.Windows.Forms.Button();
			this.pmBtnEDIT1 = new System.Windows.Forms.Button();
			this.pmBtnADD = new System.Windows.Forms.Button();
			this.pmTxboxADD = new System.Windows.Forms.TextBox();
			this.pmLabTXBOX = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.pmCoboxTYPE1 = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.pmPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.pmMenuClose);
			// 
			// pmMenuClose
			// 
			this.pmMenuClose.Text = "結束";
			this.pmMenuClose.Click += new System.EventHandler(this.pmMenuClose_Click);
			// 
			// pmPanel
			// 
			this.pmPanel.BackColor = System.Drawing.SystemColors.Info;
			this.pmPanel.Controls.Add(this.label2);
			this.pmPanel.Controls.Add(this.pmBtnEDITCancel);
			this.pmPanel.Controls.Add(this.pmBtnEDIT2);
			this.pmPanel.Controls.Add(this.pmTxboxEDITold);
			this.pmPanel.Controls.Add(this.pmTxBoxEDITName);
			this.pmPanel.Controls.Add(this.label1);
			this.pmPanel.Location = new System.Drawing.Point(13, 119);
			this.pmPanel.Name = "pmPanel";
			this.pmPanel.Size = new System.Drawing.Size(213, 141);
			this.pmPanel.Visible = false;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(22, 55);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(104, 20);
			this.label2.Text = "修改成為";
			// 
			// pmBtnEDITCancel
			// 
			this.pmBtnEDITCancel.Location = new System.Drawing.Point(22, 111);
			this.pmBtnEDITCancel.Name = "pmBtnEDITCancel";
			this.pmBtnEDITCancel.Size = new System.Drawing.Size(63, 22);
			this.pmBtnEDITCancel.TabIndex = 6;
			this.pmBtnEDITCancel.Text = "取消";
			this.pmBtnEDITCancel.Click += new System.EventHandler(this.pmBtnEDITCancel_Click);
			// 
			// pmBtnEDIT2
			// 
			this.pmBtnEDIT2.Enabled = false;
			this.pmBtnEDIT2.Location = new System.Drawing.Point(125, 111);
			this.pmBtnEDIT2.Name = "pmBtnEDIT2";
			this.pmBtnEDIT2.Size = new System.Drawing.Size(63, 22);
			this.pmBtnEDIT2.TabIndex = 5;
			this.pmBtnEDIT2.Text = "修改";
			this.pmBtnEDIT2.Click += new System.EventHandler(this.pmBtnEDIT2_Click);
			// 
			// pmTxboxEDITold
			// 
			this.pmTxboxEDITold.Enabled = false;
			this.pmTxboxEDITold.Location = new System.Drawing.Point(22, 31);
			this.pmTxboxEDITold.Name = "pmTxboxEDITold";
			this.pmTxboxEDITold.Size = new System.Drawing.Size(166, 21);
			this.pmTxboxEDITold.TabIndex = 4;
			this.pmTxboxEDITold.TextChanged += new System.EventHandler(this.pmTxboxEDITold_TextChanged);
			// 
			// pmTxBoxEDITName
			// 
			this.pmTxBoxEDITName.Location = new System.Drawing.Point(22, 78);
			this.pmTxBoxEDITName.Name = "pmTxBoxEDITName";
			this.pmTxBoxEDITName.Size = new System.Drawing.Size(166, 21);
			this.pmTxBoxEDITName.TabIndex = 4;
			this.pmTxBoxEDITName.TextChanged += new System.EventHandler(this.pmTxBoxEDITName_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(20, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(104, 20);
			this.label1.Text = "您要將";
			// 
			// pmCoboxTYPE2
			// 
			this.pmCoboxTYPE2.Location = new System.Drawing.Point(82, 65);
			this.pmCoboxTYPE2.Name = "pmCoboxTYPE2";
			this.pmCoboxTYPE2.Size = new System.Drawing.Size(142, 22);
			this.pmCoboxTYPE2.TabIndex = 13;
			this.pmCoboxTYPE2.TextChanged += new System.EventHandler(this.pmCoboxTYPE2_TextChanged);
			// 
			// pmBtnDEL
			// 
			this.pmBtnDEL.Enabled = false;
			this.pmBtnDEL.Location = new System.Drawing.Point(165, 93);
			this.pmBtnDEL.Name = "pmBtnDEL";
			this.pmBtnDEL.Size = new System.Drawing.Size(59, 22);
			this.pmBtnDEL.TabIndex = 12;
			this.pmBtnDEL.Text = "刪除";
			this.pmBtnDEL.Click += new System.EventHandler(this.pmBtnDEL_Click);
			// 
			// pmBtnEDIT1
			// 
			this.pmBtnEDIT1.Enabled = false;
			this.pmBtnEDIT1.Location = new System.Drawing.Point(13, 93);
			this.pmBtnEDIT1.Name = "pmBtnEDIT1";
			this.pmBtnEDIT1.Size = new System.Drawing.Size(63, 22);
			this.pmBtnEDIT1.TabIndex = 11;
			this.pmBtnEDIT1.Text = "修改";
			this.pmBtnEDIT1.Click += new System.EventHandler(this.pmBtnEDIT1_Click);
			// 
			// pmBtnADD
			// 
			this.pmBtnADD.Enabled = false;
			this.pmBtnADD.Location = new System.Drawing.Point(165, 37);
			this.pmBtnADD.Name = "pmBtnADD";
			this.pmBtnADD.Size = new System.Drawing.Size(59, 22);
			this.pmBtnADD.TabIndex = 10;
			this.pmBtnADD.Text = "新增";
			this.pmBtnADD.Click += new System.EventHandler(this.pmBtnADD_Click);
			// 
			// pmTxboxADD
			// 
			this.pmTxboxADD.Location = new System.Drawing.Point(45, 37);
			this.pmTxboxADD.Name = "pmTxboxADD";
			this.pmTxboxADD.Size = new System.Drawing.Size(114, 21);
			this.pmTxboxADD.TabIndex = 9;
			this.pmTxboxADD.TextChanged += new System.EventHandler(this.pmTxboxADD_TextChanged);
			// 
			// pmLabTXBOX
			// 
			this.pmLabTXBOX.Location = new System.Drawing.Point(13, 41);
			this.pmLabTXBOX.Name = "pmLabTXBOX";
			this.pmLabTXBOX.Size = new System.Drawing.Size(35, 20);
			this.pmLabTXBOX.Text = "新增";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(11, 11);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(73, 20);
			this.label3.Text = "大分類選擇";
			// 
			// pmCoboxTYPE1
			// 
			this.pmCoboxTYPE1.Location = new System.Drawing.Point(82, 8);
			this.pmCoboxTYPE1.Name = "pmCoboxTYPE1";
			this.pmCoboxTYPE1.Size = new System.Drawing.Size(142, 22);
			this.pmCoboxTYPE1.TabIndex = 16;
			this.pmCoboxTYPE1.TextChanged += new System.EventHandler(this.pmCoboxTYPE1_TextChanged);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(12, 65);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(73, 20);
			this.label4.Text = "小分類清單";
			// 
			// FormTYPE2
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.pmPanel);
			this.Controls.Add(this.pmCoboxTYPE2);
			this.Controls.Add(this.pmBtnDEL);
			this.Controls.Add(this.pmBtnEDIT1);
			this.Controls.Add(this.pmBtnADD);
			this.Controls.Add(this.pmTxboxADD);
			this.Controls.Add(this.pmLabTXBOX);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.pmCoboxTYPE1);
			this.Controls.Add(this.label3);
			this.Menu = this.mainMenu1;
			this.Name = "FormTYPE2";
			this.Text = "小分類管理";
			this.Load += new System.EventHandler(this.FormTYPE2_Load);
			this.pmPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// Set true by ToDataBase once its first statement changes at least one row, even if a
		/// later statement then throws; never cleared here.
		/// </summary>
		internal bool onChange;
		internal int onChangeType;

		/// <summary>
		/// DB connection str
		/// </summary>
		internal string DBconnStr = "";

		public FormTYPE2()
		{
			InitializeComponent();
		}

		private void FormTYPE2_Load(object sender, EventArgs e)
		{
		}
		private void pmMenuClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}
		/// <summary>
		/// Shared writer for the subcategory table. RunType 1 inserts, 2 renames, 3 deletes; any
		/// other value leaves the command text empty. The main category always comes from
		/// pmCoboxTYPE1, not from the arguments. Returns false when a SqlCeException was caught
		/// and shown, or when the first statement finds no row of that name.
		/// </summary>
		private bool ToDataBase(string ObjNameNew,string ObjNameOld,int RunType)
		{
			string SQLstr ="";
			string SQLstr2 ="";

			// Read once per call, and both statements use this value as @type.
			string Amount_type = this.pmCoboxTYPE1.Text;

			SqlCeConnection conn = new SqlCeConnection(DBconnStr);

			SqlCeCommand ceCMD = conn.CreateCommand();
			switch (RunType)
			{
				case 1:
					SQLstr = "Insert Into  amounttype2 ( amounttype , amounttype2) values (@type, @new)";
					break;
				case 2:
					// A rename must match an existing row under @type by @old. Amount rows are
					// updated only after the subcategory row itself has changed.
					SQLstr = "UPDATE amounttype2 Set amounttype2 = @new   Where amounttype = @type AND amounttype2 = @old;";
					SQLstr2 = "UPDATE amount Set amount_type2 = @new  Where amount_type = @type AND amount_type2 = @old;";		
					break;
				case 3:
					// For deletion, @new holds the name being deleted; pmBtnDEL passes the
					// selected name here and "" as the old name.
					SQLstr = "Delete From amounttype2 Where amounttype = @type AND amounttype2 = @new;";

					SQLstr2 = "Delete From amount Where amount_type = @type AND amount_type2 = @new;";
					break;
				default:
					break;
			}
			// @type and @new are always bound. @old is bound only for RunType 2, because only the
			// rename statements use it.
			ceCMD.Parameters.Add(new SqlCeParameter("@type", Amount_type));
			ceCMD.Parameters.Add(new SqlCeParameter("@new", ObjNameNew));
			if (RunType == 2)
			{
				ceCMD.Parameters.Add(new SqlCeParameter("@old", ObjNameOld));
			}
			try
			{
				conn.Open();
				ceCMD.CommandText = SQLstr;
				// Example: renaming "Lunch" to "Meals" under "Food" when no "Lunch" row exists
				// affects 0 rows. The user sees the no-change message, the amount table is
				// untouched and onChange keeps its value.
				if (ceCMD.ExecuteNonQuery() == 0)
				{
					MessageBox.Show("資料不存在，未做任何變更");
					return false;
				}
				onChange = true;
				if (RunType ==2) 
				{
					ceCMD.CommandText = SQLstr2;
					ceCMD.ExecuteNonQuery();
				}

				// After the subcategory is deleted, the user chooses whether its amount rows go
				// too. Answering No keeps them and still returns true.
				if (RunType ==3) 
				{
					string Msg = "相關收支紀錄是否也要刪除？\n如果未刪除，資料檢索時以「全部」的方式才會出現。\n選擇 是 將刪除資料。";
					string strTitle = "系統提示";
					MessageBoxButtons Btn = MessageBoxButtons.YesNo;

					DialogResult Res = MessageBox.Show(Msg,strTitle,Btn,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1);
					if (Res == DialogResult.Yes ) {
						ceCMD.CommandText = SQLstr2;
						ceCMD.ExecuteNonQuery();
					}
				}

				return true;
				
			}
			catch(SqlCeException ex)
			{
				MessageBox.Show(ex.Message);
				return false;
			}
			finally
			{
				// Runs on every path, including the early return false after 0 rows.
				conn.Close();
			}  
		}

		private void pmCoboxTYPE1_TextChanged(object sender, EventArgs e)
		{
			// Called first so the Add button follows the main category text.
			CHK_ADD_BTN();

			// Cleared before loading, so the list holds only the subcategories of the current
			// main-category text. This handler fires on each text change, including each typed
			// character.
			this.pmCoboxTYPE2.Items.Clear();

			SqlCeConnection conn = new SqlCeConnection(DBconnStr);

			SqlCeCommand ceCMD = conn.CreateCommand();

			try
			{
				conn.Open();
				
				SqlCeDataReader reader;
				// DISTINCT with ORDER BY yields each subcategory name once, in sorted order.
				string strSQL = "SELECT DISTINCT amounttype2 FROM amounttype2 WHERE amounttype = @type ORDER BY amounttype2 ;";
				
				ceCMD.CommandText = strSQL;
				ceCMD.Parameters.Add(new SqlCeParameter("@type", this.pmCoboxTYPE1.Text));
				reader = ceCMD.ExecuteReader();

				while (reader.Read())
				{
					this.pmCoboxTYPE2.Items.Add(reader["amounttype2"].ToString());
				}
				// Skipped if Read throws; the connection is still closed in finally.
				reader.Close();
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

		private void pmBtnEDIT1_Click(object sender, EventArgs e)
		{
			// Moves the edit panel up and enlarges it so it covers the main controls, then focuses
			// the new-name box.
			this.pmPanel.Top = 8;
			this.pmPanel.Height = 150;
			this.pmPanel.Visible=true;
			this.pmTxBoxEDITName.Focus();
		}

		private void pmBtnEDITCancel_Click(object sender, EventArgs e)
		{
			// Puts the panel back below the main controls and hides it without touching the
			// database.
			this.pmPanel.Top = 108;
			this.pmBtnEDIT1.Focus();
			this.pmPanel.Visible = false;
		}

		private void pmBtnADD_Click(object sender, EventArgs e)
		{
			string Amount_type2 = this.pmTxboxADD.Text;

			// The main category text goes in the old-name argument, which RunType 1 does not use.
			if (ToDataBase(Amount_type2,this.pmCoboxTYPE1.Text,1))
			{
				// Appended without re-sorting, so it stays at the end until the main category is
				// reloaded.
				this.pmCoboxTYPE2.Items.Add(Amount_type2);
				this.pmTxboxADD.Text = "";
				MessageBox.Show("新增【" + Amount_type2 + "】完成");
			}
		}

		private void pmCoboxTYPE2_TextChanged(object sender, EventArgs e)
		{
			// Every selection or typed change is mirrored into the old-name box, and empty text
			// disables both Edit and Delete.
			this.pmTxboxEDITold.Text = this.pmCoboxTYPE2.Text;
			if (this.pmCoboxTYPE2.Text.Length >0)
			{
				this.pmBtnDEL.Enabled = true;
				this.pmBtnEDIT1.Enabled = true;
			}
			else
			{
				this.pmBtnDEL.Enabled = false;
				this.pmBtnEDIT1.Enabled = false;
			}
		}

		private void pmTxboxEDITold_TextChanged(object sender, EventArgs e)
		{

		}

		private void pmTxboxADD_TextChanged(object sender, EventArgs e)
		{
			CHK_ADD_BTN();
		}

		/// <summary>
		/// The rename button starts disabled; like the main categories' screen, a new name enables it.
		/// </summary>
		private void pmTxBoxEDITName_TextChanged(object sender, EventArgs e)
		{
			this.pmBtnEDIT2.Enabled = this.pmTxBoxEDITName.Text.Length > 0;
		}

		private void pmBtnEDIT2_Click(object sender, EventArgs e)
		{
			string strNew = this.pmTxBoxEDITName.Text;
			string StrOld = this.pmTxboxEDITold.Text;

			if (ToDataBase(strNew,StrOld,2))
			{
				// The new name is appended and then the first item equal to the old name is
				// removed; the edit panel stays open.
				this.pmCoboxTYPE2.Items.Add(strNew);
				this.pmCoboxTYPE2.Items.Remove(StrOld);
				MessageBox.Show("變更完成");
			}
		}

		private void pmBtnDEL_Click(object sender, EventArgs e)
		{
			string Msg = "是否執行刪除作業？";
			string strTitle = "系統提示";
			MessageBoxButtons Btn = MessageBoxButtons.YesNo;

			DialogResult Res = MessageBox.Show(Msg,strTitle,Btn,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1);
			if (Res == DialogResult.Yes ) 
			{
				string strNew = this.pmCoboxTYPE2.Text;
				// "" is passed as the old name because the delete statements use only @type and
				// @new.
				if (ToDataBase(strNew,"",3))
				{
					this.pmCoboxTYPE2.Items.Remove(strNew);
					MessageBox.Show(strNew + "已刪除完成。");
				}
			}
		}

		private void CHK_ADD_BTN()
		{
			// Add needs both a main category and a new name. It is re-evaluated from both
			// text-change handlers, so clearing either box disables it.
			if (this.pmCoboxTYPE1.Text.Length >0 && this.pmTxboxADD.Text.Length >0)
			{
				this.pmBtnADD.Enabled = true;
			}
			else
			{
				this.pmBtnADD.Enabled = false;
			}
		}

	}
}
