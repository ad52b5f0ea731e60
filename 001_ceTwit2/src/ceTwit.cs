/*
 * Fetches Twitter friend, reply and direct-message feeds over HTTP with Basic credentials, parses
 * the XML into three DataTables of identical shape, and shows the chosen table in an owner-drawn
 * list on a Windows CE device. fetch_timeline adds rows and raises the since-id counters,
 * tweetUpdate sorts and trims a table and rebuilds tweetText, imageList1 and the list items in one
 * shared index order, and itemList_DrawItem paints each row by that index. Settings, tables and
 * counters are static fields read from the registry at start, and other windows reach the form
 * through staticVar. Timers drive the flow: loadTimer for the first load, lit for background
 * auto-refresh, refreshTimer to redraw on the UI thread, contextTimer for tap-and-hold menus and
 * vibtimer to end an alert.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Xml;
using OpenNETCF.Windows.Forms;
using Microsoft.Win32;
using System.Diagnostics;
using System.Web;
using System.Net;
using System.Threading;
using OpenNETCF_Test.WindowsCE;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using OpenNETCF.Media;
using System.Text;
namespace ceTwit2
{
	public class ceTwit : System.Windows.Forms.Form
	{

		/// <summary>
		/// LED 1 is switched on by doAlert when vibrate is set, and vibtimer_Tick switches it off
		/// 500 ms later.
		/// </summary>
		private OpenNETCF.WindowsCE.Notification.Led l= new OpenNETCF.WindowsCE.Notification.Led();
		/// <summary>
		/// Background timer for auto-refresh. Each Tick runs lit_Tick1, and its first event and
		/// interval are set to refreshtime minutes by menu_AutoRefresh_Click and loadTimer_Tick.
		/// </summary>
		private OpenNETCF_Test.WindowsCE.LargeIntervalTimer lit = new LargeIntervalTimer();
		/// <summary>
		/// Merged table: every status or direct message fetched from any of the three URLs is added
		/// here if its id is new. Rows with id 0 are error rows, not posts.
		/// </summary>
		public static DataTable dt = new DataTable();
		public static DataTable ReplyTable = new DataTable();
		public static DataTable DirectTable = new DataTable();
		/// <summary>
		/// View codes, stored both in timeline and in each row's "type" column.
		/// </summary>
		public static  int Friends = 1;
        public static int Direct = 2;
        public static int Replies = 3;
		/// <summary>
		/// The current view. It picks which table clearErrors empties, which table gets error rows,
		/// and which table shownTable returns.
		/// </summary>
		public static int timeline = Friends;
		/// <summary>
		/// Row background colour components, passed to Color.FromArgb in itemList_DrawItem, so each
		/// must stay within 0 to 255. fetch_auth_info overwrites them from the registry.
		/// </summary>
		public static int evenR = 215;
		public static int evenG = 215;
		public static int evenB = 215;
		public static int oddR = 185;
		public static int oddG = 185;
		public static int oddB = 185;
		public static int replyR = 195;
		public static int replyG = 255;
		public static int replyB = 195;
		public static int directR = 245;
		public static int directG = 210;
		public static int directB = 175;
		public static bool vibrate = false;
		public static bool sound = false;
		public static string soundpath = "";
		public static bool newTweetNotify = false;
		/// <summary>
		/// fetch_timeline sets newTweetNotify when a new reply or direct message row is added. The
		/// next tweetUpdate calls doAlert and clears it.
		/// </summary>
		public static DateTime newTweetNotifyLastDateTime = System.DateTime.Now;
		/// <summary>
		/// Set to this in the constructor and again before each child window opens. lit_Tick1 calls
		/// Invoke through it.
		/// </summary>
		public static ceTwit staticVar = null;
		public static string username = null;
		public static string password = null;
		public static string PingFMkey = null;
		public static bool connectStart = true;
		/// <summary>
		/// Row height in pixels. It is also the divisor that turns the form height into a page of
		/// rows in the Left and Right key handlers.
		/// </summary>
		public static int listheight = 53;
		/// <summary>
		/// itemList_DrawItem picks one of six preset fonts for the values 7 to 12. Any other value
		/// draws no text.
		/// </summary>
		public static int fontSize = 8;
		/// <summary>
		/// Minutes between auto-refresh fetches.
		/// </summary>
		public static int refreshtime = 3;
		public static bool avatars = false;
		public static bool autoRefreshStart = false;
		public static bool cacheAvatars = false;
		public static bool displayTimestamp = false;
		public static bool Debug = false;
		/// <summary>
		/// Avatars are stored under cacheDir + "\\avatars". An empty value puts that folder at the
		/// filesystem root.
		/// </summary>
		public static string cacheDir = "";
		/// <summary>
		/// Set just before each Follow window opens: 1 follow, 0 stop following, 3 favorite, 4
		/// un-favorite, 5 delete.
		/// </summary>
		public static int followOperation = 0;
		/// <summary>
		/// Display text per list index, filled by tweetUpdate in the same order as imageList1 and
		/// the list items.
		/// </summary>
		public static string[] tweetText = new string[400];
		/// <summary>
		/// Only indices 1 to 5 are loaded from the registry. Index 0 stays null.
		/// </summary>
		public static string[] AutoTextArray = new string[6];
		/// <summary>
		/// Holds the raw body of the last response with newlines widened to CRLF, or an error text
		/// after a failure.
		/// </summary>
		public static string LastCommString = "No Comms Yet";
		public static string title = "ceTwit";
		public static string version = "ceTwit 2.1 build 1014 3/4/2009";
		public static bool firstRun = true;
		public static string dUser = "";
		/// <summary>
		/// Highest id seen per feed. Each is sent as since_id on the next request to that URL so
		/// that only newer entries come back.
		/// </summary>
		public static long since_id = 0;
		public static long rsince_id = 0;
		public static long dsince_id = 0;
		/// <summary>
		/// Set by fetch_timeline and read then cleared by resetTitle, which marks the title with
		/// "!".
		/// </summary>
		public static bool netErr = false;
		/// <summary>
		/// Set by contextMenu_reply_Click from the selected row's id.
		/// </summary>
		public static string in_reply_to_status_id = "";
		/// <summary>
		/// URLFriend already carries a query string, so its since_id is joined with '&amp;'. The
		/// other two URLs use '?'.
		/// </summary>
		public static string URLFriend = "http://twitter.com/statuses/friends_timeline.xml?count=40";
		public static string URLDirect = "http://twitter.com/direct_messages.xml";
		public static string URLReplies = "http://twitter.com/statuses/replies.xml";
		
		/// <summary>
		/// m_redPen draws a 3-pixel frame in this colour around favorited avatars.
		/// </summary>
		private static Color highlight = System.Drawing.Color.FromArgb(255,255,0);
		private Font m_itemTitleFont7 = new Font(FontFamily.GenericSansSerif, 7, FontStyle.Regular);
		private Font m_itemTitleFont8 = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Regular);
		private Font m_itemTitleFont9 = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular);
		private Font m_itemTitleFont10 = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular);
		private Font m_itemTitleFont11 = new Font(FontFamily.GenericSansSerif, 11, FontStyle.Regular);
		private Font m_itemTitleFont12 = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Regular);
		private SolidBrush m_itemTitleBrush = new SolidBrush(Color.Black);
		private System.Drawing.Font m_itemDetailFont = new Font(System.Drawing.FontFamily.GenericSansSerif, fontSize, System.Drawing.FontStyle.Regular);
		private System.Drawing.Font m_itemDetailBoldFont = new Font(System.Drawing.FontFamily.GenericSansSerif, fontSize, System.Drawing.FontStyle.Regular);
		private System.Drawing.Brush m_itemDetailBrush = new SolidBrush(Color.Black);
		private Pen m_blackPen = new Pen(Color.Black);
		private Pen m_redPen = new Pen(highlight, 3);
		/// <summary>
		/// Re-entrancy guard for tweetUpdate. A call made while one is running returns without
		/// redrawing.
		/// </summary>
		public bool tweetUpdateLock = false;
		private byte[] m_soundBytes;
		private string m_fileName;
		private OpenNETCF.Media.SoundPlayer wavfile;
		private int m_titleHeight;
		/// <summary>
		/// Passed to SetDevicePower. doAlert uses D0 to bring the sound device fully on.
		/// </summary>
		public enum DevicePowerState
		{
			Unspecified = -1,	// The power state of the device is unknown.
			D0			= 0,	// Full On. The device is fully powered, and in use.
			D1			= 1,	// Low Power On
			D2			= 2,	// Standby. If the device is idle, it can resume operation without the system reinitializing.
			D3			= 3,	// Sleep. If the device is idle, it must be reinitialized when accessed.
           	D4			= 4,	// Off.
         
		}

		/// <summary>
		/// PlaySound flag bits. doAlert combines SND_FILENAME with SND_ASYNC, so the sound plays
		/// from a file path and the call returns at once.
		/// </summary>
		enum Flags
		{
			SND_SYNC		= 0x0000,
			SND_ASYNC		= 0x0001,
			SND_NODEFAULT	= 0x0002,
			SND_MEMORY		= 0x0004,
			SND_LOOP		= 0x0008,
			SND_NOSTOP		= 0x0010,
			SND_NOWAIT		= 0x00002000,
			SND_ALIAS		= 0x00010000,
			SND_ALIAS_ID	= 0x00110000,
			SND_FILENAME	= 0x00020000,
			SND_RESOURCE	= 0x00040004,
		}
		/// <summary>
		/// Windows CE exports PlaySound from coredll rather than winmm.
		/// </summary>
		[DllImport("CoreDll.DLL", EntryPoint="PlaySound", SetLastError=true)] 
		private static extern int WCE_PlaySound(string szSound, IntPtr hMod, int flags);
		/// <summary>
		/// doAlert uses this to power up the "WAV1:" device before playing a sound.
		/// </summary>
		[DllImport("coredll.dll", SetLastError=true)]
		static extern int SetDevicePower(string pvDevice, int dwDeviceFlags, DevicePowerState DeviceState);
		[DllImport("coredll.dll", SetLastError=true)]
		static extern int SetSystemPowerState(string psState, int StateFlags, int Options);
		/// <summary>
		/// POWER_NAME is passed as the device flag, which marks pvDevice as a device name.
		/// </summary>
		const int POWER_STATE_ON = 0x00010000; // This power state means "full-on" mode
		const int POWER_NAME = 0x00000001; // Set this power mode

        /// <summary>
        /// Set while a fetch-and-redraw cycle runs. lit_Tick1 and menu_Refresh_Click skip while it
        /// is set, and itemList_DrawItem paints nothing until it clears.
        /// </summary>
        public bool threadLock = false;

        /// <summary>
        /// Carries the call to startRefreshTimer through Control.Invoke, so the refreshTimer is
        /// enabled from the UI thread and not from the auto-refresh thread.
        /// </summary>
        private delegate void TickerDelegate(string s);
        private TickerDelegate tickerDelegate1;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menu_Refresh;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menu_Account;
		public OpenNETCF.Windows.Forms.ListBox2 timeline2;
		private System.Windows.Forms.MenuItem menu_Exit;
		private System.Windows.Forms.MenuItem menu_LastComm;
		public System.Windows.Forms.Timer refreshTimer;
		private System.Windows.Forms.MenuItem menu_AutoRefresh;
		public bool VGA;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menu_TwitterStatus;
		private System.Windows.Forms.MenuItem menu_RateLimit;
		public System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ImageList stockImagelist;
		private System.Windows.Forms.MenuItem menu_about;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem contextmenu_Cancel;
		private System.Windows.Forms.MenuItem contextMenu_reply;
		private System.Windows.Forms.MenuItem contextMenu_DM;
		private System.Windows.Forms.MenuItem contextMenu_openlink;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem contextMenu_follow;
		private System.Windows.Forms.MenuItem contextMenu_stopfollow;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuContext_skweezer;
		private System.Windows.Forms.MenuItem menuContext_profile;
		private System.Windows.Forms.MenuItem contextMenu_favorite;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label popuplabel;
		private System.Windows.Forms.PictureBox popuppicture;
		private System.Windows.Forms.MenuItem contextMenu_retweet;
		private System.Windows.Forms.MenuItem contextMenu_copy;
		private System.Windows.Forms.MenuItem menu_twitpic;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menu_friends;
		private System.Windows.Forms.MenuItem menu_replies;
		private System.Windows.Forms.MenuItem menu_direct;
		public System.Windows.Forms.Timer loadTimer;
		private System.Windows.Forms.MenuItem menu_pingfm;
		private System.Windows.Forms.MenuItem menu_favoriteyes;
		private System.Windows.Forms.MenuItem menu_favoriteno;
		private System.Windows.Forms.Timer contextTimer;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem menuContext_delete;
		private System.Windows.Forms.MenuItem menu_jumptotop;
		private System.Windows.Forms.MenuItem menu_Appearance;
		private System.Windows.Forms.Timer vibtimer;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.Button TwitPicbutton;
		private System.Windows.Forms.PictureBox twitPicBox1;
		private System.Windows.Forms.MenuItem menuContext_google;
		private System.Windows.Forms.Button button2;
		private TextBox replyStatus;

		


		/// <summary>
		/// Builds the controls, detects a high-DPI screen, hooks the list's drawing and mouse
		/// events, defines the three tables, loads settings, and arms the delayed first load.
		/// </summary>
		public ceTwit()
		{
			// Required for Windows Form Designer support
			InitializeComponent();
			// A height of 192 means a 192 DPI screen. There, avatars are kept and drawn at 73 by
			// 73 instead of 48 by 48.
			if (this.CurrentAutoScaleDimensions.Height == 192)
			{
				VGA = true;
				imageList1.ImageSize = new Size(73,73);
				popuppicture.Size = new System.Drawing.Size(73,73);
			}
			else
			{
				VGA = false;
			}
			lit.Tick += new EventHandler(lit_Tick1);
            tickerDelegate1 = new TickerDelegate(startRefreshTimer);
			this.KeyUp +=new KeyEventHandler(ceTwit_KeyUp);

			timeline2.DrawItem += new OpenNETCF.Windows.Forms.DrawItemEventHandler(itemList_DrawItem);
			timeline2.DrawMode = OpenNETCF.Windows.Forms.DrawMode.OwnerDrawFixed;
			timeline2.MouseDown+=new MouseEventHandler(timeline2_MouseDown);
			timeline2.MouseUp +=new MouseEventHandler(timeline2_MouseUp);

			// Column order must match the positions of the tWeet array in fetch_timeline, because
			// Rows.Add(object[]) assigns values by position: id, name, screen_name, text, image,
			// date, realDate, type, favorited, in_reply_to.
			dt.Columns.Add("id",typeof(Int64));
			dt.Columns.Add("name",typeof(String));
			dt.Columns.Add("screen_name",typeof(String));
			dt.Columns.Add("text",typeof(String));
			dt.Columns.Add("image",typeof(String));
			dt.Columns.Add("date",typeof(String));
			dt.Columns.Add("realDate",typeof(DateTime));
			dt.Columns.Add("type",typeof(Int32));
			dt.Columns.Add("favorited",typeof(bool));
			dt.Columns.Add("in_reply_to",typeof(String));

			ReplyTable.Columns.Add("id",typeof(Int64));
			ReplyTable.Columns.Add("name",typeof(String));
			ReplyTable.Columns.Add("screen_name",typeof(String));
			ReplyTable.Columns.Add("text",typeof(String));
			ReplyTable.Columns.Add("image",typeof(String));
			ReplyTable.Columns.Add("date",typeof(String));
			ReplyTable.Columns.Add("realDate",typeof(DateTime));
			ReplyTable.Columns.Add("type",typeof(Int32));
			ReplyTable.Columns.Add("favorited",typeof(bool));
			ReplyTable.Columns.Add("in_reply_to",typeof(String));

			DirectTable.Columns.Add("id",typeof(Int64));
			DirectTable.Columns.Add("name",typeof(String));
			DirectTable.Columns.Add("screen_name",typeof(String));
			DirectTable.Columns.Add("text",typeof(String));
			DirectTable.Columns.Add("image",typeof(String));
			DirectTable.Columns.Add("date",typeof(String));
			DirectTable.Columns.Add("realDate",typeof(DateTime));
			DirectTable.Columns.Add("type",typeof(Int32));
			DirectTable.Columns.Add("favorited",typeof(bool));
			DirectTable.Columns.Add("in_reply_to",typeof(String));
			

			// Must run before the check below, since it fills username and password.
			fetch_auth_info();

			menu_friends.Checked = true;
			// The first fetch waits for loadTimer to tick 1 s later, after the form is on screen.
			// With both credentials empty nothing loads until activateLoadTimer is called.
			if( !(username == "" && password == "")){
				loadTimer.Enabled = true;
			}
            
			timeline2.ItemHeight = listheight;
			staticVar = this;
		}

		/// <summary>
		/// Releasing before contextTimer's 500 ms elapse cancels the tap-and-hold menu.
		/// </summary>
		private void timeline2_MouseUp(object sender, MouseEventArgs e)
		{
			contextTimer.Enabled = false;
		}
		/// <summary>
		/// Selects the tapped row and starts the hold timer. If the finger stays down 500 ms,
		/// contextTimer_Tick opens the context menu.
		/// </summary>
		private void timeline2_MouseDown(object sender, MouseEventArgs e)
		{
			// The row is derived from the tap's Y position in the list. For example, with ItemHeight
			// 53, Y = 120 and TopIndex 0, the result is 0 + 2 = 2.
			timeline2.SelectedIndex = timeline2.TopIndex + e.Y/ timeline2.ItemHeight;
			contextTimer.Enabled = true;
		}
		
		/// <summary>
		/// Enabling only takes effect when Auto Refresh is checked, while disabling always applies.
		/// For example, litControl(true) with Auto Refresh off leaves lit stopped.
		/// </summary>
		public void litControl(bool state){
			if (menu_AutoRefresh.Checked || (state == false))
				lit.Enabled = state;
		}
		/// <summary>
		/// The fetch order is direct messages, replies, then friends. threadLock stays set after
		/// this handler returns and is cleared only by refreshTimer_Tick, so ticks, manual
		/// refreshes and painting wait until the redraw has run.
		/// </summary>
		private void lit_Tick1(object sender, EventArgs e)
		{
			if (!threadLock)
			{
				threadLock = true;
				fetch_timeline(URLDirect);
				fetch_timeline(URLReplies);
				fetch_timeline(URLFriend);
				// Invoke marshals onto the UI thread. The string argument is ignored;
				// refreshTimer redraws about 1 s later.
				staticVar.Invoke(tickerDelegate1, new object[] { DateTime.Now.ToString() });
			}
		}
        private void startRefreshTimer(string s)
        {
            refreshTimer.Enabled = true;
        }

		/// <summary>
		/// Keeps exactly one of the three view checks set. refreshTimer_Tick, itemList_DrawItem and
		/// the reply handlers read these checks to tell the current view. An unknown code leaves
		/// the checks as they were.
		/// </summary>
		private void timelineChecks(int timeline)
		{
			if (timeline == Friends)
			{
				menu_friends.Checked = true;
				menu_replies.Checked = false;
				menu_direct.Checked = false;
			}else if (timeline == Replies)
			{
				menu_friends.Checked = false;
				menu_replies.Checked = true;
				menu_direct.Checked = false;
			}else if (timeline == Direct)
			{
				menu_friends.Checked = false;
				menu_replies.Checked = false;
				menu_direct.Checked = true;
			}
		}
		

		/// <summary>
		/// Loads settings from HKCU\ceTwit\Settings. When the key is missing, a subset gets
		/// defaults and the rest keep their field initial values. The casts need string and DWORD
		/// values; any other stored type throws InvalidCastException, and the finally block still
		/// closes the key.
		/// </summary>
		private void fetch_auth_info()
		{
			RegistryKey r = Registry.CurrentUser.OpenSubKey("ceTwit\\Settings");
			if(r==null)
			{
				username = "";
                password = "";
				avatars = false;
				connectStart = true;
				fontSize = 8;
				PingFMkey = "";
				refreshtime = 3;
				autoRefreshStart = false;
				listheight = 53;
				cacheAvatars = false;
				displayTimestamp = false;
				return;
			}
			else
			{
				try
				{
					username = (String)r.GetValue("Username","");
				    password = (String)r.GetValue("Password","");
					PingFMkey = (String)r.GetValue("PingFMkey","");
					avatars = Convert.ToBoolean(r.GetValue("Avatars",false));
					sound = Convert.ToBoolean(r.GetValue("sound",false));
					vibrate = Convert.ToBoolean(r.GetValue("vibrate",false));
					soundpath = (String)r.GetValue("soundpath","");

					connectStart = Convert.ToBoolean(r.GetValue("connectStart",true));
					autoRefreshStart = Convert.ToBoolean(r.GetValue("autoRefreshStart",false));
					listheight = (Int32)r.GetValue("Listheight",53);
					fontSize = (Int32)r.GetValue("fontSize",8);
					refreshtime = (Int32)r.GetValue("refreshTime",3);
					displayTimestamp = Convert.ToBoolean(r.GetValue("displayTimestamp",false));
					cacheDir = (String)r.GetValue("cacheDir","");
					AutoTextArray[1] = (String)r.GetValue("AutoText1","Auto Text 1");
					AutoTextArray[2] = (String)r.GetValue("AutoText2","Auto Text 2");
					AutoTextArray[3] = (String)r.GetValue("AutoText3","Auto Text 3");
					AutoTextArray[4] = (String)r.GetValue("AutoText4","Auto Text 4");
					AutoTextArray[5] = (String)r.GetValue("AutoText5","Auto Text 5");
					evenR = (Int32)r.GetValue("evenR",215);
					evenG = (Int32)r.GetValue("evenG",215);
					evenB = (Int32)r.GetValue("evenB",215);
					oddR = (Int32)r.GetValue("oddR",185);
					oddG = (Int32)r.GetValue("oddG",185);
					oddB = (Int32)r.GetValue("oddB",185);
					replyR = (Int32)r.GetValue("replyR",195);
					replyG = (Int32)r.GetValue("replyG",255);
					replyB = (Int32)r.GetValue("replyB",195);
					directR = (Int32)r.GetValue("directR",245);
					directG = (Int32)r.GetValue("directG",210);
					directB = (Int32)r.GetValue("directB",175);
					// Ensures the avatar cache folder exists on every start where the key is
					// present, so download_avatar can save into it.
					if(!Directory.Exists(cacheDir + "\\avatars")){
						Directory.CreateDirectory(cacheDir + "\\avatars");
					}
				}
				finally
				{
					r.Close();
				}
			}

		}


		/// <summary>
		/// Removes the error rows (id 0) left by earlier failed fetches. Select() returns a
		/// separate array, so rows can be deleted while looping over it.
		/// </summary>
		private void clearErrors(ref DataTable dt1)
		{
			foreach(DataRow dr in dt1.Select())
			{
				if(Convert.ToInt64(dr["id"])== 0)
				{
					dr.Delete();
				}
			}
			// Without AcceptChanges the deleted rows would stay in Rows in the Deleted state, and
			// later loops reading their columns would throw DeletedRowInaccessibleException.
			dt1.AcceptChanges();
		}
		// Auto-refresh fetches on the timer's thread, so fetch_timeline and tweetUpdate run one
		// at a time: the other thread waits instead of changing the same tables.
		[MethodImpl(MethodImplOptions.Synchronized)]
		private void fetch_timeline(string urlIn)
		{
			// Per-entry accumulators, filled element by element and cleared at each status or
			// direct_message end tag.
			String t_screen_name = "";
			String reply_to_id = "";
			String t_text = "";
            String s_time = "";
            String source = "";
			string fav_id = "";
			bool fav = false;
			bool netError = false;
			String t_name = "";
			String i_url = "";
			string startHTTPStatus = "";
			bool matched = false;
			string urlA;
			// One array is reused for every row. Rows.Add builds a new row from its values, so
			// later changes to tWeet do not touch rows already added.
			Object[] tWeet = new Object[10];
			
			LastCommString = "";

			ServicePointManager.Expect100Continue = false;

			// Only the current view's table is cleared, because that is the only table the catch
			// blocks add error rows to.
			if (timeline == Friends)
			{
				clearErrors(ref dt);
			}
			else if (timeline == Replies)
			{
				clearErrors(ref ReplyTable);
			}
			else if (timeline == Direct)
			{
				clearErrors(ref DirectTable);
			}

			// Example: with since_id 12345, the friends request becomes URLFriend +
			// "&since_id=12345". With the counter at 0, the plain URL is fetched.
			if (urlIn.Equals(URLFriend))
			{
				if( (since_id>0) )
				{
					urlA = urlIn +"&since_id=" + since_id.ToString();
				}
				else
				{
					urlA = urlIn;
				}
			}else if (urlIn.Equals(URLReplies))
			{
				if(rsince_id>0)
				{
					urlA = urlIn + "?since_id=" + rsince_id.ToString();
				}
				else
				{
					urlA = urlIn;
				}
			}else if (urlIn.Equals(URLDirect))
			{
				if (dsince_id>0)
				{
					urlA = urlIn + "?since_id=" + dsince_id;
				}else{
					urlA = urlIn;
				}
			}else
			{
				urlA = urlIn;
			}
			ServicePointManager.Expect100Continue = false;
			try
			{
				HttpWebRequest myHttpWebRequest = WebRequest.Create(urlA) as HttpWebRequest;
				CredentialCache myCache = new CredentialCache();
				// The credential is registered for this exact URI with the Basic scheme.
				myCache.Add(new Uri(urlA),"Basic", new NetworkCredential(username, password));
				myHttpWebRequest.Credentials = myCache;
				
				// A 10000 ms timeout. When it expires, the resulting WebException becomes an error
				// row below.
				myHttpWebRequest.Timeout = 10000;
				using(HttpWebResponse myHttpWebResponse= myHttpWebRequest.GetResponse()as HttpWebResponse)
				{
					StreamReader commRead = new StreamReader(myHttpWebResponse.GetResponseStream());
					startHTTPStatus = myHttpWebResponse.StatusCode.ToString();
					
					// Only a 200 response is parsed. Any other status that arrives without an
					// exception leaves the tables untouched.
					if (myHttpWebResponse.StatusCode == HttpStatusCode.OK)
					{
						
						try
						{
							LastCommString = commRead.ReadToEnd();
							LastCommString = LastCommString.Replace("\n","\r\n");
						}
						catch
						{
							LastCommString = LastCommString + " Response error from twitter trying to recover ";
						}

						// The response is re-encoded as UTF-8, the encoding its XML declaration names.
						MemoryStream str = new MemoryStream( Encoding.UTF8.GetBytes(LastCommString) );
						XmlTextReader tReader = new XmlTextReader(str);
						tReader.XmlResolver = null;

						// Forward-only scan. Values collect into the locals as elements are read,
						// and a row is emitted when a status or direct_message element closes.
						while(tReader.Read())
						{
							XmlNodeType nType = tReader.NodeType;
							
							if(nType == XmlNodeType.Element)
							{
								switch(tReader.Name)
								{
									case "id":
										// Several id elements appear in one entry. For direct
										// messages the first is kept. For timelines, only an id
										// read after created_at while fav_id is still empty is
										// kept. Later ids in the same entry are ignored until the
										// reset.
										if (timeline == Direct | urlIn.Equals(URLDirect))
										{
											if(fav_id.Equals(""))
												fav_id = tReader.ReadString();
										}else
										{
											if(!s_time.Equals("") && fav_id.Equals(""))
												fav_id = tReader.ReadString();
										}
										break;
									case "text":
										// Entities are decoded, so "&amp;" in the feed shows as
										// "&".
										t_text = HttpUtility.HtmlDecode(tReader.ReadString());
										break;
									case "error":
										// The error element's text is appended to the status text,
										// so it shows in the error row if a WebException follows.
										startHTTPStatus += tReader.ReadString();
										break;
									case "profile_image_url":
										// For direct messages the first image URL in the entry is
										// kept. For timelines each later one overwrites the
										// earlier.
										if (timeline == Direct | urlIn.Equals(URLDirect))
										{
											if(i_url.Equals(""))
												i_url = tReader.ReadString();
										}else
										{
											i_url = tReader.ReadString();
										}
										break;
									case "in_reply_to_status_id":
										reply_to_id = tReader.ReadString();
										break;
									case "source":
										source = tReader.ReadString();
										// Strips an anchor down to its link text. For "<a
										// href=\"x\">App</a>" the text between the first '>' and
										// the last '<' is "App". A value without '>' such as "web"
										// is kept unchanged.
										if(source.IndexOf(">") > 0){
											source = source.Substring(source.IndexOf(">") + 1,source.LastIndexOf("<") - source.IndexOf(">")-1);
										}
										break;
									case "favorited":
										if( (tReader.ReadString().Equals("true")))
										{
											fav = true;
										}
										break;
									case "recipient_screen_name":
										// The same rule for all three screen-name elements: in
										// direct messages the first one met wins, elsewhere the
										// last one wins.
										if (timeline == Direct | urlIn.Equals(URLDirect))
										{	
											if(t_screen_name.Equals(""))
												t_screen_name = tReader.ReadString();
										}else
										{
											t_screen_name = tReader.ReadString();
										}
										break;
									case "sender_screen_name":
										if (timeline == Direct | urlIn.Equals(URLDirect))
										{	
											if(t_screen_name.Equals(""))
												t_screen_name = tReader.ReadString();
										}else
										{
											t_screen_name = tReader.ReadString();
										}
										break;
									case "screen_name":
										if (timeline == Direct | urlIn.Equals(URLDirect))
										{	
											if(t_screen_name.Equals(""))
												t_screen_name = tReader.ReadString();
										}else
										{
											t_screen_name = tReader.ReadString();
										}
										break;
									case "created_at":
										s_time = tReader.ReadString();
										break;
									case "name":
										t_name = tReader.ReadString();
										break;
								}
							}else{
								if(nType == XmlNodeType.EndElement)
								{
									string twEle = tReader.Name;
									switch(twEle)
									{
										// If no id was captured, Convert.ToInt64("") throws
										// FormatException. A created_at that parseDate cannot read
										// does the same. Both end in the general catch below as an
										// error row.
										case "status":
										case "direct_message":
									
											tWeet[0] = Convert.ToInt64(fav_id);
											tWeet[1] = t_name;
											tWeet[2] = t_screen_name;
											// The client name is appended, so "hi" from "App" is
											// stored as "hi (App)".
											tWeet[3] = t_text + " (" + source + ")";
											tWeet[4] = i_url;
											tWeet[5] = s_time;
											tWeet[6] = parseDate(s_time);
											//makes sure all timeframes have unique
											//since_id values
											if((urlIn.Equals(URLDirect)) )
											{
												// Each URL raises only its own counter, so the three
												// feeds keep separate since_id values.
												tWeet[7] = Direct;
												if(Convert.ToInt64(fav_id) > dsince_id)
													dsince_id = Convert.ToInt64(fav_id);
											}else if(urlIn.Equals(URLFriend))
											{
												tWeet[7] = Friends;
												if(Convert.ToInt64(fav_id) > since_id)
													since_id = Convert.ToInt64(fav_id);												
											}
											else if(urlIn.Equals(URLReplies)){
												tWeet[7] = Replies;
												if(Convert.ToInt64(fav_id) > rsince_id)
													rsince_id = Convert.ToInt64(fav_id);
											}
											tWeet[8] = fav;
											tWeet[9] = reply_to_id;
											// A reply or direct message also goes into its own
											// table when its id is not there yet, and that marks a
											// new-entry alert.
											if(urlIn.Equals(URLReplies))
											{
												foreach(DataRow drow in ReplyTable.Rows){
													if(drow["id"].Equals(Convert.ToInt64(fav_id)))
													{
														matched = true;
													}
												}
												if(!matched)
												{
													ReplyTable.Rows.Add(tWeet);
													newTweetNotifyLastDateTime = System.DateTime.Now;
													newTweetNotify = true;
												}
											}
											else if(urlIn.Equals(URLDirect))
											{
												foreach(DataRow drow in DirectTable.Rows){
													if(drow["id"].Equals(Convert.ToInt64(fav_id)))
													{
														matched = true;
													}
												}
												if(!matched)
												{
													DirectTable.Rows.Add(tWeet);
													newTweetNotifyLastDateTime = System.DateTime.Now;
													newTweetNotify = true;
												}
											}
											// Reset because the reply or direct check above may
											// have left it set. Without the reset, the
											// merged-table check below would wrongly skip the row.
											matched = false;
											// Linear duplicate check by id. The boxed Int64 values
											// compare by value through Equals.
											foreach(DataRow drow in dt.Rows){
												if(drow["id"].Equals(Convert.ToInt64(fav_id)))
												{
													matched = true;
												}
											}
											if(!matched)
											{
												dt.Rows.Add(tWeet);
												// The avatar is downloaded synchronously, only for
												// rows new to the merged table, which slows the
												// fetch by one request per new poster.
												if(avatars)
													download_avatar(i_url,t_screen_name);
											}
										
											// Clears every accumulator so a field missing from the
											// next entry cannot inherit this entry's value.
											t_name = "";
											i_url = "";
											t_text = "";
											t_screen_name = "";
											s_time = "";
											fav = false;
											reply_to_id = "";
											fav_id = "";
											matched = false;
											break;
									}
								}
							}
						}

						commRead.Close();
						str.Close();
						tReader.Close();
					}
				}
			}
			catch(XmlException e)
			{
				LastCommString = "XML Response Error: " + e.ToString();
				netError = true;
			}
			catch (WebException e)
			{
				// Picks the message: 401 gets a credentials text, other statuses their status
				// name, and failures with no response (DNS, timeout) a general text.
				if(e.Response as HttpWebResponse != null)
					if((e.Response as HttpWebResponse).StatusCode == HttpStatusCode.Unauthorized)
						startHTTPStatus = "User/Pass incorrect response from twitter api";
					else startHTTPStatus = "HTTP Network Error: " + (((e.Response as HttpWebResponse).StatusCode).ToString());
				else
					startHTTPStatus = "a general network error occured, refresh or try later";
				// An error row has id 0, so it is drawn first with the stock error image and
				// removed by clearErrors on the next fetch.
				tWeet[0] = 0;
				tWeet[1] = "Error";
				tWeet[2] = "Error";
				tWeet[3] = "Status:->" + startHTTPStatus;
				tWeet[4] = "";
				tWeet[5] = DateTime.Now.ToString();
				tWeet[6] = DateTime.Now.ToString();
				tWeet[7] = timeline;
				tWeet[8] = false;
				tWeet[9] = "";
                if (timeline == Friends)
				{
					dt.Rows.Add(tWeet);
				}else if(timeline == Replies)
				{
					ReplyTable.Rows.Add(tWeet);
				}else if(timeline == Direct)
				{
					DirectTable.Rows.Add(tWeet);
				}
				if(Debug)
					LastCommString = LastCommString + "Error:" + e.ToString();
				else
				{
					LastCommString = "A network error occured, the twitter API is likely broken or offline ";
					LastCommString = LastCommString + startHTTPStatus;
				}
				netError = true;
				netErr = netError;
			}
			catch (Exception e)
			{

				tWeet[0] = 0;
				tWeet[1] = "Error";
				tWeet[2] = "Error";
				tWeet[3] = "A Network error or timeout occured, API offline or network connection is down";
				tWeet[4] = "";
				tWeet[5] = DateTime.Now.ToString();
				tWeet[6] = DateTime.Now.ToString();
				tWeet[7] = timeline;
				tWeet[8] = false;
				tWeet[9] = "";
				if (timeline == Friends)
				{
					dt.Rows.Add(tWeet);
				}else if(timeline == Replies)
				{
					ReplyTable.Rows.Add(tWeet);
				}else if(timeline == Direct)
				{
					DirectTable.Rows.Add(tWeet);
				}
				if (Debug)
					LastCommString = LastCommString + "Error:" + e.ToString();
				else
				{		
					LastCommString = "A network error occured, the twitter API is likely broken or offline ";
					LastCommString = LastCommString + startHTTPStatus;
				}
				netError = true;
			}
			netErr = netError;
		}

		public static void download_avatar(String imageUrl, String screen_name){
			String filename = imageUrl.Substring(imageUrl.LastIndexOf("/") + 1);
			if (!isAvatarFileName(screen_name + "-" + filename))
				return;
			// The 30-hour default only applies when no file exists. In that case the check below
			// fails on the Exists test and a download follows.
			TimeSpan tCompare = TimeSpan.FromHours(30);
			if (System.IO.File.Exists(cacheDir + "\\avatars\\" + screen_name + "-"+ filename)){
				DateTime currtime = System.DateTime.Now;
				tCompare = currtime - System.IO.File.GetCreationTime(cacheDir + "\\avatars\\" + screen_name + "-"+ filename);
			}
			// The cached file is reused while it is under 24 hours old.
			if ((System.IO.File.Exists(cacheDir + "\\avatars\\" + screen_name + "-"+ filename))&& (tCompare.TotalHours < 24)){
				return;
			}
			// An avatar that can't be fetched or stored leaves the stock image in its row; the
			// entry itself is kept and the rest of the feed is still read.
			try
			{
				HttpWebRequest wReq = (HttpWebRequest)WebRequest.Create(imageUrl.Replace("_normal","_bigger"));

				using (HttpWebResponse wResp = (HttpWebResponse)wReq.GetResponse())
				using (System.IO.Stream s = wResp.GetResponseStream())
				using (Image img = new Bitmap(s))
				{
					img.Save(cacheDir + "\\avatars\\" +screen_name + "-" + filename, System.Drawing.Imaging.ImageFormat.Jpeg);
				}
			}
			catch (Exception)
			{
			}
		}
		/// <summary>
		/// Accepts only a non-empty single file name. Separators and ':' are rejected so the
		/// combined path cannot leave the avatars folder, and invalid path characters are rejected
		/// as well.
		/// </summary>
		private static bool isAvatarFileName(String name)
		{
			if (name == null || name.Length == 0)
				return false;
			if (name.IndexOfAny(new char[] {'\\', '/', ':'}) >= 0)
				return false;
			return name.IndexOfAny(Path.InvalidPathChars) < 0;
		}
		/// <summary>
		/// Sorts and trims a table, then rebuilds tweetText, imageList1 and the list items in the
		/// same index order so that itemList_DrawItem can address all three by e.Index. Because dt1
		/// is passed by ref, the sorted copy from ToTable replaces the caller's static table.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		private void tweetUpdate(ref DataTable dt1)
		{
			if (!tweetUpdateLock)
			{
				tweetUpdateLock = true;
				int i = 0;
				string imageFilename = "";
				DataView view;
				// Tables with two rows or fewer are left in their current order.
				if (dt1.Rows.Count > 2){
					view = dt1.DefaultView;
					view.Sort = "realDate DESC";
                    dt1 = view.ToTable();
				}
				// Positions 0 to 200 are kept, so 201 rows remain. A 250-row table loses its 49
				// oldest rows.
				if (dt1.Rows.Count > 200)
				{
					foreach(DataRow delRow in dt1.Select()){
                        if (i > 200)
							delRow.Delete();
						i++;
					}
					i = 0;
					dt1.AcceptChanges();
				}

				Cursor.Current = Cursors.WaitCursor;
				timeline2.BeginUpdate();
				timeline2.Items.Clear();
				// imageList1 is rebuilt in step with the list, keeping image i paired with item i.
				imageList1.Images.Clear();
				// First pass: error rows (id 0), each with stock image 2, placed at the top of the
				// list.
				foreach (DataRow drow in dt1.Rows)
				{
					if(Convert.ToInt64(drow["id"])== 0)
					{
						tweetText[i] = drow["screen_name"] + ": " + drow["text"];
						imageList1.Images.Add(stockImagelist.Images[2]);
						timeline2.Items.Add(new OpenNETCF.Windows.Forms.ListItem());
						i++;
					}
				}
				foreach (DataRow drow in dt1.Rows)
				{
					if(Convert.ToInt64(drow["id"]) != 0)
					{
						tweetText[i] = drow["screen_name"] + ": " + drow["text"];
						// The stored date string is parsed again and shown as relative time, such
						// as "5min ago".
						if(displayTimestamp)
						{
							string drowDate = drow["date"].ToString();
							tweetText[i] = tweetText[i] + " (" + GetRelativeDate(parseDate(drowDate)) + ")";
						}
						imageFilename = drow["image"].ToString().Substring(drow["image"].ToString().LastIndexOf("/") + 1);
						// The cached avatar is used only when avatars are on, the name passes
						// isAvatarFileName, and the file exists. Otherwise stock image 1 is shown.
						if (avatars && isAvatarFileName(drow["screen_name"] + "-" + imageFilename) && (System.IO.File.Exists(cacheDir + "\\avatars\\" + drow["screen_name"] + "-"+ imageFilename)))
						{
								Bitmap newimage = new Bitmap(cacheDir + "\\avatars\\" + drow["screen_name"] + "-"+ imageFilename);
								imageList1.Images.Add(newimage);
						}
						else
						{
							imageList1.Images.Add(stockImagelist.Images[1]);
						}
						timeline2.Items.Add(new OpenNETCF.Windows.Forms.ListItem());
						
						i++;
					}
				}
				timeline2.EndUpdate();
				// At most one alert per redraw, however many new entries arrived.
				if(newTweetNotify)
				{
					doAlert();
					newTweetNotify = false;
				}
				Cursor.Current = Cursors.Default;
				tweetUpdateLock = false;
			}
			
		}
		/// <summary>
		/// Plays a sound and/or flashes LED 1. A soundpath shorter than 2 characters falls back to
		/// Owl.wav in the executable's folder. The LED is turned off by vibtimer 500 ms later.
		/// </summary>
		private void doAlert(){
			if(sound)
				SetDevicePower("WAV1:", POWER_NAME, DevicePowerState.D0);
			if(sound){
				string soundpathActual = "";
				if(soundpath.Length < 2){
					soundpathActual = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName) + "\\Owl.wav";
				}else{
					soundpathActual = soundpath;
				}
				WCE_PlaySound(soundpathActual, 
							  System.IntPtr.Zero, (int)Flags.SND_FILENAME | (int)Flags.SND_ASYNC);
			}
			if(vibrate){
				l.SetLedStatus(1,OpenNETCF.WindowsCE.Notification.Led.LedState.On);
				vibtimer.Enabled = true;
			}
			
		}
		/// <summary>
		/// staticVar is reset before each child window opens, so the new window finds this form.
		/// </summary>
		private void menu_Account_Click(object sender, System.EventArgs e)
		{
			staticVar = this;
			Account acct = new Account();
			acct.Show();

		}

		/// <summary>
		/// Runs a full fetch synchronously on the UI thread, then switches to the merged view and
		/// redraws it. Holding threadLock makes auto-refresh ticks skip meanwhile.
		/// </summary>
		private void menu_Refresh_Click(object sender, System.EventArgs e)
		{
			if (!threadLock)
			{
				threadLock = true;
				Text = "fetching updates..";
				Cursor.Current = Cursors.WaitCursor;
				timeline = Friends;
				timelineChecks(Friends);
				fetch_timeline(URLDirect);
				fetch_timeline(URLReplies);
				fetch_timeline(URLFriend);
			
				tweetUpdate(ref dt);
                Cursor.Current = Cursors.Default;
				threadLock = false;

				resetTitle(netErr);
			}
		}


		/// <summary>
		/// Stops the background timer before exit so no fetch starts while the tables are being
		/// disposed.
		/// </summary>
		private void menu_Exit_Click(object sender, System.EventArgs e)
		{
			lit.Enabled = false;
			lit.Dispose();
			refreshTimer.Enabled = false;
			dt.Dispose();
			ReplyTable.Dispose();
			DirectTable.Dispose();
			Application.Exit();
		}
        /// <summary>
        /// Shows the time of the last refresh. At 9:05 the title is "ceTwit@9:05", or
        /// "ceTwit@!9:05" after an error. The minutes are zero-padded and the hour is not.
        /// </summary>
        private void resetTitle(bool errState)
		{
			if(errState)
			{
				Text = title + "@!" + DateTime.Now.Hour.ToString() + ":" + DateTime.Now.Minute.ToString().PadLeft(2,'0');

			}else
			{
				Text = title + "@" + DateTime.Now.Hour.ToString() + ":" + DateTime.Now.Minute.ToString().PadLeft(2,'0');

			}
			netErr = false;
		}

		private void menu_LastComm_Click(object sender, System.EventArgs e)
		{
			staticVar = this;
			LastComm lastcomm = new LastComm();
			lastcomm.Show();

		}

		/// <summary>
		/// Reconfigures lit while it is stopped, then toggles it. With refreshtime 3, the first
		/// fetch comes 3 minutes after switching on and then every 3 minutes.
		/// </summary>
		private void menu_AutoRefresh_Click(object sender, System.EventArgs e)
		{
			lit.Enabled = false;
			lit.FirstEventTime = System.DateTime.Now.AddMinutes(refreshtime);
			lit.Interval = new System.TimeSpan(0,refreshtime,0);
  
			lit.OneShot = false;

			if (menu_AutoRefresh.Checked == true)
			{
				lit.Enabled = false;
				menu_AutoRefresh.Checked = false;
			}else
			{
				lit.Enabled = true;
				menu_AutoRefresh.Checked = true;
			}
			
		}
		/// <summary>
		/// One-shot redraw queued by lit_Tick1. It stops itself, redraws the checked view's table,
		/// and releases the threadLock that lit_Tick1 took.
		/// </summary>
		private void refreshTimer_Tick(object sender, System.EventArgs e)
		{
			threadLock = true;
			refreshTimer.Enabled = false;
			if(menu_friends.Checked)
				tweetUpdate(ref dt);
			else if(menu_replies.Checked)
				tweetUpdate(ref ReplyTable);
			else if(menu_direct.Checked)
				tweetUpdate(ref DirectTable);
			resetTitle(netErr);
			threadLock = false;
		}

		/// <summary>
		/// Right pages down by Height / ItemHeight rows; a height of 268 with 53-pixel rows gives
		/// 5. The move is made only when a full page remains. Key-up also stops the hold timer that
		/// KeyDown started, so a short press pages and a long hold opens the menu.
		/// </summary>
		private void ceTwit_KeyUp(object sender, KeyEventArgs e)
		{
			contextTimer.Enabled = false;
			if ((!panel1.Visible) && (e.KeyCode == Keys.Right))
			 {
				if(timeline2.SelectedIndex < timeline2.Items.Count - this.Height / timeline2.ItemHeight)
				{
				timeline2.SelectedIndex = timeline2.SelectedIndex + this.Height / timeline2.ItemHeight;
				}
				timeline2.EnsureVisible(timeline2.SelectedIndex);
			 }
		}
		/// <summary>
		/// The TwitPic button appears only when the popup text contains a twitpic link. Any picture
		/// shown for the previous entry is hidden.
		/// </summary>
		private void displayTwitPicButton(){
			if(popuplabel.Text.IndexOf("http://twitpic.com") >= 0)
			{
				TwitPicbutton.Visible = true;
				twitPicBox1.Visible = false;
				twitPicBox1.Image = null;
			}else{
				TwitPicbutton.Visible = false;
			}
		}
		/// <summary>
		/// With the popup open, Up and Down step the selection and reload the popup from imageList1
		/// and tweetText at the new index. With the list shown, Left pages up, stopping at 0. Right
		/// starts the hold timer, and Enter opens the popup on the selected row.
		/// </summary>
		private void ceTwit_KeyDown(object sender, KeyEventArgs e)
		{
			if ((e.KeyCode == Keys.Up) && (panel1.Visible) && (timeline2.SelectedIndex > 0))
			{
				replyStatus.Text = "";
				replyStatus.Visible = false;
				timeline2.SelectedIndex = timeline2.SelectedIndex - 1;
				panel1.Focus();
				popuppicture.Image = imageList1.Images[timeline2.SelectedIndex];
				popuplabel.Text = tweetText[timeline2.SelectedIndex]; 
				displayTwitPicButton();
			}
			if ((e.KeyCode == Keys.Down) && (panel1.Visible) && (timeline2.SelectedIndex < timeline2.Items.Count - 1))
			{
				replyStatus.Text = "";
				replyStatus.Visible = false;
				timeline2.SelectedIndex = timeline2.SelectedIndex + 1;
				panel1.Focus();
				popuppicture.Image = imageList1.Images[timeline2.SelectedIndex];
				popuplabel.Text = tweetText[timeline2.SelectedIndex];
				displayTwitPicButton();
			}
			if ((e.KeyCode == Keys.Left) && (!panel1.Visible))
			{
				if(timeline2.SelectedIndex > this.Height / timeline2.ItemHeight)
				{
				timeline2.SelectedIndex = timeline2.SelectedIndex - this.Height / timeline2.ItemHeight;
				}else
				{
					timeline2.SelectedIndex = 0;
				}
				timeline2.EnsureVisible(timeline2.SelectedIndex);
			}
			if ((e.KeyCode == Keys.Right))
			{
				contextTimer.Enabled = true;
			}
			if ((e.KeyCode == Keys.Enter) && (timeline2.SelectedIndex >= 0) && (panel1.Visible == false))
			{
				replyStatus.Text = "";
				replyStatus.Visible = false;
				popuppicture.Image = imageList1.Images[timeline2.SelectedIndex];
				popuplabel.Text = tweetText[timeline2.SelectedIndex];
				panel1.Visible = true; 
				panel1.Focus();
				displayTwitPicButton();
                replyStatus.Visible = false;
			 }
			
		}
		// While the popup is open, Up and Down go to ceTwit_KeyDown whatever has the focus: the
		// panel and its buttons would take them as focus moves, and the list would move once more.
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (panel1.Visible && ((keyData == Keys.Up) || (keyData == Keys.Down)))
			{
				ceTwit_KeyDown(this, new KeyEventArgs(keyData));
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
		// The table whose rows the list shows in the current view.
		private DataTable shownTable()
		{
			return (timeline == Replies) ? ReplyTable : (timeline == Direct) ? DirectTable : dt;
		}
		/// <summary>
		/// Delete is enabled only for the user's own posts. With no selection, the item keeps its
		/// previous state.
		/// </summary>
		private void setDelete()
		{
			if(timeline2.SelectedIndex>=0)
			{
				// The check reads the table of the view shown. Delete is enabled only for the
				// user's own posts.
				if( (shownTable().Rows[timeline2.SelectedIndex]["screen_name"].ToString()).Equals(username))
				{
				menuContext_delete.Enabled = true;
				}else{
				menuContext_delete.Enabled = false;
				}
			}
			
		}
		private void menu_TwitterStatus_Click(object sender, System.EventArgs e)
		{
			status statWin = new status();
			statWin.Show();
		}

		public static String UrlEncode(String instring)
		{
			return HttpUtility.UrlEncode(instring);
		}

		/// <summary>
		/// AdjustToUniversal returns UTC, which GetRelativeDate compares against UtcNow.
		/// </summary>
		public DateTime parseDate(String dateIn)
		{
			//Tue Mar 11 22:17:51 +0000 2008
			return DateTime.ParseExact(dateIn, "ddd MMM dd HH:mm:ss zzzzz yyyy", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal ); 
		}
		/// <summary>
		/// Chooses the unit by span: 45 s gives "45 seconds ago", 5 min gives "5min ago", 3 h gives
		/// "3 hrs ago", 3 days gives "3days ago". A count of 1 or less in the chosen unit gives the
		/// singular phrase, such as 90 s giving "a min ago". A future date gives a negative span,
		/// which falls into the seconds branch.
		/// </summary>
		private string GetRelativeDate(DateTime date)
		{
			string retValue = null;

   
			DateTime nowtime = System.DateTime.UtcNow;
			TimeSpan span1;
			span1 = (nowtime - date);
			if (span1 <= TimeSpan.FromSeconds(60))
				retValue = span1.Seconds + " seconds ago";
			else if (span1 <= TimeSpan.FromMinutes(60))
			{
				if (span1.Minutes > 1)
					retValue = span1.Minutes + "min ago";
				else
					retValue = "a min ago";
			}
			else if (span1 <= TimeSpan.FromHours(24))
			{
				if (span1.Hours > 1)
					retValue = span1.Hours + " hrs ago";
				else
					retValue = "an hour ago";
			}
			else
			{
				if (span1.Days > 1)
					retValue = span1.Days + "days ago";
				else
					retValue = "a day ago";
			}

			return retValue;

		}

		private void menu_RateLimit_Click(object sender, System.EventArgs e)
		{
			staticVar = this;
			RateLimit rateLimitDialog = new RateLimit();
			rateLimitDialog.Show();
		}

		/// <summary>
		/// Paints row e.Index from tweetText, imageList1 and the current view's table, all
		/// addressed by the same index, so it relies on tweetUpdate having kept them aligned.
		/// Nothing is painted while threadLock is held.
		/// </summary>
		private void itemList_DrawItem(object sender, OpenNETCF.Windows.Forms.DrawItemEventArgs e)
		{
			if (threadLock)
				return;
			Rectangle bounds = e.Bounds;
			bool fav = false;
			bool dir = false;
			Color evenBackColor = Color.FromArgb(evenR,evenG,evenB);
			Color oddBackColor = Color.FromArgb(oddR,oddG,oddB);
			Color replyBackColor = Color.FromArgb(replyR,replyG,replyB);
			Color dirBackColor = Color.FromArgb(directR,directG,directB);
			if( imageList1.Images.Count > 0)
			{
				int IMG_WIDTH = 48;
				int IMG_HEIGHT = 48;

				if(e.Index < timeline2.Items.Count){
					// The favorite flag is read only in the merged and replies views. Direct
					// messages are never framed.
					if(menu_friends.Checked)
					{
						if( (bool)dt.Rows[e.Index]["favorited"] )
						{
							fav = true;
						}
					}
					else if(menu_replies.Checked)
					{
						if( (bool)ReplyTable.Rows[e.Index]["favorited"] )
						{
							fav = true;
						}
					}
					// A row is painted in the direct colour when it is a direct message in the
					// merged view, or any row in the direct view.
					if(menu_friends.Checked)
					{
						if( (Int32)dt.Rows[e.Index]["type"] == Direct )
						{
							dir = true;
						}
					}
					else if(menu_direct.Checked)
					{
							dir = true;

					}

					if( timeline2.SelectedIndex == e.Index )
					{
						//selected item
						e.Graphics.Clip = new Region(bounds);
						e.DrawBackground(Color.White);
					}else if( dir == true)
					{
						e.DrawBackground(dirBackColor);
					}
					else if( (e.Index % 2) == 0 )
					{
						// A mention counts only past position 0. tweetText always starts with the
						// poster's screen name, so only text mentioning "@username" gets the reply
						// colour.
						if(tweetText[e.Index].IndexOf("@" + username) > 0)
						{
							e.Graphics.Clip = new Region(bounds);
							e.DrawBackground(replyBackColor);
						}
						else
						{
							e.Graphics.Clip = new Region(bounds);

							e.Graphics.DrawRectangle(m_blackPen,bounds);
							if ((e.Index % 2) == 0 )
							{
								e.DrawBackground(evenBackColor);
							}else
							{
								e.DrawBackground(oddBackColor);
							}

						}
					}
					else
					{

						if(tweetText[e.Index].IndexOf("@" + username) > 0)
						{
														
							e.Graphics.Clip = new Region(bounds);
							e.DrawBackground(replyBackColor);
						}
						else
						{
							e.Graphics.Clip = new Region(bounds);
							
							e.Graphics.DrawRectangle(m_blackPen,bounds);
								if ((e.Index % 2) == 0 )
								{
									e.DrawBackground(evenBackColor);
								}else
								{
									e.DrawBackground(oddBackColor);
								}
						}
					}
					Image image = imageList1.Images[e.Index];
					IMG_WIDTH = image.Width;
					IMG_HEIGHT = image.Height;
					// With avatars off, only a 4 by 4 corner of the image is drawn, so the text
					// starts almost at the left edge.
					if (avatars == false)
					{
						IMG_WIDTH = 4;
						IMG_HEIGHT = 4;
					}
					else
					{
						if(VGA)
						{
							IMG_HEIGHT = 73;
							IMG_WIDTH = 73;
						}
					}
					ImageAttributes attributes = new ImageAttributes();
					// Pink pixels are treated as transparent when the image is drawn.
					Color color = Color.Pink;
					attributes.SetColorKey(color, color);
					//Draw a highlight rectangle
					if(fav == true)
						e.Graphics.DrawRectangle(m_redPen, new Rectangle(bounds.Left, bounds.Top, IMG_WIDTH + 2, IMG_HEIGHT +2));
					Rectangle imageRect = new Rectangle(bounds.Left + 2, bounds.Top + 2, IMG_WIDTH, IMG_HEIGHT);
					e.Graphics.DrawImage(image, imageRect, 0, 0, IMG_WIDTH, IMG_HEIGHT, GraphicsUnit.Pixel, attributes);
					// The text area starts 4 pixels right of the image and fills the rest of the
					// row width.
					Rectangle titleRect = new Rectangle(IMG_WIDTH + 4, bounds.Top, bounds.Right - IMG_WIDTH - 5, bounds.Bottom);
					if(fontSize == 7)
						e.Graphics.DrawString(tweetText[e.Index], m_itemTitleFont7, m_itemTitleBrush, titleRect);
					else if(fontSize == 8)
						e.Graphics.DrawString(tweetText[e.Index], m_itemTitleFont8, m_itemTitleBrush, titleRect);
					else if(fontSize == 9)
						e.Graphics.DrawString(tweetText[e.Index], m_itemTitleFont9, m_itemTitleBrush, titleRect);
					else if(fontSize == 10)
						e.Graphics.DrawString(tweetText[e.Index], m_itemTitleFont10, m_itemTitleBrush, titleRect);
					else if(fontSize == 11)
						e.Graphics.DrawString(tweetText[e.Index], m_itemTitleFont11, m_itemTitleBrush, titleRect);
					else if(fontSize == 12)
						e.Graphics.DrawString(tweetText[e.Index], m_itemTitleFont12, m_itemTitleBrush, titleRect);
					e.Graphics.ResetClip(); 
				}
			}
		}

		private void menu_about_Click(object sender, System.EventArgs e)
		{
			staticVar = this;
			about aboutapp = new about();
			aboutapp.Show();
		}

		/// <summary>
		/// Clearing the selection also removes the white highlight on the next paint.
		/// </summary>
		private void contextmenu_Cancel_Click(object sender, System.EventArgs e)
		{
			timeline2.SelectedIndex = -1;
		}

		private void contextMenu_reply_Click(object sender, System.EventArgs e)
		{
			int i = timeline2.SelectedIndex;
			litControl(false);
			try{
			String[] strArray;
			strArray = tweetText[i].Split(new char[] {':'});
			staticVar = this;
			if (menu_friends.Checked)
			{
				in_reply_to_status_id = dt.Rows[timeline2.SelectedIndex]["id"].ToString();
			}
			else if(menu_replies.Checked)
			{
				in_reply_to_status_id =ReplyTable.Rows[timeline2.SelectedIndex]["id"].ToString();
			}
			status status2 = new status();
			
			status2.statusLabel.Text = "Reply to user";
			status2.statusText.Text = "@" + strArray[0] + " ";
			status2.Show();
			}
			catch
			{
				// An empty selection makes tweetText[-1] throw: no window opens, so auto-refresh
				// goes back on.
				litControl(true);
			}
		}

		/// <summary>
		/// Prefills a direct-message command, so selecting "bob: hi" gives "D bob ".
		/// </summary>
		private void contextMenu_DM_Click(object sender, System.EventArgs e)
		{
			int i = timeline2.SelectedIndex;
			if (i >= 0)
			{
				String[] strArray;
				strArray = tweetText[i].Split(new char[] {':'});
				dUser=strArray[0];
			staticVar = this;
			status status2 = new status();
			status2.statusLabel.Text = "Direct to " + dUser;
			status2.statusText.Text = "D " + dUser + " ";
			status2.Show();
			}
		}

		/// <summary>
		/// Opens the first "http" occurrence in the entry, cut at the next space.
		/// </summary>
		private void contextMenu_openlink_Click(object sender, System.EventArgs e)
		{
			int j = timeline2.SelectedIndex;
			int k = 0;
			k = tweetText[j].IndexOf("http");
			if(k >= 0)
			{
				string url;
				string holder;
				holder = tweetText[j].Substring(k);
				string[] testarr;
				
				testarr = holder.Split(new char[] {' '});
				url = testarr[0];
				browLaunch(url);
			}
		}

		/// <summary>
		/// followOperation is set before the Follow window is created, and the window's fields are
		/// filled after Show.
		/// </summary>
		private void contextMenu_follow_Click(object sender, System.EventArgs e)
		{
			staticVar = this;
			int i = timeline2.SelectedIndex;
			try{
			String[] strArray;
			strArray = tweetText[i].Split(new char[] {':'});
			followOperation = 1;
			Follow followWin = new Follow();
			followWin.Show();
			followWin.label1.Text = "Start following user?";
			followWin.textBox1.Text = strArray[0];
			}
			catch
			{
				
			}
		}

		private void contextMenu_stopfollow_Click(object sender, System.EventArgs e)
		{
			staticVar = this;
			int i = timeline2.SelectedIndex;
			try{
			String[] strArray;
			strArray = tweetText[i].Split(new char[] {':'});
			followOperation = 0;
			Follow followWin = new Follow();
			followWin.Show();
			followWin.label1.Text = "Stop following user?";
			followWin.textBox1.Text = strArray[0];
			}
			catch
			{
				
			}
		}

		/// <summary>
		/// The first link is URL-encoded and passed as the query to the Skweezer mobile proxy.
		/// </summary>
		private void menuContext_skweezer_Click(object sender, System.EventArgs e)
		{
			int j = timeline2.SelectedIndex;
			int k = 0;
			k = tweetText[j].IndexOf("http");
			if(k >= 0)
			{
				string url;
				string holder;
				holder = tweetText[j].Substring(k);
				string[] testarr;
				
				testarr = holder.Split(new char[] {' '});
				url = testarr[0];
				
				url = "http://www.skweezer.com/s.aspx?q=" + UrlEncode(url);
				browLaunch(url);
			}
		}

		/// <summary>
		/// Opens the poster's page on the mobile site, using the screen name before the first ':'.
		/// </summary>
		private void menuContext_profile_Click(object sender, System.EventArgs e)
		{
			int i = timeline2.SelectedIndex;
			if (i >= 0)
			{
				String[] strArray;
				strArray = tweetText[i].Split(new char[] {':'});
				String url;
				url = "http://m.twitter.com/" + strArray[0];
				//mobile site
				browLaunch(url);
			}
		}

		/// <summary>
		/// Any failure, including an empty selection, is silently ignored.
		/// </summary>
		private void menuContext_quotably_Click(object sender, System.EventArgs e)
		{
			try
			{
			int j = timeline2.SelectedIndex;
			String[] strArray;
			strArray = tweetText[j].Split(new char[] {':'});
			String url;
			
			url = "http://www.quotably.com/" + strArray[0];
			browLaunch(url);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Closes the popup, resets the TwitPic state and reply preview, and returns focus to the
		/// list at the same row.
		/// </summary>
		private void button1_Click_1(object sender, System.EventArgs e)
		{
			panel1.Visible = false;
			twitPicBox1.Image = null;
			TwitPicbutton.Text = "Show TwitPic";
			replyStatus.Text = "";
			replyStatus.Visible = false;
			twitPicBox1.Visible = false;
			timeline2.EnsureVisible(timeline2.SelectedIndex);
			timeline2.Focus();
		}

		private void contextMenu_retweet_Click(object sender, System.EventArgs e)
		{
			int i = timeline2.SelectedIndex;
			if (i >= 0)
			{
				staticVar = this;
				status status2 = new status();
				status2.statusLabel.Text = "RT";
				status2.statusText.Text = "RT @" + tweetText[timeline2.SelectedIndex];
				status2.Show();
			}
		}

		private void contextMenu_copy_Click(object sender, System.EventArgs e)
		{
			Clipboard.SetDataObject((tweetText[timeline2.SelectedIndex]));
		}

		private void menu_twitpic_Click(object sender, System.EventArgs e)
		{
			staticVar = this;
			twitPic tWinObject = new twitPic();
			tWinObject.Show();
		}
		/// <summary>
		/// Lets other windows trigger a reload. After the first run, loadTimer_Tick only redraws.
		/// </summary>
		public void activateLoadTimer()
		{
			loadTimer.Enabled = true;
		}

		/// <summary>
		/// One-shot. On the first run it fetches if connectStart is set and starts auto-refresh if
		/// autoRefreshStart is set. On later runs it only redraws the merged or replies view; the
		/// direct view is not redrawn.
		/// </summary>
		private void loadTimer_Tick(object sender, System.EventArgs e)
		{
			loadTimer.Enabled = false;
			if((connectStart == true) && (firstRun == true))
			{

				Cursor.Current = Cursors.WaitCursor;
				fetch_timeline(URLDirect);
				fetch_timeline(URLReplies);
				fetch_timeline(URLFriend);
				tweetUpdate(ref dt);
			    Cursor.Current = Cursors.Default;
			}
			if((autoRefreshStart == true) && (firstRun == true))
			{
				lit.FirstEventTime = System.DateTime.Now.AddMinutes(refreshtime);
				lit.Interval = new System.TimeSpan(0,refreshtime,0);
  
				lit.OneShot = false;
				lit.Enabled = true;
				menu_AutoRefresh.Checked = true;
			}
			if(firstRun == false)
			{
				if (timeline == Friends)
				{
					tweetUpdate(ref dt);
				}else if (timeline == Replies)
				{
					tweetUpdate(ref ReplyTable);
				}
			}
			firstRun = false;
		}

		/// <summary>
		/// Switches the view and redraws from the stored table without fetching.
		/// </summary>
		private void menu_friends_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			timeline = Friends;
			timelineChecks(Friends);
			tweetUpdate(ref dt);
			Cursor.Current = Cursors.Default;
		}

		private void menu_replies_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			timeline = Replies;
			timelineChecks(Replies);
			tweetUpdate(ref ReplyTable);
			Cursor.Current = Cursors.Default;
		}
		private void menu_direct_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			timeline = Direct;
			timelineChecks(Direct);
			tweetUpdate(ref DirectTable);
			Cursor.Current = Cursors.Default;
		}
		private void menu_pingfm_Click(object sender, System.EventArgs e)
		{
				staticVar = this;
				pingfm PingWin = new pingfm();
				PingWin.Show();
			}

		private void menu_profile_Click(object sender, System.EventArgs e)
		{
			int i = timeline2.SelectedIndex;
			if (i >= 0)
			{
				String[] strArray;
				strArray = tweetText[i].Split(new char[] {':'});
				String url;
				url = "http://m.twitter.com/" + strArray[0];
				//mobile site
				browLaunch(url);
			}
		}

		/// <summary>
		/// Puts the status id in label1 and a summary in textBox1 of a Follow window with code 3.
		/// In the direct view both stay empty.
		/// </summary>
		private void menu_favoriteyes_Click(object sender, System.EventArgs e)
		{
			staticVar = this;
			String status_id = "";
			
			int i = timeline2.SelectedIndex;
			string screenidname ="";
			// The post is read from the table of the view shown; direct messages have none.
			DataTable shown = shownTable();
			if(timeline != Direct)
			{
				if (timeline2.SelectedIndex >= 0)
				{
					status_id = shown.Rows[timeline2.SelectedIndex]["id"].ToString();
					screenidname = shown.Rows[timeline2.SelectedIndex]["screen_name"].ToString() + ":" + shown.Rows[timeline2.SelectedIndex]["text"].ToString();
				}
			}
			try{
			followOperation = 3;
			Follow followWin = new Follow();
			followWin.Show();
			followWin.textBox1.Text = "Favorite?: " + screenidname;
			followWin.label1.Text = status_id;
			}
			catch
			{
				
			}
		}

		private void menu_favoriteno_Click(object sender, System.EventArgs e)
		{
			staticVar = this;
			String status_id = "";
			
			
			int i = timeline2.SelectedIndex;
			string screenidname ="";
			
			// The post is read from the table of the view shown; direct messages have none.
			DataTable shown = shownTable();
			if(timeline != Direct)
			{
				if (timeline2.SelectedIndex >= 0)
				{
					status_id = shown.Rows[timeline2.SelectedIndex]["id"].ToString();
					screenidname = shown.Rows[timeline2.SelectedIndex]["screen_name"].ToString() + ":" + shown.Rows[timeline2.SelectedIndex]["text"].ToString();
				}

			}
			try{
			followOperation = 4;
			Follow followWin = new Follow();
			followWin.Show();
			followWin.textBox1.Text = "Un-Favorite?: " + screenidname;
			followWin.label1.Text = status_id;
			}
			catch
			{
				
			}
		}

		/// <summary>
		/// The 500 ms hold has passed: updates Delete's enabled state, then opens the context menu
		/// at the pointer.
		/// </summary>
		private void contextTimer_Tick(object sender, System.EventArgs e)
		{
			contextTimer.Enabled = false;
			setDelete();
			contextMenu1.Show(timeline2, new Point(MousePosition.X,MousePosition.Y));
		}

		private void menuContext_delete_Click_1(object sender, System.EventArgs e)
		{
			staticVar = this;
			String status_id = "";
			
			
			int i = timeline2.SelectedIndex;
			string screenidname ="";
			
			// The post is read from the table of the view shown; direct messages have none.
			DataTable shown = shownTable();
			if(timeline != Direct)
			{
				if (timeline2.SelectedIndex >= 0)
				{
					status_id = shown.Rows[timeline2.SelectedIndex]["id"].ToString();
					screenidname = shown.Rows[timeline2.SelectedIndex]["screen_name"].ToString() + ":" + shown.Rows[timeline2.SelectedIndex]["text"].ToString();
				}
				
			}
			try{
			followOperation = 5;
			Follow followWin = new Follow();
			followWin.Show();
			followWin.textBox1.Text = "Delete?: " + screenidname;
			followWin.label1.Text = status_id;
			}
			catch
			{
				
			}
		}
		/// <summary>
		/// Runs only when HKCR\http\Shell\Open exists. It starts the browser executable from
		/// getDefaultBrowser directly, with the URL as its argument.
		/// </summary>
		public void browLaunch(string url)
		{
			
			Microsoft.Win32.RegistryKey k2 = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("http\\Shell\\Open");
			if(k2 == null)
			{
				return;
			}
			else
			{
				try
				{   
					string s = getDefaultBrowser();
					ProcessStartInfo startInfo = new ProcessStartInfo(s,url);
					startInfo.UseShellExecute = false;
					System.Diagnostics.Process.Start(startInfo);
				}
				finally
				{
					k2.Close();
				}
			}
			

		}
		/// <summary>
		/// Reads the http open command, lowercases it and strips quotes.
		/// "\"\\windows\\iexplore.exe\" %1" becomes "\windows\iexplore.exe %1" and is cut after the
		/// last ".exe". A missing key makes GetValue throw NullReferenceException, after the
		/// finally block has run.
		/// </summary>
		private string getDefaultBrowser()
		{
			string browser = string.Empty;
			RegistryKey key = null;
			try
			{
				key = Registry.ClassesRoot.OpenSubKey(@"HTTP\shell\open\command", false);
				//trim off quotes
				browser = key.GetValue(null).ToString().ToLower().Replace("\"", "");
				if (!browser.EndsWith("exe"))
				{
					//get rid of everything after the ".exe"
					browser = browser.Substring(0, browser.LastIndexOf(".exe") + 4);
				}
			}
			finally
			{
				if (key != null) key.Close();
			}
			return browser;
		}

		/// <summary>
		/// Clears the selection and scrolls the first row into view.
		/// </summary>
		private void menu_jumptotop_Click(object sender, System.EventArgs e)
		{
			timeline2.SelectedIndex = -1;
			timeline2.EnsureVisible(0);
		}

		private void menu_Appearance_Click(object sender, System.EventArgs e)
		{
			staticVar = this;
			Appearance appWin = new Appearance();
			appWin.Show();
		}

		private void vibtimer_Tick(object sender, System.EventArgs e)
		{
			vibtimer.Enabled = false;
			l.SetLedStatus(1,OpenNETCF.WindowsCE.Notification.Led.LedState.Off);
		}

		/// <summary>
		/// Keyboard route to the context menu: it opens beside the selected row when the list is
		/// shown, or at the popup's corner when the popup is open.
		/// </summary>
		private void menuItem7_Click(object sender, System.EventArgs e)
		{
			if (timeline2.SelectedIndex >= 0)
			{
				setDelete();

				if (panel1.Visible == false)
				{
				contextMenu1.Show(timeline2, new Point(10,timeline2.SelectedIndex * timeline2.ItemHeight));
				}else
				{
				contextMenu1.Show(timeline2, new Point(panel1.Left + 5,panel1.Top + 5));
				}
			}
		}
		/// <summary>
		/// Toggles the thumbnail. When showing, it appends "-thumb.jpg" to the twitpic link in the
		/// popup text and loads that image. A failure is recorded in LastCommString and the box
		/// stays empty.
		/// </summary>
		private void TwitPicbutton_Click(object sender, EventArgs e)
		{
			if(twitPicBox1.Visible== true)
			{
				twitPicBox1.Visible = false;
				twitPicBox1.Image = null;
				TwitPicbutton.Text = "Show TwitPic";
			}else
			{
			twitPicBox1.Visible = true;

			if(popuplabel.Text.IndexOf("http://twitpic.com") >= 0)
			{
				try
				{
					
					Cursor.Current = Cursors.WaitCursor;
					String url;
					string holder;
					holder = popuplabel.Text.Substring(popuplabel.Text.IndexOf("http://twitpic.com"));
					string[] testarr;
					
					testarr = holder.Split(new char[] {' '});
					url = testarr[0] + "-thumb.jpg";
					HttpWebRequest wReq = (HttpWebRequest)WebRequest.Create(url);
					using (HttpWebResponse wResp = (HttpWebResponse)wReq.GetResponse())
					using (System.IO.Stream s = wResp.GetResponseStream())
					{
						Image img = new Bitmap(s);
						twitPicBox1.Image = img;
						TwitPicbutton.Text = "Hide TwitPic";
					}
					Cursor.Current = Cursors.Default;
				}
				catch(Exception ex)
				{
					LastCommString = "An error occured loading a twitpic " + ex.ToString();
					Cursor.Current = Cursors.Default;
				}
			}
			}
		}

		/// <summary>
		/// Tapping the picture hides it and resets the button label.
		/// </summary>
		private void twitPicBox1_Click(object sender, EventArgs e)
		{
			twitPicBox1.Visible = false;
			twitPicBox1.Image = null;
			TwitPicbutton.Text = "Show TwitPic";
		}

		/// <summary>
		/// The first link is URL-encoded and passed to the Google mobile transcoder.
		/// </summary>
		private void menuContext_google_Click(object sender, EventArgs e)
		{
			int j = timeline2.SelectedIndex;
			int k = 0;
			k = tweetText[j].IndexOf("http");
			if(k >= 0)
			{
				string url;
				string holder;
				holder = tweetText[j].Substring(k);
				string[] testarr;
				
				testarr = holder.Split(new char[] {' '});
				url = testarr[0];
				
				url = "http://www.google.com/gwt/n?u=" + UrlEncode(url);
				browLaunch(url);
			}

		}

		private void button2_Click(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Fetches one status by id and returns "screen_name: text". The last matching elements in
		/// the body win. On any failure the message goes to LastCommString and ": " is returned
		/// with empty parts.
		/// </summary>
		private String fetchSingleTweet(String statusID)
		{
			String name_entry = "";
			String text_entry = "";
			String startHTTPStatus = "";
			string urlA;

			LastCommString = "";
			urlA = "http://twitter.com/statuses/show/" + statusID +".xml";

			ServicePointManager.Expect100Continue = false;
			try
			{
				HttpWebRequest myHttpWebRequest = WebRequest.Create(urlA) as HttpWebRequest;
				CredentialCache myCache = new CredentialCache();
				myCache.Add(new Uri(urlA),"Basic", new NetworkCredential(username, password));
				myHttpWebRequest.Credentials = myCache;
				
				myHttpWebRequest.Timeout = 10000;
				// PreAuthenticate sends the Basic credentials with the first request instead of
				// waiting for a challenge.
				myHttpWebRequest.PreAuthenticate = true;
				using(HttpWebResponse myHttpWebResponse= myHttpWebRequest.GetResponse()as HttpWebResponse)
				{
					StreamReader commRead = new StreamReader(myHttpWebResponse.GetResponseStream());
					startHTTPStatus = myHttpWebResponse.StatusCode.ToString();
					
							LastCommString = commRead.ReadToEnd();
							LastCommString = LastCommString.Replace("\n","\r\n");
							//assume 200 for single lookup

					MemoryStream str = new MemoryStream( Encoding.UTF8.GetBytes(LastCommString) );
					XmlTextReader tReader = new XmlTextReader(str);
					tReader.XmlResolver = null;
						while(tReader.Read())
						{
							XmlNodeType nType = tReader.NodeType;
							if(nType == XmlNodeType.Element)
							{
								switch(tReader.Name)
								{
									case "text":
										text_entry = HttpUtility.HtmlDecode(tReader.ReadString());
										break;
									case "screen_name":
										name_entry = tReader.ReadString();
										break;
								}
							}
						}
					 tReader.Close();

					str.Close();
					commRead.Close();
					
				}
			}
			catch (Exception e)
			{
				if (Debug)
					LastCommString = LastCommString + "Error:" + e.ToString();
				else
				{		
					LastCommString = "A network error occured, the twitter API is likely broken or offline ";
					LastCommString = LastCommString + startHTTPStatus;
				}
			}
			return(name_entry + ": " + text_entry);
		}

		/// <summary>
		/// Fills the read-only box in the popup with the post the selected entry replied to, taking
		/// its in_reply_to id from the row at the selected index.
		/// </summary>
		private void button2_Click_1(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			replyStatus.Visible = true;
			// The replied-to id is read by list index: from ReplyTable in the Replies view, else from dt.
			if (menu_replies.Checked)
				replyStatus.Text = fetchSingleTweet(ReplyTable.Rows[timeline2.SelectedIndex]["in_reply_to"].ToString());
			else
				replyStatus.Text = fetchSingleTweet(dt.Rows[timeline2.SelectedIndex]["in_reply_to"].ToString());
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer layout. stockImagelist holds three images: index 1 is the default avatar and
		/// index 2 the error-row image. panel1 is added before the list, which puts it in front
		/// whenever it is visible. KeyPreview routes keys to the form handlers first.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ceTwit));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menu_TwitterStatus = new System.Windows.Forms.MenuItem();
			this.menu_twitpic = new System.Windows.Forms.MenuItem();
			this.menu_pingfm = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menu_Refresh = new System.Windows.Forms.MenuItem();
			this.menu_jumptotop = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menu_AutoRefresh = new System.Windows.Forms.MenuItem();
			this.menu_LastComm = new System.Windows.Forms.MenuItem();
			this.menu_RateLimit = new System.Windows.Forms.MenuItem();
			this.menu_Account = new System.Windows.Forms.MenuItem();
			this.menu_Appearance = new System.Windows.Forms.MenuItem();
			this.menu_about = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menu_friends = new System.Windows.Forms.MenuItem();
			this.menu_replies = new System.Windows.Forms.MenuItem();
			this.menu_direct = new System.Windows.Forms.MenuItem();
			this.menu_Exit = new System.Windows.Forms.MenuItem();
			this.timeline2 = new OpenNETCF.Windows.Forms.ListBox2();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.contextMenu_reply = new System.Windows.Forms.MenuItem();
			this.contextMenu_DM = new System.Windows.Forms.MenuItem();
			this.contextMenu_openlink = new System.Windows.Forms.MenuItem();
			this.contextMenu_favorite = new System.Windows.Forms.MenuItem();
			this.menu_favoriteyes = new System.Windows.Forms.MenuItem();
			this.menu_favoriteno = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.contextMenu_follow = new System.Windows.Forms.MenuItem();
			this.contextMenu_stopfollow = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuContext_google = new System.Windows.Forms.MenuItem();
			this.menuContext_skweezer = new System.Windows.Forms.MenuItem();
			this.menuContext_profile = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.contextMenu_retweet = new System.Windows.Forms.MenuItem();
			this.contextMenu_copy = new System.Windows.Forms.MenuItem();
			this.menuContext_delete = new System.Windows.Forms.MenuItem();
			this.contextmenu_Cancel = new System.Windows.Forms.MenuItem();
			this.refreshTimer = new System.Windows.Forms.Timer();
			this.imageList1 = new System.Windows.Forms.ImageList();
			this.stockImagelist = new System.Windows.Forms.ImageList();
			this.panel1 = new System.Windows.Forms.Panel();
			this.twitPicBox1 = new System.Windows.Forms.PictureBox();
			this.replyStatus = new System.Windows.Forms.TextBox();
			this.button2 = new System.Windows.Forms.Button();
			this.TwitPicbutton = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.popuppicture = new System.Windows.Forms.PictureBox();
			this.popuplabel = new System.Windows.Forms.Label();
			this.loadTimer = new System.Windows.Forms.Timer();
			this.contextTimer = new System.Windows.Forms.Timer();
			this.vibtimer = new System.Windows.Forms.Timer();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			// 
			// menuItem2
			// 
			this.menuItem2.MenuItems.Add(this.menu_TwitterStatus);
			this.menuItem2.MenuItems.Add(this.menu_twitpic);
			this.menuItem2.MenuItems.Add(this.menu_pingfm);
			this.menuItem2.Text = "Status";
			// 
			// menu_TwitterStatus
			// 
			this.menu_TwitterStatus.Text = "Twitter";
			this.menu_TwitterStatus.Click += new System.EventHandler(this.menu_TwitterStatus_Click);
			// 
			// menu_twitpic
			// 
			this.menu_twitpic.Text = "TwitPic";
			this.menu_twitpic.Click += new System.EventHandler(this.menu_twitpic_Click);
			// 
			// menu_pingfm
			// 
			this.menu_pingfm.Text = "Ping.fm";
			this.menu_pingfm.Click += new System.EventHandler(this.menu_pingfm_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.MenuItems.Add(this.menu_Refresh);
			this.menuItem1.MenuItems.Add(this.menu_jumptotop);
			this.menuItem1.MenuItems.Add(this.menuItem7);
			this.menuItem1.MenuItems.Add(this.menuItem3);
			this.menuItem1.MenuItems.Add(this.menuItem6);
			this.menuItem1.MenuItems.Add(this.menu_Exit);
			this.menuItem1.Text = "Menu";
			// 
			// menu_Refresh
			// 
			this.menu_Refresh.Text = "Refresh";
			this.menu_Refresh.Click += new System.EventHandler(this.menu_Refresh_Click);
			// 
			// menu_jumptotop
			// 
			this.menu_jumptotop.Text = "Jump to top";
			this.menu_jumptotop.Click += new System.EventHandler(this.menu_jumptotop_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Text = "Action";
			this.menuItem7.Click += new System.EventHandler(this.menuItem7_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.MenuItems.Add(this.menu_AutoRefresh);
			this.menuItem3.MenuItems.Add(this.menu_LastComm);
			this.menuItem3.MenuItems.Add(this.menu_RateLimit);
			this.menuItem3.MenuItems.Add(this.menu_Account);
			this.menuItem3.MenuItems.Add(this.menu_Appearance);
			this.menuItem3.MenuItems.Add(this.menu_about);
			this.menuItem3.Text = "Settings";
			// 
			// menu_AutoRefresh
			// 
			this.menu_AutoRefresh.Text = "Auto Refresh";
			this.menu_AutoRefresh.Click += new System.EventHandler(this.menu_AutoRefresh_Click);
			// 
			// menu_LastComm
			// 
			this.menu_LastComm.Text = "LastComm";
			this.menu_LastComm.Click += new System.EventHandler(this.menu_LastComm_Click);
			// 
			// menu_RateLimit
			// 
			this.menu_RateLimit.Text = "Rate Limit";
			this.menu_RateLimit.Click += new System.EventHandler(this.menu_RateLimit_Click);
			// 
			// menu_Account
			// 
			this.menu_Account.Text = "Account/Net";
			this.menu_Account.Click += new System.EventHandler(this.menu_Account_Click);
			// 
			// menu_Appearance
			// 
			this.menu_Appearance.Text = "Theme/Notification";
			this.menu_Appearance.Click += new System.EventHandler(this.menu_Appearance_Click);
			// 
			// menu_about
			// 
			this.menu_about.Text = "About";
			this.menu_about.Click += new System.EventHandler(this.menu_about_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.MenuItems.Add(this.menu_friends);
			this.menuItem6.MenuItems.Add(this.menu_replies);
			this.menuItem6.MenuItems.Add(this.menu_direct);
			this.menuItem6.Text = "Timeline";
			// 
			// menu_friends
			// 
			this.menu_friends.Text = "Merged";
			this.menu_friends.Click += new System.EventHandler(this.menu_friends_Click);
			// 
			// menu_replies
			// 
			this.menu_replies.Text = "Replies";
			this.menu_replies.Click += new System.EventHandler(this.menu_replies_Click);
			// 
			// menu_direct
			// 
			this.menu_direct.Text = "Direct Messages";
			this.menu_direct.Click += new System.EventHandler(this.menu_direct_Click);
			// 
			// menu_Exit
			// 
			this.menu_Exit.Text = "Exit";
			this.menu_Exit.Click += new System.EventHandler(this.menu_Exit_Click);
			// 
			// timeline2
			// 
			this.timeline2.BackgroundImage = null;
			this.timeline2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.timeline2.EvenItemColor = System.Drawing.Color.Silver;
			this.timeline2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.timeline2.Location = new System.Drawing.Point(0, 0);
			this.timeline2.Name = "timeline2";
			this.timeline2.ShowLines = true;
			this.timeline2.ShowScrollbar = true;
			this.timeline2.Size = new System.Drawing.Size(240, 268);
			this.timeline2.TabIndex = 0;
			this.timeline2.WrapText = true;
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.Add(this.contextMenu_reply);
			this.contextMenu1.MenuItems.Add(this.contextMenu_DM);
			this.contextMenu1.MenuItems.Add(this.contextMenu_openlink);
			this.contextMenu1.MenuItems.Add(this.contextMenu_favorite);
			this.contextMenu1.MenuItems.Add(this.menuItem4);
			this.contextMenu1.MenuItems.Add(this.menuItem5);
			this.contextMenu1.MenuItems.Add(this.menuItem8);
			this.contextMenu1.MenuItems.Add(this.contextmenu_Cancel);
			// 
			// contextMenu_reply
			// 
			this.contextMenu_reply.Text = "Reply";
			this.contextMenu_reply.Click += new System.EventHandler(this.contextMenu_reply_Click);
			// 
			// contextMenu_DM
			// 
			this.contextMenu_DM.Text = "Direct Message";
			this.contextMenu_DM.Click += new System.EventHandler(this.contextMenu_DM_Click);
			// 
			// contextMenu_openlink
			// 
			this.contextMenu_openlink.Text = "Open Link";
			this.contextMenu_openlink.Click += new System.EventHandler(this.contextMenu_openlink_Click);
			// 
			// contextMenu_favorite
			// 
			this.contextMenu_favorite.MenuItems.Add(this.menu_favoriteyes);
			this.contextMenu_favorite.MenuItems.Add(this.menu_favoriteno);
			this.contextMenu_favorite.Text = "Favorite";
			// 
			// menu_favoriteyes
			// 
			this.menu_favoriteyes.Text = "Yes";
			this.menu_favoriteyes.Click += new System.EventHandler(this.menu_favoriteyes_Click);
			// 
			// menu_favoriteno
			// 
			this.menu_favoriteno.Text = "No";
			this.menu_favoriteno.Click += new System.EventHandler(this.menu_favoriteno_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.MenuItems.Add(this.contextMenu_follow);
			this.menuItem4.MenuItems.Add(this.contextMenu_stopfollow);
			this.menuItem4.Text = "Follow Operations";
			// 
			// contextMenu_follow
			// 
			this.contextMenu_follow.Text = "Follow";
			this.contextMenu_follow.Click += new System.EventHandler(this.contextMenu_follow_Click);
			// 
			// contextMenu_stopfollow
			// 
			this.contextMenu_stopfollow.Text = "Stop Following";
			this.contextMenu_stopfollow.Click += new System.EventHandler(this.contextMenu_stopfollow_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.MenuItems.Add(this.menuContext_google);
			this.menuItem5.MenuItems.Add(this.menuContext_skweezer);
			this.menuItem5.MenuItems.Add(this.menuContext_profile);
			this.menuItem5.Text = "External Services";
			// 
			// menuContext_google
			// 
			this.menuContext_google.Text = "Open in Google mobile view";
			this.menuContext_google.Click += new System.EventHandler(this.menuContext_google_Click);
			// 
			// menuContext_skweezer
			// 
			this.menuContext_skweezer.Text = "Open With Skweezer";
			this.menuContext_skweezer.Click += new System.EventHandler(this.menuContext_skweezer_Click);
			// 
			// menuContext_profile
			// 
			this.menuContext_profile.Text = "Users Profile";
			this.menuContext_profile.Click += new System.EventHandler(this.menuContext_profile_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.MenuItems.Add(this.contextMenu_retweet);
			this.menuItem8.MenuItems.Add(this.contextMenu_copy);
			this.menuItem8.MenuItems.Add(this.menuContext_delete);
			this.menuItem8.Text = "Actions";
			// 
			// contextMenu_retweet
			// 
			this.contextMenu_retweet.Text = "Retweet";
			this.contextMenu_retweet.Click += new System.EventHandler(this.contextMenu_retweet_Click);
			// 
			// contextMenu_copy
			// 
			this.contextMenu_copy.Text = "Copy (to clipboard)";
			this.contextMenu_copy.Click += new System.EventHandler(this.contextMenu_copy_Click);
			// 
			// menuContext_delete
			// 
			this.menuContext_delete.Text = "Delete";
			this.menuContext_delete.Click += new System.EventHandler(this.menuContext_delete_Click_1);
			// 
			// contextmenu_Cancel
			// 
			this.contextmenu_Cancel.Text = "Cancel";
			this.contextmenu_Cancel.Click += new System.EventHandler(this.contextmenu_Cancel_Click);
			// 
			// refreshTimer
			// 
			this.refreshTimer.Interval = 1000;
			this.refreshTimer.Tick += new System.EventHandler(this.refreshTimer_Tick);
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(48, 48);
			// 
			// stockImagelist
			// 
			this.stockImagelist.ImageSize = new System.Drawing.Size(48, 48);
			this.stockImagelist.Images.Clear();
			this.stockImagelist.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
			this.stockImagelist.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
			this.stockImagelist.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.panel1.ContextMenu = this.contextMenu1;
			this.panel1.Controls.Add(this.twitPicBox1);
			this.panel1.Controls.Add(this.replyStatus);
			this.panel1.Controls.Add(this.button2);
			this.panel1.Controls.Add(this.TwitPicbutton);
			this.panel1.Controls.Add(this.button1);
			this.panel1.Controls.Add(this.popuppicture);
			this.panel1.Controls.Add(this.popuplabel);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(240, 268);
			this.panel1.Visible = false;
			// 
			// twitPicBox1
			// 
			this.twitPicBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.twitPicBox1.Location = new System.Drawing.Point(45, 51);
			this.twitPicBox1.Name = "twitPicBox1";
			this.twitPicBox1.Size = new System.Drawing.Size(150, 150);
			this.twitPicBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.twitPicBox1.Visible = false;
			this.twitPicBox1.Click += new System.EventHandler(this.twitPicBox1_Click);
			// 
			// replyStatus
			// 
			this.replyStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.replyStatus.Location = new System.Drawing.Point(7, 169);
			this.replyStatus.Multiline = true;
			this.replyStatus.Name = "replyStatus";
			this.replyStatus.ReadOnly = true;
			this.replyStatus.Size = new System.Drawing.Size(224, 78);
			this.replyStatus.TabIndex = 24;
			this.replyStatus.Visible = false;
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(73, 5);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(103, 20);
			this.button2.TabIndex = 19;
			this.button2.Text = "Load replied to";
			this.button2.Click += new System.EventHandler(this.button2_Click_1);
			// 
			// TwitPicbutton
			// 
			this.TwitPicbutton.Location = new System.Drawing.Point(73, 29);
			this.TwitPicbutton.Name = "TwitPicbutton";
			this.TwitPicbutton.Size = new System.Drawing.Size(103, 20);
			this.TwitPicbutton.TabIndex = 8;
			this.TwitPicbutton.Text = "ShowTwitpic";
			this.TwitPicbutton.Visible = false;
			this.TwitPicbutton.Click += new System.EventHandler(this.TwitPicbutton_Click);
			// 
			// button1
			// 
			this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.button1.Location = new System.Drawing.Point(182, 5);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(55, 20);
			this.button1.TabIndex = 4;
			this.button1.Text = "Close";
			this.button1.Click += new System.EventHandler(this.button1_Click_1);
			// 
			// popuppicture
			// 
			this.popuppicture.Location = new System.Drawing.Point(1, 1);
			this.popuppicture.Name = "popuppicture";
			this.popuppicture.Size = new System.Drawing.Size(48, 48);
			// 
			// popuplabel
			// 
			this.popuplabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.popuplabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.popuplabel.Location = new System.Drawing.Point(5, 60);
			this.popuplabel.Name = "popuplabel";
			this.popuplabel.Size = new System.Drawing.Size(232, 106);
			// 
			// loadTimer
			// 
			this.loadTimer.Interval = 1000;
			this.loadTimer.Tick += new System.EventHandler(this.loadTimer_Tick);
			// 
			// contextTimer
			// 
			this.contextTimer.Interval = 500;
			this.contextTimer.Tick += new System.EventHandler(this.contextTimer_Tick);
			// 
			// vibtimer
			// 
			this.vibtimer.Interval = 500;
			this.vibtimer.Tick += new System.EventHandler(this.vibtimer_Tick);
			// 
			// ceTwit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.timeline2);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Menu = this.mainMenu1;
			this.Name = "ceTwit";
			this.Text = "ceTwit";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ceTwit_KeyDown);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
