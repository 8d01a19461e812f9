/*
 * Adds or edits one income or expense record in a SQL Server CE table, with a keypad for entering
 * a whole-number amount. The internal fields DBconnStr, onChangeType, EditID and IOamount are read
 * by Load and ToDataBase, so they have to be set before the form loads. Load fills the amount and
 * reloads the subcategory and quick-note lists. Focus handlers open and close flags that decide
 * whether a category or subcategory text change reloads the dependent list from the database. The
 * Run menu then writes the record, as an insert when onChangeType is 1 and otherwise as an update
 * of row EditID, storing expenses as negative amounts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlServerCe;

namespace eltaNia
{
	/// <summary>
	/// FormIO 的摘要描述。
	/// </summary>
	public class FormIO : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem pMENU_CLOSE;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button pBTN_NOW;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		internal System.Windows.Forms.ComboBox pCBOX_ACC;
		internal System.Windows.Forms.ComboBox pCBOX_TYPE1;
		internal System.Windows.Forms.ComboBox pCBOX_TYPE2;
		/// <summary>
		/// Its displayed text, in the custom format set in InitializeComponent, is what ToDataBase
		/// parses as the record date.
		/// </summary>
		internal System.Windows.Forms.DateTimePicker pCBOX_TIME;
		internal System.Windows.Forms.TextBox pTBOX_MEMO;
		private System.Windows.Forms.ComboBox pCBOX_INPUT;
		internal System.Windows.Forms.ComboBox pCBOX_IO;
		internal System.Windows.Forms.TextBox pTBOX_AMONT;
		private System.Windows.Forms.Button BTN_1;
		private System.Windows.Forms.Button BTN_2;
		private System.Windows.Forms.Button BTN_3;
		private System.Windows.Forms.Button BTN_4;
		private System.Windows.Forms.Button BTN_5;
		private System.Windows.Forms.Button BTN_0;
		private System.Windows.Forms.Button BTN_9;
		private System.Windows.Forms.Button BTN_8;
		private System.Windows.Forms.Button BTN_7;
		private System.Windows.Forms.Button BTN_6;
		private System.Windows.Forms.Button btn_ce;
		private System.Windows.Forms.Button Btn_Bk;
		private System.Windows.Forms.MenuItem menu_Run;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
		
		/// <summary>
		/// Becomes true only after ToDataBase has written a row; closing without saving leaves it
		/// false.
		/// </summary>
		internal bool onChange = false;


		/// <summary>
		/// Gate for pmCMB_TYPE2reset: raised around the reload in Load and while the category box
		/// has focus, lowered when either category box loses focus.
		/// </summary>
		private bool pType2ItemRefresh = false;

		/// <summary>
		/// Gate for pINPUTItemsreNew: Load raises it and this class never lowers it, so after Load
		/// every subcategory text change reloads the notes.
		/// </summary>
		private bool pInputItemRefresh = false;

		/// <summary>
		/// False until the end of Load, so the category and subcategory TextChanged handlers ignore
		/// the text changes made while the form is being set up.
		/// </summary>
		private bool FirstRunOK = false;

		/// <summary>
		/// 1 selects insert (menu text 新增); any other value selects an update of the row EditID
		/// (menu text 修改).
		/// </summary>
		internal int onChangeType = 0;

		internal int EditID;

		/// <summary>
		/// Amount shown when the form opens; 0 also preselects 支出 in the 收支 box.
		/// </summary>
		internal int IOamount;

		/// <summary>
		/// Every query opens its own connection with this string and closes it in a finally block.
		/// </summary>
		internal string DBconnStr = "";
		/// <summary>
		/// 設計工具所需的變數。
		/// </summary>
		private System.ComponentModel.IContainer components;

		public FormIO()
		{
			//
			// Windows Form 設計工具支援的必要項
			//
			InitializeComponent();
		}

		/// <summary>
		/// 清除任何使用中的資源。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form 設計工具產生的程式碼
		/// <summary>
		/// Besides layout, this wires every event handler and leaves menu_Run disabled until the
		/// amount text parses to a value above 0.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormIO));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.pMENU_CLOSE = new System.Windows.Forms.MenuItem();
			this.pCBOX_TIME = new System.Windows.Forms.DateTimePicker();
			this.label1 = new System.Windows.Forms.Label();
			this.pBTN_NOW = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.pCBOX_ACC = new System.Windows.Forms.ComboBox();
			this.pCBOX_TYPE1 = new System.Windows.Forms.ComboBox();
			this.pCBOX_TYPE2 = new System.Windows.Forms.ComboBox();
			this.pTBOX_MEMO = new System.Windows.Forms.TextBox();
			this.pCBOX_INPUT = new System.Windows.Forms.ComboBox();
			this.pCBOX_IO = new System.Windows.Forms.ComboBox();
			this.pTBOX_AMONT = new System.Windows.Forms.TextBox();
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
			this.BTN_1 = new System.Windows.Forms.Button();
			this.BTN_2 = new System.Windows.Forms.Button();
			this.BTN_3 = new System.Windows.Forms.Button();
			this.BTN_4 = new System.Windows.Forms.Button();
			this.BTN_5 = new System.Windows.Forms.Button();
			this.BTN_0 = new System.Windows.Forms.Button();
			this.BTN_9 = new System.Windows.Forms.Button();
			this.BTN_8 = new System.Windows.Forms.Button();
			this.BTN_7 = new System.Windows.Forms.Button();
			this.BTN_6 = new System.Windows.Forms.Button();
			this.btn_ce = new System.Windows.Forms.Button();
			this.Btn_Bk = new System.Windows.Forms.Button();
			this.menu_Run = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.pMENU_CLOSE);
			this.mainMenu1.MenuItems.Add(this.menu_Run);
			// 
			// pMENU_CLOSE
			// 
			this.pMENU_CLOSE.Text = "取消";
			this.pMENU_CLOSE.Click += new System.EventHandler(this.pMENU_CLOSE_Click);
			// 
			// pCBOX_TIME
			// 
			this.pCBOX_TIME.CustomFormat = "yyyy'/'MM'/'dd  HH':'mm";
			this.pCBOX_TIME.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.pCBOX_TIME.Location = new System.Drawing.Point(34, 3);
			this.pCBOX_TIME.Name = "pCBOX_TIME";
			this.pCBOX_TIME.Size = new System.Drawing.Size(163, 22);
			this.pCBOX_TIME.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(3, 5);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(37, 20);
			this.label1.Text = "時間";
			// 
			// pBTN_NOW
			// 
			this.pBTN_NOW.Location = new System.Drawing.Point(200, 3);
			this.pBTN_NOW.Name = "pBTN_NOW";
			this.pBTN_NOW.Size = new System.Drawing.Size(37, 22);
			this.pBTN_NOW.TabIndex = 2;
			this.pBTN_NOW.Text = "現在";
			this.pBTN_NOW.Click += new System.EventHandler(this.pBTN_NOW_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(3, 29);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(37, 20);
			this.label2.Text = "帳號";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(3, 54);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(37, 20);
			this.label3.Text = "分類";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(3, 79);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(37, 20);
			this.label4.Text = "說明";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(3, 126);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(37, 20);
			this.label5.Text = "快選";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(3, 153);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(37, 20);
			this.label6.Text = "收支";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(104, 153);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(37, 20);
			this.label7.Text = "金額";
			// 
			// pCBOX_ACC
			// 
			this.pCBOX_ACC.Location = new System.Drawing.Point(34, 27);
			this.pCBOX_ACC.Name = "pCBOX_ACC";
			this.pCBOX_ACC.Size = new System.Drawing.Size(163, 22);
			this.pCBOX_ACC.TabIndex = 3;
			// 
			// pCBOX_TYPE1
			// 
			this.pCBOX_TYPE1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
			this.pCBOX_TYPE1.Location = new System.Drawing.Point(34, 52);
			this.pCBOX_TYPE1.Name = "pCBOX_TYPE1";
			this.pCBOX_TYPE1.Size = new System.Drawing.Size(96, 22);
			this.pCBOX_TYPE1.TabIndex = 4;
			this.pCBOX_TYPE1.LostFocus += new System.EventHandler(this.pCBOX_TYPE1_LostFocus);
			this.pCBOX_TYPE1.GotFocus += new System.EventHandler(this.pCBOX_TYPE1_GotFocus);
			this.pCBOX_TYPE1.TextChanged += new System.EventHandler(this.pCBOX_TYPE1_TextChanged);
			// 
			// pCBOX_TYPE2
			// 
			this.pCBOX_TYPE2.Location = new System.Drawing.Point(136, 52);
			this.pCBOX_TYPE2.Name = "pCBOX_TYPE2";
			this.pCBOX_TYPE2.Size = new System.Drawing.Size(101, 22);
			this.pCBOX_TYPE2.TabIndex = 5;
			this.pCBOX_TYPE2.LostFocus += new System.EventHandler(this.pCBOX_TYPE2_LostFocus);
			this.pCBOX_TYPE2.GotFocus += new System.EventHandler(this.pCBOX_TYPE2_GotFocus);
			this.pCBOX_TYPE2.TextChanged += new System.EventHandler(this.pCBOX_TYPE2_TextChanged);
			// 
			// pTBOX_MEMO
			// 
			this.pTBOX_MEMO.Location = new System.Drawing.Point(34, 78);
			this.pTBOX_MEMO.Multiline = true;
			this.pTBOX_MEMO.Name = "pTBOX_MEMO";
			this.pTBOX_MEMO.Size = new System.Drawing.Size(203, 43);
			this.pTBOX_MEMO.TabIndex = 6;
			// 
			// pCBOX_INPUT
			// 
			this.pCBOX_INPUT.Location = new System.Drawing.Point(34, 125);
			this.pCBOX_INPUT.Name = "pCBOX_INPUT";
			this.pCBOX_INPUT.Size = new System.Drawing.Size(203, 22);
			this.pCBOX_INPUT.TabIndex = 7;
			this.pCBOX_INPUT.SelectedIndexChanged += new System.EventHandler(this.pCBOX_INPUT_SelectedIndexChanged);
			this.pCBOX_INPUT.TextChanged += new System.EventHandler(this.pCBOX_INPUT_TextChanged);
			// 
			// pCBOX_IO
			// 
			this.pCBOX_IO.Items.Add("收入");
			this.pCBOX_IO.Items.Add("支出");
			this.pCBOX_IO.Location = new System.Drawing.Point(34, 151);
			this.pCBOX_IO.Name = "pCBOX_IO";
			this.pCBOX_IO.Size = new System.Drawing.Size(64, 22);
			this.pCBOX_IO.TabIndex = 8;
			// 
			// pTBOX_AMONT
			// 
			this.pTBOX_AMONT.Location = new System.Drawing.Point(136, 151);
			this.pTBOX_AMONT.Multiline = true;
			this.pTBOX_AMONT.Name = "pTBOX_AMONT";
			this.pTBOX_AMONT.Size = new System.Drawing.Size(101, 21);
			this.pTBOX_AMONT.TabIndex = 0;
			this.pTBOX_AMONT.Text = "0";
			this.pTBOX_AMONT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.pTBOX_AMONT.GotFocus += new System.EventHandler(this.pTBOX_AMONT_GotFocus);
			this.pTBOX_AMONT.TextChanged += new System.EventHandler(this.pTBOX_AMONT_TextChanged);
			// 
			// BTN_1
			// 
			this.BTN_1.Location = new System.Drawing.Point(6, 182);
			this.BTN_1.Name = "BTN_1";
			this.BTN_1.Size = new System.Drawing.Size(35, 32);
			this.BTN_1.TabIndex = 9;
			this.BTN_1.Text = "1";
			this.BTN_1.Click += new System.EventHandler(this.BTN_1_Click);
			// 
			// BTN_2
			// 
			this.BTN_2.Location = new System.Drawing.Point(45, 182);
			this.BTN_2.Name = "BTN_2";
			this.BTN_2.Size = new System.Drawing.Size(35, 32);
			this.BTN_2.TabIndex = 10;
			this.BTN_2.Text = "2";
			this.BTN_2.Click += new System.EventHandler(this.BTN_2_Click);
			// 
			// BTN_3
			// 
			this.BTN_3.Location = new System.Drawing.Point(84, 182);
			this.BTN_3.Name = "BTN_3";
			this.BTN_3.Size = new System.Drawing.Size(35, 32);
			this.BTN_3.TabIndex = 11;
			this.BTN_3.Text = "3";
			this.BTN_3.Click += new System.EventHandler(this.BTN_3_Click);
			// 
			// BTN_4
			// 
			this.BTN_4.Location = new System.Drawing.Point(123, 182);
			this.BTN_4.Name = "BTN_4";
			this.BTN_4.Size = new System.Drawing.Size(35, 32);
			this.BTN_4.TabIndex = 12;
			this.BTN_4.Text = "4";
			this.BTN_4.Click += new System.EventHandler(this.BTN_4_Click);
			// 
			// BTN_5
			// 
			this.BTN_5.Location = new System.Drawing.Point(162, 181);
			this.BTN_5.Name = "BTN_5";
			this.BTN_5.Size = new System.Drawing.Size(35, 32);
			this.BTN_5.TabIndex = 13;
			this.BTN_5.Text = "5";
			this.BTN_5.Click += new System.EventHandler(this.BTN_5_Click);
			// 
			// BTN_0
			// 
			this.BTN_0.Location = new System.Drawing.Point(162, 220);
			this.BTN_0.Name = "BTN_0";
			this.BTN_0.Size = new System.Drawing.Size(35, 32);
			this.BTN_0.TabIndex = 18;
			this.BTN_0.Text = "0";
			this.BTN_0.Click += new System.EventHandler(this.BTN_0_Click);
			// 
			// BTN_9
			// 
			this.BTN_9.Location = new System.Drawing.Point(123, 220);
			this.BTN_9.Name = "BTN_9";
			this.BTN_9.Size = new System.Drawing.Size(35, 32);
			this.BTN_9.TabIndex = 17;
			this.BTN_9.Text = "9";
			this.BTN_9.Click += new System.EventHandler(this.BTN_9_Click);
			// 
			// BTN_8
			// 
			this.BTN_8.Location = new System.Drawing.Point(84, 220);
			this.BTN_8.Name = "BTN_8";
			this.BTN_8.Size = new System.Drawing.Size(35, 32);
			this.BTN_8.TabIndex = 16;
			this.BTN_8.Text = "8";
			this.BTN_8.Click += new System.EventHandler(this.BTN_8_Click);
			// 
			// BTN_7
			// 
			this.BTN_7.Location = new System.Drawing.Point(45, 220);
			this.BTN_7.Name = "BTN_7";
			this.BTN_7.Size = new System.Drawing.Size(35, 32);
			this.BTN_7.TabIndex = 15;
			this.BTN_7.Text = "7";
			this.BTN_7.Click += new System.EventHandler(this.BTN_7_Click);
			// 
			// BTN_6
			// 
			this.BTN_6.Location = new System.Drawing.Point(6, 220);
			this.BTN_6.Name = "BTN_6";
			this.BTN_6.Size = new System.Drawing.Size(35, 32);
			this.BTN_6.TabIndex = 14;
			this.BTN_6.Text = "6";
			this.BTN_6.Click += new System.EventHandler(this.BTN_6_Click);
			// 
			// btn_ce
			// 
			this.btn_ce.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.btn_ce.Location = new System.Drawing.Point(203, 182);
			this.btn_ce.Name = "btn_ce";
			this.btn_ce.Size = new System.Drawing.Size(35, 32);
			this.btn_ce.TabIndex = 19;
			this.btn_ce.Text = "Ce";
			this.btn_ce.Click += new System.EventHandler(this.btn_ce_Click);
			// 
			// Btn_Bk
			// 
			this.Btn_Bk.BackColor = System.Drawing.SystemColors.ControlDark;
			this.Btn_Bk.Location = new System.Drawing.Point(203, 220);
			this.Btn_Bk.Name = "Btn_Bk";
			this.Btn_Bk.Size = new System.Drawing.Size(35, 32);
			this.Btn_Bk.TabIndex = 20;
			this.Btn_Bk.Text = "<--";
			this.Btn_Bk.Click += new System.EventHandler(this.Btn_Bk_Click);
			// 
			// menu_Run
			// 
			this.menu_Run.Enabled = false;
			this.menu_Run.Text = "執行";
			this.menu_Run.Click += new System.EventHandler(this.menu_Run_Click);
			// 
			// FormIO
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.Btn_Bk);
			this.Controls.Add(this.btn_ce);
			this.Controls.Add(this.BTN_0);
			this.Controls.Add(this.BTN_9);
			this.Controls.Add(this.BTN_8);
			this.Controls.Add(this.BTN_7);
			this.Controls.Add(this.BTN_6);
			this.Controls.Add(this.BTN_5);
			this.Controls.Add(this.BTN_4);
			this.Controls.Add(this.BTN_3);
			this.Controls.Add(this.BTN_2);
			this.Controls.Add(this.BTN_1);
			this.Controls.Add(this.pTBOX_AMONT);
			this.Controls.Add(this.pTBOX_MEMO);
			this.Controls.Add(this.pCBOX_TYPE2);
			this.Controls.Add(this.pCBOX_INPUT);
			this.Controls.Add(this.pCBOX_IO);
			this.Controls.Add(this.pCBOX_TYPE1);
			this.Controls.Add(this.pCBOX_ACC);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.pBTN_NOW);
			this.Controls.Add(this.pCBOX_TIME);
			this.Controls.Add(this.label1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Menu = this.mainMenu1;
			this.Name = "FormIO";
			this.Text = "收支管理";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormIO_Closing);
			this.Load += new System.EventHandler(this.FormIO_Load);
			this.ResumeLayout(false);
		}
		#endregion

		//當表單載入的時候
		private void FormIO_Load(object sender, System.EventArgs e)
		{
			// Shows the on-screen keyboard for the text fields; the keypad buttons and amount box
			// hide it again.
			this.inputPanel1.Enabled = true;
			//如果是收入或支出的預設金額為0，則預設為支出
			if (IOamount == 0) { pCBOX_IO.Text = "支出";}
			
			// Setting Text fires pTBOX_AMONT_TextChanged, so an IOamount of 0 leaves Run disabled
			// and any positive value enables it.
			this.pTBOX_AMONT.Text = IOamount.ToString();
			
			//重整類別選項
			string pType2 = this.pCBOX_TYPE2.Text;
			this.pType2ItemRefresh = true;
			// The query inside pmCMB_TYPE2reset runs only while pType2ItemRefresh is true, so the
			// flag is raised around this call and lowered after it.
			this.pmCMB_TYPE2reset();
			this.pType2ItemRefresh = false;
			// An edit keeps the entry's own subcategory, which the reset replaced by the first one.
			if (this.onChangeType != 1) { this.pCBOX_TYPE2.Text = pType2; }

			//重整常用說明
			this.pInputItemRefresh = true;
			// Loads the notes for the category and subcategory shown after the reload above.
			this.pINPUTItemsreNew();
			this.pType2ItemRefresh = false;

			this.FirstRunOK = true;
			
			//顯示的按鈕文字
			if (this.onChangeType == 1)
			{
				this.menu_Run.Text = "新增";
			}
			else
			{
				this.menu_Run.Text = "修改";
			}
		}

	
		private void FormIO_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.inputPanel1.Enabled = false;
		}
		


		/// <summary>
		/// Closes without writing anything, so onChange keeps its current value.
		/// </summary>
		private void pMENU_CLOSE_Click(object sender, System.EventArgs e)
		{
			this.inputPanel1.Enabled = false;
			this.Close();
		}


		private void pMENU_ADD_Click(object sender, System.EventArgs e)
		{
			this.ToDataBase(1);
		}

		private void pMENU_EDIT_Click(object sender, System.EventArgs e)
		{
			this.ToDataBase(2);
		}


		/// <summary>
		/// Run is enabled only for a positive whole number: "150" enables it, "0" disables it, and
		/// "12a" or an empty box shows the message and undoes the last edit.
		/// </summary>
		private void pTBOX_AMONT_TextChanged(object sender, System.EventArgs e)
		{
			int X = 0;
			try 
			{
				X = Convert.ToInt32(this.pTBOX_AMONT.Text);
				if (X > 0){ this.menu_Run.Enabled = true;}
				else { this.menu_Run.Enabled = false;}
				
			} 
			catch 
			{
				MessageBox.Show("您輸入了非數字的字元，金額將回復原值");
				this.pTBOX_AMONT.Undo();
			}
		}

		/// <summary>
		/// Reloads subcategories for the new category; pmCMB_TYPE2reset does nothing unless the
		/// category box has focus.
		/// </summary>
		private void pCBOX_TYPE1_TextChanged(object sender, System.EventArgs e)
		{
			if (this.FirstRunOK){
				this.pmCMB_TYPE2reset();
			}
		}

		/// <summary>
		/// Reloads the subcategory list for the category text, but only while pType2ItemRefresh is
		/// set.
		/// </summary>
		private void pmCMB_TYPE2reset()
		{
			//「類型2」的重整
			SqlCeCommand pCMD;
			SqlCeDataReader pRD;
			//用來設定「類型2」的第一個值
			bool FirstRun =  true;
		
			if (this.pType2ItemRefresh)
			{
				//清空「類型2」的所有選項
				this.pCBOX_TYPE2.Items.Clear();

				//先讀取一遍資料庫
				SqlCeConnection conn = new SqlCeConnection(this.DBconnStr);
				pCMD = conn.CreateCommand();
				try 
				{
					conn.Open();
					string pSQL;
					
					//重整「類型2」的選項
					pSQL = "SELECT DISTINCT amounttype2 FROM amounttype2 WHERE amounttype = @amounttype ORDER BY amounttype2 ;";

					pCMD.CommandText = pSQL;
					pCMD.Parameters.Add ("@amounttype", SqlDbType.NVarChar).Value = this.pCBOX_TYPE1.Text;

					// Only SqlCeException is caught below; any other exception leaves the method
					// after finally closes the connection.
					pRD = pCMD.ExecuteReader();

					while (pRD.Read()) 
					{
						this.pCBOX_TYPE2.Items.Add (pRD["amounttype2"].ToString());
						if (FirstRun)
						{
							// The first row, in query order, becomes the selected subcategory;
							// that text change triggers the note reload. With no rows, the list
							// stays empty and this line never runs.
							this.pCBOX_TYPE2.Text = pRD["amounttype2"].ToString();;
							FirstRun = false;
						}
					}

					pRD.Close();
				
				} 
				catch (SqlCeException pSqlCeExcep) 
				{
					MessageBox.Show (pSqlCeExcep.Message);
				}
				finally 
				{
					conn.Close();
				}
			}
		}

		/// <summary>
		/// Keeps the quick-note list in step with the subcategory once Load has finished.
		/// </summary>
		private void pCBOX_TYPE2_TextChanged(object sender, System.EventArgs e)
		{
			if (this.FirstRunOK)
			{
				this.pINPUTItemsreNew();
			}
		}

		/// <summary>
		/// Reloads the quick notes from earlier entries with the same category and subcategory, but
		/// only while pInputItemRefresh is set. The query skips empty notes.
		/// </summary>
		private void pINPUTItemsreNew()
		{
			//常用文字的重整
			
			SqlCeCommand pCMD;
			SqlCeDataReader pRD;

			if (this.pInputItemRefresh)
			{
				//清空「常用說明」的所有選項
				this.pCBOX_INPUT.Items.Clear();

				//先讀取一遍資料庫
				SqlCeConnection conn = new SqlCeConnection(this.DBconnStr);
				pCMD = conn.CreateCommand();
				try 
				{
					conn.Open();
					string pSQL;
					//重整「常用說明」的選項
					pSQL = "SELECT DISTINCT amount_memo FROM amount WHERE amount_type = @amount_type AND " +
						" amount_type2 = @amount_type2 AND amount_memo <>'' ORDER BY amount_memo ;";

					pCMD.CommandText = pSQL;
					// Both filters come from the boxes' current text, so typed values that match
					// no earlier entry give an empty list.
					pCMD.Parameters.Add ("@amount_type", SqlDbType.NVarChar).Value = this.pCBOX_TYPE1.Text;
					pCMD.Parameters.Add ("@amount_type2", SqlDbType.NVarChar).Value = this.pCBOX_TYPE2.Text;

					pRD = pCMD.ExecuteReader();

					while (pRD.Read()) 
					{
						this.pCBOX_INPUT.Items.Add (pRD["amount_memo"].ToString());
					}

					pRD.Close();
				
				} 
				catch (SqlCeException pSqlCeExcep) 
				{
					MessageBox.Show (pSqlCeExcep.Message);
				}
				finally 
				{
					conn.Close();
				}
			}
		}
		private void pCBOX_INPUT_TextChanged(object sender, System.EventArgs e)
		{
			// The note text is appended with no separator: memo "lunch" plus a picked note
			// "coffee" gives "lunchcoffee".
			this.pTBOX_MEMO.Text = this.pTBOX_MEMO.Text + this.pCBOX_INPUT.Text;
		}

		private void pBTN_NOW_Click(object sender, System.EventArgs e)
		{
			//設定時間為現在時間
			this.pCBOX_TIME.Value = System.DateTime.Now;
		}

		#region 「ToDataBase」資料存入資料庫
		//資料存入資料庫
		//存入資料庫須設定「類型1」、「類型2」、「帳戶」、「收支」、「金額」、「時間」等
		private void ToDataBase(int RunType)
		{
			SqlCeConnection conn = new SqlCeConnection(this.DBconnStr);
			SqlCeCommand pCMD = conn.CreateCommand();
			string pSQL;
		
			string pMSG_content = "";
			
			// RunType 1 inserts a new row; any other value updates the row whose amount_ID equals
			// EditID.
			if (RunType == 1)
			{
				//新增
				pSQL = "Insert Into amount(amount_type,amount_type2,amount_account,amount_memo," +
					"amount,amount_date) Values(@amount_type,@amount_type2,@amount_account,@amount_memo,@amount,@amount_date)";
			}
			else
			{
				//修改
				pSQL = "UPDATE amount Set amount_type=@amount_type, amount_type2=@amount_type2,amount_account=@amount_account " +
					",amount_memo=@amount_memo,amount=@amount,amount_date=@amount_date Where amount_ID=" + EditID.ToString() + ";";
			}

			pCMD.CommandText = pSQL;

			try 
			{
				conn.Open();
				
				pCMD.Parameters.Add ("@amount_type", SqlDbType.NVarChar);
				pCMD.Parameters.Add ("@amount_type2", SqlDbType.NVarChar);
				pCMD.Parameters.Add ("@amount_account", SqlDbType.NVarChar);
				pCMD.Parameters.Add ("@amount_memo", SqlDbType.NVarChar);
				pCMD.Parameters.Add ("@amount", SqlDbType.Money);
				pCMD.Parameters.Add ("@amount_date", SqlDbType.DateTime);
				
				pCMD.Parameters["@amount_type"].Value = this.pCBOX_TYPE1.Text;
				pCMD.Parameters["@amount_type2"].Value = this.pCBOX_TYPE2.Text;
				pCMD.Parameters["@amount_account"].Value = this.pCBOX_ACC.Text;
				pCMD.Parameters["@amount_memo"].Value = this.pTBOX_MEMO.Text;
				
				
				// The box holds a positive integer when Run is enabled; a parse failure here is
				// not a SqlCeException, so it is not caught in this method.
				int r = Convert.ToInt32(this.pTBOX_AMONT.Text);
				
				//如果「收支」「支出」，則金額為負數
				if (this.pCBOX_IO.Text == "支出") { r = r * -1; }
				
				pCMD.Parameters["@amount"].Value = r;
				// The picker text carries no seconds, so the stored time has minute precision.
				pCMD.Parameters["@amount_date"].Value = Convert.ToDateTime(this.pCBOX_TIME.Text);
				
				pCMD.ExecuteNonQuery();
				
				// Set only after ExecuteNonQuery returns, so a failed write leaves it unchanged.
				this.onChange = true;

				string myMsg = "作業完成";
				if (RunType == 1)
				{
					pMSG_content = "新增作業完成，請問您還要新增一筆收支紀錄嗎？";
					MessageBoxButtons pMsgBtn = MessageBoxButtons.YesNo;
					DialogResult pMsgReturn = MessageBox.Show(pMSG_content,myMsg ,pMsgBtn, MessageBoxIcon.Question,MessageBoxDefaultButton.Button1);
					// Yes keeps the form open for another entry; resetting the amount to "0"
					// disables Run again until a new amount is typed.
					if (pMsgReturn == DialogResult.Yes)
					{
						//清空金額及「說明」，這樣的狀態是為要再輸入另一筆資料。
						//其他的欄位「類型1」、「類型2」、「常用說明」、「時間」則不必再修改。
						this.pTBOX_AMONT.Text = "0";
						this.pTBOX_MEMO.Text = "";
					}
					else
					{
						this.Close();
					}
				}
				else
				{
					pMSG_content = "更新作業完成。";
					MessageBoxButtons pMsgBtn = MessageBoxButtons.OK;
					MessageBox.Show(pMSG_content,myMsg ,pMsgBtn, MessageBoxIcon.Question,MessageBoxDefaultButton.Button1);
					this.Close();
				}
			} 
			catch (SqlCeException pSqlCeExcep) 
			{
				MessageBox.Show (pSqlCeExcep.Message);
			}
			finally 
			{
				conn.Close();
			}
		}
		#endregion

		private void pCBOX_INPUT_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Opens the quick-note reload so picking a subcategory refreshes the notes.
		/// </summary>
		private void pCBOX_TYPE2_GotFocus(object sender, System.EventArgs e)
		{
			//重整「常用說明」的選項
			this.pInputItemRefresh = true;
		}

		private void pCBOX_TYPE2_LostFocus(object sender, System.EventArgs e)
		{
			//重整完畢解除鎖定
			this.pType2ItemRefresh = false;
		}

		/// <summary>
		/// Opens the subcategory reload so a category typed or picked here refreshes the
		/// subcategory list.
		/// </summary>
		private void pCBOX_TYPE1_GotFocus(object sender, System.EventArgs e)
		{
			//重整「類型2」的選項
			this.pType2ItemRefresh = true;
		}

		private void pCBOX_TYPE1_LostFocus(object sender, System.EventArgs e)
		{
			//重整完畢解除鎖定
			this.pType2ItemRefresh = false;
		}

		private void BTN_1_Click(object sender, System.EventArgs e)
		{
			// The keypad supplies the digits, so the on-screen keyboard is hidden.
			this.inputPanel1.Enabled = false;

			try 
			{
				// Appends a digit, so 12 becomes 12 * 10 + 3 = 123. Text that cannot be parsed,
				// or an amount past the int range, resets the amount to 0.
				int X = checked(Convert.ToInt32(this.pTBOX_AMONT.Text) * 10+ 1);
				this.pTBOX_AMONT.Text = X.ToString();
			} 
			catch 
			{
				this.pTBOX_AMONT.Text = "0";
			}
		}

		private void pTBOX_AMONT_GotFocus(object sender, System.EventArgs e)
		{
			this.inputPanel1.Enabled = false;
		}

		private void BTN_2_Click(object sender, System.EventArgs e)
		{
			this.inputPanel1.Enabled = false;
			
			try 
			{
				int X = checked(Convert.ToInt32(this.pTBOX_AMONT.Text) * 10+ 2);
				this.pTBOX_AMONT.Text = X.ToString();
			} 
			catch 
			{
				this.pTBOX_AMONT.Text = "0";
			}		
		}

		private void BTN_3_Click(object sender, System.EventArgs e)
		{
			this.inputPanel1.Enabled = false;

			try 
			{
				int X = checked(Convert.ToInt32(this.pTBOX_AMONT.Text) * 10+ 3);
				this.pTBOX_AMONT.Text = X.ToString();
			} 
			catch 
			{
				this.pTBOX_AMONT.Text = "0";
			}
		}

		private void BTN_4_Click(object sender, System.EventArgs e)
		{
			this.inputPanel1.Enabled = false;

			try 
			{
				int X = checked(Convert.ToInt32(this.pTBOX_AMONT.Text) * 10+ 4);
				this.pTBOX_AMONT.Text = X.ToString();
			} 
			catch 
			{
				this.pTBOX_AMONT.Text = "0";
			}

		}

		private void BTN_5_Click(object sender, System.EventArgs e)
		{
			this.inputPanel1.Enabled = false;

			try 
			{
				int X = checked(Convert.ToInt32(this.pTBOX_AMONT.Text) * 10+ 5);
				this.pTBOX_AMONT.Text = X.ToString();
			} 
			catch 
			{
				this.pTBOX_AMONT.Text = "0";
			}
		}

		private void BTN_6_Click(object sender, System.EventArgs e)
		{
			this.inputPanel1.Enabled = false;

			try 
			{
				int X = checked(Convert.ToInt32(this.pTBOX_AMONT.Text) * 10+ 6);
				this.pTBOX_AMONT.Text = X.ToString();
			} 
			catch 
			{
				this.pTBOX_AMONT.Text = "0";
			}
		}

		private void BTN_7_Click(object sender, System.EventArgs e)
		{
			this.inputPanel1.Enabled = false;

			try 
			{
				int X = checked(Convert.ToInt32(this.pTBOX_AMONT.Text) * 10+ 7);
				this.pTBOX_AMONT.Text = X.ToString();
			} 
			catch 
			{
				this.pTBOX_AMONT.Text = "0";
			}    

		}

		private void BTN_8_Click(object sender, System.EventArgs e)
		{
			this.inputPanel1.Enabled = false;

			try 
			{
				int X = checked(Convert.ToInt32(this.pTBOX_AMONT.Text) * 10+ 8);
				this.pTBOX_AMONT.Text = X.ToString();
			} 
			catch 
			{
				this.pTBOX_AMONT.Text = "0";
			}
		}

		private void BTN_9_Click(object sender, System.EventArgs e)
		{
			this.inputPanel1.Enabled = false;

			try 
			{
				int X = checked(Convert.ToInt32(this.pTBOX_AMONT.Text) * 10+ 9);
				this.pTBOX_AMONT.Text = X.ToString();
			} 
			catch 
			{
				this.pTBOX_AMONT.Text = "0";
			}

		}

		private void BTN_0_Click(object sender, System.EventArgs e)
		{
			try 
			{
				int X = checked(Convert.ToInt32(this.pTBOX_AMONT.Text) * 10+ 0);
				this.pTBOX_AMONT.Text = X.ToString();
			} 
			catch 
			{
				this.pTBOX_AMONT.Text = "0";
			}
		}

		private void Btn_Bk_Click(object sender, System.EventArgs e)
		{
			this.inputPanel1.Enabled = false;
			try 
			{
				// Integer division drops the last digit: 123 becomes 12, and a single digit
				// becomes 0.
				int X = Convert.ToInt32(this.pTBOX_AMONT.Text) / 10;
				this.pTBOX_AMONT.Text = X.ToString();
			} 
			catch 
			{
				this.pTBOX_AMONT.Text = "0";
			}
		}

		private void btn_ce_Click(object sender, System.EventArgs e)
		{
			this.inputPanel1.Enabled = false;
			// Resetting to "0" also disables Run through pTBOX_AMONT_TextChanged.
			this.pTBOX_AMONT.Text = "0";
		}

		/// <summary>
		/// Insert or update is chosen from onChangeType, the same value that set this menu's text
		/// in Load.
		/// </summary>
		private void menu_Run_Click(object sender, System.EventArgs e)
		{
		
			//執行
			if (this.onChangeType == 1)
			{
				//新增
				this.ToDataBase(1);
			}
			else
			{
				//修改
				this.ToDataBase(2);
			}

		}
	}
}
