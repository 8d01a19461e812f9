/*
 * Records a transfer between two accounts as rows in a SQL Server Compact table. The user picks a
 * date and two accounts, then builds a whole-number amount on the form's digit buttons. Every
 * change to the amount or to either account runs CHK, which turns the OK button and the OK menu
 * item on or off together. Confirming through either one calls ToDataBase. ToDataBase writes a
 * negative row for the outgoing account and a positive row for the incoming account in one
 * transaction, then asks whether to enter another transfer or close the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlServerCe;

namespace eltaNia
{
	public class FormTrans : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.DateTimePicker pCBOX_DATE;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// The amount lives only as plain digits in this box's Text. The digit handlers, CHK and
        /// ToDataBase all parse that text with Convert.ToInt32 each time rather than keeping a
        /// separate number.
        /// </summary>
        private System.Windows.Forms.TextBox pTBOX_AMONT;
        private System.Windows.Forms.Button pBTN_OK;
        private System.Windows.Forms.Button pBTN_CLOSE;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
        private System.Windows.Forms.MenuItem pMENU_OK;
        private System.Windows.Forms.MenuItem pMENU_Cancel;
        /// <summary>
        /// The Text of each account box is what gets written to amount_account and what CHK
        /// compares, so two boxes showing the same text count as the same account.
        /// </summary>
        internal System.Windows.Forms.ComboBox pCBOX_ACCOut;
        internal System.Windows.Forms.ComboBox pCBOX_ACCIn;
        private System.Windows.Forms.Button Btn_Bk;
        private System.Windows.Forms.Button btn_ce;
        private System.Windows.Forms.Button BTN_0;
        private System.Windows.Forms.Button BTN_9;
        private System.Windows.Forms.Button BTN_8;
        private System.Windows.Forms.Button BTN_7;
        private System.Windows.Forms.Button BTN_6;
        private System.Windows.Forms.Button BTN_5;
        private System.Windows.Forms.Button BTN_4;
        private System.Windows.Forms.Button BTN_3;
        private System.Windows.Forms.Button BTN_2;
        private System.Windows.Forms.Button BTN_1;
        /// <summary>
        /// ToDataBase opens its connection from this string, so it must hold a usable SQL Server
        /// Compact connection string before either OK control is used.
        /// </summary>
        internal System.String DBconnStr = "";

		public FormTrans()
		{
			// Required for Windows Form Designer support
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The designer components are released only on an explicit dispose; on finalization,
			// just the base cleanup runs.
			if (disposing)
			{
                if (components != null)
                {
                    components.Dispose();
                }
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.pMENU_Cancel = new System.Windows.Forms.MenuItem();
            this.pMENU_OK = new System.Windows.Forms.MenuItem();
            this.pCBOX_DATE = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.pCBOX_ACCOut = new System.Windows.Forms.ComboBox();
            this.pCBOX_ACCIn = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.pTBOX_AMONT = new System.Windows.Forms.TextBox();
            this.pBTN_OK = new System.Windows.Forms.Button();
            this.pBTN_CLOSE = new System.Windows.Forms.Button();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
            this.Btn_Bk = new System.Windows.Forms.Button();
            this.btn_ce = new System.Windows.Forms.Button();
            this.BTN_0 = new System.Windows.Forms.Button();
            this.BTN_9 = new System.Windows.Forms.Button();
            this.BTN_8 = new System.Windows.Forms.Button();
            this.BTN_7 = new System.Windows.Forms.Button();
            this.BTN_6 = new System.Windows.Forms.Button();
            this.BTN_5 = new System.Windows.Forms.Button();
            this.BTN_4 = new System.Windows.Forms.Button();
            this.BTN_3 = new System.Windows.Forms.Button();
            this.BTN_2 = new System.Windows.Forms.Button();
            this.BTN_1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.pMENU_Cancel);
            this.mainMenu1.MenuItems.Add(this.pMENU_OK);
            // 
            // pMENU_Cancel
            // 
            this.pMENU_Cancel.Text = "取消";
            this.pMENU_Cancel.Click += new System.EventHandler(this.pMENU_Cancel_Click);
            // 
            // pMENU_OK
            // 
            this.pMENU_OK.Enabled = false;
            this.pMENU_OK.Text = "確定";
            this.pMENU_OK.Click += new System.EventHandler(this.pMENU_OK_Click);
            // 
            // pCBOX_DATE
            // 
            this.pCBOX_DATE.CustomFormat = "yyyy\'/\'MM\'/\'dd  HH\':\'mm";
            this.pCBOX_DATE.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.pCBOX_DATE.Location = new System.Drawing.Point(84, 13);
            this.pCBOX_DATE.Name = "pCBOX_DATE";
            this.pCBOX_DATE.Size = new System.Drawing.Size(143, 22);
            this.pCBOX_DATE.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(18, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(62, 20);
            this.label1.Text = "轉帳日期";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(24, 45);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(62, 20);
            this.label2.Text = "由(轉出)";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(24, 92);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(62, 20);
            this.label3.Text = "至(轉入)";
            // 
            // pCBOX_ACCOut
            // 
            this.pCBOX_ACCOut.Location = new System.Drawing.Point(84, 42);
            this.pCBOX_ACCOut.Name = "pCBOX_ACCOut";
            this.pCBOX_ACCOut.Size = new System.Drawing.Size(143, 22);
            this.pCBOX_ACCOut.TabIndex = 6;
            this.pCBOX_ACCOut.TextChanged += new System.EventHandler(this.pCBOX_ACCOut_TextChanged);
            // 
            // pCBOX_ACCIn
            // 
            this.pCBOX_ACCIn.Location = new System.Drawing.Point(84, 90);
            this.pCBOX_ACCIn.Name = "pCBOX_ACCIn";
            this.pCBOX_ACCIn.Size = new System.Drawing.Size(143, 22);
            this.pCBOX_ACCIn.TabIndex = 7;
            this.pCBOX_ACCIn.TextChanged += new System.EventHandler(this.pCBOX_ACCIn_TextChanged);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(84, 68);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 20);
            this.label4.Text = "到";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(46, 120);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(35, 20);
            this.label5.Text = "金額";
            // 
            // pTBOX_AMONT
            // 
            this.pTBOX_AMONT.Location = new System.Drawing.Point(84, 118);
            this.pTBOX_AMONT.Multiline = true;
            this.pTBOX_AMONT.Name = "pTBOX_AMONT";
            this.pTBOX_AMONT.Size = new System.Drawing.Size(143, 21);
            this.pTBOX_AMONT.TabIndex = 13;
            this.pTBOX_AMONT.Text = "0";
            this.pTBOX_AMONT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.pTBOX_AMONT.TextChanged += new System.EventHandler(this.pTBOX_AMONT_TextChanged);
            this.pTBOX_AMONT.GotFocus += new System.EventHandler(this.pTBOX_AMONT_GotFocus);
            // 
            // pBTN_OK
            // 
            this.pBTN_OK.Enabled = false;
            this.pBTN_OK.Location = new System.Drawing.Point(163, 145);
            this.pBTN_OK.Name = "pBTN_OK";
            this.pBTN_OK.Size = new System.Drawing.Size(64, 22);
            this.pBTN_OK.TabIndex = 14;
            this.pBTN_OK.Text = "確 定";
            this.pBTN_OK.Click += new System.EventHandler(this.pBTN_OK_Click);
            // 
            // pBTN_CLOSE
            // 
            this.pBTN_CLOSE.Location = new System.Drawing.Point(84, 145);
            this.pBTN_CLOSE.Name = "pBTN_CLOSE";
            this.pBTN_CLOSE.Size = new System.Drawing.Size(65, 22);
            this.pBTN_CLOSE.TabIndex = 15;
            this.pBTN_CLOSE.Text = "回主畫面";
            this.pBTN_CLOSE.Click += new System.EventHandler(this.pBTN_CLOSE_Click);
            // 
            // Btn_Bk
            // 
            this.Btn_Bk.BackColor = System.Drawing.SystemColors.ControlDark;
            this.Btn_Bk.Location = new System.Drawing.Point(203, 220);
            this.Btn_Bk.Name = "Btn_Bk";
            this.Btn_Bk.Size = new System.Drawing.Size(35, 32);
            this.Btn_Bk.TabIndex = 32;
            this.Btn_Bk.Text = "<--";
            this.Btn_Bk.Click += new System.EventHandler(this.Btn_Bk_Click);
            // 
            // btn_ce
            // 
            this.btn_ce.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.btn_ce.Location = new System.Drawing.Point(203, 182);
            this.btn_ce.Name = "btn_ce";
            this.btn_ce.Size = new System.Drawing.Size(35, 32);
            this.btn_ce.TabIndex = 31;
            this.btn_ce.Text = "Ce";
            this.btn_ce.Click += new System.EventHandler(this.btn_ce_Click);
            // 
            // BTN_0
            // 
            this.BTN_0.Location = new System.Drawing.Point(162, 220);
            this.BTN_0.Name = "BTN_0";
            this.BTN_0.Size = new System.Drawing.Size(35, 32);
            this.BTN_0.TabIndex = 30;
            this.BTN_0.Text = "0";
            this.BTN_0.Click += new System.EventHandler(this.BTN_0_Click);
            // 
            // BTN_9
            // 
            this.BTN_9.Location = new System.Drawing.Point(123, 220);
            this.BTN_9.Name = "BTN_9";
            this.BTN_9.Size = new System.Drawing.Size(35, 32);
            this.BTN_9.TabIndex = 29;
            this.BTN_9.Text = "9";
            this.BTN_9.Click += new System.EventHandler(this.BTN_9_Click);
            // 
            // BTN_8
            // 
            this.BTN_8.Location = new System.Drawing.Point(84, 220);
            this.BTN_8.Name = "BTN_8";
            this.BTN_8.Size = new System.Drawing.Size(35, 32);
            this.BTN_8.TabIndex = 28;
            this.BTN_8.Text = "8";
            this.BTN_8.Click += new System.EventHandler(this.BTN_8_Click);
            // 
            // BTN_7
            // 
            this.BTN_7.Location = new System.Drawing.Point(45, 220);
            this.BTN_7.Name = "BTN_7";
            this.BTN_7.Size = new System.Drawing.Size(35, 32);
            this.BTN_7.TabIndex = 27;
            this.BTN_7.Text = "7";
            this.BTN_7.Click += new System.EventHandler(this.BTN_7_Click);
            // 
            // BTN_6
            // 
            this.BTN_6.Location = new System.Drawing.Point(6, 220);
            this.BTN_6.Name = "BTN_6";
            this.BTN_6.Size = new System.Drawing.Size(35, 32);
            this.BTN_6.TabIndex = 26;
            this.BTN_6.Text = "6";
            this.BTN_6.Click += new System.EventHandler(this.BTN_6_Click);
            // 
            // BTN_5
            // 
            this.BTN_5.Location = new System.Drawing.Point(162, 181);
            this.BTN_5.Name = "BTN_5";
            this.BTN_5.Size = new System.Drawing.Size(35, 32);
            this.BTN_5.TabIndex = 25;
            this.BTN_5.Text = "5";
            this.BTN_5.Click += new System.EventHandler(this.BTN_5_Click);
            // 
            // BTN_4
            // 
            this.BTN_4.Location = new System.Drawing.Point(123, 182);
            this.BTN_4.Name = "BTN_4";
            this.BTN_4.Size = new System.Drawing.Size(35, 32);
            this.BTN_4.TabIndex = 24;
            this.BTN_4.Text = "4";
            this.BTN_4.Click += new System.EventHandler(this.BTN_4_Click);
            // 
            // BTN_3
            // 
            this.BTN_3.Location = new System.Drawing.Point(84, 182);
            this.BTN_3.Name = "BTN_3";
            this.BTN_3.Size = new System.Drawing.Size(35, 32);
            this.BTN_3.TabIndex = 23;
            this.BTN_3.Text = "3";
            this.BTN_3.Click += new System.EventHandler(this.BTN_3_Click);
            // 
            // BTN_2
            // 
            this.BTN_2.Location = new System.Drawing.Point(45, 182);
            this.BTN_2.Name = "BTN_2";
            this.BTN_2.Size = new System.Drawing.Size(35, 32);
            this.BTN_2.TabIndex = 22;
            this.BTN_2.Text = "2";
            this.BTN_2.Click += new System.EventHandler(this.BTN_2_Click);
            // 
            // BTN_1
            // 
            this.BTN_1.Location = new System.Drawing.Point(6, 182);
            this.BTN_1.Name = "BTN_1";
            this.BTN_1.Size = new System.Drawing.Size(35, 32);
            this.BTN_1.TabIndex = 21;
            this.BTN_1.Text = "1";
            this.BTN_1.Click += new System.EventHandler(this.BTN_1_Click);
            // 
            // FormTrans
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
            this.Controls.Add(this.pBTN_CLOSE);
            this.Controls.Add(this.pBTN_OK);
            this.Controls.Add(this.pTBOX_AMONT);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.pCBOX_ACCIn);
            this.Controls.Add(this.pCBOX_ACCOut);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pCBOX_DATE);
            this.Controls.Add(this.label4);
            this.Menu = this.mainMenu1;
            this.Name = "FormTrans";
            this.Text = "轉帳管理";
            this.Load += new System.EventHandler(this.FormTrans_Load);
            this.ResumeLayout(false);
        }
		#endregion

        #region"參數"
        /// <summary>
        /// Becomes true once a transfer is committed. Nothing in this form resets it, so after the
        /// first saved transfer it stays true for the life of the form.
        /// </summary>
        internal bool onChange;
        internal int onChangeType;
        #endregion

        #region "Event"
		private void FormTrans_Load(object sender, System.EventArgs e)
		{}

        #endregion

        #region "Common"
        private void pBTN_CLOSE_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Turning the soft input panel off when the amount box gets focus leaves the form's own
        /// digit buttons as the way to type an amount.
        /// </summary>
        private void pTBOX_AMONT_GotFocus(object sender, System.EventArgs e)
        {
            inputPanel1.Enabled = false;
        }

        private void pBTN_OK_Click(object sender, System.EventArgs e)
        {
            ToDataBase();
        }

        /// <summary>
        /// Saves the transfer. The outgoing row is written before the incoming one, in one
        /// transaction, so that both are stored or neither. Both rows read the amount and date
        /// from the screen, so they match.
        /// </summary>
        private void ToDataBase()
        {

            // Both commands come from one connection and are bound to one transaction below. Each
            // has its own parameter collection, so the two inserts can reuse the same parameter
            // names without clashing.
            SqlCeConnection conn = new SqlCeConnection(DBconnStr);
            SqlCeCommand cmd_Insert = conn.CreateCommand();
            SqlCeCommand cmd_Insert2 = conn.CreateCommand();
            try
            {
                conn.Open();
                SqlCeTransaction tran = conn.BeginTransaction();
                cmd_Insert.Transaction = tran;
                cmd_Insert2.Transaction = tran;

                // The two type columns are fixed literals in the SQL; only the account, amount and
                // date come from the screen, and those are passed as parameters.
                string strSQL = "Insert Into amount(amount_type,amount_type2,amount_account,amount,amount_date) Values('轉帳','轉出',@amount_account, @amount, @amount_date);";

                cmd_Insert.CommandText = strSQL;
                cmd_Insert.Parameters.Add(new SqlCeParameter("@amount_account", System.Data.SqlDbType.NVarChar));
                cmd_Insert.Parameters["@amount_account"].Value = pCBOX_ACCOut.Text;
                cmd_Insert.Parameters.Add(new SqlCeParameter("@amount", System.Data.SqlDbType.Int));
                // The outgoing row stores the amount negated. For example, 500 on screen is
                // written as -500 against the source account and as +500 against the target
                // account, so the pair sums to zero.
                cmd_Insert.Parameters["@amount"].Value = -Convert.ToInt32(pTBOX_AMONT.Text);
                cmd_Insert.Parameters.Add(new SqlCeParameter("@amount_date", System.Data.SqlDbType.DateTime));
                // The date is parsed back from the picker's displayed text, and its custom format
                // stops at minutes. A transfer shown as 14:37 is therefore stored with zero
                // seconds.
                cmd_Insert.Parameters["@amount_date"].Value = Convert.ToDateTime(pCBOX_DATE.Text);
                cmd_Insert.ExecuteNonQuery();


                strSQL = "Insert Into amount(amount_type,amount_type2,amount_account,amount,amount_date) Values('轉帳','轉入',@amount_account, @amount, @amount_date);";

                cmd_Insert2.CommandText = strSQL;
                cmd_Insert2.Parameters.Add(new SqlCeParameter("@amount_account", System.Data.SqlDbType.NVarChar));
                cmd_Insert2.Parameters["@amount_account"].Value = pCBOX_ACCIn.Text;
                cmd_Insert2.Parameters.Add(new SqlCeParameter("@amount", System.Data.SqlDbType.Int));
                cmd_Insert2.Parameters["@amount"].Value = Convert.ToInt32(pTBOX_AMONT.Text);
                cmd_Insert2.Parameters.Add(new SqlCeParameter("@amount_date", System.Data.SqlDbType.DateTime));
                cmd_Insert2.Parameters["@amount_date"].Value = Convert.ToDateTime(pCBOX_DATE.Text);
                cmd_Insert2.ExecuteNonQuery();
                tran.Commit();


                // Set only after both inserts are committed.
                onChange = true;

                string	Caption = "轉帳作業完成";
                string Message = "轉帳作業完成，請問您還要進行轉帳作業嗎？";
                MessageBoxButtons Buttons = MessageBoxButtons.YesNo;
                DialogResult Result;
                Result = MessageBox.Show(Message, Caption, Buttons, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1);

                // Setting the amount back to "0" fires TextChanged, so CHK turns off both OK
                // controls until a new amount is entered. The date and both accounts stay as they
                // were for the next transfer.
                if (Result == DialogResult.Yes)
                {
                    pTBOX_AMONT.Text = "0";

                }
                else
                {
                        Close();
                }

            }

            catch (SqlCeException err)
            { 
                // This catches a database error raised while opening the connection, running
                // either insert or committing. onChange is not set, and the form stays open with
                // its inputs unchanged.
                MessageBox.Show(err.Message); 
            }

            finally
            { 
                // Runs on success, on a database error, and after Close(). Closing rolls back a
                // transfer that was not committed.
                conn.Close(); 
            }


        }
        #endregion


        private void pTBOX_AMONT_TextChanged(object sender, System.EventArgs e)
        {
            CHK();
        }

        private void pMENU_Cancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Saving is allowed only when the amount parses to more than zero, the incoming account
        /// text is not blank and the two account texts differ. For example, 300 from A to B turns
        /// saving on, while 300 from A to A, or an amount of 0, turns it off.
        /// </summary>
        private void CHK()
        {
            int moneyin = 0;
            try 
            {
                moneyin = Convert.ToInt32(pTBOX_AMONT.Text);

                if (moneyin > 0 && pCBOX_ACCIn.Text != pCBOX_ACCOut.Text && pCBOX_ACCIn.Text.Length > 0)
                {
                    pBTN_OK.Enabled = true;
                    pMENU_OK.Enabled = true;
                }
                else
                {
                    pBTN_OK.Enabled = false;
                    pMENU_OK.Enabled = false;
                }


                }

            catch
            {
                // Resetting the text raises TextChanged again, so CHK reruns on "0" and leaves
                // both OK controls turned off.
                MessageBox.Show("格式錯誤，金額非數字。");
                pTBOX_AMONT.Text = "0";
                pBTN_OK.Enabled = false;
                pMENU_OK.Enabled = false;
            }
        }

        private void pCBOX_ACCOut_TextChanged(object sender, System.EventArgs e)
        {
            CHK();
        }

        private void pCBOX_ACCIn_TextChanged(object sender, System.EventArgs e)
        {
            CHK();
        }

        /// <summary>
        /// A digit is appended by shifting the current value one decimal place: "12" becomes
        /// 12*10+1 = 121. The checked arithmetic turns an overflow past int.MaxValue into an
        /// exception, for example 214748365 followed by any digit. That case, like text that is not
        /// a number, resets the amount to "0". Buttons 2 to 9 work the same way with their own
        /// digit.
        /// </summary>
        private void BTN_1_Click(object sender, System.EventArgs e)
        {
            inputPanel1.Enabled = false;
            try
            {
                int k = checked(Convert.ToInt32(pTBOX_AMONT.Text) * 10 + 1);
                pTBOX_AMONT.Text = k.ToString();
            }
            catch
            {
                pTBOX_AMONT.Text = "0";
            }
        }

        private void BTN_2_Click(object sender, System.EventArgs e)
        {
            inputPanel1.Enabled = false;
            try
            {
                int k = checked(Convert.ToInt32(pTBOX_AMONT.Text) * 10 + 2);
                pTBOX_AMONT.Text = k.ToString();
            }
            catch
            {
                pTBOX_AMONT.Text = "0";
            }
        }

        private void BTN_3_Click(object sender, System.EventArgs e)
        {
            inputPanel1.Enabled = false;
            try
            {
                int k = checked(Convert.ToInt32(pTBOX_AMONT.Text) * 10 + 3);
                pTBOX_AMONT.Text = k.ToString();
            }
            catch
            {
                pTBOX_AMONT.Text = "0";
            }
        }

        private void BTN_4_Click(object sender, System.EventArgs e)
        {
            inputPanel1.Enabled = false;
            try
            {
                int k = checked(Convert.ToInt32(pTBOX_AMONT.Text) * 10 + 4);
                pTBOX_AMONT.Text = k.ToString();
            }
            catch
            {
                pTBOX_AMONT.Text = "0";
            }
        }

        private void BTN_5_Click(object sender, System.EventArgs e)
        {
            inputPanel1.Enabled = false;
            try
            {
                int k = checked(Convert.ToInt32(pTBOX_AMONT.Text) * 10 + 5);
                pTBOX_AMONT.Text = k.ToString();
            }
            catch
            {
                pTBOX_AMONT.Text = "0";
            }
        }

        private void BTN_6_Click(object sender, System.EventArgs e)
        {
            inputPanel1.Enabled = false;
            try
            {
                int k = checked(Convert.ToInt32(pTBOX_AMONT.Text) * 10 + 6);
                pTBOX_AMONT.Text = k.ToString();
            }
            catch
            {
                pTBOX_AMONT.Text = "0";
            }
        }

        private void BTN_7_Click(object sender, System.EventArgs e)
        {
            inputPanel1.Enabled = false;
            try
            {
                int k = checked(Convert.ToInt32(pTBOX_AMONT.Text) * 10 + 7);
                pTBOX_AMONT.Text = k.ToString();
            }
            catch
            {
                pTBOX_AMONT.Text = "0";
            }
        }

        private void BTN_8_Click(object sender, System.EventArgs e)
        {
            inputPanel1.Enabled = false;
            try
            {
                int k = checked(Convert.ToInt32(pTBOX_AMONT.Text) * 10 + 8);
                pTBOX_AMONT.Text = k.ToString();
            }
            catch
            {
                pTBOX_AMONT.Text = "0";
            }
        }

        private void BTN_9_Click(object sender, System.EventArgs e)
        {
            inputPanel1.Enabled = false;
            try
            {
                int k = checked(Convert.ToInt32(pTBOX_AMONT.Text) * 10 + 9);
                pTBOX_AMONT.Text = k.ToString();
            }
            catch
            {
                pTBOX_AMONT.Text = "0";
            }
        }

        /// <summary>
        /// Appending a zero multiplies by ten: 45 becomes 450. Since 0*10 is 0, a leading zero
        /// never builds up when the box starts at "0".
        /// </summary>
        private void BTN_0_Click(object sender, System.EventArgs e)
        {
            try
            {
                int k = checked(Convert.ToInt32(pTBOX_AMONT.Text) * 10);
                pTBOX_AMONT.Text = k.ToString();
            }
            catch
            {
                pTBOX_AMONT.Text = "0";
            }
        }

        private void Btn_Bk_Click(object sender, System.EventArgs e)
        {
            inputPanel1.Enabled = false;
            try
            {
                // Integer division drops the last digit: 123 becomes 12, and a single digit such
                // as 7 becomes 0. Division cannot overflow here, so the catch is reached only by
                // text that does not parse.
                int k = Convert.ToInt32(pTBOX_AMONT.Text) / 10;
                pTBOX_AMONT.Text = k.ToString();
            }
            catch
            {
                pTBOX_AMONT.Text = "0";
            }
        }

        /// <summary>
        /// Clearing sets the amount to "0", and through TextChanged that turns off both OK
        /// controls.
        /// </summary>
        private void btn_ce_Click(object sender, System.EventArgs e)
        {
            inputPanel1.Enabled = false;
            pTBOX_AMONT.Text = "0";
        }

        /// <summary>
        /// The menu item and the button both call ToDataBase, and CHK turns them on and off
        /// together, so both paths save a transfer in the same way.
        /// </summary>
        private void pMENU_OK_Click(object sender, System.EventArgs e)
        {
            ToDataBase();
        }
        

 
    }
}
