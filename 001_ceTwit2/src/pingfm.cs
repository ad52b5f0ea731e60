/*
 * Post sends the box's text to Ping.fm's user.post as a URL-encoded form body carrying the
 * application key, and sends no Twitter credentials. The reply is kept raw in
 * ceTwit.LastCommString, then read for the rsp element's status attribute and the message element.
 * Status OK clears the box, and any other reply shows the message. Failures are reported in
 * pingLabel and LastCommString as in the other request forms.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace ceTwit2
{
	/// <summary>
	/// Posts the text to Ping.fm with the application key from the Account settings.
	/// </summary>
	public class pingfm : Form
	{
		private System.ComponentModel.IContainer components;
		private MainMenu mainMenu1;
		private MenuItem menuItem1;
		private MenuItem menuItem2;
		private TextBox pingText;
		private Label pingLabel;

		public pingfm()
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
			string url = "http://api.ping.fm/v1/user.post";
			string rspStatus = "";
			string message = "";

			Cursor.Current = Cursors.WaitCursor;
			pingLabel.Text = "Posting...";
			pingLabel.Update();
			ceTwit.LastCommString = "";
			ServicePointManager.Expect100Continue = false;
			try
			{
				// Each value goes through ceTwit.UrlEncode before the fields are joined with &,
				// since a raw & or = in the text would otherwise split it into another field.
				byte[] body = Encoding.UTF8.GetBytes("user_app_key=" + ceTwit.UrlEncode(ceTwit.PingFMkey)
					+ "&post_method=default&body=" + ceTwit.UrlEncode(pingText.Text));
				HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
				request.Method = "POST";
				request.ContentType = "application/x-www-form-urlencoded";
				// ContentLength is the byte count of the encoded body and must be set before
				// GetRequestStream is called.
				request.ContentLength = body.Length;
				request.Timeout = 10000;
				using (Stream requestStream = request.GetRequestStream())
				{
					requestStream.Write(body, 0, body.Length);
				}
				using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
				{
					StreamReader reader = new StreamReader(response.GetResponseStream());
					ceTwit.LastCommString = reader.ReadToEnd().Replace("\n", "\r\n");
					reader.Close();
				}
				XmlTextReader xRead = new XmlTextReader(new StringReader(ceTwit.LastCommString));
				xRead.XmlResolver = null;
				while (xRead.Read())
				{
					if (xRead.NodeType == XmlNodeType.Element)
					{
						if (xRead.Name == "rsp")
							rspStatus = xRead.GetAttribute("status");
						else if (xRead.Name == "message")
							message = xRead.ReadString();
					}
				}
				xRead.Close();
				// A reply without an rsp element leaves rspStatus empty and falls to the failure
				// branch.
				if (rspStatus == "OK")
				{
					pingLabel.Text = "Posted";
					pingText.Text = "";
				}
				else
				{
					pingLabel.Text = "Ping.fm: " + message;
				}
			}
			catch (WebException ex)
			{
				string httpStatus;
				HttpWebResponse response = ex.Response as HttpWebResponse;
				// The key travels in the body rather than as HTTP credentials, so there is no
				// separate Unauthorized message here.
				if (response == null)
					httpStatus = "a general network error occured, refresh or try later";
				else
					httpStatus = "HTTP Network Error: " + response.StatusCode.ToString();
				pingLabel.Text = httpStatus;
				if (ceTwit.Debug)
					ceTwit.LastCommString = "Error:" + ex.ToString();
				else
					ceTwit.LastCommString = "A network error occured, Ping.fm is likely broken or offline " + httpStatus;
			}
			catch (Exception ex)
			{
				pingLabel.Text = "XML Response Error: " + ex.Message;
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
			this.pingText = new System.Windows.Forms.TextBox();
			this.pingLabel = new System.Windows.Forms.Label();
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
			this.menuItem2.Text = "Post";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// pingText
			// 
			this.pingText.Location = new System.Drawing.Point(21, 17);
			this.pingText.Multiline = true;
			this.pingText.Name = "pingText";
			this.pingText.Size = new System.Drawing.Size(194, 107);
			this.pingText.TabIndex = 0;
			// 
			// pingLabel
			// 
			this.pingLabel.Location = new System.Drawing.Point(21, 130);
			this.pingLabel.Name = "pingLabel";
			this.pingLabel.Size = new System.Drawing.Size(194, 60);
			// 
			// pingfm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.pingLabel);
			this.Controls.Add(this.pingText);
			this.Menu = this.mainMenu1;
			this.Name = "pingfm";
			this.Text = "Ping.fm";
			this.ResumeLayout(false);
		}
	}
}
