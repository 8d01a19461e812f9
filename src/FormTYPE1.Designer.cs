namespace eltaNia
{
    partial class FormTYPE1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.pmMenuClose = new System.Windows.Forms.MenuItem();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.pmLabTXBOX = new System.Windows.Forms.Label();
            this.pmTxboxADD = new System.Windows.Forms.TextBox();
            this.pmBtnADD = new System.Windows.Forms.Button();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
            this.pmCoboxTYPE1 = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.pmBtnDEL = new System.Windows.Forms.Button();
            this.pmBtnEDIT1 = new System.Windows.Forms.Button();
            this.pmPanel = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.pmBtnEDITCancel = new System.Windows.Forms.Button();
            this.pmBtnEDIT2 = new System.Windows.Forms.Button();
            this.pmTxboxEDITold = new System.Windows.Forms.TextBox();
            this.pmTxBoxEDITName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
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
            // pmLabTXBOX
            // 
            this.pmLabTXBOX.Location = new System.Drawing.Point(14, 11);
            this.pmLabTXBOX.Name = "pmLabTXBOX";
            this.pmLabTXBOX.Size = new System.Drawing.Size(35, 20);
            this.pmLabTXBOX.Text = "新增";
            // 
            // pmTxboxADD
            // 
            this.pmTxboxADD.Location = new System.Drawing.Point(44, 7);
            this.pmTxboxADD.Name = "pmTxboxADD";
            this.pmTxboxADD.Size = new System.Drawing.Size(121, 21);
            this.pmTxboxADD.TabIndex = 1;
            this.pmTxboxADD.LostFocus += new System.EventHandler(this.pmTxboxADD_LostFocus);
            this.pmTxboxADD.GotFocus += new System.EventHandler(this.pmTxboxADD_GotFocus);
            this.pmTxboxADD.TextChanged += new System.EventHandler(this.pmTxboxADD_TextChanged);
            // 
            // pmBtnADD
            // 
            this.pmBtnADD.Enabled = false;
            this.pmBtnADD.Location = new System.Drawing.Point(171, 8);
            this.pmBtnADD.Name = "pmBtnADD";
            this.pmBtnADD.Size = new System.Drawing.Size(54, 22);
            this.pmBtnADD.TabIndex = 2;
            this.pmBtnADD.Text = "新增";
            this.pmBtnADD.Click += new System.EventHandler(this.pmBtnADD_Click);
            // 
            // pmCoboxTYPE1
            // 
            this.pmCoboxTYPE1.Location = new System.Drawing.Point(14, 56);
            this.pmCoboxTYPE1.Name = "pmCoboxTYPE1";
            this.pmCoboxTYPE1.Size = new System.Drawing.Size(211, 22);
            this.pmCoboxTYPE1.TabIndex = 5;
            this.pmCoboxTYPE1.TextChanged += new System.EventHandler(this.pmCoboxTYPE1_TextChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(12, 33);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(127, 20);
            this.label3.Text = "目前大分類項目清單";
            // 
            // pmBtnDEL
            // 
            this.pmBtnDEL.Enabled = false;
            this.pmBtnDEL.Location = new System.Drawing.Point(166, 84);
            this.pmBtnDEL.Name = "pmBtnDEL";
            this.pmBtnDEL.Size = new System.Drawing.Size(59, 22);
            this.pmBtnDEL.TabIndex = 2;
            this.pmBtnDEL.Text = "刪除";
            this.pmBtnDEL.Click += new System.EventHandler(this.pmBtnDEL_Click);
            // 
            // pmBtnEDIT1
            // 
            this.pmBtnEDIT1.Enabled = false;
            this.pmBtnEDIT1.Location = new System.Drawing.Point(14, 84);
            this.pmBtnEDIT1.Name = "pmBtnEDIT1";
            this.pmBtnEDIT1.Size = new System.Drawing.Size(63, 22);
            this.pmBtnEDIT1.TabIndex = 2;
            this.pmBtnEDIT1.Text = "修改";
            this.pmBtnEDIT1.Click += new System.EventHandler(this.pmBtnEDIT1_Click);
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
            this.pmPanel.Location = new System.Drawing.Point(12, 108);
            this.pmPanel.Name = "pmPanel";
            this.pmPanel.Size = new System.Drawing.Size(213, 141);
            this.pmPanel.Visible = false;
            this.pmPanel.GotFocus += new System.EventHandler(this.pmPanel_GotFocus);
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
            this.pmBtnEDITCancel.Click += new System.EventHandler(this.pmBtnEDITCancel_Click_1);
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
            this.pmTxBoxEDITName.LostFocus += new System.EventHandler(this.pmTxBoxEDITName_LostFocus);
            this.pmTxBoxEDITName.GotFocus += new System.EventHandler(this.pmTxBoxEDITName_GotFocus);
            this.pmTxBoxEDITName.TextChanged += new System.EventHandler(this.pmTxBoxEDITName_TextChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(20, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(104, 20);
            this.label1.Text = "您要將";
            // 
            // FormTYPE1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.pmPanel);
            this.Controls.Add(this.pmCoboxTYPE1);
            this.Controls.Add(this.pmBtnDEL);
            this.Controls.Add(this.pmBtnEDIT1);
            this.Controls.Add(this.pmBtnADD);
            this.Controls.Add(this.pmTxboxADD);
            this.Controls.Add(this.pmLabTXBOX);
            this.Controls.Add(this.label3);
            this.Menu = this.mainMenu1;
            this.Name = "FormTYPE1";
            this.Text = "大分類管理";
            this.pmPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.Label pmLabTXBOX;
        private System.Windows.Forms.TextBox pmTxboxADD;
        private System.Windows.Forms.Button pmBtnADD;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button pmBtnDEL;
        private System.Windows.Forms.Button pmBtnEDIT1;
        internal System.Windows.Forms.ComboBox pmCoboxTYPE1;
        private System.Windows.Forms.Panel pmPanel;
        private System.Windows.Forms.Button pmBtnEDITCancel;
        private System.Windows.Forms.Button pmBtnEDIT2;
        private System.Windows.Forms.TextBox pmTxboxEDITold;
        private System.Windows.Forms.TextBox pmTxBoxEDITName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.MenuItem pmMenuClose;

    }
}
