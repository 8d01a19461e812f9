/*
 * Starts the application against a fresh database and checks the screens seen around startup.
 * StartTests covers building the database on the first start and reusing it on later ones.
 * ScreenTests covers the startup password, registration and the about box. Each test answers its
 * dialogs through App.Answer and then reads back messages and controls.
 */
using System;
using System.IO;
using System.Windows.Forms;
using eltaNia;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstStartBuildsTheDatabaseAndLaterStartsUseIt()
	{
		App.UI(() =>
		{
			FormMain main = App.Start();
			Assert.True(File.Exists(App.DB));
			// Only the first start shows these two messages; the later start below expects none.
			Assert.Equal(new[] { "您第一次執行或找不到系統資料庫，系統將自動為您建置。", "系統已完成資料庫及範例資料建置。\n\n感謝您使用本產品。" }, App.Messages);
			Assert.Equal("錢包 1000|餘額 1000", App.Balances(main));
			Assert.Equal("結算錢包金額 1000", App.Listed(main));
			main.Close();

			main = App.Start(false);
			Assert.Empty(App.Messages);
			Assert.Equal("錢包 1000|餘額 1000", App.Balances(main));
			App.Done();
			main.Close();
		});
	}
}

public class ScreenTests
{
	/// <summary>
	/// Builds a dialog answer that types text into the named text box and then presses the named
	/// button.
	/// </summary>
	static Action<Form> Type(string field, string text, string button)
	{
		return f =>
		{
			App.Get<TextBox>(f, field).Text = text;
			App.Press(f, button);
		};
	}

	[Fact]
	public void StartupPasswordRefusesAWrongOneAndOpensOnTheRightOne()
	{
		App.UI(() =>
		{
			App.Start().Close();
			// The password is stored straight into APPsys so the next start must ask for it.
			App.Sql("UPDATE APPsys Set APPLoginPWD=@p0 Where APPsysID = 1", "secret");

			// The wrong case is refused with an OK to dismiss, and the exit menu then leaves the
			// password form.
			App.Answer(Type("pTBOX_PWD", "Secret", "pBTN_OK"), App.Click("OK"), f => App.Get<MenuItem>(f, "pMENU_EXIT").PerformClick());
			FormMain refused = App.Start(false);
			Assert.Equal(new[] { "密碼錯誤" }, App.Messages);
			// A refused password leaves the main form empty.
			Assert.Empty(refused.Controls);
			App.Done();

			string version = null;
			App.Answer(f => { version = App.Get<Label>(f, "LB_Version").Text; App.Get<TextBox>(f, "pTBOX_PWD").Text = "secret"; App.Press(f, "pBTN_OK"); });
			FormMain main = App.Start(false);
			Assert.EndsWith("1.6.0", version);
			Assert.Equal("錢包 1000|餘額 1000", App.Balances(main));
			App.Done();
			main.Close();
		});
	}

	[Fact]
	public void RegistrationShowsTheDeviceIdAndRefusesAWrongCode()
	{
		App.UI(() =>
		{
			FormMain main = App.Start();
			// Waits in 10 ms steps until the main form's pmREGID is non-empty, so the registration
			// form is opened only once that value is there.
			while (App.Get<string>(main, "pmREGID") == "")
				System.Threading.Thread.Sleep(10);
			string shown = null;
			App.Answer(f => { shown = App.Get<TextBox>(f, "pTBOX_PDAID").Text; Type("pTBOX_REGCODE", "pM1.6.0-000000000000", "pBTN_REG")(f); },
				App.Click("OK"), f => App.Get<MenuItem>(f, "pMENU_CLOSE").PerformClick());
			App.Call(main, "pMENU_REG_Click");
			Assert.Equal("PM1.6.0-" + DeviceID(), shown);
			Assert.Equal(new[] { "註冊碼錯誤，請確認後再輸入。" }, App.Messages);
			// A wrong code leaves the registration menu unchecked and the main form open.
			Assert.False(App.Get<MenuItem>(main, "pMENU_REG").Checked);
			Assert.False(main.IsDisposed);
			App.Done();
			main.Close();
		});
	}

	/// <summary>What the HAL stand-in answers: the machine ID in two halves, as hex digits.</summary>
	static string DeviceID()
	{
		// Uses /etc/machine-id in upper case when present, else the machine name as hex bytes
		// without dashes, so "AB" gives "4142".
		string id = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim().ToUpperInvariant() : BitConverter.ToString(System.Text.Encoding.ASCII.GetBytes(Environment.MachineName)).Replace("-", "");
		// The split point is length / 4 * 2 in integer arithmetic: length 32 splits after 16
		// characters, length 4 after 2 ("41-42"), and length 10 after 4.
		return id.Substring(0, id.Length / 4 * 2) + "-" + id.Substring(id.Length / 4 * 2);
	}

	[Fact]
	public void AboutShowsTheVersion()
	{
		App.UI(() =>
		{
			FormMain main = App.Start();
			string version = null;
			App.Answer(f => { version = App.Get<Label>(f, "PLB_Version").Text; App.Get<MenuItem>(f, "pMENU_CLOSE").PerformClick(); });
			App.Call(main, "pMENU_About_Click");
			Assert.EndsWith("1.6.0", version);
			App.Done();
			main.Close();
		});
	}
}
