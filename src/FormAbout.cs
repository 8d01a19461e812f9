/*
 * Shows the program's name and a version line in a fixed 240 by 268 window. Its one menu item,
 * 回主視窗, closes the window, and the window keeps no other state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace eltaNia
{
	/// <summary>
	/// 關於及版本: the caller appends the version to PLB_Version.
	/// </summary>
	public class FormAbout : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem pMENU_CLOSE;
		private System.Windows.Forms.Label label1;
		internal System.Windows.Forms.Label PLB_Version;

		public FormAbout()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.pMENU_CLOSE = new System.Windows.Forms.MenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.PLB_Version = new System.Windows.Forms.Label();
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
			this.label1.Location = new System.Drawing.Point(26, 30);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(190, 20);
			this.label1.Text = "eltaNia個人理財";
			// 
			// PLB_Version
			// 
			this.PLB_Version.Location = new System.Drawing.Point(26, 60);
			this.PLB_Version.Name = "PLB_Version";
			this.PLB_Version.Size = new System.Drawing.Size(190, 20);
			this.PLB_Version.Text = "版本 ";
			// 
			// FormAbout
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.PLB_Version);
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.Name = "FormAbout";
			this.Text = "關於及版本";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Closes the window. The menu item is the form's only way back, and the version label
		/// keeps whatever text the caller set.
		/// </summary>
		private void pMENU_CLOSE_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}
