/*
 * The constructor copies the live values from the static ceTwit fields into the boxes, so the form
 * opens on the settings in effect. Save runs saveUserData, which checks the input before it stores
 * anything, then writes the registry and only after that the static fields. Cancel changes
 * nothing. Both menu items show ceTwit.staticVar again and close this form.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ceTwit2
{
	/// <summary>
	/// Settings form for the account and network values that fetch_auth_info reads. Save writes
	/// them under HKEY_CURRENT_USER\ceTwit\Settings and into the shared ceTwit fields.
	/// </summary>
	public class Account : Form
	{
		private System.ComponentModel.IContainer components;
		private MainMenu mainMenu1;
		private MenuItem menuItem1;
		private MenuItem menuItem2;
		private Label label1;
		private TextBox usernameBox;
		private Label label2;
		private TextBox passwordBox;
		private Label label3;
		private TextBox pingfmBox;
		private CheckBox connectStartCheck;
		private CheckBox autoRefreshCheck;
		private Label label4;
		private TextBox refreshTimeBox;
		private Label label5;
		private TextBox cacheDirBox;

		public Account()
		{
			InitializeComponent();
			usernameBox.Text = ceTwit.username;
			passwordBox.Text = ceTwit.password;
			pingfmBox.Text = ceTwit.PingFMkey;
			connectStartCheck.Checked = ceTwit.connectStart;
			autoRefreshCheck.Checked = ceTwit.autoRefreshStart;
			refreshTimeBox.Text = ceTwit.refreshtime.ToString();
			cacheDirBox.Text = ceTwit.cacheDir;
		}

		/// <summary>
		/// If this throws, nothing has been stored, and the exception leaves menuItem2_Click before
		/// Show and Close run.
		/// </summary>
		private void saveUserData()
		{
			// Both of these throw before anything is stored: a non-numeric refresh time, or an
			// avatars folder that cannot be created (download_avatar saves there).
			int refreshTimeI = Convert.ToInt32(refreshTimeBox.Text);
			// The folder is cacheDir plus \avatars, so \Storage\cache gives
			// \Storage\cache\avatars. CreateDirectory also makes any missing parent folders.
			if (!Directory.Exists(cacheDirBox.Text + "\\avatars"))
			{
				Directory.CreateDirectory(cacheDirBox.Text + "\\avatars");
			}

			// CreateSubKey opens the key when it exists and creates it otherwise. UserNode is
			// closed by hand, after the Settings key has been disposed.
			RegistryKey UserNode = Registry.CurrentUser.CreateSubKey("ceTwit");
			using (RegistryKey settingsNode = UserNode.CreateSubKey("Settings"))
			{
				settingsNode.SetValue("Username", usernameBox.Text);
				settingsNode.SetValue("Password", passwordBox.Text);
				settingsNode.SetValue("PingFMkey", pingfmBox.Text);
				// SetValue stores a bool as its text, True or False, while refreshTimeI, an int,
				// is stored as a DWORD.
				settingsNode.SetValue("connectStart", connectStartCheck.Checked);
				settingsNode.SetValue("autoRefreshStart", autoRefreshCheck.Checked);
				settingsNode.SetValue("refreshTime", refreshTimeI);
				settingsNode.SetValue("cacheDir", cacheDirBox.Text);
			}
			UserNode.Close();
			ceTwit.username = usernameBox.Text;
			ceTwit.password = passwordBox.Text;
			ceTwit.PingFMkey = pingfmBox.Text;
			ceTwit.connectStart = connectStartCheck.Checked;
			ceTwit.autoRefreshStart = autoRefreshCheck.Checked;
			ceTwit.refreshtime = refreshTimeI;
			ceTwit.cacheDir = cacheDirBox.Text;
		}

		private void menuItem1_Click(object sender, EventArgs e)
		{
			ceTwit.staticVar.Show();
			Close();
		}

		private void menuItem2_Click(object sender, EventArgs e)
		{
			saveUserData();
			ceTwit.staticVar.Show();
			Close();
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
			this.usernameBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.passwordBox = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.pingfmBox = new System.Windows.Forms.TextBox();
			this.connectStartCheck = new System.Windows.Forms.CheckBox();
			this.autoRefreshCheck = new System.Windows.Forms.CheckBox();
			this.label4 = new System.Windows.Forms.Label();
			this.refreshTimeBox = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.cacheDirBox = new System.Windows.Forms.TextBox();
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
			this.menuItem2.Text = "Save";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 4);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(220, 16);
			this.label1.Text = "Twitter username";
			// 
			// usernameBox
			// 
			this.usernameBox.Location = new System.Drawing.Point(8, 20);
			this.usernameBox.Name = "usernameBox";
			this.usernameBox.Size = new System.Drawing.Size(220, 21);
			this.usernameBox.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 44);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(220, 16);
			this.label2.Text = "Password";
			// 
			// passwordBox
			// 
			this.passwordBox.Location = new System.Drawing.Point(8, 60);
			this.passwordBox.Name = "passwordBox";
			this.passwordBox.PasswordChar = '*';
			this.passwordBox.Size = new System.Drawing.Size(220, 21);
			this.passwordBox.TabIndex = 1;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 84);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(220, 16);
			this.label3.Text = "Ping.fm application key";
			// 
			// pingfmBox
			// 
			this.pingfmBox.Location = new System.Drawing.Point(8, 100);
			this.pingfmBox.Name = "pingfmBox";
			this.pingfmBox.Size = new System.Drawing.Size(220, 21);
			this.pingfmBox.TabIndex = 2;
			// 
			// connectStartCheck
			// 
			this.connectStartCheck.Location = new System.Drawing.Point(8, 126);
			this.connectStartCheck.Name = "connectStartCheck";
			this.connectStartCheck.Size = new System.Drawing.Size(220, 20);
			this.connectStartCheck.TabIndex = 3;
			this.connectStartCheck.Text = "Connect at startup";
			// 
			// autoRefreshCheck
			// 
			this.autoRefreshCheck.Location = new System.Drawing.Point(8, 148);
			this.autoRefreshCheck.Name = "autoRefreshCheck";
			this.autoRefreshCheck.Size = new System.Drawing.Size(220, 20);
			this.autoRefreshCheck.TabIndex = 4;
			this.autoRefreshCheck.Text = "Auto refresh at startup";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 175);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(170, 16);
			this.label4.Text = "Auto refresh every (minutes)";
			// 
			// refreshTimeBox
			// 
			this.refreshTimeBox.Location = new System.Drawing.Point(184, 172);
			this.refreshTimeBox.MaxLength = 3;
			this.refreshTimeBox.Name = "refreshTimeBox";
			this.refreshTimeBox.Size = new System.Drawing.Size(44, 21);
			this.refreshTimeBox.TabIndex = 5;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 200);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(220, 16);
			this.label5.Text = "Cache folder (avatars are kept in it)";
			// 
			// cacheDirBox
			// 
			this.cacheDirBox.Location = new System.Drawing.Point(8, 216);
			this.cacheDirBox.Name = "cacheDirBox";
			this.cacheDirBox.Size = new System.Drawing.Size(220, 21);
			this.cacheDirBox.TabIndex = 6;
			// 
			// Account
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.cacheDirBox);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.refreshTimeBox);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.autoRefreshCheck);
			this.Controls.Add(this.connectStartCheck);
			this.Controls.Add(this.pingfmBox);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.passwordBox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.usernameBox);
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.Name = "Account";
			this.Text = "Account/Net";
			this.ResumeLayout(false);
		}
	}
}
