/*
 * checkLimit runs once from the Load event and again on each Check, asking rate_limit_status.xml
 * with the Account credentials. It keeps the raw reply in ceTwit.LastCommString, then reads three
 * elements out of that string into label1. Network failures and unreadable replies end up in
 * label1 and LastCommString, with the same messages as the other request forms. Close shows
 * ceTwit.staticVar again.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Xml;

namespace ceTwit2
{
	/// <summary>
	/// Shows how many API requests are left this hour, asked once on load and again on Check.
	/// </summary>
	public class RateLimit : Form
	{
		private System.ComponentModel.IContainer components;
		private MainMenu mainMenu1;
		private MenuItem menuItem1;
		private MenuItem menuItem2;
		private Label label1;

		public RateLimit()
		{
			InitializeComponent();
		}

		private void RateLimit_Load(object sender, EventArgs e)
		{
			checkLimit();
		}

		private void menuItem1_Click(object sender, EventArgs e)
		{
			ceTwit.staticVar.Show();
			Close();
		}

		private void menuItem2_Click(object sender, EventArgs e)
		{
			checkLimit();
		}

		private void checkLimit()
		{
			string url = "http://twitter.com/account/rate_limit_status.xml";
			// These start empty on each call, so an element missing from the reply leaves its
			// caption with nothing after it.
			string remaining = "";
			string limit = "";
			string reset = "";

			Cursor.Current = Cursors.WaitCursor;
			label1.Text = "Checking...";
			label1.Update();
			ceTwit.LastCommString = "";
			ServicePointManager.Expect100Continue = false;
			try
			{
				HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
				CredentialCache myCache = new CredentialCache();
				myCache.Add(new Uri(url), "Basic", new NetworkCredential(ceTwit.username, ceTwit.password));
				request.Credentials = myCache;
				request.PreAuthenticate = true;
				request.Timeout = 10000;
				using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
				{
					StreamReader reader = new StreamReader(response.GetResponseStream());
					ceTwit.LastCommString = reader.ReadToEnd().Replace("\n", "\r\n");
					reader.Close();
				}
				// The stored string is parsed rather than the stream, so what LastComm shows is
				// exactly what was read here.
				XmlTextReader xRead = new XmlTextReader(new StringReader(ceTwit.LastCommString));
				xRead.XmlResolver = null;
				// Only element names are checked, not where they sit, so a later element with the
				// same name overwrites an earlier value.
				while (xRead.Read())
				{
					if (xRead.NodeType == XmlNodeType.Element)
					{
						switch (xRead.Name)
						{
							case "remaining-hits":
								remaining = xRead.ReadString();
								break;
							case "hourly-limit":
								limit = xRead.ReadString();
								break;
							case "reset-time":
								// The time is parsed with the invariant culture and written back
								// in the device's current culture. Text that fails to parse throws
								// into the general catch below.
								reset = DateTime.Parse(xRead.ReadString(), System.Globalization.CultureInfo.InvariantCulture).ToString();
								break;
						}
					}
				}
				xRead.Close();
				label1.Text = "Remaining hits: " + remaining + "\r\nHourly limit: " + limit + "\r\nReset time: " + reset;
			}
			catch (WebException ex)
			{
				string httpStatus;
				HttpWebResponse response = ex.Response as HttpWebResponse;
				if (response == null)
					httpStatus = "a general network error occured, refresh or try later";
				else if (response.StatusCode == HttpStatusCode.Unauthorized)
					httpStatus = "User/Pass incorrect response from twitter api";
				else
					httpStatus = "HTTP Network Error: " + response.StatusCode.ToString();
				label1.Text = httpStatus;
				if (ceTwit.Debug)
					ceTwit.LastCommString = "Error:" + ex.ToString();
				else
					ceTwit.LastCommString = "A network error occured, the twitter API is likely broken or offline " + httpStatus;
			}
			catch (Exception ex)
			{
				label1.Text = "XML Response Error: " + ex.Message;
				// The += keeps the reply text stored above in front of the error.
				ceTwit.LastCommString += "\r\nXML Response Error: " + ex.ToString();
			}
			Cursor.Current = Cursors.Default;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "Close";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "Check";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(10, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(220, 120);
			// 
			// RateLimit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.Name = "RateLimit";
			this.Text = "Rate Limit";
			this.Load += new System.EventHandler(this.RateLimit_Load);
			this.ResumeLayout(false);
		}
	}
}
