/*
 * Both the constructor and Refresh copy ceTwit.LastCommString, which the request forms rewrite on
 * each send. The box therefore shows a snapshot taken when the form opens and keeps it until
 * Refresh is pressed. Close shows ceTwit.staticVar again.
 */
using System;
using System.Windows.Forms;

namespace ceTwit2
{
	/// <summary>
	/// Shows ceTwit.LastCommString, the last answer or error from the network, read-only.
	/// </summary>
	public class LastComm : Form
	{
		private System.ComponentModel.IContainer components;
		private MainMenu mainMenu1;
		private MenuItem menuItem1;
		private MenuItem menuItem2;
		private TextBox textBox1;

		public LastComm()
		{
			InitializeComponent();
			textBox1.Text = ceTwit.LastCommString;
		}

		private void menuItem1_Click(object sender, EventArgs e)
		{
			ceTwit.staticVar.Show();
			Close();
		}

		private void menuItem2_Click(object sender, EventArgs e)
		{
			textBox1.Text = ceTwit.LastCommString;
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
			this.textBox1 = new System.Windows.Forms.TextBox();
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
			this.menuItem2.Text = "Refresh";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// textBox1
			// 
			this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox1.Location = new System.Drawing.Point(0, 0);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBox1.Size = new System.Drawing.Size(240, 268);
			this.textBox1.TabIndex = 0;
			// 
			// LastComm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.textBox1);
			this.Menu = this.mainMenu1;
			this.Name = "LastComm";
			this.Text = "LastComm";
			this.ResumeLayout(false);
		}
	}
}
