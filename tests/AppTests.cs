using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace ceTwit2.Tests
{
	// One test a job of shared/JOBS.md through the running main window, then the rules they rest on.
	// Test names start with the job's number; they run in that order and Exit ends the program.
	public class AppTests : IClassFixture<App>
	{
		readonly App app;
		public AppTests(App app) { this.app = app; }

		ceTwit Form { get { return app.Form; } }
		/// <summary>
		/// Maps a post id to its row in the merged table; the [0] throws when no row has that id.
		/// </summary>
		int Row(long id) { return app.Ui(() => ceTwit.dt.Rows.IndexOf(ceTwit.dt.Select("id=" + id)[0])); }
		/// <summary>
		/// Waits for pending reloads first so the index is still valid when the selection is set.
		/// </summary>
		void Select(long id) { Idle(); int i = Row(id); app.Ui(() => Form.timeline2.SelectedIndex = i); }
		// Waits for the list redraws that sends and the Follow window schedule.
		void Idle() { app.WaitFor(() => !Form.threadLock && !Form.loadTimer.Enabled && !Form.refreshTimer.Enabled); }
		string Text(int i) { return app.Ui(() => ceTwit.tweetText[i]); }
		/// <summary>
		/// Calls a private key handler directly, with the form as sender, bypassing the message
		/// loop.
		/// </summary>
		void Key(string handler, Keys key) { app.Call(handler, Form, new KeyEventArgs(key)); }
		// A key press as the message loop hands it on: to the focused control's pre-processing
		// (focus moves, command keys), then to its window procedure (KeyPreview, KeyDown).
		void Press(Keys key)
		{
			app.Ui(() =>
			{
				Control c = Form;
				// Descends through the controls to the innermost one that holds the focus.
				while (c.Controls.Cast<Control>().Any(x => x.ContainsFocus))
					c = c.Controls.Cast<Control>().First(x => x.ContainsFocus);
				// 0x100 is WM_KEYDOWN, with the key code in wParam.
				var m = Message.Create(c.Handle, 0x100, (IntPtr)key, IntPtr.Zero);
				// WndProc is protected, so it is reached by reflection; it runs only when
				// pre-processing did not consume the key.
				if (c.PreProcessControlMessage(ref m) != PreProcessControlState.MessageProcessed)
					typeof(Control).GetMethod("WndProc", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(c, new object[] { m });
			});
		}
		static T Get<T>(object o, string name) { return (T)App.Get(o, name); }
		void Refresh()
		{
			Idle();
			app.Click("menu_Refresh");
			// Waits only for the fetch itself; Idle above already waited for the timers.
			app.WaitFor(() => !Form.threadLock);
		}
		long[] Ids(DataTable t) { return app.Ui(() => t.Rows.Cast<DataRow>().Select(r => (long)r["id"]).ToArray()); }

		[Fact]
		public void Job01_StartLoadsTheThreeFeedsIntoTheMergedList()
		{
			// Sorts the ids so the check does not depend on the list's order.
			Assert.Equal(new long[] { 101, 102, 103, 104, 105 }, Ids(ceTwit.dt).OrderBy(i => i).Take(5));
			Assert.Equal(app.Ui(() => ceTwit.dt.Rows.Count), app.Ui(() => Form.timeline2.Items.Count));
			Assert.True(app.Ui(() => ((MenuItem)app.Field("menu_friends")).Checked));
			Assert.Equal("Status", app.Ui(() => Form.Menu.MenuItems[0].Text));
		}

		[Fact]
		public void Job01_FeedsAreParsedAndEachEntryMergedOnce()
		{
			// Reply 104 sits in ReplyTable and the merged table, yet Single below proves the
			// merged table holds it once.
			Assert.Equal(new long[] { 103, 104 }, Ids(ceTwit.ReplyTable).Where(i => i < 106).OrderBy(i => i));
			Assert.Equal(new long[] { 105 }, Ids(ceTwit.DirectTable).Where(i => i < 106));
			Assert.Single(Ids(ceTwit.dt), 104L);
			app.Ui(() =>
			{
				var reply = ceTwit.dt.Select("id=104")[0];
				Assert.Equal("bob", reply["screen_name"]);
				Assert.Equal("@alice nice first post (web)", reply["text"]);
				Assert.Equal("102", reply["in_reply_to"]);
				Assert.Equal("http://twitter.com/profile_images/bob_normal.png", reply["image"]);
				var dm = ceTwit.dt.Select("id=105")[0];
				Assert.Equal("bob", dm["screen_name"]);
				Assert.Equal(ceTwit.Direct, dm["type"]);
			});
		}

		[Fact]
		public void Job02_RefreshAddsNewPostsAndAsksOnlyForNewerOnes()
		{
			// bob posts through the server; the returned XML's <id> gives the new post's id.
			var id = long.Parse(Regex.Match(App.Api("bob", "POST", "statuses/update.xml", "status=fresh+from+bob+%E2%98%95"), "<id>(\\d+)").Groups[1].Value);
			Refresh();
			Assert.Equal(0, Row(id));
			Assert.StartsWith("bob: fresh from bob \u2615 (ceTwit)", Text(0));
			Assert.Matches(@"^ceTwit@\d+:\d\d$", app.Ui(() => Form.Text));
			// since_id moves to the newest id, so the second refresh asks only for newer posts and
			// its answer holds no <status>.
			Assert.Equal(id, ceTwit.since_id);
			Refresh();
			Assert.DoesNotContain("<status>", ceTwit.LastCommString);
		}

		[Fact]
		public void Job02_ErrorsShowOneErrorRowUntilTheNextGoodRefresh()
		{
			// A wrong password, then port 1 as proxy, each give an error row with id 0 at the top
			// and "@!" in the title; Single shows the second error replaced the first.
			ceTwit.password = "wrong";
			Refresh();
			Assert.StartsWith("Error: Status:->User/Pass incorrect", Text(0));
			Assert.StartsWith("ceTwit@!", app.Ui(() => Form.Text));
			App.Proxy(1);
			Refresh();
			Assert.StartsWith("Error: Status:->a general network error", Text(0));
			Assert.Single(Ids(ceTwit.dt), 0L);
			// Proxy and password are restored before the good refresh, which removes the id-0 row.
			App.Proxy(app.Port);
			ceTwit.password = "alice-pw";
			Refresh();
			Assert.DoesNotContain(0L, Ids(ceTwit.dt));
			Assert.StartsWith("ceTwit@", app.Ui(() => Form.Text));
			Assert.DoesNotContain("@!", app.Ui(() => Form.Text));
		}

		[Fact]
		public void Job03_TimelineViewsShowTheirTableWithACheckMark()
		{
			// Each view fills the list from its own table and moves the check mark.
			app.Click("menu_replies");
			Assert.Equal(app.Ui(() => ceTwit.ReplyTable.Rows.Count), app.Ui(() => Form.timeline2.Items.Count));
			Assert.True(app.Ui(() => ((MenuItem)app.Field("menu_replies")).Checked && !((MenuItem)app.Field("menu_friends")).Checked));
			Assert.Equal(ceTwit.Replies, ceTwit.timeline);
			app.Click("menu_direct");
			Assert.Equal(app.Ui(() => ceTwit.DirectTable.Rows.Count), app.Ui(() => Form.timeline2.Items.Count));
			// Direct messages are read from the last row of the Direct view.
			Assert.StartsWith("bob: a secret note", Text(app.Ui(() => Form.timeline2.Items.Count) - 1));
			app.Click("menu_friends");
			Assert.Equal(app.Ui(() => ceTwit.dt.Rows.Count), app.Ui(() => Form.timeline2.Items.Count));
			Assert.Equal(ceTwit.Friends, ceTwit.timeline);
		}

		[Fact]
		public void Job04_AutoRefreshFetchesOnItsTimerAndAlertsOnANewDirectMessage()
		{
			var console = new StringWriter();
			var stdout = Console.Out;
			Console.SetOut(TextWriter.Synchronized(console));
			try
			{
				App.Api("bob", "POST", "direct_messages/new.xml", "user=alice&text=ping+from+the+timer");
				// refreshtime is 0 while auto refresh is switched on; the finally block switches
				// it off and restores 3 and the console even when an assertion fails.
				ceTwit.refreshtime = 0;
				app.Click("menu_AutoRefresh");
				Assert.True(app.Ui(() => ((MenuItem)app.Field("menu_AutoRefresh")).Checked));
				app.WaitFor(() => ceTwit.DirectTable.Select("text like 'ping from the timer*'").Length == 1 && !Form.threadLock);
				// Waits for the LED to go off again, then checks it had been on and the new-post
				// flag is cleared.
				app.WaitFor(() => console.ToString().Contains("Led: LED 1 Off"));
				Assert.Contains("Led: LED 1 On", console.ToString());
				Assert.False(ceTwit.newTweetNotify);
			}
			finally
			{
				app.Click("menu_AutoRefresh");
				ceTwit.refreshtime = 3;
				Console.SetOut(stdout);
			}
		}

		[Fact]
		public void Job05_StatusWindowPostsAndTheReturnedStatusJoinsTheList()
		{
			app.Click("menu_TwitterStatus");
			var w = app.Window<status>();
			app.Ui(() => w.statusText.Text = "posting from the caf\u00e9");
			// The counter shows what is left of 140: "posting from the café" is 21 characters, 140
			// - 21 = 119.
			Assert.Equal("119", app.Ui(() => Get<Label>(w, "charCount").Text));
			app.Menu(w, "Update");
			app.WaitFor(() => w.IsDisposed);
			Assert.Single(app.Ui(() => ceTwit.dt.Select("text = 'posting from the caf\u00e9'")));
			// bob's friends timeline proves the server stored the post, not only the local table.
			Assert.Contains("posting from the caf\u00e9", App.Api("bob", "GET", "statuses/friends_timeline.xml"));
		}

		[Fact]
		public void Job05_ConnectionErrorKeepsTheTextAndEditMenuWorks()
		{
			// lit is the auto-refresh timer, switched on here so the test can see it paused while
			// the status window is open.
			var autoRefresh = (OpenNETCF_Test.WindowsCE.LargeIntervalTimer)app.Field("lit");
			app.Click("menu_AutoRefresh");
			app.Click("menu_TwitterStatus");
			var w = app.Window<status>();
			// The caret after "kept" is where Auto Text 1 is inserted.
			app.Ui(() => { w.statusText.Text = "kept"; w.statusText.Select(4, 0); });
			app.Menu(w, "Auto Text 1");
			Assert.Equal("keptAuto Text 1", app.Ui(() => w.statusText.Text));
			app.Menu(w, "Select All");
			app.Menu(w, "Copy");
			app.Ui(() => w.statusText.Select(0, 0));
			// Copying all of it and pasting at position 0 doubles the text.
			app.Menu(w, "Paste");
			Assert.Equal("keptAuto Text 1keptAuto Text 1", app.Ui(() => w.statusText.Text));
			// Port 1 makes the update fail; the proxy is restored right after, since Update
			// returns only when it has failed.
			App.Proxy(1);
			app.Menu(w, "Update");
			App.Proxy(app.Port);
			Assert.StartsWith("Connection Error", app.Ui(() => w.statusLabel.Text));
			Assert.Equal("keptAuto Text 1keptAuto Text 1", app.Ui(() => w.statusText.Text));
			Assert.False(autoRefresh.Enabled);
			app.Menu(w, "Cancel");
			Assert.True(app.Ui(() => w.IsDisposed));
			// Auto-refresh, paused while the window was open, goes on again.
			Assert.True(autoRefresh.Enabled);
			app.Click("menu_AutoRefresh");
		}

		[Fact]
		public void Job06_ReplyDirectMessageAndRetweetPrefillTheStatusWindow()
		{
			// Reply prefills "@bob " and sends the post as a reply to 101, which bob's replies
			// show.
			Select(101);
			app.Click("contextMenu_reply");
			var w = app.Window<status>();
			Assert.Equal("@bob ", app.Ui(() => w.statusText.Text));
			app.Ui(() => w.statusText.Text += "a reply");
			app.Menu(w, "Update");
			app.WaitFor(() => w.IsDisposed);
			Assert.Contains("<in_reply_to_status_id>101</in_reply_to_status_id>", App.Api("bob", "GET", "statuses/replies.xml"));

			Select(101);
			app.Click("contextMenu_DM");
			w = app.Window<status>();
			Assert.Equal("Direct to bob", app.Ui(() => w.statusLabel.Text));
			app.Ui(() => w.statusText.Text += "a direct one");
			app.Menu(w, "Update");
			app.WaitFor(() => w.IsDisposed);
			// The direct message travels as "D bob ..." and dUser is cleared afterwards.
			Assert.Contains("D bob a direct one", App.Api("bob", "GET", "direct_messages.xml"));
			Assert.Equal("", ceTwit.dUser);

			Select(101);
			app.Click("contextMenu_retweet");
			w = app.Window<status>();
			Assert.StartsWith("RT @bob: hello from bob (web)", app.Ui(() => w.statusText.Text));
			app.Menu(w, "Cancel");
		}

		/// <summary>
		/// Answers only once the Follow window shows what it asks about; yes picks Yes, otherwise
		/// Cancel.
		/// </summary>
		Follow Confirm(string menu, bool yes = true)
		{
			app.Click(menu);
			var w = app.Window<Follow>();
			app.WaitFor(() => w.label1.Text != "" || w.textBox1.Text != "");
			app.Menu(w, yes ? "Yes" : "Cancel");
			return w;
		}

		[Fact]
		public void Job07_FollowFavoriteAndDeleteAskThenSend()
		{
			// Post 103 is carol's, so following her adds her posts to alice's friends timeline and
			// stopping removes them.
			Select(103);
			var w = Confirm("contextMenu_follow");
			Assert.Equal("Done", app.Ui(() => Get<Label>(w, "label2").Text));
			Assert.Contains("<screen_name>carol</screen_name>", App.Api("alice", "GET", "statuses/friends_timeline.xml"));
			app.Ui(() => w.Close());
			Select(103);
			app.Ui(() => Confirm("contextMenu_stopfollow").Close());
			Assert.DoesNotContain("<screen_name>carol</screen_name>", App.Api("alice", "GET", "statuses/friends_timeline.xml"));

			Select(101);
			w = Confirm("menu_favoriteyes");
			Assert.Equal("101", app.Ui(() => w.label1.Text));
			Assert.True(app.Ui(() => (bool)ceTwit.dt.Select("id=101")[0]["favorited"]));
			Assert.Contains("<favorited>true</favorited>", App.Api("alice", "GET", "statuses/show/101.xml"));
			app.Ui(() => w.Close());

			Select(101);
			// Cancel sends nothing: the server still has 101 as a favorite.
			app.Ui(() => Confirm("menu_favoriteno", false));
			Assert.Contains("<favorited>true</favorited>", App.Api("alice", "GET", "statuses/show/101.xml"));

			// In the Replies view Favorite takes the row the list shows.
			app.Click("menu_replies");
			// In the Replies view the index counts rows of ReplyTable, so it is taken from there.
			app.Ui(() => Form.timeline2.SelectedIndex = ceTwit.ReplyTable.Rows.IndexOf(ceTwit.ReplyTable.Select("id=104")[0]));
			w = Confirm("menu_favoriteyes");
			Assert.Equal("104", app.Ui(() => w.label1.Text));
			Assert.Contains("<favorited>true</favorited>", App.Api("alice", "GET", "statuses/show/104.xml"));
			app.Ui(() => w.Close());
			app.Click("menu_friends");

			// alice's own new post is the only one whose row enables Delete; 101 is bob's.
			var id = long.Parse(Regex.Match(App.Api("alice", "POST", "statuses/update.xml", "status=to+delete"), "<id>(\\d+)").Groups[1].Value);
			Refresh();
			Select(101);
			app.Call("setDelete");
			Assert.False(app.Ui(() => ((MenuItem)app.Field("menuContext_delete")).Enabled));
			Select(id);
			app.Call("setDelete");
			Assert.True(app.Ui(() => ((MenuItem)app.Field("menuContext_delete")).Enabled));
			// Delete too follows the view: the Replies row there is not alice's own.
			int own = Row(id);
			// The same index in the Replies view points at a row that is not alice's, so Delete is
			// off there.
			app.Click("menu_replies");
			app.Ui(() => Form.timeline2.SelectedIndex = own);
			app.Call("setDelete");
			Assert.False(app.Ui(() => ((MenuItem)app.Field("menuContext_delete")).Enabled));
			app.Click("menu_friends");
			Select(id);
			w = Confirm("menuContext_delete");
			Assert.Equal("Done", app.Ui(() => Get<Label>(w, "label2").Text));
			Assert.Empty(app.Ui(() => ceTwit.dt.Select("id=" + id)));
			// The server answers 404 for the deleted post, which HttpWebRequest raises as a
			// WebException carrying the response.
			var gone = Assert.Throws<WebException>(() => App.Api("alice", "GET", "statuses/show/" + id + ".xml"));
			Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)gone.Response).StatusCode);
			app.Ui(() => w.Close());
		}

		[Fact]
		public void Job08_EnterOpensTheRowPopupWhichLoadsTheRepliedToPost()
		{
			Select(104);
			int i = Row(104);
			var popup = (Label)app.Field("popuplabel");
			app.Ui(() => Form.timeline2.Focus());
			// Enter on the focused list opens the popup panel with the selected row's text;
			// button2 loads the replied-to post 102.
			Press(Keys.Enter);
			Assert.True(app.Ui(() => ((Panel)app.Field("panel1")).Visible));
			Assert.Equal(Text(i), app.Ui(() => popup.Text));
			app.Ui(() => ((Button)app.Field("button2")).PerformClick());
			Assert.Equal("alice: my first post \u2615", app.Ui(() => ((TextBox)app.Field("replyStatus")).Text));
			// Each key press moves one row while the popup holds the focus.
			Press(Keys.Down);
			// Down and Up move the list's selection by one and the popup follows its text; button1
			// closes the panel and keeps the selection.
			Assert.Equal(i + 1, app.Ui(() => Form.timeline2.SelectedIndex));
			Assert.Equal(Text(i + 1), app.Ui(() => popup.Text));
			Press(Keys.Up);
			Assert.Equal(i, app.Ui(() => Form.timeline2.SelectedIndex));
			Assert.Equal(Text(i), app.Ui(() => popup.Text));
			app.Ui(() => ((Button)app.Field("button1")).PerformClick());
			Assert.False(app.Ui(() => ((Panel)app.Field("panel1")).Visible));
			Assert.Equal(i, app.Ui(() => Form.timeline2.SelectedIndex));

			// In the Replies view the replied-to post comes from the row the list shows.
			app.Click("menu_replies");
			// In the Replies view Enter is handed straight to the KeyDown handler, and the
			// replied-to post still comes from the ReplyTable row.
			int reply = app.Ui(() => ceTwit.ReplyTable.Rows.IndexOf(ceTwit.ReplyTable.Select("id=104")[0]));
			app.Ui(() => Form.timeline2.SelectedIndex = reply);
			Key("ceTwit_KeyDown", Keys.Enter);
			app.Ui(() => ((Button)app.Field("button2")).PerformClick());
			Assert.Equal("alice: my first post \u2615", app.Ui(() => ((TextBox)app.Field("replyStatus")).Text));
			app.Ui(() => ((Button)app.Field("button1")).PerformClick());
			app.Click("menu_friends");
		}

		[Fact]
		public void Job09_LinksOpenInTheRegisteredBrowser()
		{
			var dir = Path.Combine(Path.GetTempPath(), "cetwit-browser-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			var log = Path.Combine(dir, "opened");
			// A shell script stands in for the browser and appends its first argument to the log;
			// it is registered as the http open command, whose "%1" receives the URL.
			File.WriteAllText(Path.Combine(dir, "browser.exe"), "#!/bin/sh\necho \"$1\" >> " + log + "\n");
			Process("chmod", "+x " + Path.Combine(dir, "browser.exe"));
			using (var k = Registry.ClassesRoot.CreateSubKey("http\\shell\\open\\command"))
				k.SetValue("", "\"" + Path.Combine(dir, "browser.exe") + "\" \"%1\"");
			Select(101);
			app.Click("contextMenu_openlink");
			Select(103);
			app.Click("contextMenu_openlink");
			app.Click("menuContext_google");
			app.Click("menuContext_profile");
			// Four clicks are made and three lines awaited; the lines are sorted ordinally so the
			// check does not depend on the order they were written.
			app.WaitFor(() => File.Exists(log) && File.ReadAllLines(log).Length == 3);
			Assert.Equal(new[] { "http://example.com/page", "http://m.twitter.com/carol", "http://www.google.com/gwt/n?u=http%3a%2f%2fexample.com%2fpage" },
				File.ReadAllLines(log).OrderBy(l => l, StringComparer.Ordinal));
		}

		static void Process(string file, string args)
		{
			System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(file, args) { UseShellExecute = false }).WaitForExit();
		}

		[Fact]
		public void Job10_CopyJumpToTopHoldAndPaging()
		{
			Select(101);
			app.Click("contextMenu_copy");
			Assert.Equal(Text(Row(101)), app.Ui(() => Clipboard.GetText()));
			// Jump to top and the context menu's Cancel both leave no row selected.
			app.Click("menu_jumptotop");
			Assert.Equal(-1, app.Ui(() => Form.timeline2.SelectedIndex));
			Select(101);
			app.Click("contextmenu_Cancel");
			Assert.Equal(-1, app.Ui(() => Form.timeline2.SelectedIndex));
			Assert.Equal(8, app.Ui(() => ((ContextMenu)app.Field("contextMenu1")).MenuItems.Count));

			// A page is the form's height in rows, so Right on key-up moves the selection from 0
			// down by one page and Left on key-down returns it to 0.
			int rows = app.Ui(() => Form.Height / Form.timeline2.ItemHeight);
			app.Ui(() => Form.timeline2.SelectedIndex = 0);
			Key("ceTwit_KeyUp", Keys.Right);
			Assert.Equal(rows, app.Ui(() => Form.timeline2.SelectedIndex));
			Key("ceTwit_KeyDown", Keys.Left);
			Assert.Equal(0, app.Ui(() => Form.timeline2.SelectedIndex));

			var hold = (System.Windows.Forms.Timer)app.Field("contextTimer");
			// With the list scrolled to the top, y = 2 × ItemHeight + 5 falls inside the third
			// row, so MouseDown selects index 2 and starts the hold timer that MouseUp stops.
			var tap = new MouseEventArgs(MouseButtons.Left, 1, 5, app.Ui(() => Form.timeline2.ItemHeight) * 2 + 5, 0);
			app.Call("timeline2_MouseDown", Form.timeline2, tap);
			Assert.Equal(2, app.Ui(() => Form.timeline2.SelectedIndex));
			Assert.True(app.Ui(() => hold.Enabled));
			app.Call("timeline2_MouseUp", Form.timeline2, tap);
			Assert.False(app.Ui(() => hold.Enabled));
		}

		[Fact]
		public void Job11_AvatarsAreCachedAndDrawnInTheList()
		{
			// Cached avatars are named "<user>-<image file name>" in the avatars folder of the
			// cache.
			var file = app.Cache + "\\avatars\\bob-bob_normal.png";
			Assert.True(File.Exists(file));
			Refresh();
			using (var cached = new Bitmap(file))
			{
				var list = (ImageList)app.Field("imageList1");
				// The list's image at pixel 20,20 must not be white and must be within 80, summed
				// over R, G and B, of the cached file's pixel.
				Color shown = app.Ui(() => ((Bitmap)list.Images[Row(101)]).GetPixel(20, 20)), stored = cached.GetPixel(20, 20);
				Assert.NotEqual(Color.White.ToArgb(), shown.ToArgb());
				Assert.True(Math.Abs(shown.R - stored.R) + Math.Abs(shown.G - stored.G) + Math.Abs(shown.B - stored.B) < 80);
			}
		}

		[Fact]
		public void Job11_AvatarCacheIsRenewedAfterADayAndKeepsNamesInItsFolder()
		{
			var file = app.Cache + "\\avatars\\bob-bob_normal.png";
			// A file two days old is fetched again, so its write time becomes recent.
			File.SetLastWriteTime(file, DateTime.Now.AddDays(-2));
			ceTwit.download_avatar("http://twitter.com/profile_images/bob_normal.png", "bob");
			Assert.True(File.GetLastWriteTime(file) > DateTime.Now.AddMinutes(-1));
			// A user name holding "../" must not produce a file at the path it would form.
			ceTwit.download_avatar("http://twitter.com/profile_images/bob_normal.png", "../bob");
			Assert.False(File.Exists(app.Cache + "\\avatars\\../bob-bob_normal.png"));

			// An avatar that can't be stored (the card is gone) costs no entries of the feed.
			ceTwit.cacheDir = app.Cache + "/gone/card";
			// Two new posts arrive while the cache folder is missing; each must still land once in
			// the merged table.
			var ids = new[] { "one", "two" }.Select(t => Regex.Match(App.Api("bob", "POST", "statuses/update.xml", "status=avatar+" + t), "<id>(\\d+)").Groups[1].Value).ToArray();
			Refresh();
			ceTwit.cacheDir = app.Cache;
			Assert.All(ids, id => Assert.Single(app.Ui(() => ceTwit.dt.Select("id=" + id))));
		}

		[Fact]
		public void Job12_AppearanceSavesToTheRegistryAndAppliesAtOnce()
		{
			app.Click("menu_Appearance");
			var w = app.Window<Appearance>();
			app.Ui(() =>
			{
				// Setting evenR to 100 updates the preview box at once; 215 is the value the
				// Default button restores.
				Get<NumericUpDown>(w, "fontSize").Value = 10;
				Get<TextBox>(w, "listheight").Text = "60";
				Get<NumericUpDown>(w, "evenR").Value = 100;
				Get<TextBox>(w, "AutoText2").Text = "saved text";
			});
			Assert.Equal(Color.FromArgb(100, 215, 215), app.Ui(() => Get<TextBox>(w, "evenBox").BackColor));
			// Save applies the height to the list and the values to the static settings.
			app.Menu(w, "Save");
			Assert.Equal(60, app.Ui(() => Form.timeline2.ItemHeight));
			Assert.Equal(10, ceTwit.fontSize);
			Assert.Equal(100, ceTwit.evenR);
			Assert.Equal("saved text", ceTwit.AutoTextArray[2]);

			app.Click("menu_Appearance");
			w = app.Window<Appearance>();
			// A height that is not a number saves nothing and keeps the window open.
			app.Ui(() => Get<TextBox>(w, "listheight").Text = "");
			// An empty height is not a number: the window stays open and the list keeps 60.
			app.Menu(w, "Save");
			Assert.False(app.Ui(() => w.IsDisposed));
			Assert.Equal(60, app.Ui(() => Form.timeline2.ItemHeight));
			// Default changes only the window; Cancel leaves evenR at 100.
			app.Ui(() => Get<Button>(w, "buttonDefault").PerformClick());
			Assert.Equal(215, app.Ui(() => Get<NumericUpDown>(w, "evenR").Value));
			app.Menu(w, "Cancel");
			Assert.Equal(100, ceTwit.evenR);

			// Zeroing the statics and rereading the registry shows that the saved values come back
			// from there.
			ceTwit.evenR = 0;
			ceTwit.fontSize = 0;
			app.Call("fetch_auth_info");
			Assert.Equal(100, ceTwit.evenR);
			Assert.Equal(10, ceTwit.fontSize);
			Assert.Equal(60, ceTwit.listheight);
			Assert.True(ceTwit.avatars);
			Assert.Equal("saved text", ceTwit.AutoTextArray[2]);
		}

		[Fact]
		public void Job13_AccountSavesUnderTheNamesTheMainWindowReads()
		{
			// A separate cache folder, so Save's creation of the avatars folder can be seen.
			var cache = app.Cache + "-account";
			app.Click("menu_Account");
			var w = app.Window<Account>();
			Assert.Equal("alice", app.Ui(() => Get<TextBox>(w, "usernameBox").Text));
			app.Ui(() =>
			{
				Get<TextBox>(w, "refreshTimeBox").Text = "7";
				Get<TextBox>(w, "cacheDirBox").Text = cache;
				Get<CheckBox>(w, "connectStartCheck").Checked = false;
			});
			app.Menu(w, "Save");
			// Save creates the avatars folder inside the new cache folder.
			Assert.True(Directory.Exists(cache + "\\avatars"));
			ceTwit.refreshtime = 0;
			ceTwit.cacheDir = "";
			// Rereading the registry after clearing the statics shows Account wrote under the
			// names the main window reads, and left the password as it was.
			app.Call("fetch_auth_info");
			Assert.Equal(7, ceTwit.refreshtime);
			Assert.Equal(cache, ceTwit.cacheDir);
			Assert.False(ceTwit.connectStart);
			Assert.Equal("alice-pw", ceTwit.password);
			// Restores the cache folder and refresh time in the registry and rereads them, so the
			// following tests see alice's settings again.
			using (var k = Registry.CurrentUser.OpenSubKey("ceTwit\\Settings", true))
			{
				k.SetValue("cacheDir", app.Cache);
				k.SetValue("refreshTime", 3);
			}
			app.Call("fetch_auth_info");
		}

		[Fact]
		public void Job14_RateLimitShowsTheRemainingHitsOrTheError()
		{
			app.Click("menu_RateLimit");
			var w = app.Window<RateLimit>();
			// Waits for the window's first check to arrive before reading its text.
			app.WaitFor(() => Get<Label>(w, "label1").Text.Contains("Hourly limit: 100"));
			Assert.Matches(@"Remaining hits: \d+", app.Ui(() => Get<Label>(w, "label1").Text));
			ceTwit.password = "wrong";
			app.Menu(w, "Check");
			// The password is restored before the assertion so a failure does not leave it wrong.
			ceTwit.password = "alice-pw";
			Assert.Contains("User/Pass incorrect", app.Ui(() => Get<Label>(w, "label1").Text));
			app.Menu(w, "Close");
		}

		[Fact]
		public void Job15_LastCommShowsTheLastAnswer()
		{
			Refresh();
			app.Click("menu_LastComm");
			var w = app.Window<LastComm>();
			Assert.Contains("<statuses", app.Ui(() => Get<TextBox>(w, "textBox1").Text));
			app.Menu(w, "Close");
		}

		[Fact]
		public void Job16_AboutShowsTheVersion()
		{
			app.Click("menu_about");
			var w = app.Window<about>();
			Assert.Contains(ceTwit.version, app.Ui(() => string.Join("|", w.Controls.Cast<Control>().Select(c => c.Text))));
			app.Menu(w, "OK");
		}

		[Fact]
		public void Job17_TwitPicUploadsAndTheRowShowsThePicture()
		{
			// A 30×30 red PNG, so the downloaded picture can be recognised by its pixel colour.
			var picture = Path.Combine(app.Cache, "picture.png");
			using (var b = new Bitmap(30, 30))
			{
				using (var g = Graphics.FromImage(b)) g.Clear(Color.Red);
				b.Save(picture, System.Drawing.Imaging.ImageFormat.Png);
			}
			app.Click("menu_twitpic");
			var w = app.Window<twitPic>();
			app.Menu(w, "Upload");
			Assert.Equal("Select a picture first", app.Ui(() => Get<Label>(w, "twitPicLabel").Text));
			// fileName is set by reflection in place of the picker dialog.
			app.Ui(() => { w.GetType().GetField("fileName", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(w, picture); Get<TextBox>(w, "messageText").Text = "look"; });
			app.Menu(w, "Upload");
			var link = app.Ui(() => Get<Label>(w, "twitPicLabel").Text);
			Assert.StartsWith("Posted: http://twitpic.com/", link);
			app.Menu(w, "Cancel");

			Refresh();
			// Substring(8) drops "Posted: ", leaving the picture's URL that the posted text
			// carries.
			Assert.StartsWith("alice: look " + link.Substring(8) + " (TwitPic)", Text(0));
			app.Ui(() => Form.timeline2.SelectedIndex = 0);
			Key("ceTwit_KeyDown", Keys.Enter);
			var button = (Button)app.Field("TwitPicbutton");
			Assert.True(app.Ui(() => button.Visible));
			app.Ui(() => button.PerformClick());
			// The picture shown after the button click is the red one uploaded above.
			Assert.Equal(Color.Red.ToArgb(), app.Ui(() => ((Bitmap)((PictureBox)app.Field("twitPicBox1")).Image).GetPixel(5, 5).ToArgb()));
			app.Ui(() => ((Button)app.Field("button1")).PerformClick());
		}

		[Fact]
		public void Job18_PingFmPostsWithTheStoredKey()
		{
			app.Click("menu_pingfm");
			var w = app.Window<pingfm>();
			app.Ui(() => Get<TextBox>(w, "pingText").Text = "pinged out");
			app.Menu(w, "Post");
			Assert.Equal("Posted", app.Ui(() => Get<Label>(w, "pingLabel").Text));
			Assert.Contains("pinged out", App.Api("bob", "GET", "statuses/friends_timeline.xml"));
			// An unknown key gets the service's error; the stored key is restored before the
			// assertion.
			ceTwit.PingFMkey = "nobody";
			app.Ui(() => Get<TextBox>(w, "pingText").Text = "not sent");
			app.Menu(w, "Post");
			ceTwit.PingFMkey = "alice-ping";
			Assert.Equal("Ping.fm: User application key is invalid.", app.Ui(() => Get<Label>(w, "pingLabel").Text));
			app.Menu(w, "Cancel");
		}

		[Fact]
		public void Job12_TimestampsCountFromNow()
		{
			// Times are given in UTC; e.g. 200 minutes is 3.33 hours and shows as "3 hrs ago".
			Func<double, string> ago = minutes => (string)app.Call("GetRelativeDate", DateTime.UtcNow.AddMinutes(-minutes));
			Assert.Equal("30 seconds ago", ago(0.5));
			Assert.Equal("5min ago", ago(5.2));
			Assert.Equal("an hour ago", ago(90));
			Assert.Equal("3 hrs ago", ago(200));
			// Three days and ten minutes counts as three days.
			Assert.Equal("3days ago", ago(3 * 24 * 60 + 10));
		}

		[Fact]
		public void Job19_ExitEndsTheProgram()
		{
			// Exit must end the UI thread's message loop within ten seconds; the fixture's Dispose
			// then finds the window disposed.
			app.Click("menu_Exit");
			Assert.True(app.UiThread.Join(10000));
		}
	}
}
