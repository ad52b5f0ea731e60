using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCaseOrderer("ceTwit2.Tests.ByName", "ceTwit2.Tests")]

namespace ceTwit2.Tests
{
	// Tests share one main window (its tables are static), so they run in name order and Exit runs last.
	public class ByName : ITestCaseOrderer
	{
		public IEnumerable<T> OrderTestCases<T>(IEnumerable<T> testCases) where T : ITestCase
		{
			// An ordinal sort keeps the two-digit job numbers in order, and a suffix orders tests
			// that share a number, e.g. Job12_Appearance... runs before Job12_Timestamps... and
			// both run before Job13.
			return testCases.OrderBy(t => t.TestMethod.Method.Name, StringComparer.Ordinal);
		}
	}

	// Starts the stand-in server on tests/data.json, stores alice's settings and runs the program's
	// main window on its own UI thread, as Program.Main does.
	public class App : IDisposable
	{
		public static readonly string Root = FindRoot();
		/// <summary>
		/// A fresh folder per run, so avatars cached by an earlier run are never found.
		/// </summary>
		public readonly string Cache = Path.Combine(Path.GetTempPath(), "cetwit-test-" + Guid.NewGuid().ToString("N"));
		public int Port;
		public ceTwit Form;
		public Thread UiThread;
		Process server;

		static string FindRoot()
		{
			var dir = AppDomain.CurrentDomain.BaseDirectory;
			// BaseDirectory ends in a separator, and GetDirectoryName("a/b/") gives "a/b", so the
			// slash is trimmed first to make each step move up one folder.
			while (!File.Exists(Path.Combine(dir, "ceTwit.slnx")))
				dir = Path.GetDirectoryName(dir.TrimEnd('/'));
			return dir;
		}

		public App()
		{
			var certs = Path.Combine(Cache, "cert");
			// Port 0 leaves the choice of port to the server, which reports it on its first output
			// line; that line is split on ':' and its last piece parsed, so a line ending in
			// ":8123" gives 8123.
			server = Process.Start(new ProcessStartInfo("python3", string.Format("stubs/standin.py --port 0 --data tests/data.json --cert-dir {0}", certs))
				{ WorkingDirectory = Root, UseShellExecute = false, RedirectStandardOutput = true });
			Port = int.Parse(server.StandardOutput.ReadLine().Split(':').Last());
			// Waits for cert-sync to add the server's certificate to the user's store before the
			// window makes any request.
			Process.Start(new ProcessStartInfo("cert-sync", "--quiet --user " + Path.Combine(certs, "cert.pem")) { UseShellExecute = false }).WaitForExit();
			Proxy(Port);
			// The settings are written before the window is created, so they are in place whenever
			// it reads them.
			using (var k = Registry.CurrentUser.CreateSubKey("ceTwit\\Settings"))
			{
				k.SetValue("Username", "alice");
				k.SetValue("Password", "alice-pw");
				k.SetValue("PingFMkey", "alice-ping");
				k.SetValue("cacheDir", Cache);
				k.SetValue("Avatars", true);
				k.SetValue("displayTimestamp", true);
				k.SetValue("vibrate", true);
			}
			var ready = new ManualResetEvent(false);
			// ready is set before Application.Run blocks, so Form is assigned by the time the
			// fixture thread continues; STA is required by Windows Forms controls and the
			// clipboard.
			var ui = UiThread = new Thread(() => { Form = new ceTwit(); ready.Set(); Application.Run(Form); });
			ui.SetApartmentState(ApartmentState.STA);
			ui.Start();
			ready.WaitOne();
			// Construction is finished only when the load timer has stopped and the merged table
			// holds rows.
			WaitFor(() => !Form.loadTimer.Enabled && ceTwit.dt.Rows.Count > 0);
		}

		public static void Proxy(int port)
		{
			WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
		}

		/// <summary>
		/// Invoke runs the delegate on the UI thread and blocks until it returns, which keeps reads
		/// of controls and the static tables in step with that thread.
		/// </summary>
		public T Ui<T>(Func<T> f) { return (T)Form.Invoke(f); }
		public void Ui(Action a) { Form.Invoke(a); }

		public void WaitFor(Func<bool> condition, int ms = 20000)
		{
			var until = DateTime.Now.AddMilliseconds(ms);
			// Invoke needs a window handle, so the condition is evaluated only once the handle
			// exists; the check repeats every 100 ms until it holds or ms runs out.
			while (!(Form != null && Form.IsHandleCreated && Ui(condition)))
			{
				Assert.True(DateTime.Now < until, "timed out" + (Form != null && Form.IsHandleCreated ? "" : ", main window gone"));
				Thread.Sleep(100);
			}
		}

		// The main window's private members, as its menus and handlers see them.
		public object Field(string name) { return typeof(ceTwit).GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form); }
		public void Click(string menu) { Ui(() => ((MenuItem)Field(menu)).PerformClick()); }
		public object Call(string method, params object[] args)
		{
			return Ui(() => typeof(ceTwit).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, args));
		}

		// The one open window of a type, and a click on one of its menu items by text.
		public T Window<T>() where T : Form
		{
			T w = null;
			// LastOrDefault returns the most recently opened window of the type.
			WaitFor(() => (w = Application.OpenForms.OfType<T>().LastOrDefault()) != null);
			return w;
		}
		public void Menu(Form w, string text)
		{
			Ui(() => Items(w.Menu.MenuItems).First(m => m.Text == text).PerformClick());
		}
		static IEnumerable<MenuItem> Items(Menu.MenuItemCollection items)
		{
			// Flattens the menu tree depth-first, each item before its children, so Menu finds
			// nested items by text; First throws if no item has that text.
			return items.Cast<MenuItem>().SelectMany(m => new[] { m }.Concat(Items(m.MenuItems)));
		}
		public static object Get(object o, string name)
		{
			return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
		}

		// Asks the stand-in server directly, as another user would.
		public static string Api(string user, string method, string path, string body = null)
		{
			var req = (HttpWebRequest)WebRequest.Create("http://twitter.com/" + path);
			req.Method = method;
			req.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(user + ":" + user + "-pw"));
			if (body != null)
			{
				req.ContentType = "application/x-www-form-urlencoded";
				var b = Encoding.UTF8.GetBytes(body);
				using (var s = req.GetRequestStream()) s.Write(b, 0, b.Length);
			}
			using (var r = new StreamReader(req.GetResponse().GetResponseStream())) return r.ReadToEnd();
		}

		public void Dispose()
		{
			// Closes the window unless it is already gone; any exception is swallowed so that a
			// window closed in the meantime still lets the server be killed.
			try { if (!Form.IsDisposed) Ui(() => Application.Exit()); } catch { }
			server.Kill();
		}
	}
}
