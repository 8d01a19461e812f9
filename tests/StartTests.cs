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
		FormMain main = App.Start();
		Assert.True(File.Exists(App.DB));
		Assert.Equal(new[] { "您第一次執行或找不到系統資料庫，系統將自動為您建置。", "系統已完成資料庫及範例資料建置。\n\n感謝您使用本產品。" }, App.Messages);
		Assert.Equal("錢包 1000|餘額 1000", App.Balances(main));
		Assert.Equal("結算錢包金額 1000", App.Listed(main));
		main.Close();

		main = App.Start(false);
		Assert.Empty(App.Messages);
		Assert.Equal("錢包 1000|餘額 1000", App.Balances(main));
		App.Done();
		main.Close();
	}
}
