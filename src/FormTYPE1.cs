/*
 * Maintains the list of major categories in a SQL Server CE database, keeping a combo box in step
 * with the table. The add, rename and delete handlers all call ToDataBase. When it succeeds, each
 * handler applies the same change to the combo box items. Text in the combo box decides whether
 * rename and delete are enabled, and it is copied into the read-only old-name box that rename uses
 * as its key. Rename happens in an overlay panel that is moved up over the list and later
 * restored. The soft input panel follows focus on the two editable text boxes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using Microsoft.WindowsCE.Forms;


namespace eltaNia
{
    public partial class FormTYPE1 : Form
    {
        public FormTYPE1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Any non-empty text enables Add, including spaces only. No check for a duplicate name is
        /// made here.
        /// </summary>
        private void pmTxboxADD_TextChanged(object sender, EventArgs e)
        {
            if (pmTxboxADD.Text.Length > 0)
            {
                pmBtnADD.Enabled = true;
            }
            else
            {
                pmBtnADD.Enabled = false;
            }
        }

        private void pmTxboxADD_GotFocus(object sender, EventArgs e)
        {
            inputPanel1.Enabled = true;
        }

        private void pmTxboxADD_LostFocus(object sender, EventArgs e)
        {
            inputPanel1.Enabled = false;
        }
        /// <summary>
        /// Set to true by ToDataBase once a first statement changes at least one row. It is never
        /// reset here, so it reports whether anything changed while the form was open.
        /// </summary>
        internal bool onChange = false;
        internal int onChangeType = 0;


        /// <summary>
        /// Must hold the connection string before any button reaches ToDataBase.
        /// </summary>
        internal string DBconnStr = "";
        /// <summary>
        /// Runs one category change against the database: RunType 1 inserts, 2 renames, 3 deletes.
        /// Any other RunType leaves the command text empty, so the first execute fails. Returns
        /// true when every statement that ran succeeded; on a SqlCeException, or when the first
        /// statement finds no row of that name, a message is shown and false is returned.
        /// </summary>
        private bool ToDataBase(string ObjNameNew, string ObjNameOld, int RunType)
        {
            // A new connection is opened for each call and closed in the finally block, including
            // on the early return.
            SqlCeConnection cndb = new SqlCeConnection(DBconnStr );
            SqlCeCommand cmdTodb = cndb.CreateCommand();
            string CSQL = "";
            string CSQL2 = "";
            string CSQL3 = "";
            bool r;

            switch (RunType)
            {
                //1.新增
                case 1:
                    CSQL = "INSERT amounttype ( amounttype) values (@new)";
                    // Parameters stay attached to the one command while its CommandText is
                    // swapped, so @new and @old serve all three statements.
                    cmdTodb.Parameters.AddWithValue("@new", ObjNameNew);
                    break;
                //2.修改    
                case 2:
                    // The amounttype rename runs first. Only if it changes a row are amounttype2
                    // and amount updated, so renaming an unknown name leaves those tables alone.
                    CSQL = "UPDATE amounttype Set amounttype = @new  Where amounttype = @old;";
                    CSQL2 = "UPDATE amounttype2 Set amounttype = @new  Where amounttype = @old;";
                    CSQL3 = "UPDATE amount Set amount_type = @new  Where amount_type = @old;";
                    cmdTodb.Parameters.AddWithValue("@new", ObjNameNew);
                    cmdTodb.Parameters.AddWithValue("@old", ObjNameOld);
                    break;
                //3.刪除
                case 3:
                    // For delete, @new carries the name being removed.
                    CSQL = "Delete From amounttype Where  amounttype= @new;";
                    CSQL2 = "Delete From amounttype2 Where  amounttype= @new;";
                    CSQL3 = "Delete From amount Where  amount_type= @new;";
                    cmdTodb.Parameters.AddWithValue("@new", ObjNameNew);
                    break;

            }

            try
            {
                cndb.Open();

                cmdTodb.CommandText = CSQL;
                // Only the first statement's row count is checked. Later statements matching zero
                // rows still count as success.
                if (cmdTodb.ExecuteNonQuery() == 0)
                {
                    MessageBox.Show("資料不存在，未做任何變更");
                    return false;
                }
                // This is set before the later statements run, so it stays true even if one of
                // them then throws and the method returns false.
                onChange = true;
                // The statements run one by one without a transaction, so an exception in a later
                // one leaves the earlier changes in place.
                if (RunType == 2)
                {
                    cmdTodb.CommandText = CSQL2;
                    cmdTodb.ExecuteNonQuery();

                    cmdTodb.CommandText = CSQL3;
                    cmdTodb.ExecuteNonQuery();
                }

                if (RunType == 3)
                {
                    cmdTodb.CommandText = CSQL2;
                    cmdTodb.ExecuteNonQuery();
                    DialogResult dl;
                    dl = MessageBox.Show("相關收支紀錄是否也要刪除？\n如果未刪除，資料檢索時以「全部」的方式才會出現。\n選擇 是 將刪除資料。"
                        , "系統提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    // Choosing No keeps the related amount records.
                    if (dl == DialogResult.Yes)
                    {
                        cmdTodb.CommandText = CSQL3;
                        cmdTodb.ExecuteNonQuery();
                    }

                }
                r = true;
            }
            catch (SqlCeException e)
            {
                MessageBox.Show(e.Message);
                r = false;
            }
            finally
            {
                cndb.Close();
            }
            return r;
        }//---------------------------

        private void pmBtnADD_Click(object sender, EventArgs e)
        {
            string pmTXBOXADD = pmTxboxADD.Text;

            // The combo box gains the name only if the insert succeeded.
            if (ToDataBase(pmTXBOXADD, "", 1))
            {
                pmCoboxTYPE1.Items.Add(pmTXBOXADD);

                MessageBox.Show("新增完成");
            }
        }

        private void pmBtnEDIT1_Click(object sender, EventArgs e)
        {
            // Moves the panel up from 108 and enlarges it so it covers the list and its buttons.
            // Cancel and confirm move it back to 108, but its height stays at 150.
            pmPanel.Top = 8;
            pmPanel.Height = 150;
            pmPanel.Visible = true;
            pmTxBoxEDITName.Focus();
        }

        private void pmBtnEDITCancel_Click(object sender, EventArgs e)
        {

        }

        private void pmTxBoxEDITName_TextChanged(object sender, EventArgs e)
        {
            if (pmTxBoxEDITName.Text.Length > 0)
            {
                pmBtnEDIT2.Enabled = true;
            }
            else
            {
                pmBtnEDIT2.Enabled = false;
            }
        }

        private void pmBtnEDITCancel_Click_1(object sender, EventArgs e)
        {
            pmPanel.Top = 108;
            pmBtnEDIT1.Focus();

            pmPanel.Visible = false;
        }

        private void pmCoboxTYPE1_TextChanged(object sender, EventArgs e)
        {
            if (pmCoboxTYPE1.Text.Length > 0)
            {
                pmBtnEDIT1.Enabled = true;
                pmBtnDEL.Enabled = true;
                // Typed text is copied too, not just a selection. This becomes the @old key for
                // rename. Clearing the text keeps the previous value but disables both buttons.
                pmTxboxEDITold.Text = pmCoboxTYPE1.Text;

            }
            else
            {
                pmBtnEDIT1.Enabled = false;
                pmBtnDEL.Enabled = false;
            }
        }

        private void pmPanel_GotFocus(object sender, EventArgs e)
        {
        }

        private void pmMenuClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void pmBtnEDIT2_Click(object sender, EventArgs e)
        {
            // The panel closes before the database call whatever the outcome, so after a failure
            // the user must reopen it to retry.
            pmPanel.Top = 108;
            pmBtnEDIT1.Focus();

            pmPanel.Visible = false;

            if (ToDataBase(pmTxBoxEDITName.Text, pmTxboxEDITold.Text, 2))
            {
                // Removes by text, which does nothing if the old name is not in the list. The new
                // name is added at the end.
                pmCoboxTYPE1.Items.Remove(pmTxboxEDITold.Text);
                pmCoboxTYPE1.Items.Add(pmTxBoxEDITName.Text);
                DialogResult dl;
                string Msg = "修改作業完成，您還要修改大分類項目嗎？";
                string strTitle = "修改完成";
                MessageBoxButtons Btn = MessageBoxButtons.YesNo;
                dl = MessageBox.Show(Msg, strTitle, Btn, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                // Yes keeps the form open for another rename, and No closes it.
                if (dl == DialogResult.Yes)
                {

                    pmBtnEDIT1.Focus();
                }
                else
                {
                    Close();
                }
            }
        }


        private void pmTxboxEDITold_TextChanged(object sender, EventArgs e)
        {
        }

        private void pmTxBoxEDITName_GotFocus(object sender, EventArgs e)
        {
            inputPanel1.Enabled = true;

        }

        private void pmTxBoxEDITName_LostFocus(object sender, EventArgs e)
        {
            inputPanel1.Enabled = false;
        }

        private void pmBtnDEL_Click(object sender, EventArgs e)
        {
            DialogResult dl;
            string Msg = "是否執行刪除作業？";
            string strTitle = "系統提示";
            MessageBoxButtons Btn = MessageBoxButtons.YesNo;
            // The delete runs only after the user confirms here.
            dl = MessageBox.Show(Msg, strTitle, Btn, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            if (dl == DialogResult.Yes)
            {
                string strName = pmCoboxTYPE1.Text;

                // Uses the combo text as the key; a typed name that matches no row deletes nothing,
                // and ToDataBase says so.
                if (ToDataBase(strName, "", 3))
                {
                    pmCoboxTYPE1.Items.Remove(strName);

                    MessageBox.Show("刪除完成");
                }
            }
        }

    }
}
