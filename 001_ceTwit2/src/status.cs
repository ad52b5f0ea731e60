/*
 * Runs the compose screen that posts either a public status, optionally as a reply, or a direct
 * message when ceTwit.dUser holds a recipient name. Update calls sendUpdate, which POSTs to
 * Twitter with the shared username and password, keeps the raw reply in ceTwit.LastCommString, and
 * parses a status reply into a new row of the shared table ceTwit.dt unless that id is already
 * there. Afterwards the form closes and hands control back to the main form unless the label
 * begins with "Connection Error". The Edit and Auto Text menus insert clipboard or preset text at
 * the caret, clipped to the box's 140-character limit.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Net;
using System.IO;
using System.Xml;

namespace ceTwit2
{
	public class status : Form
	{
		private System.ComponentModel.IContainer components;
		private MainMenu mainMenu1;
		private MenuItem menuItem1;
		private MenuItem menuItem2;
		/// <summary>
		/// Its MaxLength of 140 drives both the remaining-count label and how much fitting lets in.
		/// </summary>
		public TextBox statusText;
		public Label statusLabel;
		private Label charCount;
		private MenuItem menuItem4;
		private MenuItem menuItem3;
		private MenuItem menuItem5;
		private MenuItem menuItem6;
		private MenuItem menuItem7;
		private MenuItem menuItem8;
		private MenuItem menuAutoText1;
		private MenuItem menuAutoText2;
		private MenuItem menuAutoText3;
		private MenuItem menuAutoText4;
		private MenuItem menuAutoText5;

		protected override void Dispose(bool disposing)
		{
			if ((disposing && components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Menu layout is Update beside Menu, and Menu holds Edit, Auto Text and Cancel; the Auto
		/// Text captions "1" to "5" are replaced in status_Load.
		/// </summary>
		private void InitializeComponent()
		{
			this.statusText = new System.Windows.Forms.TextBox();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.statusLabel = new System.Windows.Forms.Label();
			this.charCount = new System.Windows.Forms.Label();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.menuAutoText1 = new System.Windows.Forms.MenuItem();
			this.menuAutoText2 = new System.Windows.Forms.MenuItem();
			this.menuAutoText3 = new System.Windows.Forms.MenuItem();
			this.menuAutoText4 = new System.Windows.Forms.MenuItem();
			this.menuAutoText5 = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			//
			//statusText
			//
			this.statusText.Location = new System.Drawing.Point(21, 17);
			this.statusText.MaxLength = 140;
			this.statusText.Multiline = true;
			this.statusText.Name = "statusText";
			this.statusText.Size = new System.Drawing.Size(194, 107);
			this.statusText.TabIndex = 0;
			this.statusText.TextChanged += new System.EventHandler(statusText_TextChanged);
			//
			//mainMenu1
			//
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			//
			//menuItem2
			//
			this.menuItem2.Text = "Update";
			this.menuItem2.Click += new System.EventHandler(menuItem2_Click);
			//
			//menuItem1
			//
			this.menuItem1.MenuItems.Add(this.menuItem3);
			this.menuItem1.MenuItems.Add(this.menuItem8);
			this.menuItem1.MenuItems.Add(this.menuItem4);
			this.menuItem1.Text = "Menu";
			this.menuItem1.Click += new System.EventHandler(menuItem1_Click);
			//
			//menuItem3
			//
			this.menuItem3.MenuItems.Add(this.menuItem5);
			this.menuItem3.MenuItems.Add(this.menuItem6);
			this.menuItem3.MenuItems.Add(this.menuItem7);
			this.menuItem3.Text = "Edit";
			//
			//menuItem5
			//
			this.menuItem5.Text = "Paste";
			this.menuItem5.Click += new System.EventHandler(menuItem5_Click);
			//
			//menuItem6
			//
			this.menuItem6.Text = "Copy";
			this.menuItem6.Click += new System.EventHandler(menuItem6_Click);
			//
			//menuItem7
			//
			this.menuItem7.Text = "Select All";
			this.menuItem7.Click += new System.EventHandler(menuItem7_Click);
			//
			//menuItem4
			//
			this.menuItem4.Text = "Cancel";
			this.menuItem4.Click += new System.EventHandler(menuItem4_Click);
			//
			//statusLabel
			//
			this.statusLabel.Location = new System.Drawing.Point(21, 127);
			this.statusLabel.Name = "statusLabel";
			this.statusLabel.Size = new System.Drawing.Size(194, 22);
			//
			//charCount
			//
			this.charCount.Location = new System.Drawing.Point(176, 0);
			this.charCount.Name = "charCount";
			this.charCount.Size = new System.Drawing.Size(39, 15);
			this.charCount.Text = "140";
			this.charCount.TextAlign = System.Drawing.ContentAlignment.TopRight;
			//
			//menuItem8
			//
			this.menuItem8.MenuItems.Add(this.menuAutoText1);
			this.menuItem8.MenuItems.Add(this.menuAutoText2);
			this.menuItem8.MenuItems.Add(this.menuAutoText3);
			this.menuItem8.MenuItems.Add(this.menuAutoText4);
			this.menuItem8.MenuItems.Add(this.menuAutoText5);
			this.menuItem8.Text = "Auto Text";
			//
			//menuAutoText1
			//
			this.menuAutoText1.Text = "1";
			this.menuAutoText1.Click += new System.EventHandler(menuAutoText1_Click);
			//
			//menuAutoText2
			//
			this.menuAutoText2.Text = "2";
			this.menuAutoText2.Click += new System.EventHandler(menuAutoText2_Click);
			//
			//menuAutoText3
			//
			this.menuAutoText3.Text = "3";
			this.menuAutoText3.Click += new System.EventHandler(menuAutoText3_Click);
			//
			//menuAutoText4
			//
			this.menuAutoText4.Text = "4";
			this.menuAutoText4.Click += new System.EventHandler(menuAutoText4_Click);
			//
			//menuAutoText5
			//
			this.menuAutoText5.Text = "5";
			this.menuAutoText5.Click += new System.EventHandler(menuAutoText5_Click);
			//
			//status
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(96.0f, 96.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.ControlBox = false;
			this.Controls.Add(this.charCount);
			this.Controls.Add(this.statusLabel);
			this.Controls.Add(this.statusText);
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Name = "status";
			this.Text = "Status";
			this.Load += new System.EventHandler(status_Load);
			this.ResumeLayout(false);
		}

		public status()
		{
			this.InitializeComponent();
			// Pauses auto-refresh while this form is open; it resumes after a successful send or
			// Cancel.
			ceTwit.staticVar.litControl(false);
		}

		private void status_Load(object sender, EventArgs e)
		{
			// Puts the caret after any text already in the box, so typing appends to it.
			statusText.Select(statusText.Text.Length, 0);
			// Only indexes 1 to 5 of AutoTextArray are read, matching the five Auto Text items.
			menuAutoText1.Text = ceTwit.AutoTextArray[1];
			menuAutoText2.Text = ceTwit.AutoTextArray[2];
			menuAutoText3.Text = ceTwit.AutoTextArray[3];
			menuAutoText4.Text = ceTwit.AutoTextArray[4];
			menuAutoText5.Text = ceTwit.AutoTextArray[5];
		}

		private void menuItem1_Click(object sender, EventArgs e)
		{
		}

		private void menuItem2_Click(object sender, EventArgs e)
		{
			// sendUpdate runs synchronously on the UI thread and can block up to its 10 s timeout,
			// so input is disabled and a wait cursor shown meanwhile.
			statusText.Enabled = false;
			Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			sendUpdate();

			Cursor.Current = System.Windows.Forms.Cursors.Default;
			statusText.Enabled = true;
			statusText.Focus();
			// Only a label starting with "Connection Error" keeps the form open with the text
			// intact; parse failures set other label text and still reach the close below.
			if (statusLabel.Text.StartsWith("Connection Error"))
				return;
			ceTwit.staticVar.activateLoadTimer();
			statusLabel.Text = "";
			// Clearing dUser makes the next compose default to a public status.
			ceTwit.dUser = "";
			ceTwit.staticVar.litControl(true);
			ceTwit.staticVar.Show();
			this.Close();
		}

		/// <summary>
		/// Builds the request URL, sends it, and on success parses the XML reply; every failure is
		/// reported in statusLabel and appended to LastCommString rather than thrown.
		/// </summary>
		private void sendUpdate()
		{
			string screenName = "";
			string MessageText = "";
			string messageID = "";
			string dateCreated = "";
			string inReplyToID = "";
			DateTime createDate = System.DateTime.Now;
			bool Err = false;
			string userName = "";
			string ProfileUrl = "";
			string statusCode = "";
			Object[] NewRow = new object[10];

			ceTwit.LastCommString = "";
			var url = "";
			this.Text = "Sending Update....";
			// The status text is URL-encoded in both branches, but dUser and the reply id are
			// appended as they stand.
			if (ceTwit.dUser.Equals(""))
			{
				if (ceTwit.in_reply_to_status_id.Equals(""))
					url = "https://twitter.com/statuses/update.xml?source=cetwit&status=" + ceTwit.UrlEncode(statusText.Text);
				else
					url = "https://twitter.com/statuses/update.xml?source=cetwit&status=" + ceTwit.UrlEncode(statusText.Text) + "&in_reply_to_status_id=" + ceTwit.in_reply_to_status_id;
			}
			else
			{
				url = "https://twitter.com/direct_messages/new.xml?source=cetwit&user=" + ceTwit.dUser + "&text=" + ceTwit.UrlEncode(statusText.Text);
			}
			// The reply id is cleared before the request is sent, whatever the outcome.
			ceTwit.in_reply_to_status_id = "";
			var request = System.Net.WebRequest.Create(url) as HttpWebRequest;
			request.UserAgent = "Mozilla/5.0 (Windows; U; Windows NT 5.0; en-US; rv:0.9.2) Gecko/20010726 Netscape6/6.1";
			request.Referer = "app-resource:/ceTwit";
			request.Credentials = new NetworkCredential(ceTwit.username, ceTwit.password);
			request.Method = "POST";
			request.Timeout = 10000;
			statusLabel.Update();
			request.PreAuthenticate = true;
			// This is a process-wide setting: the POST body is sent without first waiting for a
			// 100 Continue response.
			System.Net.ServicePointManager.Expect100Continue = false;
			try
			{
				using (var response = request.GetResponse() as HttpWebResponse)
				{
					var reader = new StreamReader(response.GetResponseStream());
					statusCode = response.StatusCode.ToString();
					// HttpWebRequest normally raises WebException for 4xx and 5xx codes, so this
					// else branch sees only other non-200 codes.
					if (response.StatusCode.Equals(HttpStatusCode.OK))
					{
						try
						{
							ceTwit.LastCommString = reader.ReadToEnd();
							reader.Close();
						}
						catch 
						{
							this.statusLabel.Text = "Connection Error Status " + statusCode;
							Err = true;
							ceTwit.LastCommString += " Response error from twitter trying to recover ";
						}
					}
					else
					{
						this.statusLabel.Text = "Connection Error Status " + statusCode;
						Err = true;
						ceTwit.LastCommString += " Response error from twitter trying to recover ";
					}

				}
			}
			catch (WebException ex)
			{
				this.statusLabel.Text = "Connection Error " + ex;
				Err = true;
				ceTwit.LastCommString += "General Connection Error from status update: " + ex;
			}
			finally
			{
				if (!Err)
				{
					try
					{
						// Bare "\n" becomes "\r\n" before parsing, which also changes the raw text
						// kept in LastCommString.
						ceTwit.LastCommString = ceTwit.LastCommString.Replace("\n", "\r\n");
						// The reply is re-encoded as UTF-8, the encoding its XML declaration names.
						var oStream = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(ceTwit.LastCommString));
						var xRead = new XmlTextReader(oStream);
						xRead.XmlResolver = null;
						// Direct-message replies are not parsed; only a status reply adds a row.
						if (ceTwit.dUser.Equals(""))
						{
							while (xRead.Read())
							{
								// ****** Statuses ************************************
								if ((xRead.NodeType == System.Xml.XmlNodeType.Element))
								{
									switch (xRead.Name)
									{
										// ******* Main info  ***************************
										case "status":
										case "direct_message":
											break;
										case "id":
											// An id is taken only after created_at has been read,
											// and only the first such id; any id before
											// created_at, and every id after the first one taken,
											// is skipped.
											if (dateCreated.Equals("") || !messageID.Equals(""))
												break;
											messageID = xRead.ReadString();
											break;
										case "text":
											// Entities in the text are decoded, e.g. "&amp;"
											// becomes "&".
											MessageText = System.Web.HttpUtility.HtmlDecode(xRead.ReadString());
											break;
										case "error":
											statusCode += xRead.ReadString();
											break;
										case "profile_image_url":
											ProfileUrl = xRead.ReadString();
											break;
										case "in_reply_to_status_id":
											inReplyToID = xRead.ReadString();
											break;
										case "source":
											xRead.ReadString();
											break;
										case "recipient_screen_name":
										case "sender_screen_name":
										// All three names land in screenName, so the last one read
										// wins.
										case "screen_name":
											screenName =xRead.ReadString();
											break;
										case "created_at":
											dateCreated = xRead.ReadString();
											break;
										case "name":
											userName = xRead.ReadString();
											break;
									}
								}
							}
							if (!screenName.Equals("") && !messageID.Equals("") && ceTwit.dUser.Equals(""))
							{
								var found = false;
								foreach (System.Data.DataRow row in ceTwit.dt.Rows)
								{
									// Convert.ToInt64 throws on a non-numeric id; that lands in
									// the general Exception handler below.
									if (row["id"].Equals(Convert.ToInt64(messageID)))
										found = true;
								}
								if (!found)
								{
									// Order must match dt's columns: id, name, screen name, text,
									// avatar URL, raw date, parsed date, ceTwit.Friends, false,
									// reply id.
									NewRow[0] = Convert.ToInt64(messageID);
									NewRow[1] = userName;
									NewRow[2] = screenName;
									NewRow[3] = MessageText;
									NewRow[4] = ProfileUrl;
									NewRow[5] = dateCreated;
									NewRow[6] = ceTwit.staticVar.parseDate(dateCreated);
									NewRow[7] = ceTwit.Friends;
									NewRow[8] = false;
									NewRow[9] = inReplyToID;
									ceTwit.dt.Rows.Add(NewRow);
									if (ceTwit.avatars)
									{
										ceTwit.download_avatar(ProfileUrl, screenName);
									}
									userName = "";
									ProfileUrl = "";
									MessageText = "";
									screenName = "";
									dateCreated = "";
									messageID = "";
								}
							}
						}
						oStream.Close();
						xRead.Close();
						// The box is emptied only when parsing finished without an exception.
						statusText.Text = "";
					}
					catch (System.NotSupportedException ex)
					{
						this.statusLabel.Text = "NotSupportedException Error" + ex;
						ceTwit.LastCommString += "NotSupportedException Error: " + ex;
					}
					catch (System.Xml.XmlException ex)
					{
						this.statusLabel.Text = "XML response Error " + ex;
						ceTwit.LastCommString += "XML Response Error: " + ex;
					}
					catch (System.InvalidOperationException ex)
					{
						this.statusLabel.Text = "InvalidOperationException " + ex;
						ceTwit.LastCommString += "InvalidOperationException Error: " + ex;
					}
					catch (Exception ex)
					{
						this.statusLabel.Text = "Exception " + ex;
						ceTwit.LastCommString += "Exception Error: " + ex;
					}
				}
			}
			this.Text = "status";
		}

		private void statusText_TextChanged(object sender, EventArgs e)
		{
			// Shows the characters left, e.g. 140 - 25 typed = 115.
			charCount.Text = Convert.ToString(statusText.MaxLength - statusText.TextLength);
		}

		/// <summary>
		/// Same hand-back as a finished send, but without re-arming the load timer.
		/// </summary>
		private void menuItem4_Click(object sender, EventArgs e)
		{
			statusLabel.Text = "";
			ceTwit.dUser = "";
			ceTwit.staticVar.litControl(true);
			ceTwit.staticVar.Show();
			this.Close();
		}

		private void menuItem5_Click(object sender, EventArgs e)
		{
			try
			{
				IDataObject cb = Clipboard.GetDataObject();
				if (cb.GetDataPresent(DataFormats.Text))
				{
					string part1 = "";
					string part2 = "";
					// Splitting at SelectionStart inserts the clipboard text before any selection
					// instead of replacing it; every error here is swallowed.
					part1 = statusText.Text.Substring(0, statusText.SelectionStart);
					part2 = statusText.Text.Substring(statusText.SelectionStart);
					statusText.Text = part1 + fitting((string)cb.GetData(DataFormats.Text)) + part2;
				}
			}
			catch
			{
			}
		}

		// As with typing, only as much as MaxLength leaves room for goes in.
		private string fitting(string text)
		{
			// E.g. with 130 characters typed and 20 pasted, Min(20, 140 - 130) keeps 10; Max stops
			// the count going negative if the box already exceeds MaxLength.
			return text.Substring(0, Math.Max(0, Math.Min(text.Length, statusText.MaxLength - statusText.TextLength)));
		}

		private void insertText(string insertText)
		{
			string part1 = "";
			string part2 = "";
			insertText = fitting(insertText);
			part1 = statusText.Text.Substring(0, statusText.SelectionStart);
			part2 = statusText.Text.Substring(statusText.SelectionStart);
			statusText.Text = part1 + insertText + part2;
			// Leaves the caret just after the inserted text so repeated inserts follow one
			// another.
			statusText.SelectionStart = part1.Length + insertText.Length;
			statusText.SelectionLength = 0;
		}

		private void menuItem6_Click(object sender, EventArgs e)
		{
			Clipboard.SetDataObject(statusText.SelectedText);
		}

		private void menuItem7_Click(object sender, EventArgs e)
		{
			statusText.SelectAll();
		}

		private void menuAutoText1_Click(object sender, EventArgs e)
		{
			insertText(ceTwit.AutoTextArray[1]);
		}

		private void menuAutoText2_Click(object sender, EventArgs e)
		{
			insertText(ceTwit.AutoTextArray[2]);
		}

		private void menuAutoText3_Click(object sender, EventArgs e)
		{
			insertText(ceTwit.AutoTextArray[3]);
		}

		private void menuAutoText4_Click(object sender, EventArgs e)
		{
			insertText(ceTwit.AutoTextArray[4]);
		}

		private void menuAutoText5_Click(object sender, EventArgs e)
		{
			insertText(ceTwit.AutoTextArray[5]);
		}
	}
}
