/*
 * Drives the main window as a user would and checks what it lists, totals and stores. Each test
 * runs on App's single UI thread and starts on a new database, where the tests expect one opening
 * row of 1000 in 錢包. Rows are added straight into the database, and answers are queued with
 * App.Answer before the call that opens a dialog or box, because that call blocks until the
 * answers close it. Results are read from private controls and from the database, and App.Done
 * checks that no answer was left over and no unexpected box came up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using eltaNia;
using Xunit;

public class MainWindowTests
{
	/// <summary>
	/// Shorthand for App.Get, which reaches a control by its private field name.
	/// </summary>
	static T C<T>(object f, string name) { return App.Get<T>(f, name); }

	/// <summary>Picks a main category as the user does: the box gets the focus, then the text.</summary>
	static void Pick(ComboBox box, string text)
	{
		box.Focus();
		box.Text = text;
	}

	/// <summary>
	/// One line per row in insertion order, fields joined with '/'. An empty memo shows as two
	/// slashes, as in 收入/公司薪資/錢包//3000.
	/// </summary>
	const string Entries = "select amount_type || '/' || amount_type2 || '/' || amount_account || '/' || amount_memo || '/' || amount as r from amount order by amount_ID";

	[Fact]
	public void AddEntries()
	{
		App.UI(() =>
		{
			FormMain main = App.Start();
			// Yesterday's row gives the note list its one earlier memo, which the test checks
			// after 餐飲/晚餐 is chosen.
			App.Entry("餐飲", "晚餐", "錢包", -80, DateTime.Now.AddDays(-1), "便當");
			string[] opened = null, notes = null;
			string typed = null, cleared = null;
			// The steps are taken in order: the entry form, OK for the box that the typed 'x'
			// raises, Yes for the box shown after saving, the reopened form for the income entry,
			// and No to stop.
			App.Answer(f =>
			{
				opened = new[] { C<ComboBox>(f, "pCBOX_ACC").Text, C<ComboBox>(f, "pCBOX_TYPE1").Text, C<ComboBox>(f, "pCBOX_IO").Text, C<MenuItem>(f, "menu_Run").Text };
				App.Press(f, "pBTN_NOW");
				Pick(C<ComboBox>(f, "pCBOX_TYPE1"), "餐飲");
				C<ComboBox>(f, "pCBOX_TYPE2").Text = "晚餐";
				notes = C<ComboBox>(f, "pCBOX_INPUT").Items.Cast<string>().ToArray();
				C<TextBox>(f, "pTBOX_MEMO").Text = "午飯";
				C<ComboBox>(f, "pCBOX_INPUT").Text = "便當";
				// Keypad presses build 250: 2, 25, 250, then back to 25, then 250.
				App.Press(f, "BTN_2", "BTN_5", "BTN_0", "Btn_Bk", "BTN_0");
				App.Type(C<TextBox>(f, "pTBOX_AMONT"), "x");
				typed = C<TextBox>(f, "pTBOX_AMONT").Text;
				C<MenuItem>(f, "menu_Run").PerformClick();
			}, App.Click("OK"), App.Click("Yes"), f =>
			{
				// Read before anything is typed, to show that the form came back with amount 0 and
				// an empty memo.
				cleared = C<TextBox>(f, "pTBOX_AMONT").Text + "/" + C<TextBox>(f, "pTBOX_MEMO").Text;
				C<ComboBox>(f, "pCBOX_IO").Text = "收入";
				Pick(C<ComboBox>(f, "pCBOX_TYPE1"), "收入");
				App.Type(C<TextBox>(f, "pTBOX_AMONT"), "3000");
				C<MenuItem>(f, "menu_Run").PerformClick();
			}, App.Click("No"));
			App.Call(main, "pMENU_New_Click");
			App.Done();
			Assert.Equal(new[] { "錢包", "餐飲", "支出", "新增" }, opened);
			Assert.Equal(new[] { "便當" }, notes);
			Assert.Equal("250", typed);
			Assert.Equal("您輸入了非數字的字元，金額將回復原值", App.Messages[0]);
			Assert.Equal("0/", cleared);
			// The stored memo joins the memo box and the picked note (午飯 + 便當). The income row
			// gets subcategory 公司薪資 although none was chosen.
			Assert.Equal(new[] { "結算/初始金額/錢包/結算錢包金額/1000", "餐飲/晚餐/錢包/便當/-80", "餐飲/晚餐/錢包/午飯便當/-250", "收入/公司薪資/錢包//3000" }, App.Rows(Entries));
			// Compared sorted, so the result doesn't hang on the order of rows saved moments
			// apart. Yesterday's row is not in the default date range.
			Assert.Equal(new[] { " 3000", "午飯便當 -250", "結算錢包金額 1000" }, App.Listed(main).Split(';').OrderBy(x => x));
			// 1000 - 80 - 250 + 3000 = 3670, so the balance counts yesterday's row even though the
			// list leaves it out.
			Assert.Equal("錢包 3670|餘額 3670", App.Balances(main));
			main.Close();
		});
	}

	static void Select(FormMain main, string memo)
	{
		foreach (ListViewItem item in C<ListView>(main, "pLIST_IO").Items)
			item.Selected = item.SubItems[4].Text == memo;
	}

	[Fact]
	public void EditEntryOpensWithItsValuesAndUpdatesIt()
	{
		App.UI(() =>
		{
			FormMain main = App.Start();
			App.Entry("餐飲", "晚餐", "錢包", -120, DateTime.Today.AddHours(8).AddMinutes(15), "拉麵");
			// With 全部 the 08:15 row is listed whatever the time is now.
			C<ComboBox>(main, "pCBOX_Date").Text = "全部";
			Select(main, "拉麵");
			string opened = null;
			App.Answer(f =>
			{
				opened = string.Join(",", C<ComboBox>(f, "pCBOX_ACC").Text, C<ComboBox>(f, "pCBOX_TYPE1").Text, C<ComboBox>(f, "pCBOX_TYPE2").Text, C<TextBox>(f, "pTBOX_MEMO").Text,
					C<ComboBox>(f, "pCBOX_IO").Text, C<TextBox>(f, "pTBOX_AMONT").Text, C<DateTimePicker>(f, "pCBOX_TIME").Value.ToString("HH:mm"), C<MenuItem>(f, "menu_Run").Text);
				// btn_ce clears 120, then the keypad enters 150.
				App.Press(f, "btn_ce", "BTN_1", "BTN_5", "BTN_0");
				C<MenuItem>(f, "menu_Run").PerformClick();
			}, App.Click("OK"));
			App.Call(main, "pmCMENU_EDIT_Click");
			App.Done();
			Assert.Equal("錢包,餐飲,晚餐,拉麵,支出,120,08:15,修改", opened);
			Assert.Equal(new[] { "更新作業完成。" }, App.Messages);
			// The row keeps ID 2 and its memo while the amount changes, so editing updates the row
			// rather than adding one.
			Assert.Equal(new[] { "1/1000/結算錢包金額", "2/-150/拉麵" }, App.Rows("select amount_ID || '/' || amount || '/' || amount_memo as r from amount order by amount_ID"));
			Assert.Equal(DateTime.Today.AddHours(8).AddMinutes(15), Convert.ToDateTime(App.Rows("select amount_date as r from amount where amount_type2 = '晚餐'").Single()));
			Assert.Equal("錢包 850|餘額 850", App.Balances(main));
			main.Close();
		});
	}

	[Fact]
	public void DeleteEntryAsksFirst()
	{
		App.UI(() =>
		{
			FormMain main = App.Start();
			App.Entry("交通", "公車", "錢包", -15, DateTime.Now, "上班");
			C<ComboBox>(main, "pCBOX_Date").Text = "全部";
			Select(main, "上班");
			// No leaves the row in place. The second call, answered Yes and then OK, deletes it.
			App.Answer(App.Click("No"));
			App.Call(main, "pmCMENU_DEL_Click");
			Assert.Contains("上班 -15", App.Listed(main));
			App.Answer(App.Click("Yes"), App.Click("OK"));
			App.Call(main, "pmCMENU_DEL_Click");
			App.Done();
			// Answer clears Messages only when no steps are pending. The second batch therefore
			// records both of its boxes and nothing from the first.
			Assert.Equal(new[] { "您確定要刪除此筆收支紀錄嗎？", "資料刪除完成" }, App.Messages);
			Assert.Equal("結算錢包金額 1000", App.Listed(main));
			Assert.Equal("錢包 1000|餘額 1000", App.Balances(main));
			main.Close();
		});
	}

	/// <summary>
	/// Rows on chosen dates around today's boundaries, and what each date range must list, told
	/// by calendar ranges (weeks start on Sunday).
	/// </summary>
	[Fact]
	public void DateRangesListTheirRowsInDateOrder()
	{
		App.UI(() =>
		{
			FormMain main = App.Start();
			// quarter is the first day of the quarter's first month: month 5 gives (5 - 1) / 3 * 3
			// + 1 = 4.
			DateTime t = DateTime.Today, sunday = t.AddDays(-(int)t.DayOfWeek), month = new DateTime(t.Year, t.Month, 1), quarter = new DateTime(t.Year, (t.Month - 1) / 3 * 3 + 1, 1), year = new DateTime(t.Year, 1, 1);
			// Each row sits just inside or just outside one boundary: a minute before today, the
			// day before this week's Sunday, a minute before this month, quarter or year.
			var dates = new Dictionary<string, DateTime>
			{
				{ "昨晚", t.AddMinutes(-1) }, { "前天", t.AddDays(-2).AddHours(12) }, { "大前", t.AddDays(-3).AddHours(12) },
				{ "上週六", sunday.AddDays(-1).AddHours(9) }, { "上週日", sunday.AddDays(-7).AddHours(9) }, { "上上週", sunday.AddDays(-8).AddHours(9) },
				{ "上月底", month.AddMinutes(-1) }, { "前月", month.AddMonths(-2).AddHours(1) }, { "三月前", month.AddMonths(-3).AddHours(1) },
				{ "上季底", quarter.AddMinutes(-1) }, { "去年底", year.AddMinutes(-1) }, { "前年", year.AddYears(-2).AddHours(1) }, { "大前年", year.AddYears(-3).AddHours(1) },
			};
			foreach (var d in dates)
				App.Entry("餐飲", "早餐", "錢包", -1, d.Value, d.Key);
			// The opening row was written at Start, so it counts as dated now.
			dates["結算錢包金額"] = DateTime.Now;
			// 三天 means today and the two days before it. 去年 and 前年 go by calendar year.
			var ranges = new Dictionary<string, Func<DateTime, bool>>
			{
				{ "全部", d => true }, { "今天", d => d.Date == t }, { "昨天", d => d.Date == t.AddDays(-1) }, { "前天", d => d.Date == t.AddDays(-2) }, { "大前", d => d.Date == t.AddDays(-3) },
				{ "三天", d => d.Date > t.AddDays(-3) }, { "本週", d => d >= sunday }, { "上週", d => d >= sunday.AddDays(-7) && d < sunday },
				{ "本月", d => d >= month }, { "上月", d => d >= month.AddMonths(-1) && d < month }, { "前月", d => d >= month.AddMonths(-2) && d < month.AddMonths(-1) }, { "三月", d => d >= month.AddMonths(-2) },
				{ "本季", d => d >= quarter }, { "上季", d => d >= quarter.AddMonths(-3) && d < quarter },
				{ "本年", d => d >= year }, { "去年", d => d.Year == t.Year - 1 }, { "前年", d => d.Year == t.Year - 2 },
			};
			foreach (var range in ranges)
			{
				C<ComboBox>(main, "pCBOX_Date").Text = range.Key;
				var expected = dates.Where(d => range.Value(d.Value)).OrderBy(d => d.Value).Select(d => d.Key);
				var listed = C<ListView>(main, "pLIST_IO").Items.Cast<ListViewItem>().Select(i => i.SubItems[4].Text);
				Assert.True(expected.SequenceEqual(listed), range.Key + ": " + string.Join(",", listed));
				// The total must be 1000 when the opening row is listed, minus 1 for each other
				// listed row. For example, the opening row and two others give 998.
				Assert.Equal((1000 * expected.Count(n => n == "結算錢包金額") - expected.Count(n => n != "結算錢包金額")).ToString(), C<TextBox>(main, "pTBOX_Amount").Text);
			}
			// The date column: hour:minute for one day, the day before it for a few, the month too for longer ranges.
			var shown = new Dictionary<string, string>();
			foreach (string range in new[] { "昨天", "三天", "三月" })
			{
				C<ComboBox>(main, "pCBOX_Date").Text = range;
				shown[range] = C<ListView>(main, "pLIST_IO").Items.Cast<ListViewItem>().First(i => i.SubItems[4].Text == "昨晚").SubItems[2].Text;
			}
			DateTime y = t.AddDays(-1);
			// Day and month are not padded, so a yesterday on day 5 shows as 5 23:59 under 三天.
			Assert.Equal(new[] { "23:59", y.Day + " 23:59", y.Month + "/" + y.Day + " 23:59" }, shown.Values);
			App.Done();
			main.Close();
		});
	}

	[Fact]
	public void IncomeSpendingCategoryAndAccountFilters()
	{
		App.UI(() =>
		{
			FormMain main = App.Start();
			// A second account gives the account filter and the balance list two lines.
			App.Sql("insert account (account) values ('銀行')");
			App.Entry("餐飲", "早餐", "錢包", -60, DateTime.Now, "蛋餅");
			App.Entry("餐飲", "晚餐", "銀行", -200, DateTime.Now, "火鍋");
			App.Entry("收入", "獎金", "銀行", 500, DateTime.Now, "年終");
			// The windows are closed and the main window is started again on the same file, so it
			// loads the rows written above.
			App.Start(false).Close();
			main.Close();
			main = App.Start(false);
			var filters = new List<string>();
			Action<string, string> set = (box, text) =>
			{
				C<ComboBox>(main, box).Text = text;
				// Each record reads filter:listed rows=total, with the opening row shortened to
				// 結算.
				filters.Add(text + ":" + App.Listed(main).Replace("結算錢包金額 1000", "結算") + "=" + C<TextBox>(main, "pTBOX_Amount").Text);
			};
			set("pCBOX_IO", "收入");
			set("pCBOX_IO", "支出");
			set("pCBOX_IO", "全部");
			set("pCBOX_TYPE1", "餐飲");
			var subcategories = C<ComboBox>(main, "pCBOX_TYPE2").Items.Cast<string>().ToArray();
			set("pCBOX_TYPE2", "晚餐");
			set("pCBOX_TYPE1", "全部");
			set("pCBOX_Acc", "銀行");
			// 收入 keeps positive rows, so it includes the opening row: 1000 + 500 = 1500. Filters
			// combine, 全部 in the main category drops the 晚餐 choice too, and 銀行 gives -200 + 500 =
			// 300.
			Assert.Equal(new[] { "收入:結算;年終 500=1500", "支出:蛋餅 -60;火鍋 -200=-260", "全部:結算;蛋餅 -60;火鍋 -200;年終 500=1240", "餐飲:蛋餅 -60;火鍋 -200=-260", "晚餐:火鍋 -200=-200", "全部:結算;蛋餅 -60;火鍋 -200;年終 500=1240", "銀行:火鍋 -200;年終 500=300" }, filters);
			Assert.Equal(new[] { "全部", "中餐", "宵夜", "早餐", "晚餐", "零食" }, subcategories);
			// 錢包 is 1000 - 60 = 940, and the balances ignore the filters.
			Assert.Equal("銀行 300;錢包 940|餘額 1240", App.Balances(main));
			App.Done();
			main.Close();
		});
	}

	[Fact]
	public void StatisticsLeaveTransfersOut()
	{
		App.UI(() =>
		{
			FormMain main = App.Start();
			App.Entry("餐飲", "早餐", "錢包", -60, DateTime.Now, "蛋餅");
			// The transfer pair moves 300 from 錢包 to 銀行.
			App.Entry("轉帳", "轉出", "錢包", -300, DateTime.Now);
			App.Entry("轉帳", "轉入", "銀行", 300, DateTime.Now);
			C<ComboBox>(main, "pCBOX_IO").Text = "全部";
			C<ComboBox>(main, "pCBOX_Date").Text = "全部";
			App.Answer(App.Click("OK"));
			App.Call(main, "pBTN_IO_SHOW_Click");
			App.Done();
			// Transfer rows are left out of the statistics: 1000 in, -60 out, 940 in all.
			Assert.Contains("\n總收入：1000\n總支入：-60\n-------------------------\n總金額：940", App.Messages[0]);
			main.Close();
		});
	}

	[Fact]
	public void AnUnregisteredCopyListsUpTo99RowsThenAsksToRegister()
	{
		App.UI(() =>
		{
			FormMain main = App.Start();
			// These 98 rows plus the opening row make 99.
			for (int i = 0; i < 98; i++)
				App.Entry("餐飲", "零食", "錢包", -1, DateTime.Now);
			// Switching the filter away and back makes the list load again.
			C<ComboBox>(main, "pCBOX_IO").Text = "支出";
			C<ComboBox>(main, "pCBOX_IO").Text = "全部";
			Assert.Equal(99, C<ListView>(main, "pLIST_IO").Items.Count);
			App.Done();

			// This is the 100th row, which brings up the notice on the next load.
			App.Entry("餐飲", "零食", "錢包", -1, DateTime.Now);
			bool needReg = false;
			// OK answers the notice. Leaving FormREG by its menu item without registering ends the
			// program.
			App.Answer(App.Click("OK"), f => { needReg = C<bool>(f, "NeedREG"); C<MenuItem>(f, "pMENU_CLOSE").PerformClick(); });
			C<ComboBox>(main, "pCBOX_Date").Text = "全部";
			App.Done();
			Assert.Equal("本產品尚未註冊，只能查詢100筆資料，請按確定後註冊或於該畫面關閉程式。", App.Messages[0]);
			Assert.True(needReg);
			// FormREG ends the program from Application.Idle, and App.Done raises Idle, so the
			// main window is gone by this point.
			Assert.True(main.IsDisposed);
		});
	}

	[Fact]
	public void MaintenanceWidensTheListAndBack()
	{
		App.UI(() =>
		{
			FormMain main = App.Start();
			ListView accounts = C<ListView>(main, "pLIST_ACC"), list = C<ListView>(main, "pLIST_IO");
			ComboBox filter = C<ComboBox>(main, "pCBOX_TYPE1");
			// Mono may scroll the form afterwards, so places are told from the account list's.
			int[] narrow = { filter.Top - accounts.Top, list.Top - accounts.Top, list.Height };
			App.Call(main, "pMENU_SHOW_Click");
			Assert.False(accounts.Visible);
			// Hiding the account list moves the filter and the list up 87 pixels and makes the
			// list 211 high. A second call restores all three.
			Assert.Equal(new[] { narrow[0] - 87, narrow[1] - 87, 211 }, new[] { filter.Top - accounts.Top, list.Top - accounts.Top, list.Height });
			App.Call(main, "pMENU_SHOW_Click");
			Assert.True(accounts.Visible);
			Assert.Equal(narrow, new[] { filter.Top - accounts.Top, list.Top - accounts.Top, list.Height });
			main.Close();
		});
	}

	[Fact]
	public void ExitEndsTheProgram()
	{
		App.UI(() =>
		{
			FormMain main = App.Start();
			// The exit handler leaves the main window closed and disposed.
			App.Call(main, "pMENU_Exit_Click");
			Assert.True(main.IsDisposed);
		});
	}
}
