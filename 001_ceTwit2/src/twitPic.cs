/*
 * Picture... picks a file, previews it and keeps its path in fileName, the only state that Upload
 * relies on. Upload builds a whole multipart/form-data body in memory, a file part followed by
 * username, password and message fields, and posts it to TwitPic's uploadAndPost. It then reads
 * the mediaurl element, or the err element's msg attribute, from the XML reply. A non-empty media
 * address counts as success: the message box is cleared and ceTwit.staticVar.activateLoadTimer is
 * called.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace ceTwit2
{
	/// <summary>
	/// Uploads a picture with a message to TwitPic, which posts the message and the picture's
	/// link as a tweet.
	/// </summary>
	public class twitPic : Form
	{
		private System.ComponentModel.IContainer components;
		private MainMenu mainMenu1;
		private MenuItem menuItem1;
		private MenuItem menuItem2;
		private Button buttonPicture;
		private PictureBox pictureBox1;
		private TextBox messageText;
		private Label twitPicLabel;
		/// <summary>
		/// This stays empty until a picture is chosen, and Upload refuses to run while it is empty.
		/// </summary>
		private string fileName = "";

		public twitPic()
		{
			InitializeComponent();
		}

		private void buttonPicture_Click(object sender, EventArgs e)
		{
			MobilePractices.OpenFileDialogEx.OpenFileDialogEx OpenFileDialog1 = new MobilePractices.OpenFileDialogEx.OpenFileDialogEx();
			OpenFileDialog1.Filter = "*.jpg";
			if (OpenFileDialog1.ShowDialog() == DialogResult.OK)
			{
				fileName = OpenFileDialog1.FileName;
				pictureBox1.Image = new Bitmap(fileName);
				twitPicLabel.Text = Path.GetFileName(fileName);
			}
		}

		private void menuItem1_Click(object sender, EventArgs e)
		{
			ceTwit.staticVar.Show();
			Close();
		}

		private void menuItem2_Click(object sender, EventArgs e)
		{
			string url = "http://twitpic.com/api/uploadAndPost";
			// The boundary changes with each upload because it carries the clock ticks in hex. For
			// example, 255 ticks would give ----ceTwitff.
			string boundary = "----ceTwit" + DateTime.Now.Ticks.ToString("x");
			string mediaUrl = "";
			string errorMsg = "";

			if (fileName.Equals(""))
			{
				twitPicLabel.Text = "Select a picture first";
				return;
			}
			Cursor.Current = Cursors.WaitCursor;
			twitPicLabel.Text = "Uploading...";
			twitPicLabel.Update();
			ceTwit.LastCommString = "";
			ServicePointManager.Expect100Continue = false;
			try
			{
				MemoryStream body = new MemoryStream();
				// Only the extension decides the type: Photo.PNG gives image/png, and any other
				// name, .jpg included, gives image/jpeg.
				string contentType = fileName.ToLower().EndsWith(".png") ? "image/png" : "image/jpeg";
				// A part is its boundary line, its header lines, a blank line and then the
				// content, here the raw picture bytes ended by CRLF.
				writeText(body, "--" + boundary + "\r\nContent-Disposition: form-data; name=\"media\"; filename=\""
					+ Path.GetFileName(fileName) + "\"\r\nContent-Type: " + contentType + "\r\n\r\n");
				byte[] picture = File.ReadAllBytes(fileName);
				body.Write(picture, 0, picture.Length);
				writeText(body, "\r\n");
				writeField(body, boundary, "username", ceTwit.username);
				writeField(body, boundary, "password", ceTwit.password);
				writeField(body, boundary, "message", messageText.Text);
				// The closing boundary carries a trailing -- to end the body.
				writeText(body, "--" + boundary + "--\r\n");

				HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
				request.Method = "POST";
				request.ContentType = "multipart/form-data; boundary=" + boundary;
				// The length is known because the whole body is built before the request starts.
				request.ContentLength = body.Length;
				request.Timeout = 10000;
				using (Stream requestStream = request.GetRequestStream())
				{
					// WriteTo copies the whole memory stream, regardless of its current position.
					body.WriteTo(requestStream);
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
						if (xRead.Name == "mediaurl")
							mediaUrl = xRead.ReadString();
						else if (xRead.Name == "err")
							errorMsg = xRead.GetAttribute("msg");
					}
				}
				xRead.Close();
				if (!mediaUrl.Equals(""))
				{
					twitPicLabel.Text = "Posted: " + mediaUrl;
					messageText.Text = "";
					ceTwit.staticVar.activateLoadTimer();
				}
				else
				{
					// errorMsg stays empty when the reply has neither element, which leaves just
					// the TwitPic: prefix.
					twitPicLabel.Text = "TwitPic: " + errorMsg;
				}
			}
			catch (WebException ex)
			{
				string httpStatus;
				HttpWebResponse response = ex.Response as HttpWebResponse;
				if (response == null)
					httpStatus = "a general network error occured, refresh or try later";
				else
					httpStatus = "HTTP Network Error: " + response.StatusCode.ToString();
				twitPicLabel.Text = httpStatus;
				if (ceTwit.Debug)
					ceTwit.LastCommString = "Error:" + ex.ToString();
				else
					ceTwit.LastCommString = "A network error occured, TwitPic is likely broken or offline " + httpStatus;
			}
			catch (Exception ex)
			{
				twitPicLabel.Text = "Error: " + ex.Message;
				ceTwit.LastCommString += "\r\nError: " + ex.ToString();
			}
			Cursor.Current = Cursors.Default;
		}

		private static void writeText(Stream stream, string text)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(text);
			stream.Write(bytes, 0, bytes.Length);
		}

		/// <summary>
		/// Produces, for example, --boundary, a Content-Disposition line naming the field, a blank
		/// line, then the value and CRLF. The value is written as it is.
		/// </summary>
		private static void writeField(Stream stream, string boundary, string name, string value)
		{
			writeText(stream, "--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + name + "\"\r\n\r\n" + value + "\r\n");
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
			this.buttonPicture = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.messageText = new System.Windows.Forms.TextBox();
			this.twitPicLabel = new System.Windows.Forms.Label();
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
			this.menuItem2.Text = "Upload";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// buttonPicture
			// 
			this.buttonPicture.Location = new System.Drawing.Point(8, 8);
			this.buttonPicture.Name = "buttonPicture";
			this.buttonPicture.Size = new System.Drawing.Size(100, 22);
			this.buttonPicture.TabIndex = 0;
			this.buttonPicture.Text = "Picture...";
			this.buttonPicture.Click += new System.EventHandler(this.buttonPicture_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(8, 36);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(224, 112);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			// 
			// messageText
			// 
			this.messageText.Location = new System.Drawing.Point(8, 154);
			this.messageText.MaxLength = 140;
			this.messageText.Multiline = true;
			this.messageText.Name = "messageText";
			this.messageText.Size = new System.Drawing.Size(224, 60);
			this.messageText.TabIndex = 1;
			// 
			// twitPicLabel
			// 
			this.twitPicLabel.Location = new System.Drawing.Point(8, 218);
			this.twitPicLabel.Name = "twitPicLabel";
			this.twitPicLabel.Size = new System.Drawing.Size(224, 44);
			// 
			// twitPic
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.twitPicLabel);
			this.Controls.Add(this.messageText);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.buttonPicture);
			this.Menu = this.mainMenu1;
			this.Name = "twitPic";
			this.Text = "TwitPic";
			this.ResumeLayout(false);
		}
	}
}
