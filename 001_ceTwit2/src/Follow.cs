/*
 * Yes turns ceTwit.followOperation into one Twitter REST address and sends it as an empty POST
 * with the Account credentials. It keeps the reply, or an error text, in ceTwit.LastCommString.
 * For the status operations it then edits the matching rows of ceTwit.dt and ceTwit.ReplyTable in
 * place instead of reloading them. Cancel shows ceTwit.staticVar again, while Yes leaves the form
 * open so label2 can show the result.
 */
using System;
using System.Data;
using System.Net;
using System.Windows.Forms;

namespace ceTwit2
{
	/// <summary>
	/// Confirms and performs ceTwit.followOperation: 1 follow and 0 stop following the user named
	/// in textBox1; 3 favourite, 4 un-favourite and 5 delete the status whose id is in label1.
	/// The callers fill label1 and textBox1 after Show().
	/// </summary>
	public class Follow : Form
	{
		private System.ComponentModel.IContainer components;
		private MainMenu mainMenu1;
		private MenuItem menuItem1;
		private MenuItem menuItem2;
		public Label label1;
		public TextBox textBox1;
		private Label label2;

		public Follow()
		{
			InitializeComponent();
		}

		private void menuItem1_Click(object sender, EventArgs e)
		{
			ceTwit.staticVar.Show();
			Close();
		}

		private void menuItem2_Click(object sender, EventArgs e)
		{
			string url;
			switch (ceTwit.followOperation)
			{
				case 1:
					// Trim drops spaces and line breaks that the multiline box may hold, so a name
					// typed as bob followed by Enter still gives friendships/create/bob.xml.
					url = "http://twitter.com/friendships/create/" + textBox1.Text.Trim() + ".xml";
					break;
				case 0:
					url = "http://twitter.com/friendships/destroy/" + textBox1.Text.Trim() + ".xml";
					break;
				case 3:
					url = "http://twitter.com/favorites/create/" + label1.Text + ".xml";
					break;
				case 4:
					url = "http://twitter.com/favorites/destroy/" + label1.Text + ".xml";
					break;
				case 5:
					url = "http://twitter.com/statuses/destroy/" + label1.Text + ".xml";
					break;
				// Any other value, such as 2, returns before any request is made.
				default:
					return;
			}
			Cursor.Current = Cursors.WaitCursor;
			label2.Text = "Sending...";
			// Update repaints at once, because the request blocks this thread until it ends.
			label2.Update();
			ceTwit.LastCommString = "";
			ServicePointManager.Expect100Continue = false;
			try
			{
				HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
				CredentialCache myCache = new CredentialCache();
				myCache.Add(new Uri(url), "Basic", new NetworkCredential(ceTwit.username, ceTwit.password));
				request.Credentials = myCache;
				request.PreAuthenticate = true;
				request.Method = "POST";
				// The POST has no body, so the length is set to zero and no request stream is
				// opened.
				request.ContentLength = 0;
				request.Timeout = 10000;
				using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
				{
					System.IO.StreamReader reader = new System.IO.StreamReader(response.GetResponseStream());
					ceTwit.LastCommString = reader.ReadToEnd().Replace("\n", "\r\n");
					reader.Close();
				}
				// Operations 3 to 5 act on a status id, while following and unfollowing change no
				// local rows.
				if (ceTwit.followOperation >= 3)
				{
					// As after an auto refresh: the list is not drawn while the tables change, and
					// refreshTimer rebuilds it and clears the lock.
					ceTwit.staticVar.threadLock = true;
					updateTable(ceTwit.dt, Convert.ToInt64(label1.Text));
					updateTable(ceTwit.ReplyTable, Convert.ToInt64(label1.Text));
					ceTwit.staticVar.refreshTimer.Enabled = true;
				}
				label2.Text = "Done";
				// A second Yes would repeat the request, which the API refuses once it has
				// taken effect.
				menuItem2.Enabled = false;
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
				label2.Text = httpStatus;
				if (ceTwit.Debug)
					ceTwit.LastCommString = "Error:" + ex.ToString();
				else
					ceTwit.LastCommString = "A network error occured, the twitter API is likely broken or offline " + httpStatus;
			}
			catch (Exception ex)
			{
				label2.Text = "A Network error or timeout occured, API offline or network connection is down";
				ceTwit.LastCommString = "Error:" + ex.ToString();
			}
			Cursor.Current = Cursors.Default;
		}

		private void updateTable(DataTable table, long id)
		{
			// Select() with no filter returns all rows as an array, so deleting rows during the
			// loop does not disturb the enumeration.
			foreach (DataRow row in table.Select())
			{
				// Equals on the boxed value compares type as well as value, so only an Int64 id
				// equal to the parsed label1 number matches.
				if (row["id"].Equals(id))
				{
					if (ceTwit.followOperation == 5)
						row.Delete();
					else
						row["favorited"] = (ceTwit.followOperation == 3);
				}
			}
			// AcceptChanges removes the deleted rows for good and marks the changed ones as
			// unchanged.
			table.AcceptChanges();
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
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "Cancel";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "Yes";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(10, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(220, 20);
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(10, 36);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(220, 110);
			this.textBox1.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(10, 154);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(220, 100);
			// 
			// Follow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.Name = "Follow";
			this.Text = "Follow";
			this.ResumeLayout(false);
		}
	}
}
