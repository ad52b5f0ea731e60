/*
 * Lets the user edit row colors, list layout, alert options and five auto-insert texts, starting
 * from the current values in ceTwit's static fields. The constructor copies those fields into the
 * controls, and each color spinner's ValueChanged handler repaints its sample TextBox through the
 * matching set*Color method. Save runs saveUserData, which parses the two numeric inputs, updates
 * the static fields, writes the values under HKEY_CURRENT_USER\ceTwit\Settings, and applies item
 * height to the live list. It then shows ceTwit.staticVar again and closes. Cancel does the same
 * without storing anything.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Drawing;


namespace ceTwit2
{
    public class Appearance : Form
    {
        private System.ComponentModel.IContainer components;
        private MainMenu mainMenu1;
        private MenuItem menuItem1;
        private MenuItem menuItem2;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private Label label3;
        /// <summary>
        /// Each color category has R, G and B spinners limited to 0–255 by InitializeComponent, so
        /// Color.FromArgb in the set*Color methods always gets valid components.
        /// </summary>
        private NumericUpDown replyB;
        private NumericUpDown replyG;
        private NumericUpDown replyR;
        private Label label2;
        private NumericUpDown oddB;
        private NumericUpDown oddG;
        private NumericUpDown oddR;
        private Label label1;
        private NumericUpDown evenB;
        private NumericUpDown evenG;
        private NumericUpDown evenR;
        private Label label4;
        private TextBox replyBox;
        private TextBox oddBox;
        private TextBox evenBox;
        private Label label5;
        /// <summary>
        /// Free text capped at three characters; it is parsed only when saving, so non-numeric
        /// input is caught there and not while typing.
        /// </summary>
        private TextBox listheight;
        private Label label6;
        private NumericUpDown fontSize;
        private CheckBox displayTimestamp;
        private CheckBox showAvatarsCheck;
        private TabPage tabPage3;
        private Button buttonCustomSound;
        private TextBox soundFile;
        private CheckBox sound;
        private CheckBox vibrate;
        private Label label7;
        private TextBox directBox;
        private Label label8;
        private NumericUpDown directB;
        private NumericUpDown directG;
        private NumericUpDown directR;
        private Label label9;
        private Button buttonDefault;
        private TabPage tabPage4;
        private Label label10;
        /// <summary>
        /// The five AutoText boxes map to ceTwit.AutoTextArray slots 1 to 5; slot 0 is not read or
        /// written by this form.
        /// </summary>
        private TextBox AutoText5;
        private TextBox AutoText4;
        private TextBox AutoText3;
        private TextBox AutoText2;
        private TextBox AutoText1;
        private Label label11;

        public Appearance()
        {
            InitializeComponent();
            // The previews are painted from the designer defaults first. The stored values
            // assigned below raise ValueChanged and repaint them, but only for spinners whose
            // value actually changes.
            setEvenColor();
            setOddColor();
            setReplyColor();
            setDirectColor();
            // Item height is read from the live timeline list rather than a stored field.
            listheight.Text = ceTwit.staticVar.timeline2.ItemHeight.ToString();
            fontSize.Value = ceTwit.fontSize;
            showAvatarsCheck.Checked = ceTwit.avatars;
            displayTimestamp.Checked = ceTwit.displayTimestamp;
            // Assigning a NumericUpDown value outside its Minimum–Maximum range throws
            // ArgumentOutOfRangeException. A stored color above 255, or a font size outside 7–12,
            // would therefore stop the form from opening.
            evenR.Value = ceTwit.evenR;
            evenG.Value = ceTwit.evenG;
            evenB.Value = ceTwit.evenB;
            oddR.Value = ceTwit.oddR;
            oddG.Value = ceTwit.oddG;
            oddB.Value = ceTwit.oddB;
            replyR.Value = ceTwit.replyR;
            replyG.Value = ceTwit.replyG;
            replyB.Value = ceTwit.replyB;
            directR.Value = ceTwit.directR;
            directG.Value = ceTwit.directG;
            directB.Value = ceTwit.directB;
            oddBox.Left = 0;
            // Stretches the samples to the form's right edge; directBox keeps its designer width
            // of 240.
            oddBox.Width = this.Right;
            evenBox.Width = this.Right;
            evenBox.Left = 0;
            replyBox.Left = 0;
            replyBox.Width = this.Right;

            sound.Checked = ceTwit.sound;
            vibrate.Checked = ceTwit.vibrate;
            soundFile.Text = ceTwit.soundpath;

            AutoText1.Text = ceTwit.AutoTextArray[1];
            AutoText2.Text = ceTwit.AutoTextArray[2];
            AutoText3.Text = ceTwit.AutoTextArray[3];
            AutoText4.Text = ceTwit.AutoTextArray[4];
            AutoText5.Text = ceTwit.AutoTextArray[5];

        }
        private void saveUserData()
        {
             
            //Save all user data to registry
            
            int fontsizeI = Convert.ToInt32(fontSize.Value);
            int listheightI = Convert.ToInt32(listheight.Text);
            ceTwit.evenR = (int)evenR.Value;
            ceTwit.evenG = (int)evenG.Value;
            ceTwit.evenB = (int)evenB.Value;
            ceTwit.oddR = (int)oddR.Value;
            ceTwit.oddG = (int)oddG.Value;
            ceTwit.oddB = (int)oddB.Value;
            ceTwit.replyR = (int)replyR.Value;
            ceTwit.replyG = (int)replyG.Value;
            ceTwit.replyB = (int)replyB.Value;
            ceTwit.directR = (int)directR.Value;
            ceTwit.directG = (int)directG.Value;
            ceTwit.directB = (int)directB.Value;

            // Colors and sound settings reach the static fields before the registry write. Item
            // height, font size, avatars and timestamp are applied only after the key is closed.
            ceTwit.sound = sound.Checked;
            ceTwit.vibrate = vibrate.Checked;
            ceTwit.soundpath = soundFile.Text;

            Microsoft.Win32.RegistryKey UserNode = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("ceTwit");
            using (RegistryKey nameNode = UserNode.CreateSubKey("Name"))
            using (RegistryKey settingsNode = UserNode.CreateSubKey("Settings"))
            {
                // Each setting is written as its own named value. The integers become DWORD
                // values, and the booleans are stored through their string form.
                settingsNode.SetValue("evenR", (int)evenR.Value);
                settingsNode.SetValue("evenG", (int)evenG.Value);
                settingsNode.SetValue("evenB", (int)evenB.Value);
                settingsNode.SetValue("oddR", (int)oddR.Value);
                settingsNode.SetValue("oddG", (int)oddG.Value);
                settingsNode.SetValue("oddB", (int)oddB.Value);
                settingsNode.SetValue("replyR", (int)replyR.Value);
                settingsNode.SetValue("replyG", (int)replyG.Value);
                settingsNode.SetValue("replyB", (int)replyB.Value);
                settingsNode.SetValue("directR", (int)directR.Value);
                settingsNode.SetValue("directG", (int)directG.Value);
                settingsNode.SetValue("directB", (int)directB.Value);
                settingsNode.SetValue("fontSize", fontsizeI);
                settingsNode.SetValue("Listheight", listheightI);
                settingsNode.SetValue("Avatars", showAvatarsCheck.Checked);
                settingsNode.SetValue("displayTimestamp", displayTimestamp.Checked);
                settingsNode.SetValue("sound", sound.Checked);
                settingsNode.SetValue("vibrate", vibrate.Checked);
                settingsNode.SetValue("soundpath", soundFile.Text);

                settingsNode.SetValue("AutoText1", AutoText1.Text);
                settingsNode.SetValue("AutoText2", AutoText2.Text);
                settingsNode.SetValue("AutoText3", AutoText3.Text);
                settingsNode.SetValue("AutoText4", AutoText4.Text);
                settingsNode.SetValue("AutoText5", AutoText5.Text);
                // Keeps the in-memory auto texts in step with what was just written, so they take
                // effect without reloading from the registry.
                ceTwit.AutoTextArray[1] = AutoText1.Text;
                ceTwit.AutoTextArray[2] = AutoText2.Text;
                ceTwit.AutoTextArray[3] = AutoText3.Text;
                ceTwit.AutoTextArray[4] = AutoText4.Text;
                ceTwit.AutoTextArray[5] = AutoText5.Text;        

            }
            UserNode.Close();
            // Resizes the rows of the running timeline list at once. The next time this form
            // opens, its constructor reads this height back.
            ceTwit.staticVar.timeline2.ItemHeight = listheightI;
            ceTwit.fontSize = fontsizeI;
            ceTwit.avatars = showAvatarsCheck.Checked;
            ceTwit.displayTimestamp = displayTimestamp.Checked;
        }

        private void setEvenColor()
        {
            // FromArgb with three arguments gives an opaque color; for example 215,215,215 paints
            // the even sample light gray.
            evenBox.BackColor = Color.FromArgb((int)evenR.Value, (int)evenG.Value, (int)evenB.Value);

        }
        private void setOddColor()
        {
            oddBox.BackColor = Color.FromArgb((int)oddR.Value, (int)oddG.Value, (int)oddB.Value);

        }
        private void setReplyColor()
        {
            replyBox.BackColor = Color.FromArgb((int)replyR.Value, (int)replyG.Value, (int)replyB.Value);
        }

        private void setDirectColor()
        {
            directBox.BackColor = Color.FromArgb((int)directR.Value, (int)directG.Value, (int)directB.Value);
        }
        private void menuItem1_Click(object sender, EventArgs e)
        {
            // Shows the main form again and closes without calling saveUserData, so spinner,
            // checkbox and text edits are dropped. None of them were written anywhere before this
            // point.
            ceTwit.staticVar.Show();
            Close();
        }

        private void menuItem2_Click(object sender, EventArgs e)
        {
            // Item height text that is not a number saves nothing, and this form stays open.
            try
            {
                saveUserData();
            }
            catch (FormatException)
            {
                return;
            }
            ceTwit.staticVar.Show();
            
            Close();
        }

        #region RGB Event Handlers
        private void label6_ParentChanged(object sender, EventArgs e)
        {

        }

        private void evenR_ValueChanged_1(object sender, EventArgs e)
        {
            setEvenColor();
        }

        private void evenG_ValueChanged(object sender, EventArgs e)
        {
            setEvenColor();
        }

        private void evenB_ValueChanged(object sender, EventArgs e)
        {
            setEvenColor();
        }

        private void oddR_ValueChanged(object sender, EventArgs e)
        {
            setOddColor();
        }

        private void oddG_ValueChanged(object sender, EventArgs e)
        {
            setOddColor();
        }

        private void oddB_ValueChanged(object sender, EventArgs e)
        {
            setOddColor();
        }

        private void replyR_ValueChanged(object sender, EventArgs e)
        {
            setReplyColor();
        }

        private void replyG_ValueChanged(object sender, EventArgs e)
        {
            setReplyColor();
        }

        private void replyB_ValueChanged(object sender, EventArgs e)
        {
            setReplyColor(); 
        }




        #endregion

        private void buttonCustomSound_Click(object sender, EventArgs e)
        {
            MobilePractices.OpenFileDialogEx.OpenFileDialogEx OpenFileDialog1 = new MobilePractices.OpenFileDialogEx.OpenFileDialogEx();
            // The chosen path replaces soundFile's text only when the dialog returns OK. It
            // reaches ceTwit.soundpath and the registry only on Save.
            OpenFileDialog1.Filter = "*.wav";
            DialogResult dialogResult = OpenFileDialog1.ShowDialog();
            if (dialogResult == DialogResult.OK)
            {
                soundFile.Text = OpenFileDialog1.FileName;
            }
        }

        private void tabPage1_Click(object sender, EventArgs e)
        {

        }

        private void directR_ValueChanged(object sender, EventArgs e)
        {
            setDirectColor();
        }

        private void directG_ValueChanged(object sender, EventArgs e)
        {
            setDirectColor();
        }

        private void directB_ValueChanged(object sender, EventArgs e)
        {
            setDirectColor();
        }

        private void buttonDefault_Click(object sender, EventArgs e)
        {
            //Set defaults
            evenR.Value = 215;
            evenG.Value = 215;
            evenB.Value = 215;
            oddR.Value = 185;
            oddG.Value = 185;
            oddB.Value = 185;
            replyR.Value = 195;
            replyG.Value = 255;
            replyB.Value = 195;
            directR.Value = 245;
            directG.Value = 210;
            directB.Value = 175;
        }

        private void Appearance_KeyDown(object sender, KeyEventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only when non-null. The base Form then releases the controls
            // it owns.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls on four tab pages inside a 240×268 client area. It sets the spinner
        /// limits, 0–255 for colors and 7–12 for font size, that bound every saved value, and it
        /// wires every event handler used above. AutoScaleMode.Dpi scales this layout on higher-DPI
        /// screens.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.buttonDefault = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.directB = new System.Windows.Forms.NumericUpDown();
            this.directG = new System.Windows.Forms.NumericUpDown();
            this.directR = new System.Windows.Forms.NumericUpDown();
            this.directBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.replyB = new System.Windows.Forms.NumericUpDown();
            this.replyG = new System.Windows.Forms.NumericUpDown();
            this.replyR = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.oddB = new System.Windows.Forms.NumericUpDown();
            this.oddG = new System.Windows.Forms.NumericUpDown();
            this.oddR = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.evenB = new System.Windows.Forms.NumericUpDown();
            this.evenG = new System.Windows.Forms.NumericUpDown();
            this.evenR = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.replyBox = new System.Windows.Forms.TextBox();
            this.oddBox = new System.Windows.Forms.TextBox();
            this.evenBox = new System.Windows.Forms.TextBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.displayTimestamp = new System.Windows.Forms.CheckBox();
            this.showAvatarsCheck = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.fontSize = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.listheight = new System.Windows.Forms.TextBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.label9 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.buttonCustomSound = new System.Windows.Forms.Button();
            this.soundFile = new System.Windows.Forms.TextBox();
            this.sound = new System.Windows.Forms.CheckBox();
            this.vibrate = new System.Windows.Forms.CheckBox();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.label10 = new System.Windows.Forms.Label();
            this.AutoText5 = new System.Windows.Forms.TextBox();
            this.AutoText4 = new System.Windows.Forms.TextBox();
            this.AutoText3 = new System.Windows.Forms.TextBox();
            this.AutoText2 = new System.Windows.Forms.TextBox();
            this.AutoText1 = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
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
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(240, 268);
            this.tabControl1.TabIndex = 23;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.buttonDefault);
            this.tabPage1.Controls.Add(this.label8);
            this.tabPage1.Controls.Add(this.directB);
            this.tabPage1.Controls.Add(this.directG);
            this.tabPage1.Controls.Add(this.directR);
            this.tabPage1.Controls.Add(this.directBox);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.replyB);
            this.tabPage1.Controls.Add(this.replyG);
            this.tabPage1.Controls.Add(this.replyR);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.oddB);
            this.tabPage1.Controls.Add(this.oddG);
            this.tabPage1.Controls.Add(this.oddR);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.evenB);
            this.tabPage1.Controls.Add(this.evenG);
            this.tabPage1.Controls.Add(this.evenR);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.replyBox);
            this.tabPage1.Controls.Add(this.oddBox);
            this.tabPage1.Controls.Add(this.evenBox);
            this.tabPage1.Location = new System.Drawing.Point(0, 0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(240, 245);
            this.tabPage1.Text = "Color";
            this.tabPage1.Click += new System.EventHandler(this.tabPage1_Click);
            // 
            // buttonDefault
            // 
            this.buttonDefault.Location = new System.Drawing.Point(161, 106);
            this.buttonDefault.Name = "buttonDefault";
            this.buttonDefault.Size = new System.Drawing.Size(72, 20);
            this.buttonDefault.TabIndex = 39;
            this.buttonDefault.Text = "Default";
            this.buttonDefault.Click += new System.EventHandler(this.buttonDefault_Click);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(5, 209);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(39, 20);
            this.label8.Text = "Direct";
            // 
            // directB
            // 
            this.directB.Location = new System.Drawing.Point(178, 209);
            this.directB.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.directB.Name = "directB";
            this.directB.Size = new System.Drawing.Size(58, 22);
            this.directB.TabIndex = 34;
            this.directB.Value = new decimal(new int[] {
            36,
            0,
            0,
            0});
            this.directB.ValueChanged += new System.EventHandler(this.directB_ValueChanged);
            // 
            // directG
            // 
            this.directG.Location = new System.Drawing.Point(114, 209);
            this.directG.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.directG.Name = "directG";
            this.directG.Size = new System.Drawing.Size(58, 22);
            this.directG.TabIndex = 33;
            this.directG.Value = new decimal(new int[] {
            202,
            0,
            0,
            0});
            this.directG.ValueChanged += new System.EventHandler(this.directG_ValueChanged);
            // 
            // directR
            // 
            this.directR.Location = new System.Drawing.Point(50, 209);
            this.directR.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.directR.Name = "directR";
            this.directR.Size = new System.Drawing.Size(58, 22);
            this.directR.TabIndex = 32;
            this.directR.Value = new decimal(new int[] {
            158,
            0,
            0,
            0});
            this.directR.ValueChanged += new System.EventHandler(this.directR_ValueChanged);
            // 
            // directBox
            // 
            this.directBox.Location = new System.Drawing.Point(0, 76);
            this.directBox.Multiline = true;
            this.directBox.Name = "directBox";
            this.directBox.Size = new System.Drawing.Size(240, 24);
            this.directBox.TabIndex = 30;
            this.directBox.Text = "Sample Direct Tweet color";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(5, 184);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(39, 20);
            this.label3.Text = "Reply";
            // 
            // replyB
            // 
            this.replyB.Location = new System.Drawing.Point(178, 184);
            this.replyB.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.replyB.Name = "replyB";
            this.replyB.Size = new System.Drawing.Size(58, 22);
            this.replyB.TabIndex = 26;
            this.replyB.Value = new decimal(new int[] {
            36,
            0,
            0,
            0});
            this.replyB.ValueChanged += new System.EventHandler(this.replyB_ValueChanged);
            // 
            // replyG
            // 
            this.replyG.Location = new System.Drawing.Point(114, 184);
            this.replyG.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.replyG.Name = "replyG";
            this.replyG.Size = new System.Drawing.Size(58, 22);
            this.replyG.TabIndex = 25;
            this.replyG.Value = new decimal(new int[] {
            202,
            0,
            0,
            0});
            this.replyG.ValueChanged += new System.EventHandler(this.replyG_ValueChanged);
            // 
            // replyR
            // 
            this.replyR.Location = new System.Drawing.Point(50, 184);
            this.replyR.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.replyR.Name = "replyR";
            this.replyR.Size = new System.Drawing.Size(58, 22);
            this.replyR.TabIndex = 24;
            this.replyR.Value = new decimal(new int[] {
            158,
            0,
            0,
            0});
            this.replyR.ValueChanged += new System.EventHandler(this.replyR_ValueChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(5, 160);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(39, 20);
            this.label2.Text = "Odd";
            // 
            // oddB
            // 
            this.oddB.Location = new System.Drawing.Point(178, 160);
            this.oddB.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.oddB.Name = "oddB";
            this.oddB.Size = new System.Drawing.Size(58, 22);
            this.oddB.TabIndex = 22;
            this.oddB.Value = new decimal(new int[] {
            195,
            0,
            0,
            0});
            this.oddB.ValueChanged += new System.EventHandler(this.oddB_ValueChanged);
            // 
            // oddG
            // 
            this.oddG.Location = new System.Drawing.Point(114, 160);
            this.oddG.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.oddG.Name = "oddG";
            this.oddG.Size = new System.Drawing.Size(58, 22);
            this.oddG.TabIndex = 21;
            this.oddG.Value = new decimal(new int[] {
            195,
            0,
            0,
            0});
            this.oddG.ValueChanged += new System.EventHandler(this.oddG_ValueChanged);
            // 
            // oddR
            // 
            this.oddR.Location = new System.Drawing.Point(50, 160);
            this.oddR.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.oddR.Name = "oddR";
            this.oddR.Size = new System.Drawing.Size(58, 22);
            this.oddR.TabIndex = 20;
            this.oddR.Value = new decimal(new int[] {
            195,
            0,
            0,
            0});
            this.oddR.ValueChanged += new System.EventHandler(this.oddR_ValueChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(5, 134);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(39, 20);
            this.label1.Text = "Even";
            // 
            // evenB
            // 
            this.evenB.Location = new System.Drawing.Point(178, 134);
            this.evenB.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.evenB.Name = "evenB";
            this.evenB.Size = new System.Drawing.Size(58, 22);
            this.evenB.TabIndex = 19;
            this.evenB.Value = new decimal(new int[] {
            154,
            0,
            0,
            0});
            this.evenB.ValueChanged += new System.EventHandler(this.evenB_ValueChanged);
            // 
            // evenG
            // 
            this.evenG.Location = new System.Drawing.Point(114, 134);
            this.evenG.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.evenG.Name = "evenG";
            this.evenG.Size = new System.Drawing.Size(58, 22);
            this.evenG.TabIndex = 18;
            this.evenG.Value = new decimal(new int[] {
            237,
            0,
            0,
            0});
            this.evenG.ValueChanged += new System.EventHandler(this.evenG_ValueChanged);
            // 
            // evenR
            // 
            this.evenR.Location = new System.Drawing.Point(50, 134);
            this.evenR.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.evenR.Name = "evenR";
            this.evenR.Size = new System.Drawing.Size(58, 22);
            this.evenR.TabIndex = 17;
            this.evenR.Value = new decimal(new int[] {
            215,
            0,
            0,
            0});
            this.evenR.ValueChanged += new System.EventHandler(this.evenR_ValueChanged_1);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(1, 109);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(167, 17);
            this.label4.Text = "Select custom RGB colors";
            // 
            // replyBox
            // 
            this.replyBox.Location = new System.Drawing.Point(0, 48);
            this.replyBox.Multiline = true;
            this.replyBox.Name = "replyBox";
            this.replyBox.Size = new System.Drawing.Size(240, 28);
            this.replyBox.TabIndex = 8;
            this.replyBox.Text = "Sample Reply Tweet color";
            // 
            // oddBox
            // 
            this.oddBox.Location = new System.Drawing.Point(0, 24);
            this.oddBox.Multiline = true;
            this.oddBox.Name = "oddBox";
            this.oddBox.Size = new System.Drawing.Size(240, 24);
            this.oddBox.TabIndex = 9;
            this.oddBox.Text = "Sample Odd Tweet color";
            // 
            // evenBox
            // 
            this.evenBox.Location = new System.Drawing.Point(0, 0);
            this.evenBox.Multiline = true;
            this.evenBox.Name = "evenBox";
            this.evenBox.Size = new System.Drawing.Size(240, 24);
            this.evenBox.TabIndex = 7;
            this.evenBox.Text = "Sample Even Tweet color";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.label11);
            this.tabPage2.Controls.Add(this.displayTimestamp);
            this.tabPage2.Controls.Add(this.showAvatarsCheck);
            this.tabPage2.Controls.Add(this.label6);
            this.tabPage2.Controls.Add(this.fontSize);
            this.tabPage2.Controls.Add(this.label5);
            this.tabPage2.Controls.Add(this.listheight);
            this.tabPage2.Location = new System.Drawing.Point(0, 0);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(240, 245);
            this.tabPage2.Text = "Layout";
            // 
            // displayTimestamp
            // 
            this.displayTimestamp.Location = new System.Drawing.Point(27, 170);
            this.displayTimestamp.Name = "displayTimestamp";
            this.displayTimestamp.Size = new System.Drawing.Size(124, 18);
            this.displayTimestamp.TabIndex = 46;
            this.displayTimestamp.Text = "Timestamp?";
            // 
            // showAvatarsCheck
            // 
            this.showAvatarsCheck.Location = new System.Drawing.Point(27, 140);
            this.showAvatarsCheck.Name = "showAvatarsCheck";
            this.showAvatarsCheck.Size = new System.Drawing.Size(108, 24);
            this.showAvatarsCheck.TabIndex = 45;
            this.showAvatarsCheck.Text = "Avatars?";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(86, 102);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(120, 19);
            this.label6.Text = "Font Size (default 8)";
            this.label6.ParentChanged += new System.EventHandler(this.label6_ParentChanged);
            // 
            // fontSize
            // 
            this.fontSize.Location = new System.Drawing.Point(17, 98);
            this.fontSize.Maximum = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.fontSize.Minimum = new decimal(new int[] {
            7,
            0,
            0,
            0});
            this.fontSize.Name = "fontSize";
            this.fontSize.Size = new System.Drawing.Size(52, 22);
            this.fontSize.TabIndex = 43;
            this.fontSize.Value = new decimal(new int[] {
            8,
            0,
            0,
            0});
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(62, 10);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(144, 21);
            this.label5.Text = "Item height (default: 53)";
            // 
            // listheight
            // 
            this.listheight.Location = new System.Drawing.Point(25, 10);
            this.listheight.MaxLength = 3;
            this.listheight.Name = "listheight";
            this.listheight.Size = new System.Drawing.Size(31, 21);
            this.listheight.TabIndex = 20;
            this.listheight.Text = "50";
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.label9);
            this.tabPage3.Controls.Add(this.label7);
            this.tabPage3.Controls.Add(this.buttonCustomSound);
            this.tabPage3.Controls.Add(this.soundFile);
            this.tabPage3.Controls.Add(this.sound);
            this.tabPage3.Controls.Add(this.vibrate);
            this.tabPage3.Location = new System.Drawing.Point(0, 0);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(232, 242);
            this.tabPage3.Text = "Notification";
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label9.Location = new System.Drawing.Point(7, 173);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(226, 50);
            this.label9.Text = "* restart ceTwit after custom sound selection\r\n* Vibrate will remain in sleep mod" +
                "e\r\n* Sound will wake screen up to enable audio";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(15, 10);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(204, 25);
            this.label7.Text = "Alert on new tweets";
            // 
            // buttonCustomSound
            // 
            this.buttonCustomSound.Location = new System.Drawing.Point(114, 134);
            this.buttonCustomSound.Name = "buttonCustomSound";
            this.buttonCustomSound.Size = new System.Drawing.Size(104, 21);
            this.buttonCustomSound.TabIndex = 3;
            this.buttonCustomSound.Text = "Custom Sound";
            this.buttonCustomSound.Click += new System.EventHandler(this.buttonCustomSound_Click);
            // 
            // soundFile
            // 
            this.soundFile.Location = new System.Drawing.Point(20, 79);
            this.soundFile.Multiline = true;
            this.soundFile.Name = "soundFile";
            this.soundFile.Size = new System.Drawing.Size(199, 49);
            this.soundFile.TabIndex = 2;
            // 
            // sound
            // 
            this.sound.Location = new System.Drawing.Point(114, 38);
            this.sound.Name = "sound";
            this.sound.Size = new System.Drawing.Size(81, 23);
            this.sound.TabIndex = 1;
            this.sound.Text = "Sound";
            // 
            // vibrate
            // 
            this.vibrate.Location = new System.Drawing.Point(20, 38);
            this.vibrate.Name = "vibrate";
            this.vibrate.Size = new System.Drawing.Size(80, 23);
            this.vibrate.TabIndex = 0;
            this.vibrate.Text = "Vibrate";
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.label10);
            this.tabPage4.Controls.Add(this.AutoText5);
            this.tabPage4.Controls.Add(this.AutoText4);
            this.tabPage4.Controls.Add(this.AutoText3);
            this.tabPage4.Controls.Add(this.AutoText2);
            this.tabPage4.Controls.Add(this.AutoText1);
            this.tabPage4.Location = new System.Drawing.Point(0, 0);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(232, 242);
            this.tabPage4.Text = "AutoText";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(7, 3);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(217, 26);
            this.label10.Text = "Edit Auto insert text for status updates";
            // 
            // AutoText5
            // 
            this.AutoText5.Location = new System.Drawing.Point(7, 136);
            this.AutoText5.Name = "AutoText5";
            this.AutoText5.Size = new System.Drawing.Size(222, 21);
            this.AutoText5.TabIndex = 4;
            this.AutoText5.Text = "Auto Text 5";
            // 
            // AutoText4
            // 
            this.AutoText4.Location = new System.Drawing.Point(7, 110);
            this.AutoText4.Name = "AutoText4";
            this.AutoText4.Size = new System.Drawing.Size(222, 21);
            this.AutoText4.TabIndex = 3;
            this.AutoText4.Text = "Auto Text 4";
            // 
            // AutoText3
            // 
            this.AutoText3.Location = new System.Drawing.Point(7, 84);
            this.AutoText3.Name = "AutoText3";
            this.AutoText3.Size = new System.Drawing.Size(222, 21);
            this.AutoText3.TabIndex = 2;
            this.AutoText3.Text = "Auto Text 3";
            // 
            // AutoText2
            // 
            this.AutoText2.Location = new System.Drawing.Point(8, 58);
            this.AutoText2.Name = "AutoText2";
            this.AutoText2.Size = new System.Drawing.Size(222, 21);
            this.AutoText2.TabIndex = 1;
            this.AutoText2.Text = "Auto Text 2";
            // 
            // AutoText1
            // 
            this.AutoText1.Location = new System.Drawing.Point(7, 32);
            this.AutoText1.Name = "AutoText1";
            this.AutoText1.Size = new System.Drawing.Size(222, 21);
            this.AutoText1.TabIndex = 0;
            this.AutoText1.Text = "Auto Text 1";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(27, 34);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(193, 48);
            this.label11.Text = "will double after save on VGA devices due to DPI, recommended value 67";
            // 
            // Appearance
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.tabControl1);
            this.KeyPreview = true;
            this.Menu = this.mainMenu1;
            this.Name = "Appearance";
            this.Text = "Appearance";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Appearance_KeyDown);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
