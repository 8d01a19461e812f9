/*
 * Drives the money-manager forms through their dialogs and checks the results in the database and
 * on the main form. Each test runs inside App.UI. It starts the main form, lists the expected
 * dialogs in order with App.Answer, and opens the screen under test with App.Call. App.Done
 * follows before the assertions read App.Messages, App.Rows and App.Balances. A first App.Start()
 * builds a fresh database holding 錢包 with 1000, which the balance checks start from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using eltaNia;
using Xunit;

public class ManageTests
{
	/// <summary>
	/// Shorthand for App.Get&lt;T&gt;, fetching the member of form f called name as T, so the many
	/// control lookups stay short.
	/// </summary>
	static T C<T>(object f, string name) { return App.Get<T>(f, name); }

	static string Items(ComboBox box) { return string.Join(",", box.Items.Cast<object>()); }

	/// <summary>
	/// The first start builds the database and is closed at once. 銀行 is then inserted straight into
	/// the account table, so the second start sees two accounts to transfer between.
	/// </summary>
	static FormMain StartWithBank()
	{
		App.Start().Close();
		App.Sql("insert account (account) values ('銀行')");
		return App.Start(false);
	}

	[Fact]
	public void TransferNeedsAnAmountAndTwoAccountsAndStoresBothRows()
	{
		App.UI(() =>
		{
			FormMain main = StartWithBank();
			var states = new List<string>();
			App.Answer(f =>
			{
				// Records "button/menu" enabled states after each step. Out account plus 500 still
				// gives False/False, in equal to out gives False/False, and in set to 銀行 gives
				// True/True. btn_ce clears the amount back to False/False, and typing 500 again
				// restores True/True.
				Action note = () => states.Add(C<Button>(f, "pBTN_OK").Enabled + "/" + C<MenuItem>(f, "pMENU_OK").Enabled);
				note();
				C<ComboBox>(f, "pCBOX_ACCOut").Text = "錢包";
				App.Press(f, "BTN_5", "BTN_0", "BTN_0");
				note();
				C<ComboBox>(f, "pCBOX_ACCIn").Text = "錢包";
				note();
				C<ComboBox>(f, "pCBOX_ACCIn").Text = "銀行";
				note();
				App.Press(f, "btn_ce");
				note();
				App.Press(f, "BTN_5", "BTN_0", "BTN_0");
				note();
				// A fixed 17:30 time lets the date check below show that both rows take the picked
				// date and time.
				C<DateTimePicker>(f, "pCBOX_DATE").Value = DateTime.Today.AddHours(17).AddMinutes(30);
				App.Press(f, "pBTN_OK");
			}, App.Click("No"));
			App.Call(main, "pMENU_Trans_Click");
			App.Done();
			Assert.Equal(new[] { "False/False", "False/False", "False/False", "True/True", "False/False", "True/True" }, states);
			Assert.Equal(new[] { "轉帳/轉出/錢包/-500", "轉帳/轉入/銀行/500" }, App.Rows("select amount_type || '/' || amount_type2 || '/' || amount_account || '/' || amount as r from amount where amount_type = '轉帳' order by amount_ID"));
			Assert.All(App.Rows("select amount_date as r from amount where amount_type = '轉帳'"), d => Assert.Equal(DateTime.Today.AddHours(17).AddMinutes(30), Convert.ToDateTime(d)));
			// Moving 500 from 錢包 (1000) to 銀行 (0) leaves 500 each, so the total stays 1000.
			Assert.Equal("銀行 500;錢包 500|餘額 1000", App.Balances(main));

			// A transfer whose second row the database refuses stores neither row.
			App.Sql("create trigger refuse before insert on amount when new.amount_type2 = '轉入' begin select raise(abort, 'refused'); end");
			App.Answer(f =>
			{
				C<ComboBox>(f, "pCBOX_ACCOut").Text = "錢包";
				C<ComboBox>(f, "pCBOX_ACCIn").Text = "銀行";
				// This 100 transfer hits the trigger on its 轉入 row. OK dismisses the error, and
				// pBTN_CLOSE then leaves the form.
				App.Press(f, "BTN_1", "BTN_0", "BTN_0", "pBTN_OK", "pBTN_CLOSE");
			}, App.Click("OK"));
			App.Call(main, "pMENU_Trans_Click");
			App.Done();
			Assert.Contains("refused", App.Messages.Single());
			// Only the earlier pair remains; the 轉出 row of -100 was not kept either.
			Assert.Equal(new[] { "-500", "500" }, App.Rows("select amount as r from amount where amount_type = '轉帳' order by amount_ID"));
			main.Close();
		});
	}

	[Fact]
	public void AccountsAreAddedOnceAndDeletedWithTheirRows()
	{
		App.UI(() =>
		{
			FormMain main = App.Start();
			// An entry on 錢包 lets the delete below show that an account's rows go with it.
			App.Entry("餐飲", "早餐", "錢包", -60, DateTime.Now, "蛋餅");
			string afterDuplicate = null, afterDelete = null;
			Action<Form, string> add = (f, name) =>
			{
				C<TextBox>(f, "pTBox_ACC").Text = name;
				App.Press(f, "pBTN_NEW");
			};
			// Adding 銀 leaves the list as it was and is answered by no message box, since a single
			// OK follows both adds. The second add of 銀行 is the duplicate whose message names the
			// account table.
			App.Answer(f => { add(f, "銀"); add(f, "銀行"); }, App.Click("OK"),
				f => add(f, "銀行"), App.Click("OK"),
				f =>
				{
					ListBox list = C<ListBox>(f, "pLIST_ACC");
					afterDuplicate = string.Join(",", list.Items.Cast<object>());
					list.SelectedItem = "錢包";
					// The first context-menu item deletes the selected account. Yes confirms the
					// question and OK dismisses the completion message.
					list.ContextMenu.MenuItems[0].PerformClick();
				}, App.Click("Yes"), App.Click("OK"),
				f =>
				{
					afterDelete = string.Join(",", C<ListBox>(f, "pLIST_ACC").Items.Cast<object>());
					C<MenuItem>(f, "pMENU_EXIT").PerformClick();
				});
			App.Call(main, "pMENU_ACC_Click");
			App.Done();
			Assert.Equal("新增成功", App.Messages[0]);
			Assert.Contains("account", App.Messages[1]);
			Assert.Equal("您確定要刪除【錢包】這個帳號嗎？如果刪除相關的收支紀錄也將一並刪除。", App.Messages[2]);
			Assert.Equal("帳號與資料已刪除完成", App.Messages[3]);
			Assert.Equal("錢包,銀行", afterDuplicate);
			Assert.Equal("銀行", afterDelete);
			// Every amount row is gone, the sample row included, because all of them were booked
			// on 錢包.
			Assert.Empty(App.Rows("select amount_memo as r from amount"));
			Assert.Equal("銀行", Items(C<ComboBox>(main, "pCBOX_Acc")));
			// 銀行 was inserted with no rows, so both its balance and the total are 0.
			Assert.Equal("銀行 0|餘額 0", App.Balances(main));
			main.Close();
		});
	}

	[Fact]
	public void MainCategoriesAreAddedRenamedAndDeleted()
	{
		App.UI(() =>
		{
			App.Start().Close();
			App.Entry("交通", "公車", "錢包", -15, DateTime.Now, "上班");
			App.Entry("餐飲", "早餐", "錢包", -60, DateTime.Now, "蛋餅");
			FormMain main = App.Start(false);
			List<string> renamed = null;
			Action<Form, string> delete = (f, name) =>
			{
				C<ComboBox>(f, "pmCoboxTYPE1").Text = name;
				App.Press(f, "pmBtnDEL");
			};
			App.Answer(f =>
				{
					C<TextBox>(f, "pmTxboxADD").Text = "娛樂";
					App.Press(f, "pmBtnADD");
				}, App.Click("OK"),
				f =>
				{
					// 旅遊 does not exist, so its rename only reports that nothing changed. Renaming
					// 交通 reports success and asks whether to edit more, answered Yes to stay on
					// the form.
					foreach (string name in new[] { "旅遊", "交通" })
					{
						C<ComboBox>(f, "pmCoboxTYPE1").Text = name;
						App.Press(f, "pmBtnEDIT1");
						C<TextBox>(f, "pmTxBoxEDITName").Text = "運輸";
						App.Press(f, "pmBtnEDIT2");
					}
				}, App.Click("OK"), App.Click("Yes"),
				f =>
				{
					// Collects one row from each table to show that the rename reached amounttype,
					// its subcategory 公車 in amounttype2, and the amount row.
					renamed = App.Rows("select amounttype as r from amounttype where amounttype = '運輸' union all select amounttype || amounttype2 from amounttype2 where amounttype = '運輸' and amounttype2 = '公車' union all select amount_type || amount_memo from amount where amount_type = '運輸'");
					// Yes confirms, No keeps the amount rows, and OK closes the message. Deleting
					// 餐飲 instead answers Yes twice, so its rows are removed.
					delete(f, "運輸");
				}, App.Click("Yes"), App.Click("No"), App.Click("OK"),
				f => delete(f, "餐飲"), App.Click("Yes"), App.Click("Yes"), App.Click("OK"),
				f => C<MenuItem>(f, "pmMenuClose").PerformClick());
			App.Call(main, "pmMenuType1_Click");
			App.Done();
			Assert.Equal(new[] { "運輸", "運輸公車", "運輸上班" }, renamed);
			Assert.Equal(new[] { "新增完成", "資料不存在，未做任何變更", "修改作業完成，您還要修改大分類項目嗎？", "是否執行刪除作業？" }, App.Messages.Take(4));
			Assert.Empty(App.Rows("select amounttype as r from amounttype where amounttype in ('交通', '運輸', '餐飲') union all select amounttype from amounttype2 where amounttype in ('交通', '運輸', '餐飲')"));
			// The kept 運輸 row and the sample 結算 row are the only rows with a memo left; the 餐飲 row
			// went with its category.
			Assert.Equal(new[] { "運輸上班", "結算結算錢包金額" }, App.Rows("select amount_type || amount_memo as r from amount where amount_memo <> '' order by amount_ID desc"));
			Assert.Equal("全部,日用,居住,衣著,教育,收入,保險,醫藥,轉帳,結算,娛樂", Items(C<ComboBox>(main, "pCBOX_TYPE1")));
			// 1000 - 15 from the kept 運輸 row gives 985, because the -60 row was deleted with 餐飲.
			Assert.Equal("錢包 985|餘額 985", App.Balances(main));
			main.Close();
		});
	}

	[Fact]
	public void SubcategoriesAreListedAddedRenamedAndDeleted()
	{
		App.UI(() =>
		{
			App.Start().Close();
			App.Entry("交通", "公車", "錢包", -15, DateTime.Now, "上班");
			FormMain main = App.Start(false);
			string listed = null, renamed = null;
			var addEnabled = new List<bool>();
			App.Answer(f =>
				{
					C<ComboBox>(f, "pmCoboxTYPE1").Text = "交通";
					// Choosing 交通 fills the subcategory box with its sorted subcategories.
					listed = Items(C<ComboBox>(f, "pmCoboxTYPE2"));
					addEnabled.Add(C<Button>(f, "pmBtnADD").Enabled);
					C<TextBox>(f, "pmTxboxADD").Text = "腳踏車";
					// The add button is enabled only once a name is typed, so this pair is false,
					// then true.
					addEnabled.Add(C<Button>(f, "pmBtnADD").Enabled);
					App.Press(f, "pmBtnADD");
				}, App.Click("OK"),
				f =>
				{
					// As with main categories, 巴士 does not exist and only 公車 is renamed to 客運,
					// which carries over to the amount row.
					foreach (string name in new[] { "巴士", "公車" })
					{
						C<ComboBox>(f, "pmCoboxTYPE2").Text = name;
						App.Press(f, "pmBtnEDIT1");
						C<TextBox>(f, "pmTxBoxEDITName").Text = "客運";
						App.Press(f, "pmBtnEDIT2");
					}
				}, App.Click("OK"), App.Click("OK"),
				f =>
				{
					renamed = string.Join(",", App.Rows("select amount_type2 as r from amount where amount_memo = '上班'"));
					C<ComboBox>(f, "pmCoboxTYPE2").Text = "客運";
					App.Press(f, "pmBtnDEL");
				}, App.Click("Yes"), App.Click("Yes"), App.Click("OK"),
				f => C<MenuItem>(f, "pmMenuClose").PerformClick());
			App.Call(main, "pmMenuManageType2_Click");
			App.Done();
			Assert.Equal("公車,加油,捷運,計程車", listed);
			Assert.Equal(new[] { false, true }, addEnabled);
			Assert.Equal("客運", renamed);
			Assert.Equal(new[] { "新增【腳踏車】完成", "資料不存在，未做任何變更", "變更完成", "是否執行刪除作業？", "相關收支紀錄是否也要刪除？\n如果未刪除，資料檢索時以「全部」的方式才會出現。\n選擇 是 將刪除資料。", "客運已刪除完成。" }, App.Messages);
			Assert.Equal(new[] { "加油", "捷運", "腳踏車", "計程車" }, App.Rows("select amounttype2 as r from amounttype2 where amounttype = '交通' order by amounttype2"));
			Assert.Empty(App.Rows("select amount_memo as r from amount where amount_memo = '上班'"));
			// The -15 row was deleted with its subcategory, so 錢包 is back to 1000.
			Assert.Equal("錢包 1000|餘額 1000", App.Balances(main));
			main.Close();
		});
	}

	[Fact]
	public void PasswordIsSetAskedForAtStartAndCancelledWithTheOldOne()
	{
		App.UI(() =>
		{
			FormMain main = App.Start();
			Action<Form, string, string> set = (f, first, second) =>
			{
				C<TextBox>(f, "pTBOX_PWD").Text = first;
				C<TextBox>(f, "pTBOX_PWD2").Text = second;
				App.Press(f, "pBTN_SETPWD");
			};
			// "ab" is too short, "abc"/"abd" differ, and only the third attempt is stored.
			App.Answer(f => set(f, "ab", "ab"), App.Click("OK"), f => set(f, "abc", "abd"), App.Click("OK"), f => set(f, "abc", "abc"), App.Click("OK"));
			App.Call(main, "pMENU_PWD_Click");
			App.Done();
			Assert.Equal(new[] { "密碼長度不足", "密碼不相同", "密碼設定完成" }, App.Messages);
			Assert.Equal(new[] { "abc" }, App.Rows("select APPLoginPWD as r from APPsys"));
			main.Close();

			string asked = null;
			// Once a password is stored, startup asks for it on FormSplash before the main form
			// opens.
			App.Answer(f => { asked = f.GetType().Name; C<TextBox>(f, "pTBOX_PWD").Text = "abc"; App.Press(f, "pBTN_OK"); });
			main = App.Start(false);
			App.Done();
			Assert.Equal("FormSplash", asked);

			bool cancelMode = false;
			Action<Form, string> cancel = (f, old) =>
			{
				// True only when the form shows the old-password box and hides the new one, which
				// is how it looks while a password is set.
				cancelMode = C<TextBox>(f, "pTBOX_OldPWD").Visible && !C<TextBox>(f, "pTBOX_PWD").Visible;
				C<TextBox>(f, "pTBOX_OldPWD").Text = old;
				App.Press(f, "pBTN_CancelPWD");
			};
			// The old password must match case: "ABC" is refused and "abc" cancels it.
			App.Answer(f => cancel(f, "ABC"), App.Click("OK"), f => cancel(f, "abc"), App.Click("OK"));
			App.Call(main, "pMENU_PWD_Click");
			App.Done();
			Assert.True(cancelMode);
			Assert.Equal(new[] { "密碼錯誤", "密碼設定完成" }, App.Messages);
			// Cancelling stores "0" in place of the password.
			Assert.Equal(new[] { "0" }, App.Rows("select APPLoginPWD as r from APPsys"));
			main.Close();
		});
	}
}
