using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using eltaNia;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs eltaNia as its user does: FormMain started and shown, its handlers called, and each modal
/// box or dialog answered by the next step when it comes on top (a Timer ticks while it is up).
/// </summary>
static class App
{
	public static readonly string DB = Path.Combine(Path.GetDirectoryName(typeof(FormMain).Assembly.Location), "eltaNia.sdf");
	public static readonly List<string> Messages = new List<string>();
	public static readonly List<string> Unexpected = new List<string>();
	static readonly Queue<Action<Form>> steps = new Queue<Action<Form>>();
	static readonly HashSet<Form> running = new HashSet<Form>();
	static readonly List<Exception> Failures = new List<Exception>();
	static Form lastTop;
	static Timer timer;

	/// <summary>Queues the answers; a new batch starts a new record of Messages.</summary>
	public static void Answer(params Action<Form>[] next)
	{
		if (steps.Count == 0)
			Messages.Clear();
		foreach (Action<Form> step in next)
			steps.Enqueue(step);
		if (timer == null)
			StartTimer();
	}

	static void StartTimer()
	{
		timer = new Timer { Interval = 50 };
		timer.Tick += Tick;
		timer.Start();
	}

	static void Tick(object sender, EventArgs e)
	{
		Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
		if (top == null || top == lastTop || running.Contains(top))
		{
			lastTop = top;
			return;
		}
		lastTop = top;
		string text = top.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(top) as string;
		if (text != null)
			Messages.Add(text);
		if (steps.Count == 0)
		{
			Unexpected.Add(text ?? top.Text);
			top.BeginInvoke(new Action(top.Close));
			return;
		}
		Action<Form> step = steps.Dequeue();
		// The step runs in this tick, as a click is handled in the form's loop; a new timer
		// answers the boxes that it opens, and the form waits for it to end.
		timer.Stop();
		StartTimer();
		running.Add(top);
		try
		{
			step(top);
		}
		catch (Exception ex)
		{
			Failures.Add(ex);
		}
		running.Remove(top);
		lastTop = null;
	}

	/// <summary>Clicks a message box's button: "OK", "Yes" or "No".</summary>
	public static Action<Form> Click(string button)
	{
		return f => f.Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
	}

	/// <summary>Starts the program; fresh, on no database, answering the two first-run messages.</summary>
	public static FormMain Start(bool fresh = true)
	{
		Application.DoEvents();
		Messages.Clear();
		Unexpected.Clear();
		Failures.Clear();
		if (fresh)
		{
			steps.Clear();
			File.Delete(DB);
			Answer(Click("OK"), Click("OK"));
		}
		FormMain main = new FormMain();
		if (!main.IsDisposed && main.Controls.Count > 0)
		{
			main.Show();
			Application.DoEvents();
		}
		return main;
	}

	/// <summary>What every test ends with: the loop idle again, all steps taken, no box that none
	/// expected.</summary>
	public static void Done()
	{
		Application.DoEvents();
		Application.RaiseIdle(EventArgs.Empty);
		if (Failures.Count > 0)
			throw new Exception("A step failed", Failures[0]);
		Assert.Empty(steps);
		Assert.Empty(Unexpected);
	}

	static readonly System.Collections.Concurrent.BlockingCollection<Action> work = new System.Collections.Concurrent.BlockingCollection<Action>();
	static System.Threading.Thread ui;

	/// <summary>
	/// Runs a test on the one thread that all forms live on, as in the program; a WM_QUIT that an
	/// ended program leaves behind stays on it, and Start drains it.
	/// </summary>
	public static void UI(Action body)
	{
		if (ui == null)
		{
			ui = new System.Threading.Thread(() =>
			{
				foreach (Action next in work.GetConsumingEnumerable())
					next();
			});
			ui.IsBackground = true;
			ui.Start();
		}
		Exception failure = null;
		System.Threading.ManualResetEventSlim done = new System.Threading.ManualResetEventSlim();
		work.Add(() =>
		{
			try
			{
				body();
			}
			catch (Exception ex)
			{
				failure = ex;
			}
			done.Set();
		});
		if (!done.Wait(TimeSpan.FromMinutes(2)))
			throw new TimeoutException("The test did not end: a box or dialog waits for an answer.");
		if (failure != null)
			System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failure).Throw();
	}

	public static T Get<T>(object form, string field)
	{
		return (T)form.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(form);
	}

	/// <summary>Calls an event handler of a form, as its menu item or button does.</summary>
	public static void Call(object form, string handler)
	{
		form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
	}

	public static void Press(Form form, params string[] buttons)
	{
		foreach (string button in buttons)
			Get<Button>(form, button).PerformClick();
	}

	/// <summary>Types at the end of a text box, a keystroke (WM_CHAR) a character.</summary>
	public static void Type(TextBox box, string text)
	{
		box.Focus();
		box.SelectionStart = box.Text.Length;
		foreach (char c in text)
			typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { Message.Create(box.Handle, 0x0102, (IntPtr)c, IntPtr.Zero) });
	}

	static SqlCeCommand Command(SqlCeConnection cnn, string sql, object[] values)
	{
		cnn.Open();
		SqlCeCommand cmd = new SqlCeCommand(sql, cnn);
		for (int i = 0; i < values.Length; i++)
			cmd.Parameters.AddWithValue("@p" + i, values[i]);
		return cmd;
	}

	public static void Sql(string sql, params object[] values)
	{
		SqlCeConnection cnn = new SqlCeConnection("Data Source=" + DB);
		Command(cnn, sql, values).ExecuteNonQuery();
		cnn.Close();
	}

	/// <summary>The column r of each row that the query returns.</summary>
	public static List<string> Rows(string sql, params object[] values)
	{
		SqlCeConnection cnn = new SqlCeConnection("Data Source=" + DB);
		SqlCeDataReader dr = Command(cnn, sql, values).ExecuteReader();
		List<string> rows = new List<string>();
		while (dr.Read())
			rows.Add(dr["r"].ToString());
		cnn.Close();
		return rows;
	}

	public static void Entry(string type, string type2, string account, int amount, DateTime date, string memo = "")
	{
		Sql("insert amount (amount_type,amount_type2,amount_account,amount_memo,amount,amount_date) values (@p0,@p1,@p2,@p3,@p4,@p5)", type, type2, account, memo, amount, date);
	}

	/// <summary>Account and balance of each line of the main window's account list, and its header.</summary>
	public static string Balances(FormMain main)
	{
		ListView list = Get<ListView>(main, "pLIST_ACC");
		return string.Join(";", list.Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text)) + "|" + list.Columns[1].Text;
	}

	/// <summary>Memo and amount of each listed entry, in list order.</summary>
	public static string Listed(FormMain main)
	{
		return string.Join(";", Get<ListView>(main, "pLIST_IO").Items.Cast<ListViewItem>().Select(i => i.SubItems[4].Text + " " + i.SubItems[5].Text));
	}
}
