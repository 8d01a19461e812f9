/*
 * Runs a single-form personal ledger on Windows CE, keeping accounts, categories and signed income
 * and expense rows in an encrypted SQL Server Compact file beside the executable. The constructor
 * creates and seeds that database when the file is missing, reads the login password and stored
 * registration code from the APPsys row, shows the password splash, and builds the controls. It
 * also starts a thread that derives this device's registration code. Load fills the filter combos,
 * the account balance list and today's entries. After that, the combo TextChanged handlers rebuild
 * the entry list through pLIST_IOreNew, while the flags STOPreNEW, FirstRun_OK and TypeRun_OK hold
 * back reloads whenever code itself is changing combos. Each editing dialog reports onChange, and
 * the account list and entry list are refreshed when it is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Reflection;
using System.Data.SqlServerCe;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace eltaNia
{
	public class FormMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set to false by ChkDB when the database file is missing and back to true by BuDB once
		/// the engine creates it. While it is false the constructor skips loading and closes the
		/// form.
		/// </summary>
		private bool SQLCE_OK=true;
		#region Windows Form Designer generated code
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem pMENU_New;
		private System.Windows.Forms.MenuItem pMENU_SHOW;
		private System.Windows.Forms.MenuItem pMENU_About;
		private System.Windows.Forms.MenuItem pMENU_REG;
		private System.Windows.Forms.MenuItem pMENU_PWD;
		private System.Windows.Forms.MenuItem menuItem_Exit;
		private System.Windows.Forms.MenuItem pMENU_Trans;
		private System.Windows.Forms.ComboBox pCBOX_Acc;
		private System.Windows.Forms.TextBox pTBOX_Amount;
		private System.Windows.Forms.ComboBox pCBOX_IO;
		private System.Windows.Forms.ComboBox pCBOX_Date;
		private System.Windows.Forms.ComboBox pCBOX_TYPE2;
		private System.Windows.Forms.ComboBox pCBOX_TYPE1;
		private System.Windows.Forms.MenuItem pMENU_ACC;
		private System.Windows.Forms.ListView pLIST_ACC;
		private System.Windows.Forms.ListView pLIST_IO;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem pmCMENU_DEL;
		private System.Windows.Forms.MenuItem pmCMENU_EDIT;
		private System.Windows.Forms.Button pBTN_IO_SHOW;
		private System.Windows.Forms.MenuItem pmMenuType1;
		private System.Windows.Forms.MenuItem pmMenuManageType2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem pMENU_SYS;
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// True while the entry list is shown in its enlarged layout; flipped by pMENU_SHOW_Click.
		/// </summary>
		bool ShowExten;
		/// <summary>
		/// Set when the code derived from the device ID equals the one stored in the database.
		/// While it is false, pLIST_IOreNew prompts for registration once a query returns 100 or
		/// more rows.
		/// </summary>
		bool pmREGED;
		/// <summary>
		/// Stays false until FormMain_Load has filled every control. The combo TextChanged handlers
		/// reload only while it is true.
		/// </summary>
		bool FirstRun_OK;
		/// <summary>
		/// While true, pLIST_IOreNew returns without querying. Callers set it around steps that
		/// change combos or lists, then clear it and reload once.
		/// </summary>
		bool STOPreNEW;
		/// <summary>
		/// Sum of positive amounts in the rows last loaded, leaving out rows whose category is the
		/// transfer category; shown by pBTN_IO_SHOW_Click.
		/// </summary>
		int MaxIn;
		/// <summary>
		/// Sum of the remaining non-transfer amounts in the same rows, including zeros, so it is
		/// zero or negative.
		/// </summary>
		int MaxOut;
		int RuntimeRecord;
		bool RunRecordSpee=false;
		/// <summary>
		/// Cleared by pCBOX_TYPE1_TextChanged while it resets the sub-category combo, so the
		/// TextChanged of that combo does not trigger a second reload.
		/// </summary>
		bool TypeRun_OK=true;
		
		#region 取得序號程式碼
		/// <summary>
		/// Digits of this string are read by position in GetRegCODE (index 0, 2 and 4), so its
		/// "d.d.d" shape matters there.
		/// </summary>
		private static string pmVersion="1.6.0";
		/// <summary>
		/// Filled on the background thread by pmGetPidAndRegID and shown in the registration
		/// dialog.
		/// </summary>
		private static string pmDeviceID="";
		
		private static int METHOD_BUFFERED = 0;
		private static int FILE_ANY_ACCESS = 0;
		private static int FILE_DEVICE_HAL = 0x00000101;		

		/// <summary>
		/// Evaluates to (0x101 &lt;&lt; 16) | (20 &lt;&lt; 2) = 0x01010050, with both access and
		/// method bits zero.
		/// </summary>
		private static int IOCTL_HAL_GET_DEVICEID = (FILE_DEVICE_HAL<<16) | (FILE_ANY_ACCESS<<14) | (20<<2) | (METHOD_BUFFERED);
		private const int ERROR_NOT_SUPPORTED = 50;
		private const int ERROR_INSUFFICIENT_BUFFER = 122;

		/// <summary>
		/// Windows CE kernel call used by GetDeviceID. SetLastError lets the failure code be read
		/// through Marshal.GetLastWin32Error.
		/// </summary>
		[DllImport("coredll.dll", SetLastError=true)]
		private static extern bool KernelIoControl(
			int dwIoControlCode,
			IntPtr lpInBuf,
			int nInBufSize,
			byte[] lpOutBuf,
			int nOutBufSize,
			ref int lpBytesReturned);
		#endregion
				
		/// <summary>
		/// Registration code computed for this device by GetRegCODE; compared with pmREGID_DB and
		/// handed to the registration dialog as the expected value.
		/// </summary>
		string pmREGID="";
		/// <summary>
		/// Code stored in APPsys.APPName of row 1, read by DBFirstLoad and overwritten by
		/// pmOPEN_RegFORM after a successful registration.
		/// </summary>
		string pmREGID_DB="";
		/// <summary>
		/// Login password from APPsys.APPLoginPWD. The value "0" means no password, and SplashSHOW
		/// then skips the login dialog.
		/// </summary>
		string pmPWD="0";
		/// <summary>
		/// Only checked for existence by ChkDB; every connection uses DBconnStr, which builds the
		/// same path.
		/// </summary>
		internal String DBPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "eltaNia.sdf");
		/// <summary>
		/// Passed to each dialog form so they open the same encrypted database.
		/// </summary>
		internal String DBconnStr="Data Source = "+Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "eltaNia.sdf")+";SSCE:Database Password=<db-password>;SSCE:Encrypt Database=TRUE;";

		/// <summary>
		/// Date-filter labels. pLIST_IOreNew matches them by exact text in its switch, so a label
		/// changed here needs the same change there.
		/// </summary>
		private string[] pmComboBox_DataItems = {"全部","今天","昨天","前天","大前","三天","本週","上週","本月","上月","前月","三月","本季","上季","本年","去年","前年"};		

		private bool RuntimeRecordon=true;

		/// <summary>
		/// Order matters: the database must exist and APPsys must be read before SplashSHOW can
		/// check the password, and InitializeComponent runs only after the password passes. A
		/// failed login exits before any control exists.
		/// </summary>
		public FormMain()
		{
			if(RunRecordSpee)
			{
				Thread T=new Thread(new ThreadStart(RecordSpeed));
				T.Start();
			}
			// ChkDB has already cleared SQLCE_OK here, so only a successful BuDB lets the table
			// build, seeding and later loading go ahead.
			if(!ChkDB())
			{
				BuDB();
				if (SQLCE_OK)
				{
					string sMsg,sTitle;	
					sMsg="您第一次執行或找不到系統資料庫，系統將自動為您建置。";
					sTitle="系統提示";
					System.Windows.Forms.MessageBoxButtons oButtons = System.Windows.Forms.MessageBoxButtons.OK;
					MessageBox.Show(sMsg, sTitle, oButtons, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
					// Tables must exist before BuData inserts the default account, categories and
					// opening row.
					BuTable();
					BuData();
					sMsg="系統已完成資料庫及範例資料建置。\n\n感謝您使用本產品。";
					MessageBox.Show(sMsg, sTitle, oButtons, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
				}
			}
			if (SQLCE_OK)
			{
				// Fills pmPWD and pmREGID_DB, which SplashSHOW and the registration check need.
				DBFirstLoad();
				if(!SplashSHOW(pmPWD))
				{
					Application.Exit();
					return;
				}
				InitializeComponent();
				// The device ID query runs off the UI thread. Its result pmREGID is compared with
				// the stored code in pmGetPidAndRegID and again in pmREGRunChk.
				Thread Tmain=new Thread(new ThreadStart(pmGetPidAndRegID));
				Tmain.Start();
			}
			else
			{
				// Reached when the database could not be created; BuDB has already shown the
				// engine message and requested exit.
				this.Close();
			}
		}
		
		
		private void RecordSpeed()
		{
			if(RuntimeRecordon)
			{
				for(int i=0;i!=100000;i++)
				{
					RuntimeRecord++;
					System.Threading.Thread.Sleep(1);
					if(!RuntimeRecordon)
						return;
				}
			}
		}  
		
		/// <summary>
		/// Returns true with no dialog when the stored password is "0". Otherwise FormSplash gets
		/// the expected password in CHK_PWD, and its RunPass flag after the modal dialog decides
		/// whether startup continues.
		/// </summary>
		private bool SplashSHOW(string cPWD)
		{
			if(cPWD != "0")
			{
				FormSplash Show=new FormSplash();
				Show.LB_Version.Text+=pmVersion;
				Show.CHK_PWD=cPWD;
				Show.ShowDialog();
				if(Show.RunPass)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				return true;
			}
		}
		
		/// <summary>
		/// Asks the HAL for the device ID and formats it as uppercase hex of two byte ranges joined
		/// by "-". For example, first-range bytes 0x0A,0xFF and second-range bytes 0x12 give
		/// "0AFF-12". Throws NotSupportedException when the device does not support the request and
		/// Win32Exception on any other failure except a too-small buffer.
		/// </summary>
		private static string GetDeviceID()
		{
			// Starts with a 20-byte buffer, just the five 32-bit header fields read below. The
			// first field holds the buffer size going in.
			byte[] outputBuffer = new byte[20];
			int outputBufferSize;
			bool success = false;
			int idSize = outputBuffer.Length;

			BitConverter.GetBytes(idSize).CopyTo(outputBuffer, 0);

			outputBufferSize = 0;
			while(!success)
			{
				if(KernelIoControl(IOCTL_HAL_GET_DEVICEID,
					IntPtr.Zero,
					0,
					outputBuffer,
					idSize,
					ref outputBufferSize))
				{
					success = true;
				}
				else
				{
					int lastError = Marshal.GetLastWin32Error();
					switch(lastError)
					{
						case ERROR_NOT_SUPPORTED:
							throw new NotSupportedException("IOCTL_HAL_GET_DEVICEID is not supported on this device", new System.ComponentModel.Win32Exception(lastError));
						// On a too-small buffer the driver reports the needed size in the first
						// four bytes. The buffer is reallocated to that size, the size written
						// back, and the loop retries.
						case ERROR_INSUFFICIENT_BUFFER:
							//Get the actual Id size an re-request
							idSize=BitConverter.ToInt32(outputBuffer,0);
							outputBuffer=new byte[idSize];
							BitConverter.GetBytes(idSize).CopyTo(outputBuffer, 0);
							break;
						default:
							throw new System.ComponentModel.Win32Exception(lastError, "Unexpected error");
					}
				}
			}

			// The header holds the offset and length of the first byte range at bytes 4 and 8, and
			// those of the second range at 12 and 16. Both offsets count from the start of the
			// buffer.
			int preDataStart = BitConverter.ToInt32(outputBuffer, 4);
			int preDataSize = BitConverter.ToInt32(outputBuffer, 8);
			int postDataStart = BitConverter.ToInt32(outputBuffer, 12);
			int postDataSize = BitConverter.ToInt32(outputBuffer, 16);

			System.Text.StringBuilder deviceID = new System.Text.StringBuilder();

			for(int i = preDataStart; i < (preDataStart + preDataSize); i++)
			{
				deviceID.Append(string.Format("{0:X2}", outputBuffer[i]));
			}

			deviceID.Append("-");

			for(int i = postDataStart; i < (postDataStart + postDataSize); i++)
			{
				deviceID.Append(string.Format("{0:X2}", outputBuffer[i]));
			}
			return deviceID.ToString();
		}

		/// <summary>
		/// Builds the registration code from a device ID and the version digits. For version
		/// "1.6.0" it inserts "6" at index 3, "0" at index 5 and "1" at index 8, in that order, so
		/// "ABCDEFGH" becomes "ABC6DEFGH", then "ABC6D0EFGH", then "ABC6D0EF1GH". The input needs
		/// at least six characters for the last insert to succeed.
		/// </summary>
		private static string GetRegCODE(string InCode)
		{
			string ReCode="";
			string pmCode=InCode;
			pmCode=pmCode.Insert(3,pmVersion.Substring(2,1).ToString());
			pmCode=pmCode.Insert(5,pmVersion.Substring(4,1).ToString());
			pmCode=pmCode.Insert(8,pmVersion.Substring(0,1).ToString());
			// Splits on '0' and reverses the pieces, ending each with a space. The spaces then
			// turn back into "0", so the zeros now sit between reversed pieces, with one more at
			// the end.
			string[] SplitCode=pmCode.Split('0');
			for(int i=SplitCode.Length-1;i>=0;i--)
			{
				ReCode+=SplitCode[i] + " ";
			}
			ReCode=ReCode.Replace(" ","0");
			// The dash from the device ID becomes "p", and each pair of zeros becomes "x6".
			ReCode=ReCode.Replace("-","p");
			ReCode=ReCode.Replace("00","x6");
			// Keeps twelve characters from index 2 after the prefix "pM" plus the version. ReCode
			// must therefore be at least 14 characters long, or Substring throws.
			ReCode="pM" + pmVersion + "-" + ReCode.Substring(2,12).ToString();
			return ReCode;
		}	
		
		private void pmGetPidAndRegID()
		{
			pmDeviceID=GetDeviceID();
			pmREGID=GetRegCODE(pmDeviceID);
			// The stored registration code lives in APPsys.APPName. A new database holds 'eltaNia'
			// there, which never matches a generated code because those start with "pM".
			if (pmREGID == pmREGID_DB)
				pmREGED=true;
		}

		/// <summary>
		/// Called at the end of pmRunFirst once the menu exists. It marks the registration menu
		/// done and disables it when the codes already match.
		/// </summary>
		private void pmREGRunChk()
		{
			if (pmREGID == pmREGID_DB)
			{
				pmREGED=true;
				pMENU_REG.Enabled=false;
				pMENU_REG.Checked=true;
			}
		}

		/// <summary>
		/// Returns true when the database file exists; otherwise it also clears SQLCE_OK, which
		/// BuDB must set back on success.
		/// </summary>
		private bool ChkDB()
		{
			if (File.Exists(DBPath))
				return true;
			else
			{
				SQLCE_OK=false;
				return false;
			}
		}

		/// <summary>
		/// Creates the empty encrypted database from DBconnStr. Any exception is taken to mean the
		/// Compact engine is missing, so the method shows an install prompt and exits the
		/// application.
		/// </summary>
		private void BuDB()
		{
			try
			{
				SqlCeEngine en = new SqlCeEngine(DBconnStr);
				en.CreateDatabase();
				SQLCE_OK=true;
			}
			catch(Exception ex)
			{
				string sMsg,sTitle;	
				sTitle="微軟資料庫核心未安裝";
				sMsg="您尚未安裝SQLCeEngine，請先到本產品網站或微軟網站下載，";
				sMsg +="下載網址：\n http://www.vendor-site.example/Software/eltaNia.asp";
				sMsg += "\n完成安裝後再執行本程式。\n系統訊息："+ex.Message;
				System.Windows.Forms.MessageBoxButtons oButtons = System.Windows.Forms.MessageBoxButtons.OK;
				MessageBox.Show(sMsg, sTitle, oButtons, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				Application.Exit();
			}
		}

		/// <summary>
		/// Creates all six tables on one connection. A SqlCeException stops the remaining
		/// statements, is shown to the user, and the connection is still closed.
		/// </summary>
		private void BuTable()
		{
			SqlCeConnection cnn = new SqlCeConnection(DBconnStr);
			try
			{
				cnn.Open();
				SqlCeCommand cmd = cnn.CreateCommand();
				//帳號資料表
				cmd.CommandText = "CREATE TABLE account (account nvarchar(20) not null primary key,surplus int )";
				cmd.ExecuteNonQuery();
				//收支資料表
				cmd.CommandText = "CREATE TABLE amount (amount_ID integer IDENTITY(1,1) not null primary key,amount_type  nvarchar(20), amount_type2  nvarchar(20), amount_account  nvarchar(20), amount_person  nvarchar(20), amount_memo  nvarchar(255), amount_date  datetime default GETDATE(), amount money  default 0 )";
				cmd.ExecuteNonQuery();
				//分類資料表1
				cmd.CommandText = "CREATE TABLE amounttype (amounttype nvarchar(20) not null primary key)";
				cmd.ExecuteNonQuery();
				//分類資料表2
				cmd.CommandText = "CREATE TABLE amounttype2 (amounttype2 nvarchar(20) not null primary key,amounttype nvarchar(20))";
				cmd.ExecuteNonQuery();
				//系統參數資料表
				cmd.CommandText = "CREATE TABLE APPsys (APPsysID  integer IDENTITY(1,1) not null primary key ,APPSplash bit , APPreged  bit , APPexpend  bit , APPsetupdate  datetime default GETDATE(), APPRuntimes integer  default 0 , APPName  nvarchar(20) , APPversion integer default 15, APPLoginPWD  nvarchar(20)  default '0')";
				cmd.ExecuteNonQuery();
				//人天資料表
				cmd.CommandText = "CREATE TABLE person (person nvarchar(20) not null primary key)";
				cmd.ExecuteNonQuery();
			}
			catch(SqlCeException ex)
			{
				MessageBox.Show(ex.Message);
			}
			finally
			{
				cnn.Close();
			}
		}

		/// <summary>
		/// Seeds row 1 of APPsys, one default account, the main categories, their sub-categories
		/// and one opening-balance row of 1000. The APPsys insert must come first, because later
		/// reads use APPsysID = 1.
		/// </summary>
		private void BuData()
		{
			SqlCeConnection cnn = new SqlCeConnection(DBconnStr);
			try
			{
				cnn.Open();
				SqlCeCommand cmd = cnn.CreateCommand();
				//系統參數
				cmd.CommandText = "insert APPsys (APPName) values ('eltaNia')";
				cmd.ExecuteNonQuery();
				//內定帳號
				cmd.CommandText = "insert account (account) values ('錢包')";
				cmd.ExecuteNonQuery();
				//分類
				cmd.CommandText = "insert  amounttype ( amounttype) values ('餐飲')";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "insert  amounttype ( amounttype) values ('交通')";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "insert  amounttype ( amounttype) values ('日用')";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "insert  amounttype ( amounttype) values ('居住')";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "insert  amounttype ( amounttype) values ('衣著')";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "insert  amounttype ( amounttype) values ('教育')";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "insert  amounttype ( amounttype) values ('收入')";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "insert  amounttype ( amounttype) values ('保險')";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "insert  amounttype ( amounttype) values ('醫藥')";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "insert  amounttype ( amounttype) values ('轉帳')";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "insert  amounttype ( amounttype) values ('結算')";
				cmd.ExecuteNonQuery();
				//次分類
				cmd.CommandText = "insert  amounttype2 ( amounttype,amounttype2) values ('結算','初始金額')";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "insert  amounttype2 ( amounttype,amounttype2) values ('結算','盤營')";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "insert  amounttype2 ( amounttype,amounttype2) values ('結算','盤損')";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "insert  amounttype2 ( amounttype,amounttype2) values ('餐飲','早餐')";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "insert  amounttype2 ( amounttype,amounttype2) values ('餐飲','中餐')";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "insert  amounttype2 ( amounttype,amounttype2) values ('餐飲','晚餐')";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "insert  amounttype2 ( amounttype,amounttype2) values ('餐飲','宵夜')";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "insert  amounttype2 ( amounttype,amounttype2) values ('餐飲','零食')";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "insert  amounttype2 ( amounttype,amounttype2) values ('交通','公車')";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "insert  amounttype2 ( amounttype,amounttype2) values ('交通','捷運')";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "insert  amounttype2 ( amounttype,amounttype2) values ('交通','計程車')";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "insert  amounttype2 ( amounttype,amounttype2) values ('交通','加油')";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "insert  amounttype2 ( amounttype,amounttype2) values ('日用','清潔用品')";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "insert  amounttype2 ( amounttype,amounttype2) values ('日用','家用五金')";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "insert  amounttype2 ( amounttype,amounttype2) values ('居住','房租')";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "insert  amounttype2 ( amounttype,amounttype2) values ('居住','房貸')";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "insert  amounttype2 ( amounttype,amounttype2) values ('居住','水電')";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "insert  amounttype2 ( amounttype,amounttype2) values ('衣著','衣服')";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "insert  amounttype2 ( amounttype,amounttype2) values ('衣著','褲子')";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "insert  amounttype2 ( amounttype,amounttype2) values ('教育','補習費')";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "insert  amounttype2 ( amounttype,amounttype2) values ('教育','買書')";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "insert  amounttype2 ( amounttype,amounttype2) values ('收入','公司薪資')";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "insert  amounttype2 ( amounttype,amounttype2) values ('收入','獎金')";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "insert  amounttype2 ( amounttype,amounttype2) values ('收入','其他')";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "insert  amounttype2 ( amounttype,amounttype2) values ('保險','人壽保險')";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "insert  amounttype2 ( amounttype,amounttype2) values ('醫藥','醫院看病')";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "insert  amounttype2 ( amounttype,amounttype2) values ('醫藥','藥局買藥')";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "insert  amounttype2 ( amounttype,amounttype2) values ('轉帳','轉出')";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "insert  amounttype2 ( amounttype,amounttype2) values ('轉帳','轉入')";
				cmd.ExecuteNonQuery();
				// Stored amounts are signed: positive for income, negative for spending. The
				// opening row gives the default account a starting balance of 1000.
				cmd.CommandText = "insert  amount ( amount_type,amount_type2,amount_account,amount_memo,amount) values ('結算','初始金額','錢包','結算錢包金額',1000)";
				cmd.ExecuteNonQuery();
			}
			catch(SqlCeException ex)
			{
				MessageBox.Show(ex.Message);
			}
			finally
			{
				cnn.Close();
			}
		}

		/// <summary>
		/// Reads only the row with APPsysID = 1. The counter keeps the first row's values if more
		/// than one were ever returned. The connection is opened before the try, so a failure there
		/// is not caught here.
		/// </summary>
		private void DBFirstLoad()
		{
			SqlCeConnection cnn = new SqlCeConnection(DBconnStr);
			cnn.Open();
			SqlCeCommand cmd = new SqlCeCommand("SELECT * FROM APPsys where APPsysID = 1;", cnn);
			int i = 0;
			SqlCeDataReader dr = cmd.ExecuteReader();
			try
			{
				while (dr.Read())
				{
					i ++;
					if (i == 1)
					{
						pmPWD=dr["APPLoginPWD"].ToString();
						pmREGID_DB=dr["APPName"].ToString();
					}
				}
			}
			catch(SqlCeException ex)
			{
				MessageBox.Show(ex.Message);
			}
			finally
			{
				dr.Close();
				cnn.Close();
			}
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.pMENU_New = new System.Windows.Forms.MenuItem();
			this.pMENU_Trans = new System.Windows.Forms.MenuItem();
			this.pMENU_SHOW = new System.Windows.Forms.MenuItem();
			this.pMENU_ACC = new System.Windows.Forms.MenuItem();
			this.pmMenuType1 = new System.Windows.Forms.MenuItem();
			this.pmMenuManageType2 = new System.Windows.Forms.MenuItem();
			this.pMENU_About = new System.Windows.Forms.MenuItem();
			this.pMENU_REG = new System.Windows.Forms.MenuItem();
			this.pMENU_PWD = new System.Windows.Forms.MenuItem();
			this.menuItem_Exit = new System.Windows.Forms.MenuItem();
			this.pCBOX_Acc = new System.Windows.Forms.ComboBox();
			this.pTBOX_Amount = new System.Windows.Forms.TextBox();
			this.pCBOX_IO = new System.Windows.Forms.ComboBox();
			this.pCBOX_Date = new System.Windows.Forms.ComboBox();
			this.pCBOX_TYPE2 = new System.Windows.Forms.ComboBox();
			this.pCBOX_TYPE1 = new System.Windows.Forms.ComboBox();
			this.pLIST_ACC = new System.Windows.Forms.ListView();
			this.pLIST_IO = new System.Windows.Forms.ListView();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.pmCMENU_EDIT = new System.Windows.Forms.MenuItem();
			this.pmCMENU_DEL = new System.Windows.Forms.MenuItem();
			this.pBTN_IO_SHOW = new System.Windows.Forms.Button();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.pMENU_SYS = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.pMENU_New);
			this.mainMenu.MenuItems.Add(this.menuItem3);
			// 
			// pMENU_New
			// 
			this.pMENU_New.Text = "新增";
			this.pMENU_New.Click += new System.EventHandler(this.pMENU_New_Click);
			// 
			// pMENU_Trans
			// 
			this.pMENU_Trans.Text = "轉帳";
			this.pMENU_Trans.Click += new System.EventHandler(this.pMENU_Trans_Click);
			// 
			// pMENU_SHOW
			// 
			this.pMENU_SHOW.Text = "維護";
			this.pMENU_SHOW.Click += new System.EventHandler(this.pMENU_SHOW_Click);
			// 
			// pMENU_ACC
			// 
			this.pMENU_ACC.Text = "帳號管理";
			this.pMENU_ACC.Click += new System.EventHandler(this.pMENU_ACC_Click);
			// 
			// pmMenuType1
			// 
			this.pmMenuType1.Text = "大分類管理";
			this.pmMenuType1.Click += new System.EventHandler(this.pmMenuType1_Click);
			// 
			// pmMenuManageType2
			// 
			this.pmMenuManageType2.Text = "小分類管理";
			this.pmMenuManageType2.Click += new System.EventHandler(this.pmMenuManageType2_Click);
			// 
			// pMENU_About
			// 
			this.pMENU_About.Text = "關於及版本";
			this.pMENU_About.Click += new System.EventHandler(this.pMENU_About_Click);
			// 
			// pMENU_REG
			// 
			this.pMENU_REG.Text = "產品註冊";
			this.pMENU_REG.Click += new System.EventHandler(this.pMENU_REG_Click);
			// 
			// pMENU_PWD
			// 
			this.pMENU_PWD.Text = "密碼設定";
			this.pMENU_PWD.Click += new System.EventHandler(this.pMENU_PWD_Click);
			// 
			// menuItem_Exit
			// 
			this.menuItem_Exit.Text = "結束";
			this.menuItem_Exit.Click += new System.EventHandler(this.pMENU_Exit_Click);
			// 
			// pCBOX_Acc
			// 
			this.pCBOX_Acc.Location = new System.Drawing.Point(3, 244);
			this.pCBOX_Acc.Name = "pCBOX_Acc";
			this.pCBOX_Acc.Size = new System.Drawing.Size(91, 22);
			this.pCBOX_Acc.TabIndex = 6;
			this.pCBOX_Acc.TextChanged += new System.EventHandler(this.pCBOX_Acc_TextChanged);
			// 
			// pTBOX_Amount
			// 
			this.pTBOX_Amount.Location = new System.Drawing.Point(163, 243);
			this.pTBOX_Amount.Multiline = true;
			this.pTBOX_Amount.Name = "pTBOX_Amount";
			this.pTBOX_Amount.Size = new System.Drawing.Size(73, 21);
			this.pTBOX_Amount.TabIndex = 8;
			this.pTBOX_Amount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// pCBOX_IO
			// 
			this.pCBOX_IO.Location = new System.Drawing.Point(3, 90);
			this.pCBOX_IO.Name = "pCBOX_IO";
			this.pCBOX_IO.Size = new System.Drawing.Size(43, 22);
			this.pCBOX_IO.TabIndex = 10;
			this.pCBOX_IO.TextChanged += new System.EventHandler(this.pCBOX_IO_TextChanged);
			// 
			// pCBOX_Date
			// 
			this.pCBOX_Date.Location = new System.Drawing.Point(51, 90);
			this.pCBOX_Date.Name = "pCBOX_Date";
			this.pCBOX_Date.Size = new System.Drawing.Size(43, 22);
			this.pCBOX_Date.TabIndex = 11;
			this.pCBOX_Date.TextChanged += new System.EventHandler(this.pCBOX_Date_TextChanged);
			// 
			// pCBOX_TYPE2
			// 
			this.pCBOX_TYPE2.Location = new System.Drawing.Point(170, 90);
			this.pCBOX_TYPE2.Name = "pCBOX_TYPE2";
			this.pCBOX_TYPE2.Size = new System.Drawing.Size(66, 22);
			this.pCBOX_TYPE2.TabIndex = 13;
			this.pCBOX_TYPE2.TextChanged += new System.EventHandler(this.pCBOX_TYPE2_TextChanged);
			// 
			// pCBOX_TYPE1
			// 
			this.pCBOX_TYPE1.Location = new System.Drawing.Point(99, 90);
			this.pCBOX_TYPE1.Name = "pCBOX_TYPE1";
			this.pCBOX_TYPE1.Size = new System.Drawing.Size(66, 22);
			this.pCBOX_TYPE1.TabIndex = 12;
			this.pCBOX_TYPE1.TextChanged += new System.EventHandler(this.pCBOX_TYPE1_TextChanged);
			// 
			// pLIST_ACC
			// 
			this.pLIST_ACC.Location = new System.Drawing.Point(3, 2);
			this.pLIST_ACC.Name = "pLIST_ACC";
			this.pLIST_ACC.Size = new System.Drawing.Size(233, 84);
			this.pLIST_ACC.TabIndex = 15;
			this.pLIST_ACC.View = System.Windows.Forms.View.List;
			// 
			// pLIST_IO
			// 
			this.pLIST_IO.ContextMenu = this.contextMenu1;
			this.pLIST_IO.Location = new System.Drawing.Point(3, 114);
			this.pLIST_IO.Name = "pLIST_IO";
			this.pLIST_IO.Size = new System.Drawing.Size(233, 124);
			this.pLIST_IO.TabIndex = 15;
			this.pLIST_IO.View = System.Windows.Forms.View.List;
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.Add(this.pmCMENU_EDIT);
			this.contextMenu1.MenuItems.Add(this.pmCMENU_DEL);
			// 
			// pmCMENU_EDIT
			// 
			this.pmCMENU_EDIT.Text = "修改";
			this.pmCMENU_EDIT.Click += new System.EventHandler(this.pmCMENU_EDIT_Click);
			// 
			// pmCMENU_DEL
			// 
			this.pmCMENU_DEL.Text = "刪除";
			this.pmCMENU_DEL.Click += new System.EventHandler(this.pmCMENU_DEL_Click);
			// 
			// pBTN_IO_SHOW
			// 
			this.pBTN_IO_SHOW.Location = new System.Drawing.Point(98, 244);
			this.pBTN_IO_SHOW.Name = "pBTN_IO_SHOW";
			this.pBTN_IO_SHOW.Size = new System.Drawing.Size(62, 22);
			this.pBTN_IO_SHOW.TabIndex = 16;
			this.pBTN_IO_SHOW.Text = "金額統計";
			this.pBTN_IO_SHOW.Click += new System.EventHandler(this.pBTN_IO_SHOW_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.MenuItems.Add(this.pMENU_SHOW);
			this.menuItem3.MenuItems.Add(this.pMENU_Trans);
			this.menuItem3.MenuItems.Add(this.pMENU_ACC);
			this.menuItem3.MenuItems.Add(this.pmMenuType1);
			this.menuItem3.MenuItems.Add(this.pmMenuManageType2);
			this.menuItem3.MenuItems.Add(this.pMENU_SYS);
			this.menuItem3.MenuItems.Add(this.menuItem_Exit);
			this.menuItem3.Text = "選項";
			// 
			// pMENU_SYS
			// 
			this.pMENU_SYS.MenuItems.Add(this.pMENU_PWD);
			this.pMENU_SYS.MenuItems.Add(this.pMENU_REG);
			this.pMENU_SYS.MenuItems.Add(this.pMENU_About);
			this.pMENU_SYS.Text = "系統";
			// 
			// FormMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.pBTN_IO_SHOW);
			this.Controls.Add(this.pLIST_IO);
			this.Controls.Add(this.pLIST_ACC);
			this.Controls.Add(this.pCBOX_TYPE2);
			this.Controls.Add(this.pCBOX_TYPE1);
			this.Controls.Add(this.pCBOX_Date);
			this.Controls.Add(this.pCBOX_IO);
			this.Controls.Add(this.pTBOX_Amount);
			this.Controls.Add(this.pCBOX_Acc);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Menu = this.mainMenu;
			this.MinimizeBox = false;
			this.Name = "FormMain";
			this.Text = "eltaNia個人理財";
			this.Load += new System.EventHandler(this.FormMain_Load);
			this.ResumeLayout(false);

		}
		#endregion
		#region 主程式執行區
		/// <summary>
		/// Called once the form is shown, after the constructor has built the controls.
		/// </summary>
		private void FormMain_Load(object sender, System.EventArgs e)
		{
			// Builds all combos and lists first. FirstRun_OK is set only afterwards, so
			// TextChanged events fired while filling the combos do not trigger reloads.
			Cursor.Current=Cursors.WaitCursor;
			Cursor.Show();
			pmRunFirst();
			FirstRun_OK=true;
			Cursor.Current=Cursors.Default;
			if(RunRecordSpee)
			{
				RuntimeRecordon=false;
				MessageBox.Show(RuntimeRecord.ToString());
			}
		}
	
		/// <summary>
		/// Fills the combos with their "全部" (all) entries and the date labels, loads categories and
		/// accounts, builds the columns of both lists, and loads today's rows. STOPreNEW stays true
		/// the whole time and is cleared in finally, along with the registration check.
		/// </summary>
		private void pmRunFirst()
		{
			STOPreNEW=true;
			pCBOX_IO.Items.Add("全部");
			pCBOX_IO.Items.Add("收入");
			pCBOX_IO.Items.Add("支出");
			pCBOX_IO.Text="全部";
			foreach (string Item in pmComboBox_DataItems)
			{
				pCBOX_Date.Items.Add(Item);
			}
			pCBOX_Date.Text="今天";

			pCBOX_TYPE1.Items.Add("全部");
			pCBOX_TYPE1.Text="全部";
			pCBOX_TYPE2.Items.Add("全部");
			pCBOX_TYPE2.Text="全部";

			SqlCeConnection cnn = new SqlCeConnection(DBconnStr);
			SqlCeCommand cmd = cnn.CreateCommand();
			try
			{
				cnn.Open();
				SqlCeDataReader dr;
				//載入大分類
				cmd.CommandText = "SELECT amounttype FROM amounttype ;";
				dr = cmd.ExecuteReader();
				while (dr.Read())
				{
					pCBOX_TYPE1.Items.Add(dr["amounttype"].ToString());
				}

				//載入帳號
				pCBOX_Acc.Items.Add("全部");
				pCBOX_Acc.Text="全部";

				//設定帳號欄位
				pLIST_ACC.View = View.Details;
				pLIST_ACC.FullRowSelect=true ;	
				ColumnHeader ACC;
				ACC=new ColumnHeader();
				ACC.Text="帳號";
				ACC.Width=100;
				pLIST_ACC.Columns.Add (ACC);
				ColumnHeader ACCnum;
				ACCnum=new ColumnHeader();
				ACCnum.TextAlign=HorizontalAlignment.Right;
				ACCnum.Width=110;
				pLIST_ACC.Columns.Add (ACCnum);
				// Each account's balance is the sum of its signed rows from pmGetACCAmount. The
				// header of the second column shows the grand total, e.g. accounts at 1000 and
				// -200 give "餘額 800".
				int i=0;
				int total=0;
				cmd.CommandText = "SELECT account FROM account ;";
				dr = cmd.ExecuteReader();
				while (dr.Read())
				{
					pCBOX_Acc.Items.Add(dr["account"].ToString());
					ListViewItem accl;
					accl = new ListViewItem(dr["account"].ToString());
					i=pmGetACCAmount(dr["account"].ToString());
					accl.SubItems.Add (i.ToString());
					pLIST_ACC.Items.Add (accl);
					total+=i;
				}
				ACCnum.Text="餘額 "+total;

				//設定收支欄位
				pLIST_IO.View = View.Details;
				pLIST_IO.FullRowSelect=true ;	
				// Zero-width columns carry data the list does not show: column 0 is the row ID, 7
				// the full stored date, and 8 and 9 the main and sub category. pOPEN_IO and
				// pmCMENU_DEL read them by these indices, so the column order must stay fixed.
				ColumnHeader ID ;
				ID = new ColumnHeader();
				ID.Text = "ID";             
				ID.Width = 0;                 
				pLIST_IO.Columns.Add (ID); 
				ColumnHeader IDNO ;
				IDNO = new ColumnHeader();
				IDNO.Text = "No";             
				IDNO.Width = 20;                 
				pLIST_IO.Columns.Add (IDNO); 
				ColumnHeader Time;
				Time = new ColumnHeader();
				Time.Text = "日期";             
				Time.Width = 44;                 
				pLIST_IO.Columns.Add (Time); 
				ColumnHeader ITEM ;
				ITEM = new ColumnHeader();
				ITEM.Text = "項目";             
				ITEM.Width = 60;                 
				pLIST_IO.Columns.Add (ITEM); 
				ColumnHeader MEMO;
				MEMO = new ColumnHeader();
				MEMO.Text = "內容";             
				MEMO.Width = 50;                 
				pLIST_IO.Columns.Add (MEMO); 
				ColumnHeader amount ;
				amount = new ColumnHeader();
				amount.Text = "金額";             
				amount.TextAlign=HorizontalAlignment.Right;
				amount.Width = 55;                 
				pLIST_IO.Columns.Add (amount); 
				ColumnHeader AccName;
				AccName = new ColumnHeader();
				AccName.Text = "帳號";             
				AccName.Width = 40;                 
				pLIST_IO.Columns.Add (AccName); 
				ColumnHeader dBtime;
				dBtime = new ColumnHeader();
				dBtime.Text = "日期";             
				dBtime.Width = 0;                 
				pLIST_IO.Columns.Add (dBtime);
				ColumnHeader mainT;
				mainT = new ColumnHeader();
				mainT.Text = "大分類";             
				mainT.Width = 0;                 
				pLIST_IO.Columns.Add (mainT); 
				ColumnHeader chidT;
				chidT = new ColumnHeader();
				chidT.Text = "小分類";             
				chidT.Width = 0;                 
				pLIST_IO.Columns.Add (chidT); 

				//今天資料
				i=1;
				total=0;
				// Matches the default "今天" (today) date filter set above, so the first screen
				// agrees with the combos without calling pLIST_IOreNew.
				cmd.CommandText ="SELECT * FROM amount WHERE DATEDIFF (d, amount_date , GETDATE()) = 0 ORDER BY amount_date ;";
				dr = cmd.ExecuteReader();
				MaxIn=0;
				MaxOut=0;
				int money=0;
				string TimeText="";
				while (dr.Read())
				{
					money=  Convert.ToInt32(dr["amount"].ToString());
					ListViewItem ioItem;
					ioItem = new ListViewItem(dr["amount_ID"].ToString());
					ioItem.SubItems.Add (i.ToString());
					// Shows the time as hour:minute without padding, e.g. 9:05 becomes "9:5".
					TimeText=Convert.ToDateTime(dr["amount_date"].ToString()).Hour.ToString();
					TimeText+=":"+Convert.ToDateTime(dr["amount_date"].ToString()).Minute.ToString();
					ioItem.SubItems.Add (TimeText);
					ioItem.SubItems.Add (dr["amount_type"].ToString()+dr["amount_type2"].ToString());
					ioItem.SubItems.Add (dr["amount_memo"].ToString());
					ioItem.SubItems.Add (money.ToString() );
					ioItem.SubItems.Add (dr["amount_account"].ToString());
					ioItem.SubItems.Add(dr["amount_date"].ToString());
					ioItem.SubItems.Add(dr["amount_type"].ToString());
					ioItem.SubItems.Add(dr["amount_type2"].ToString());
					pLIST_IO.Items.Add (ioItem);
					i=i+1;
					total+=money;
					// Rows of the transfer category count toward the shown total but not toward
					// MaxIn or MaxOut.
					if(dr["amount_type"].ToString()!="轉帳")
					{
						if(money>0)
						{
							MaxIn+=money;
						}
						else
						{
							MaxOut+=money;
						}
					}
				}
				pTBOX_Amount.Text=total.ToString();
			}
			catch(SqlCeException ex)
			{
				MessageBox.Show(ex.Message);
			}
			finally
			{
				cnn.Close();
				STOPreNEW=false;
				pmREGRunChk();
			}
		}
		
		private void pmComboBox_PIO()
		{
			pCBOX_IO.Items.Add("全部");
			pCBOX_IO.Items.Add("收入");
			pCBOX_IO.Items.Add("支出");
			pCBOX_IO.Text="全部";
		}

		private void pmComboBox_Data()
		{
			foreach (string Item in pmComboBox_DataItems)
			{
				pCBOX_Date.Items.Add(Item);
			}
			pCBOX_Date.Text="今天";
		}

		private void pmComboBox_TYPE1()
		{
			pCBOX_TYPE1.Items.Add("全部");
			pCBOX_TYPE1.Text="全部";
		}
		
		private void pmComboBox_TYPE2()
		{
			pCBOX_TYPE2.Items.Add("全部");
			pCBOX_TYPE2.Text="全部";
		}

		private void pmComboBox_Acc()
		{
			pCBOX_Acc.Items.Add("全部");
			pCBOX_Acc.Text="全部";
		}

		/// <summary>
		/// Rebuilds the balance list from scratch. Clear removes the column headers too, so both
		/// are added again before the rows. The account combo is not touched.
		/// </summary>
		private void AccListReNew()
		{
			pLIST_ACC.Clear();
			SqlCeConnection cnn = new SqlCeConnection(DBconnStr);
			SqlCeCommand cmd = cnn.CreateCommand();
			try
			{
				cnn.Open();
				SqlCeDataReader dr;
				ColumnHeader ACC;
				ACC=new ColumnHeader();
				ACC.Text="帳號";
				ACC.Width=100;
				pLIST_ACC.Columns.Add (ACC);
				ColumnHeader ACCnum;
				ACCnum=new ColumnHeader();
				ACCnum.TextAlign=HorizontalAlignment.Right;
				ACCnum.Width=110;
				pLIST_ACC.Columns.Add (ACCnum);
				int i=0;
				int total=0;
				cmd.CommandText = "SELECT account FROM account ;";
				dr = cmd.ExecuteReader();
				while (dr.Read())
				{
					ListViewItem accl;
					accl = new ListViewItem(dr["account"].ToString());
					i=pmGetACCAmount(dr["account"].ToString());
					accl.SubItems.Add (i.ToString());
					pLIST_ACC.Items.Add (accl);
					total+=i;
				}
				ACCnum.Text="餘額 "+total;
			}
			catch(SqlCeException ex)
			{
				MessageBox.Show(ex.Message);
			}
			finally
			{
				cnn.Close();
			}
		}

		#endregion
		
		#region 常用subRun
		/// <summary>
		/// Returns the summed amount of one account, or 0 when it has no rows. It opens its own
		/// connection, so every call made while another reader is open uses a second connection.
		/// </summary>
		private int pmGetACCAmount(string acc)
		{
			int amt=0;
			SqlCeConnection cnn = new SqlCeConnection(DBconnStr);
			SqlCeCommand cmd = cnn.CreateCommand();
			cnn.Open();
			cmd.CommandText = "SELECT Sum(amount) AS amountMAX, amount.amount_account FROM amount GROUP BY amount_account HAVING amount_account = @acc;";
			cmd.Parameters.Add(new SqlCeParameter("@acc",acc));
			SqlCeDataReader dr = cmd.ExecuteReader();
			try
			{
				while (dr.Read())
				{
					amt= Convert.ToInt32(dr["amountMAX"].ToString());
				}
			}
			catch(SqlCeException ex)
			{
				MessageBox.Show(ex.Message);
			}
			finally
			{
				dr.Close();
				cnn.Close();
			}
			return amt;
		}
		#endregion

		#region Main Menus(Menu AND Check Box)
		private void pMENU_Exit_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}
		
		/// <summary>
		/// Offers every real account as both source and destination in the transfer dialog. After a
		/// change, the balances and the entry list are reloaded.
		/// </summary>
		private void pMENU_Trans_Click(object sender, System.EventArgs e)
		{
			FormTrans NFO=new FormTrans();
			NFO.DBconnStr=DBconnStr;
			string ds="";
			for(int q=0;q!=pCBOX_Acc.Items.Count;q++)
			{
				ds=pCBOX_Acc.Items[q].ToString();
				if(ds!="全部")
				{
					NFO.pCBOX_ACCOut.Items.Add(ds);
					NFO.pCBOX_ACCIn.Items.Add(ds);
				}
			}
			NFO.ShowDialog();
			if(NFO.onChange)
			{
				STOPreNEW=true;
				AccListReNew();
				STOPreNEW=false;
				pLIST_IOreNew();
			}
		}

		private void pMENU_New_Click(object sender, System.EventArgs e)
		{
			pOPEN_IO(1);
		}
		
		private void pMENU_About_Click(object sender, System.EventArgs e)
		{
			FormAbout fabout=new FormAbout();
			fabout.PLB_Version.Text+=pmVersion;
			fabout.ShowDialog();
		}

		/// <summary>
		/// Toggles between two layouts. The enlarged one hides the balance list and moves the
		/// filters to y=3 and the list to 27 with height 211. The normal one uses 90 and 114 with
		/// height 124. Both put the list's bottom edge at 238, clear of the controls at y=243.
		/// </summary>
		private void pMENU_SHOW_Click(object sender, System.EventArgs e)
		{
			int mm=3;
			int nm=90;
			if(ShowExten)
			{
				ShowExten=false;
				pCBOX_IO.Top=nm;
				pCBOX_Date.Top=nm;
				pCBOX_TYPE1.Top=nm;
				pCBOX_TYPE2.Top=nm;
				pLIST_IO.Top=114;
				pLIST_IO.Height=124;
				pLIST_ACC.Visible=true;
			}
			else
			{
				ShowExten=true;
				pLIST_ACC.Visible=false;
				pCBOX_IO.Top=mm;
				pCBOX_Date.Top=mm;
				pCBOX_TYPE1.Top=mm;
				pCBOX_TYPE2.Top=mm;
				pLIST_IO.Top=27;
				pLIST_IO.Height=211;
			}
		}

		/// <summary>
		/// When a password exists, FormPWD opens in change mode, and a confirmed result resets the
		/// stored password to "0", turning the login prompt off. With no password, a confirmed
		/// result stores the typed text. pmPWD is updated before the write, so memory changes even
		/// if the UPDATE fails.
		/// </summary>
		private void pMENU_PWD_Click(object sender, System.EventArgs e)
		{
			FormPWD fpwd=new FormPWD();
			if(pmPWD!="0")
			{
				fpwd.pmCHANGEType=true;
			}
			fpwd.pmDBPWD=pmPWD;
			fpwd.ShowDialog();
			if(fpwd.pmToDB)
			{
				
				SqlCeConnection cnn = new SqlCeConnection(DBconnStr);
				SqlCeCommand cmd = cnn.CreateCommand();
				string strSQL="";
				if(fpwd.pmCHANGEType)
				{
					strSQL="UPDATE APPsys Set APPLoginPWD='0'  Where APPsysID = 1;";
					pmPWD="0";
				}
				else
				{
					string pwd=fpwd.pTBOX_PWD.Text;
					strSQL="UPDATE APPsys Set APPLoginPWD=@pwd  Where APPsysID = 1;";
					cmd.Parameters.Add(new SqlCeParameter("@pwd",pwd));
					pmPWD=pwd;
				}
				cmd.CommandText =strSQL;
				try
				{
					cnn.Open();
					cmd.ExecuteNonQuery();
				}
				catch(SqlCeException ex)
				{
					MessageBox.Show(ex.Message);
				}
				finally
				{
					cnn.Close();
				}
			}
		}

		private void pMENU_REG_Click(object sender, System.EventArgs e)
		{
			pmOPEN_RegFORM(false);
		}
		/// <summary>
		/// Passes the current account names to FormACC. After a change, the account combo is
		/// rebuilt from the database, then the balances and entries are reloaded.
		/// </summary>
		private void pMENU_ACC_Click(object sender, System.EventArgs e)
		{
			FormACC NFO=new FormACC();
			NFO.DBconnStr=DBconnStr;
			string ds="";
			for(int q=0;q!=pCBOX_Acc.Items.Count;q++)
			{
				ds=pCBOX_Acc.Items[q].ToString();
				if(ds!="全部")
				{
					NFO.pLIST_ACC.Items.Add(ds);
				}
			}
			NFO.ShowDialog();
			if(NFO.onChange)
			{
				STOPreNEW=true;
				// Clearing FirstRun_OK stops pCBOX_Acc_TextChanged from reloading while the combo
				// is refilled and its text set to the first account.
				FirstRun_OK=false;
				pCBOX_AccRenew();
				FirstRun_OK=true;
				AccListReNew();
				STOPreNEW=false;
				pLIST_IOreNew();
			}
		}
		
		/// <summary>
		/// Refills the account combo with only the accounts from the table, without a "全部" entry,
		/// and selects the first one. With no accounts the combo is left empty.
		/// </summary>
		private void pCBOX_AccRenew()
		{
			pCBOX_Acc.Items.Clear();
			SqlCeConnection cnn = new SqlCeConnection(DBconnStr);
			SqlCeCommand cmd = cnn.CreateCommand();
			
			try
			{
				cnn.Open();
				
				//載入帳號
				cmd.CommandText = "SELECT account FROM account ;";
				SqlCeDataReader dr;
				dr = cmd.ExecuteReader();
				bool FirstRun=true;
				String acc="";
				while (dr.Read())
				{
					acc=dr["account"].ToString();
					pCBOX_Acc.Items.Add(acc);
					if(FirstRun)
					{
						pCBOX_Acc.Text=acc;
						FirstRun=false;
					}
				}
				
			}
			catch(SqlCeException ex)
			{
				MessageBox.Show(ex.Message);
			}
			finally
			{
				cnn.Close();
			}
		}
		#endregion

		#region 修改與刪除
		/// <summary>
		/// Deletes the selected entry by the ID in its hidden first column after a Yes answer. The
		/// lists are refreshed and success is reported only when the delete ran without a
		/// SqlCeException.
		/// </summary>
		private void pmCMENU_DEL_Click(object sender, System.EventArgs e)
		{
			if(pLIST_IO.SelectedIndices.Count==0)
				return;
			string sMsg,sTitle;	
			sMsg="您確定要刪除此筆收支紀錄嗎？";
			sTitle="刪除通知";
			System.Windows.Forms.MessageBoxButtons oButtons = System.Windows.Forms.MessageBoxButtons.YesNo;
			System.Windows.Forms.DialogResult oButtons2;
			oButtons2 = MessageBox.Show(sMsg, sTitle, oButtons, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			if(oButtons2== System.Windows.Forms.DialogResult.Yes) 
			{
				int ID=Convert.ToInt32 ( pLIST_IO.Items[pLIST_IO.SelectedIndices[0]].SubItems[0].Text);
				if(ID>0)
				{
					bool deleted=false;
					SqlCeConnection cnn = new SqlCeConnection(DBconnStr);
					try
					{
						cnn.Open();
						SqlCeCommand cmd = cnn.CreateCommand();
						cmd.CommandText = "Delete From amount Where amount_ID ="+pLIST_IO.Items[pLIST_IO.SelectedIndices[0]].SubItems[0].Text;
						cmd.ExecuteNonQuery();
						deleted=true;
					}
					catch(SqlCeException ex)
					{
						MessageBox.Show(ex.Message);
					}
					finally
					{
						cnn.Close();
					}
					if(deleted)
					{
						STOPreNEW=true;
						AccListReNew();
						STOPreNEW=false;
						pLIST_IOreNew();
						MessageBox.Show("資料刪除完成");
					}
				}
			}
		}

		private void pLIST_IOreNew()
		{
			if(!STOPreNEW&&FirstRun_OK)
			{
				Cursor.Current=Cursors.WaitCursor;
				Cursor.Show();
				SqlCeConnection cnn = new SqlCeConnection(DBconnStr);
				SqlCeCommand cmd = cnn.CreateCommand();
				SqlCeDataReader dr;
				int i=1;
				int total=0;
				//處理時間
				string strSQL="SELECT * FROM amount ";
				string TimeText="";
				// Chooses how the time column is written: 0 gives hour:minute for single-day
				// filters, 1 adds the day of month for filters up to one month, and 2 adds
				// month/day for three months or longer. It stays 0 when the date filter is "全部".
				int ChkTime=0;
				if(pCBOX_Date.Text!="全部"||pCBOX_IO.Text!="全部"||pCBOX_TYPE1.Text!="全部"||pCBOX_Acc.Text!="全部")
				{
					strSQL+=" WHERE ";
					bool CHK=false;
					if(pCBOX_Date.Text!="全部")
					{
						switch(pCBOX_Date.Text)
						{
							case "今天":
								strSQL+= "DATEDIFF (d, amount_date , GETDATE()) = 0";
								ChkTime=0;
								break;
							case "昨天":
								strSQL+= "DATEDIFF (d, amount_date , GETDATE()) = 1";
								ChkTime=0;
								break;
							case "前天":
								strSQL+= "DATEDIFF (d, amount_date , GETDATE()) = 2";
								ChkTime=0;
								break;
							case "大前":
								strSQL+= "DATEDIFF (d, amount_date , GETDATE()) = 3";
								ChkTime=0;
								break;
							case "三天":
								strSQL+= "DATEDIFF (d, amount_date , GETDATE()) < 3";
								ChkTime=1;
								break;
							case "本週":
								strSQL+= "DATEDIFF (wk, amount_date , GETDATE()) = 0";
								ChkTime=1;
								break;
							case "上週":
								strSQL+= "DATEDIFF (wk, amount_date , GETDATE()) = 1";
								ChkTime=1;
								break;
							case "本月":
								strSQL+= "DATEDIFF (m, amount_date , GETDATE()) = 0";
								ChkTime=1;
								break;
							case "上月":
								strSQL+= "DATEDIFF (m, amount_date , GETDATE()) = 1";
								ChkTime=1;
								break;
							case "前月":
								strSQL+= "DATEDIFF (m, amount_date , GETDATE()) = 2";
								ChkTime=1;
								break;
							case "三月":
								strSQL+= "DATEDIFF (m, amount_date , GETDATE()) < 3";
								ChkTime=2;
								break;
							case "本季":
								strSQL+= "DATEDIFF (q, amount_date , GETDATE()) =0";
								ChkTime=2;
								break;
							case "上季":
								strSQL+= "DATEDIFF (q, amount_date , GETDATE()) =1";
								ChkTime=2;
								break;
							case "本年":
								strSQL+= "DATEDIFF (yy, amount_date , GETDATE()) = 0";
								ChkTime=2;
								break;
							case "去年":
								strSQL+= "DATEDIFF (yy, amount_date , GETDATE()) = 1";
								ChkTime=2;
								break;
							case "前年":
								strSQL+= "DATEDIFF (yy, amount_date , GETDATE()) = 2";
								ChkTime=2;
								break;
							default:
								strSQL+= "DATEDIFF (d, amount_date , GETDATE()) = 0";
								break;

						}
						CHK=true;
					}
					if(pCBOX_IO.Text!="全部")
					{
						if(CHK)
						{
							strSQL+=" AND ";
						}
						CHK=true;
						// Income and spending are told apart only by the sign of the amount; a row
						// of exactly 0 matches neither.
						if(pCBOX_IO.Text=="收入")
						{
							strSQL+=" amount > 0 ";
						}
						else
						{
							strSQL+=" amount < 0 ";
						}
					}
					if(pCBOX_TYPE1.Text!="全部")
					{
						if(CHK)
						{
							strSQL+=" AND ";
						}
						CHK=true;
						strSQL+=" amount_type = @type1";
						cmd.Parameters.Add(new SqlCeParameter("@type1",pCBOX_TYPE1.Text));
					}
					if(pCBOX_TYPE2.Text!="全部")
					{
						if(CHK)
						{
							strSQL+=" AND ";
						}
						CHK=true;
						strSQL+=" amount_type2 = @type2";
						cmd.Parameters.Add(new SqlCeParameter("@type2",pCBOX_TYPE2.Text));
					}
					// This is the last condition, so CHK is not needed after it.
					if(pCBOX_Acc.Text!="全部")
					{
						if(CHK)
						{
							strSQL+=" AND ";
						}
						strSQL+=" amount_account = @acc";
						cmd.Parameters.Add(new SqlCeParameter("@acc",pCBOX_Acc.Text));
					}
				}
				//排列條件加入
				strSQL+=" ORDER BY amount_date ;";
				try
				{
					cnn.Open();
					pLIST_IO.Items.Clear();
					cmd.CommandText =strSQL;
					dr = cmd.ExecuteReader();
					MaxIn=0;
					MaxOut=0;
					int money=0;
					while (dr.Read())
					{
						switch(ChkTime)
						{
							case 0:
								TimeText=Convert.ToDateTime(dr["amount_date"].ToString()).Hour.ToString();
								TimeText+=":"+Convert.ToDateTime(dr["amount_date"].ToString()).Minute.ToString();
								break;
							case 1:
								TimeText=Convert.ToDateTime(dr["amount_date"].ToString()).Day.ToString();
								TimeText+=" "+Convert.ToDateTime(dr["amount_date"].ToString()).Hour.ToString();
								TimeText+=":"+Convert.ToDateTime(dr["amount_date"].ToString()).Minute.ToString();
								break;
							case 2:
								TimeText=Convert.ToDateTime(dr["amount_date"].ToString()).Month.ToString();
								TimeText+="/"+Convert.ToDateTime(dr["amount_date"].ToString()).Day.ToString();
								TimeText+=" "+Convert.ToDateTime(dr["amount_date"].ToString()).Hour.ToString();
								TimeText+=":"+Convert.ToDateTime(dr["amount_date"].ToString()).Minute.ToString();
								break;
							case 3:
								TimeText=Convert.ToDateTime(dr["amount_date"].ToString()).Year.ToString();
								TimeText+="/"+Convert.ToDateTime(dr["amount_date"].ToString()).Month.ToString();
								TimeText+="/"+Convert.ToDateTime(dr["amount_date"].ToString()).Day.ToString();
								TimeText+=" "+Convert.ToDateTime(dr["amount_date"].ToString()).Hour.ToString();
								TimeText+=":"+Convert.ToDateTime(dr["amount_date"].ToString()).Minute.ToString();
								break;
							default:
								TimeText=Convert.ToDateTime(dr["amount_date"].ToString()).Day.ToString();
								TimeText+=" "+Convert.ToDateTime(dr["amount_date"].ToString()).Hour.ToString();
								TimeText+=":"+Convert.ToDateTime(dr["amount_date"].ToString()).Minute.ToString();
								break;
						}
						
						ListViewItem ioItem;
						ioItem = new ListViewItem(dr["amount_ID"].ToString());
						ioItem.SubItems.Add (i.ToString());
						ioItem.SubItems.Add (TimeText);
						ioItem.SubItems.Add (dr["amount_type"].ToString()+dr["amount_type2"].ToString());
						ioItem.SubItems.Add (dr["amount_memo"].ToString());
						money=  Convert.ToInt32(dr["amount"].ToString());
						ioItem.SubItems.Add (money.ToString() );
						ioItem.SubItems.Add (dr["amount_account"].ToString());
						ioItem.SubItems.Add(dr["amount_date"].ToString());
						ioItem.SubItems.Add(dr["amount_type"].ToString());
						ioItem.SubItems.Add(dr["amount_type2"].ToString());
						pLIST_IO.Items.Add (ioItem);
						i=i+1;
						total+=money;
						if(dr["amount_type"].ToString()!="轉帳")
						{
							if(money>0)
							{
								MaxIn+=money;
							}
							else
							{
								MaxOut+=money;
							}
						}
					}
					pTBOX_Amount.Text=total.ToString();
					dr.Close();
				}
				catch(SqlCeException ex)
				{
					MessageBox.Show(ex.Message);
				}
				finally
				{
					cnn.Close();
					Cursor.Current=Cursors.Default;
				}
				// i starts at 1 and increases once per row, so 100 rows make it 101 and open the
				// registration dialog in its required mode.
				if(!pmREGED&&i>100)
				{
					Cursor.Current=Cursors.Default;
					MessageBox.Show("本產品尚未註冊，只能查詢100筆資料，請按確定後註冊或於該畫面關閉程式。");
					pmOPEN_RegFORM(true);
				}
			}
		}

		private void pmCMENU_EDIT_Click(object sender, System.EventArgs e)
		{
			if(pLIST_IO.SelectedIndices.Count==0)
				return;
			pOPEN_IO(2);
		}
		/// <summary>
		/// Opens FormIO with type 1 for a new entry or 2 to edit the selected one. Each combo is
		/// prefilled with its first real item. In edit mode the account, categories, memo, amount,
		/// date and ID come from the selected row's columns instead.
		/// </summary>
		private void pOPEN_IO(int OpenTypeID)
		{
			Cursor.Current=Cursors.WaitCursor;
			Cursor.Show();
			FormIO NFO=new FormIO();
			NFO.DBconnStr=DBconnStr;
			NFO.onChangeType=OpenTypeID;
			string ds="";
			string DefaultText="";
			int found=0;
			for(int q=0;q!=pCBOX_Acc.Items.Count;q++)
			{
				ds=pCBOX_Acc.Items[q].ToString();
				if(ds!="全部")
				{
					NFO.pCBOX_ACC.Items.Add(ds);
					// found turns non-zero after the first real item, so DefaultText keeps the
					// first item, not the last.
					if(found==0)
					{
						DefaultText=ds;
					}
					found=3;
				}
			}
			if(OpenTypeID==2)
			{
				DefaultText=pLIST_IO.Items[pLIST_IO.SelectedIndices[0]].SubItems[6].Text;
			}
			NFO.pCBOX_ACC.Text=DefaultText;
			found=0;
			for(int q=0;q!=pCBOX_TYPE1.Items.Count;q++)
			{
				ds=pCBOX_TYPE1.Items[q].ToString();
				if(ds!="全部")
				{
					NFO.pCBOX_TYPE1.Items.Add(ds);
					if(found==0)
					{
						DefaultText=ds;
					}
					found=3;
				}
			}
			if(OpenTypeID==2)
			{
				DefaultText=pLIST_IO.Items[pLIST_IO.SelectedIndices[0]].SubItems[8].Text;
			}
			NFO.pCBOX_TYPE1.Text=DefaultText;
			if(OpenTypeID==2)
			{
				NFO.pCBOX_TYPE2.Text=pLIST_IO.Items[pLIST_IO.SelectedIndices[0]].SubItems[9].Text;
				NFO.pTBOX_MEMO.Text=pLIST_IO.Items[pLIST_IO.SelectedIndices[0]].SubItems[4].Text;
				// The dialog takes a positive amount plus an income or spending choice. A positive
				// stored value means income; anything else is negated and marked as spending, so 0
				// opens as spending.
				int money=Convert.ToInt32( pLIST_IO.Items[pLIST_IO.SelectedIndices[0]].SubItems[5].Text);
				if(money>0)
				{
					NFO.IOamount=money;
					NFO.pCBOX_IO.Text="收入";
				}
				else
				{
					money*=-1;
					NFO.IOamount=money;
					NFO.pCBOX_IO.Text="支出";
				}
				NFO.pCBOX_TIME.Value=Convert.ToDateTime(pLIST_IO.Items[pLIST_IO.SelectedIndices[0]].SubItems[7].Text);
				NFO.EditID=Convert.ToInt32 ( pLIST_IO.Items[pLIST_IO.SelectedIndices[0]].SubItems[0].Text);
			}
			Cursor.Current=Cursors.Default;
			NFO.ShowDialog();
			if(NFO.onChange)
			{
				STOPreNEW=true;
				AccListReNew();
				STOPreNEW=false;
				pLIST_IOreNew();
			}
		}
		#endregion

		#region 動態化處理

		private void pCBOX_IO_TextChanged(object sender, System.EventArgs e)
		{
			if(FirstRun_OK)
			{
				pLIST_IOreNew();
			}
		}

		private void pCBOX_Date_TextChanged(object sender, System.EventArgs e)
		{
			if(FirstRun_OK)
			{
				pLIST_IOreNew();
			}
		}
		
		/// <summary>
		/// Setting TypeRun_OK and STOPreNEW first keeps the sub-category reset from reloading the
		/// list. The list is then reloaded once with both combos settled. When FirstRun_OK is
		/// false, STOPreNEW is left set, which is what pmRunFirst already expects.
		/// </summary>
		private void pCBOX_TYPE1_TextChanged(object sender, System.EventArgs e)
		{
			TypeRun_OK=false;
			STOPreNEW=true;
			if(FirstRun_OK)
			{
				if(pCBOX_TYPE1.Text=="全部")
				{
					pCBOX_TYPE2.Items.Clear();
					pCBOX_TYPE2.Items.Add("全部");
					pCBOX_TYPE2.Text="全部";
				}
				else
				{
					pCBOX_TYPE2reset();
				}
				STOPreNEW=false;
				pLIST_IOreNew();
			}
			TypeRun_OK=true;
		}

		private void pCBOX_TYPE2_TextChanged(object sender, System.EventArgs e)
		{
			if(TypeRun_OK&&FirstRun_OK)
			{
				pLIST_IOreNew();
			}
		}
		private void pCBOX_Acc_TextChanged(object sender, System.EventArgs e)
		{
			if(FirstRun_OK)
			{
				pLIST_IOreNew();
			}
		}

		/// <summary>
		/// Fills the sub-category combo with "全部" plus the sub-categories of the chosen main
		/// category, sorted by name.
		/// </summary>
		private void pCBOX_TYPE2reset()
		{
			pCBOX_TYPE2.Items.Clear();
			SqlCeConnection cnn = new SqlCeConnection(DBconnStr);
			SqlCeCommand cmd = cnn.CreateCommand();
			pCBOX_TYPE2.Items.Add("全部");
			pCBOX_TYPE2.Text="全部";
			try
			{
				cnn.Open();
				SqlCeDataReader dr;
				string SQLSTR="SELECT DISTINCT amounttype2 FROM amounttype2 WHERE amounttype = @type1 ORDER BY amounttype2 ;";
				cmd.CommandText = SQLSTR;
				cmd.Parameters.Add(new SqlCeParameter("@type1",pCBOX_TYPE1.Text));
				dr=cmd.ExecuteReader();
				while (dr.Read())
					{
					pCBOX_TYPE2.Items.Add(dr["amounttype2"].ToString());
					}
				dr.Close();
			}
			catch(SqlCeException ex)
			{
				MessageBox.Show(ex.Message);
			}
			finally
			{
				cnn.Close();
			}
		}
		#endregion
		
		/// <summary>
		/// Shows the income, spending and net sums of the rows last loaded, without transfers. For
		/// income 500 and spending -120, the net shown is 380.
		/// </summary>
		private void pBTN_IO_SHOW_Click(object sender, System.EventArgs e)
		{
			int total=MaxIn+MaxOut;
			string sMsg,sTitle;	
			sMsg="以您查詢條件之金額統計";
			sMsg+="\n(轉帳金額不列入計算)\n\n";
			sMsg+="\n總收入："+MaxIn.ToString();
			sMsg+="\n總支入："+MaxOut.ToString();
			sMsg+="\n-------------------------";
			sMsg+="\n總金額："+total.ToString();
			sTitle="金額之查詢統計";
			System.Windows.Forms.MessageBoxButtons oButtons = System.Windows.Forms.MessageBoxButtons.OK;
			MessageBox.Show(sMsg, sTitle, oButtons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
		}

		/// <summary>
		/// Shows the device ID prefixed with "PM" and the version, and hands the dialog the
		/// expected code. On success that code is saved into APPsys.APPName, where the next startup
		/// reads it back as pmREGID_DB. NeedREG marks the call made by the row limit.
		/// </summary>
		private void pmOPEN_RegFORM(bool NeedREG)
		{
			FormREG Rg=new FormREG();
			Rg.pTBOX_PDAID.Text="PM" + pmVersion + "-" +pmDeviceID;
			Rg.SNCHK=pmREGID;
			if(NeedREG)
			{
				Rg.NeedREG=true;
			}
			Rg.ShowDialog();
			if (Rg.RegOK) 
			{
				SqlCeConnection cnn = new SqlCeConnection(DBconnStr);
				try
				{
					cnn.Open();
					SqlCeCommand cmd = cnn.CreateCommand();
					cmd.CommandText = "UPDATE APPsys Set APPName=@regid Where APPsysID = 1";
					cmd.Parameters.Add(new SqlCeParameter("@regid",pmREGID));
					cmd.ExecuteNonQuery();
				}
				catch(SqlCeException ex)
				{
					MessageBox.Show(ex.Message);
				}
				finally
				{
					cnn.Close();
				}
				pmREGED=true;
				pMENU_REG.Checked=true;
				pMENU_REG.Enabled=false;
				MessageBox.Show("註冊手續完成\n非常感謝您\n\n如有使用上任何問題請來信告知","註冊完成");
			}
		}

		/// <summary>
		/// Offers the current main categories to FormTYPE1. After a change, the category combo is
		/// rebuilt before the balances and entries are reloaded.
		/// </summary>
		private void pmMenuType1_Click(object sender, System.EventArgs e)
		{
			FormTYPE1 NFO=new FormTYPE1();
			NFO.DBconnStr=DBconnStr;
			string ds="";
			for(int q=0;q!=pCBOX_TYPE1.Items.Count;q++)
			{
				ds=pCBOX_TYPE1.Items[q].ToString();
				if(ds!="全部")
				{
					NFO.pmCoboxTYPE1.Items.Add(ds);
				}
			}
			NFO.ShowDialog();
			if(NFO.onChange)
			{
				STOPreNEW=true;
				pmCoboxType1ReNew();
				AccListReNew();
				STOPreNEW=false;
				pLIST_IOreNew();
			}
		}

		/// <summary>
		/// Rebuilds the main-category combo with "全部" first and selected, then every category from
		/// the table.
		/// </summary>
		private void pmCoboxType1ReNew()
		{
			pCBOX_TYPE1.Items.Clear();
			pCBOX_TYPE1.Items.Add("全部");
			pCBOX_TYPE1.Text="全部";
			SqlCeConnection cnn = new SqlCeConnection(DBconnStr);
			SqlCeCommand cmd = cnn.CreateCommand();
			try
			{
				cnn.Open();
				//載入大分類
				cmd.CommandText = "SELECT amounttype FROM amounttype ;";
				SqlCeDataReader dr;
				dr = cmd.ExecuteReader();
				while (dr.Read())
				{
					pCBOX_TYPE1.Items.Add(dr["amounttype"].ToString());
				}
			}
			catch(SqlCeException ex)
			{
				MessageBox.Show(ex.Message);
			}
			finally
			{
				cnn.Close();
			}
		}

		/// <summary>
		/// Shows the main categories in FormTYPE2, where sub-categories are managed. After a change
		/// it reloads the same way as pmMenuType1_Click.
		/// </summary>
		private void pmMenuManageType2_Click(object sender, System.EventArgs e)
		{
			FormTYPE2 NFO=new FormTYPE2();
			NFO.DBconnStr=DBconnStr;
			string ds="";
			for(int q=0;q!=pCBOX_TYPE1.Items.Count;q++)
			{
				ds=pCBOX_TYPE1.Items[q].ToString();
				if(ds!="全部")
				{
					NFO.pmCoboxTYPE1.Items.Add(ds);
				}
			}
			NFO.ShowDialog();

			if(NFO.onChange)
			{
				STOPreNEW=true;
				pmCoboxType1ReNew();
				AccListReNew();
				STOPreNEW=false;
				pLIST_IOreNew();
			}

		}
		#endregion
	}
}
