/*
 * A Windows Forms tabbed screen that drives a high-frequency RFID reader through static HFReader
 * calls. It powers the reader on and off, switches the RF field and the protocol mode, scans for
 * tags, and reads or writes single blocks on ISO 14443A and ISO 15693 tags. The Enabled state of
 * the PowerOn button is the only record of whether the reader is connected, and most handlers stop
 * while it is enabled. Picking a 15693 UID fetches tag information and sets selectUID and
 * ISO15693TagBlockSize, which the 15693 read and write handlers depend on. The 14443A read and
 * write handlers look at the length of the UID text left by GetTagID to decide whether to
 * authenticate.
 */
using Ixvenor.RFID;
using System;
using System.Windows.Forms;


namespace HFReaderCS
{
	/// <summary>
	/// The form owns every control and all reader state. Reader calls are made from event handlers
	/// and from a Windows Forms timer, so they all run on the UI thread.
	/// </summary>
	public class MainFrm : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Button btnDisconnect;

		/// <summary>
		/// Enabled means "not powered on". Every guarded handler tests this button rather than
		/// keeping a separate connection flag.
		/// </summary>
		private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.Button btnCloseRF;

		private System.Windows.Forms.Button btnOpenRF;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageReader;
        private System.Windows.Forms.TabPage tabPage14443ARW;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox textBox14443AKey;
        private System.Windows.Forms.TextBox textBox14443AWriteData;
        private System.Windows.Forms.Button btn14443AWrite;
        private System.Windows.Forms.Button btn14443ARead;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox textBox14443ABlockNum;
        private System.Windows.Forms.TextBox textBox14443ASector;
        private System.Windows.Forms.TextBox textBox14443AUID;
        private System.Windows.Forms.Button btn14443AGetTag;
        private System.Windows.Forms.TextBox textBox14443ADataReaded;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.RadioButton rdbtn14443AUseKeyB;
        private System.Windows.Forms.RadioButton rdbtn14443AUseKeyA;
        /// <summary>
        /// Polls for tags every 200 ms while the scan key is held on the 14443A Read or 15693 Read
        /// tab. It is switched off on key release or on any tab change.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TabPage tabPage14443ARead;
        private System.Windows.Forms.ListBox listBox14443A;
        private System.Windows.Forms.TabPage tabPage15693Read;
        private System.Windows.Forms.TabPage tabPage15693RW;
        private System.Windows.Forms.ListBox listBoxUIDList;
        private System.Windows.Forms.ComboBox comboBox15693BlockSize;
        private System.Windows.Forms.ComboBox comboBox15693TagType;
        private System.Windows.Forms.TextBox textBox15693MaxBlock;
        private System.Windows.Forms.TextBox textBox15693DataReaded;
        private System.Windows.Forms.TextBox textBox15693Data;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox textBox15693BlockNumber;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBox15693UIDList;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btn15693Write;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button btn15693Read;
        private System.Windows.Forms.Label label5;		
        /// <summary>
        /// Switches the reader to 15693 mode. Unlike OpenRF and CloseRF, its handler does not check
        /// the connection first.
        /// </summary>
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;

		private System.ComponentModel.IContainer components;
        /// <summary>
        /// The selected index picks how btnConnect_Click powers on the reader. Text typed in that
        /// matches no item leaves the index at -1, so no power-on call is made.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label6;

		public MainFrm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The form starts in the disconnected state, so only PowerOn can be pressed.
			btnConnect.Enabled = true;
			btnDisconnect.Enabled = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing )
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageReader = new System.Windows.Forms.TabPage();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.btnCloseRF = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.btnOpenRF = new System.Windows.Forms.Button();
            this.btnDisconnect = new System.Windows.Forms.Button();
            this.btnConnect = new System.Windows.Forms.Button();
            this.tabPage14443ARead = new System.Windows.Forms.TabPage();
            this.listBox14443A = new System.Windows.Forms.ListBox();
            this.tabPage14443ARW = new System.Windows.Forms.TabPage();
            this.label15 = new System.Windows.Forms.Label();
            this.textBox14443ABlockNum = new System.Windows.Forms.TextBox();
            this.textBox14443ASector = new System.Windows.Forms.TextBox();
            this.textBox14443AUID = new System.Windows.Forms.TextBox();
            this.btn14443AWrite = new System.Windows.Forms.Button();
            this.btn14443AGetTag = new System.Windows.Forms.Button();
            this.btn14443ARead = new System.Windows.Forms.Button();
            this.textBox14443ADataReaded = new System.Windows.Forms.TextBox();
            this.textBox14443AWriteData = new System.Windows.Forms.TextBox();
            this.textBox14443AKey = new System.Windows.Forms.TextBox();
            this.rdbtn14443AUseKeyB = new System.Windows.Forms.RadioButton();
            this.label12 = new System.Windows.Forms.Label();
            this.rdbtn14443AUseKeyA = new System.Windows.Forms.RadioButton();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.tabPage15693Read = new System.Windows.Forms.TabPage();
            this.listBoxUIDList = new System.Windows.Forms.ListBox();
            this.tabPage15693RW = new System.Windows.Forms.TabPage();
            this.comboBox15693BlockSize = new System.Windows.Forms.ComboBox();
            this.comboBox15693TagType = new System.Windows.Forms.ComboBox();
            this.textBox15693MaxBlock = new System.Windows.Forms.TextBox();
            this.textBox15693DataReaded = new System.Windows.Forms.TextBox();
            this.textBox15693Data = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.textBox15693BlockNumber = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBox15693UIDList = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btn15693Write = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.btn15693Read = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer();
            this.tabControl1.SuspendLayout();
            this.tabPageReader.SuspendLayout();
            this.tabPage14443ARead.SuspendLayout();
            this.tabPage14443ARW.SuspendLayout();
            this.tabPage15693Read.SuspendLayout();
            this.tabPage15693RW.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageReader);
            this.tabControl1.Controls.Add(this.tabPage14443ARead);
            this.tabControl1.Controls.Add(this.tabPage14443ARW);
            this.tabControl1.Controls.Add(this.tabPage15693Read);
            this.tabControl1.Controls.Add(this.tabPage15693RW);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(238, 290);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPageReader
            // 
            this.tabPageReader.Controls.Add(this.comboBox1);
            this.tabPageReader.Controls.Add(this.label6);
            this.tabPageReader.Controls.Add(this.button2);
            this.tabPageReader.Controls.Add(this.btnCloseRF);
            this.tabPageReader.Controls.Add(this.button1);
            this.tabPageReader.Controls.Add(this.btnOpenRF);
            this.tabPageReader.Controls.Add(this.btnDisconnect);
            this.tabPageReader.Controls.Add(this.btnConnect);
            this.tabPageReader.Location = new System.Drawing.Point(4, 25);
            this.tabPageReader.Name = "tabPageReader";
            this.tabPageReader.Size = new System.Drawing.Size(230, 261);
            this.tabPageReader.Text = "General";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.comboBox1.Items.Add("Auto");
            this.comboBox1.Items.Add("USB");
            this.comboBox1.Items.Add("COM1");
            this.comboBox1.Items.Add("COM7");
            this.comboBox1.Location = new System.Drawing.Point(115, 17);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(100, 23);
            this.comboBox1.TabIndex = 2;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(15, 17);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(100, 20);
            this.label6.Text = "Port";
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(129, 179);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(86, 38);
            this.button2.TabIndex = 0;
            this.button2.Text = "ISO15693";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // btnCloseRF
            // 
            this.btnCloseRF.Location = new System.Drawing.Point(129, 122);
            this.btnCloseRF.Name = "btnCloseRF";
            this.btnCloseRF.Size = new System.Drawing.Size(86, 38);
            this.btnCloseRF.TabIndex = 0;
            this.btnCloseRF.Text = "CloseRF";
            this.btnCloseRF.Click += new System.EventHandler(this.btnCloseRF_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(15, 179);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(83, 38);
            this.button1.TabIndex = 0;
            this.button1.Text = "ISO14443A";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnOpenRF
            // 
            this.btnOpenRF.Location = new System.Drawing.Point(15, 122);
            this.btnOpenRF.Name = "btnOpenRF";
            this.btnOpenRF.Size = new System.Drawing.Size(83, 38);
            this.btnOpenRF.TabIndex = 0;
            this.btnOpenRF.Text = "OpenRF";
            this.btnOpenRF.Click += new System.EventHandler(this.btnOpenRF_Click);
            // 
            // btnDisconnect
            // 
            this.btnDisconnect.Location = new System.Drawing.Point(129, 57);
            this.btnDisconnect.Name = "btnDisconnect";
            this.btnDisconnect.Size = new System.Drawing.Size(86, 38);
            this.btnDisconnect.TabIndex = 0;
            this.btnDisconnect.Text = "PowerOff";
            this.btnDisconnect.Click += new System.EventHandler(this.btnDisconnect_Click);
            // 
            // btnConnect
            // 
            this.btnConnect.Location = new System.Drawing.Point(15, 57);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(83, 38);
            this.btnConnect.TabIndex = 0;
            this.btnConnect.Text = "PowerOn";
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // tabPage14443ARead
            // 
            this.tabPage14443ARead.Controls.Add(this.listBox14443A);
            this.tabPage14443ARead.Location = new System.Drawing.Point(4, 25);
            this.tabPage14443ARead.Name = "tabPage14443ARead";
            this.tabPage14443ARead.Size = new System.Drawing.Size(230, 261);
            this.tabPage14443ARead.Text = "14443A Read";
            // 
            // listBox14443A
            // 
            this.listBox14443A.Location = new System.Drawing.Point(16, 13);
            this.listBox14443A.Name = "listBox14443A";
            this.listBox14443A.Size = new System.Drawing.Size(195, 210);
            this.listBox14443A.TabIndex = 0;
            // 
            // tabPage14443ARW
            // 
            this.tabPage14443ARW.Controls.Add(this.label15);
            this.tabPage14443ARW.Controls.Add(this.textBox14443ABlockNum);
            this.tabPage14443ARW.Controls.Add(this.textBox14443ASector);
            this.tabPage14443ARW.Controls.Add(this.textBox14443AUID);
            this.tabPage14443ARW.Controls.Add(this.btn14443AWrite);
            this.tabPage14443ARW.Controls.Add(this.btn14443AGetTag);
            this.tabPage14443ARW.Controls.Add(this.btn14443ARead);
            this.tabPage14443ARW.Controls.Add(this.textBox14443ADataReaded);
            this.tabPage14443ARW.Controls.Add(this.textBox14443AWriteData);
            this.tabPage14443ARW.Controls.Add(this.textBox14443AKey);
            this.tabPage14443ARW.Controls.Add(this.rdbtn14443AUseKeyB);
            this.tabPage14443ARW.Controls.Add(this.label12);
            this.tabPage14443ARW.Controls.Add(this.rdbtn14443AUseKeyA);
            this.tabPage14443ARW.Controls.Add(this.label10);
            this.tabPage14443ARW.Controls.Add(this.label9);
            this.tabPage14443ARW.Controls.Add(this.label11);
            this.tabPage14443ARW.Controls.Add(this.label8);
            this.tabPage14443ARW.Location = new System.Drawing.Point(4, 25);
            this.tabPage14443ARW.Name = "tabPage14443ARW";
            this.tabPage14443ARW.Size = new System.Drawing.Size(230, 261);
            this.tabPage14443ARW.Text = "14443A R/W";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(127, 88);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(101, 16);
            this.label15.Text = "Inputed 0 bytes";
            // 
            // textBox14443ABlockNum
            // 
            this.textBox14443ABlockNum.Location = new System.Drawing.Point(94, 62);
            this.textBox14443ABlockNum.MaxLength = 2;
            this.textBox14443ABlockNum.Name = "textBox14443ABlockNum";
            this.textBox14443ABlockNum.Size = new System.Drawing.Size(125, 23);
            this.textBox14443ABlockNum.TabIndex = 8;
            this.textBox14443ABlockNum.Text = "0";
            // 
            // textBox14443ASector
            // 
            this.textBox14443ASector.Location = new System.Drawing.Point(63, 37);
            this.textBox14443ASector.MaxLength = 2;
            this.textBox14443ASector.Name = "textBox14443ASector";
            this.textBox14443ASector.Size = new System.Drawing.Size(156, 23);
            this.textBox14443ASector.TabIndex = 8;
            this.textBox14443ASector.Text = "0";
            // 
            // textBox14443AUID
            // 
            this.textBox14443AUID.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.textBox14443AUID.Location = new System.Drawing.Point(40, 12);
            this.textBox14443AUID.MaxLength = 12;
            this.textBox14443AUID.Name = "textBox14443AUID";
            this.textBox14443AUID.Size = new System.Drawing.Size(93, 19);
            this.textBox14443AUID.TabIndex = 8;
            // 
            // btn14443AWrite
            // 
            this.btn14443AWrite.Location = new System.Drawing.Point(124, 160);
            this.btn14443AWrite.Name = "btn14443AWrite";
            this.btn14443AWrite.Size = new System.Drawing.Size(95, 20);
            this.btn14443AWrite.TabIndex = 6;
            this.btn14443AWrite.Text = "Write";
            this.btn14443AWrite.Click += new System.EventHandler(this.btn14443AWrite_Click);
            // 
            // btn14443AGetTag
            // 
            this.btn14443AGetTag.Location = new System.Drawing.Point(142, 11);
            this.btn14443AGetTag.Name = "btn14443AGetTag";
            this.btn14443AGetTag.Size = new System.Drawing.Size(77, 20);
            this.btn14443AGetTag.TabIndex = 6;
            this.btn14443AGetTag.Text = "Get Tag";
            this.btn14443AGetTag.Click += new System.EventHandler(this.btn14443AGetTag_Click);
            // 
            // btn14443ARead
            // 
            this.btn14443ARead.Location = new System.Drawing.Point(14, 160);
            this.btn14443ARead.Name = "btn14443ARead";
            this.btn14443ARead.Size = new System.Drawing.Size(88, 20);
            this.btn14443ARead.TabIndex = 6;
            this.btn14443ARead.Tag = "";
            this.btn14443ARead.Text = "Read";
            this.btn14443ARead.Click += new System.EventHandler(this.btn14443ARead_Click);
            // 
            // textBox14443ADataReaded
            // 
            this.textBox14443ADataReaded.BackColor = System.Drawing.SystemColors.Control;
            this.textBox14443ADataReaded.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.textBox14443ADataReaded.Location = new System.Drawing.Point(8, 206);
            this.textBox14443ADataReaded.MaxLength = 12;
            this.textBox14443ADataReaded.Name = "textBox14443ADataReaded";
            this.textBox14443ADataReaded.ReadOnly = true;
            this.textBox14443ADataReaded.Size = new System.Drawing.Size(211, 19);
            this.textBox14443ADataReaded.TabIndex = 5;
            // 
            // textBox14443AWriteData
            // 
            this.textBox14443AWriteData.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.textBox14443AWriteData.Location = new System.Drawing.Point(8, 107);
            this.textBox14443AWriteData.MaxLength = 32;
            this.textBox14443AWriteData.Name = "textBox14443AWriteData";
            this.textBox14443AWriteData.Size = new System.Drawing.Size(195, 19);
            this.textBox14443AWriteData.TabIndex = 5;
            this.textBox14443AWriteData.GotFocus += new System.EventHandler(this.textBox14443AWriteData_GotFocus);
            this.textBox14443AWriteData.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox14443AWriteData_KeyPress);
            // 
            // textBox14443AKey
            // 
            this.textBox14443AKey.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.textBox14443AKey.Location = new System.Drawing.Point(124, 133);
            this.textBox14443AKey.MaxLength = 12;
            this.textBox14443AKey.Name = "textBox14443AKey";
            this.textBox14443AKey.Size = new System.Drawing.Size(95, 19);
            this.textBox14443AKey.TabIndex = 5;
            this.textBox14443AKey.Text = "FFFFFFFFFFFF";
            // 
            // rdbtn14443AUseKeyB
            // 
            this.rdbtn14443AUseKeyB.Location = new System.Drawing.Point(68, 134);
            this.rdbtn14443AUseKeyB.Name = "rdbtn14443AUseKeyB";
            this.rdbtn14443AUseKeyB.Size = new System.Drawing.Size(58, 20);
            this.rdbtn14443AUseKeyB.TabIndex = 4;
            this.rdbtn14443AUseKeyB.TabStop = false;
            this.rdbtn14443AUseKeyB.Text = "Key B";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(8, 184);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(110, 20);
            this.label12.Text = "Tag Data(Hex):";
            // 
            // rdbtn14443AUseKeyA
            // 
            this.rdbtn14443AUseKeyA.Checked = true;
            this.rdbtn14443AUseKeyA.Location = new System.Drawing.Point(8, 134);
            this.rdbtn14443AUseKeyA.Name = "rdbtn14443AUseKeyA";
            this.rdbtn14443AUseKeyA.Size = new System.Drawing.Size(59, 20);
            this.rdbtn14443AUseKeyA.TabIndex = 4;
            this.rdbtn14443AUseKeyA.Text = "Key A";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(8, 88);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(110, 16);
            this.label10.Text = "Write Data(Hex):";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(8, 63);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(94, 20);
            this.label9.Tag = "";
            this.label9.Text = "Block Number:";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(8, 12);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(34, 20);
            this.label11.Text = "UID:";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(8, 37);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(49, 20);
            this.label8.Text = "Sector:";
            // 
            // tabPage15693Read
            // 
            this.tabPage15693Read.Controls.Add(this.listBoxUIDList);
            this.tabPage15693Read.Location = new System.Drawing.Point(4, 25);
            this.tabPage15693Read.Name = "tabPage15693Read";
            this.tabPage15693Read.Size = new System.Drawing.Size(230, 261);
            this.tabPage15693Read.Text = "15693 Read";
            // 
            // listBoxUIDList
            // 
            this.listBoxUIDList.Location = new System.Drawing.Point(16, 17);
            this.listBoxUIDList.Name = "listBoxUIDList";
            this.listBoxUIDList.Size = new System.Drawing.Size(198, 194);
            this.listBoxUIDList.TabIndex = 0;
            // 
            // tabPage15693RW
            // 
            this.tabPage15693RW.Controls.Add(this.comboBox15693BlockSize);
            this.tabPage15693RW.Controls.Add(this.comboBox15693TagType);
            this.tabPage15693RW.Controls.Add(this.textBox15693MaxBlock);
            this.tabPage15693RW.Controls.Add(this.textBox15693DataReaded);
            this.tabPage15693RW.Controls.Add(this.textBox15693Data);
            this.tabPage15693RW.Controls.Add(this.label14);
            this.tabPage15693RW.Controls.Add(this.textBox15693BlockNumber);
            this.tabPage15693RW.Controls.Add(this.label4);
            this.tabPage15693RW.Controls.Add(this.label3);
            this.tabPage15693RW.Controls.Add(this.label2);
            this.tabPage15693RW.Controls.Add(this.comboBox15693UIDList);
            this.tabPage15693RW.Controls.Add(this.label1);
            this.tabPage15693RW.Controls.Add(this.btn15693Write);
            this.tabPage15693RW.Controls.Add(this.label7);
            this.tabPage15693RW.Controls.Add(this.btn15693Read);
            this.tabPage15693RW.Controls.Add(this.label5);
            this.tabPage15693RW.Location = new System.Drawing.Point(4, 25);
            this.tabPage15693RW.Name = "tabPage15693RW";
            this.tabPage15693RW.Size = new System.Drawing.Size(230, 261);
            this.tabPage15693RW.Text = "15693 R&W";
            // 
            // comboBox15693BlockSize
            // 
            this.comboBox15693BlockSize.Items.Add("4 BYTES");
            this.comboBox15693BlockSize.Items.Add("8 BYTES");
            this.comboBox15693BlockSize.Location = new System.Drawing.Point(15, 94);
            this.comboBox15693BlockSize.Name = "comboBox15693BlockSize";
            this.comboBox15693BlockSize.Size = new System.Drawing.Size(80, 23);
            this.comboBox15693BlockSize.TabIndex = 38;
            // 
            // comboBox15693TagType
            // 
            this.comboBox15693TagType.Items.Add("TYPE A");
            this.comboBox15693TagType.Items.Add("TYPE B");
            this.comboBox15693TagType.Location = new System.Drawing.Point(13, 48);
            this.comboBox15693TagType.Name = "comboBox15693TagType";
            this.comboBox15693TagType.Size = new System.Drawing.Size(80, 23);
            this.comboBox15693TagType.TabIndex = 37;
            // 
            // textBox15693MaxBlock
            // 
            this.textBox15693MaxBlock.BackColor = System.Drawing.SystemColors.Control;
            this.textBox15693MaxBlock.Location = new System.Drawing.Point(116, 49);
            this.textBox15693MaxBlock.Name = "textBox15693MaxBlock";
            this.textBox15693MaxBlock.ReadOnly = true;
            this.textBox15693MaxBlock.Size = new System.Drawing.Size(97, 23);
            this.textBox15693MaxBlock.TabIndex = 36;
            // 
            // textBox15693DataReaded
            // 
            this.textBox15693DataReaded.BackColor = System.Drawing.SystemColors.Control;
            this.textBox15693DataReaded.Location = new System.Drawing.Point(81, 183);
            this.textBox15693DataReaded.Name = "textBox15693DataReaded";
            this.textBox15693DataReaded.Size = new System.Drawing.Size(133, 23);
            this.textBox15693DataReaded.TabIndex = 35;
            // 
            // textBox15693Data
            // 
            this.textBox15693Data.Location = new System.Drawing.Point(81, 127);
            this.textBox15693Data.Name = "textBox15693Data";
            this.textBox15693Data.Size = new System.Drawing.Size(133, 23);
            this.textBox15693Data.TabIndex = 34;
            this.textBox15693Data.GotFocus += new System.EventHandler(this.textBox15693Data_GotFocus);
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(13, 74);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(82, 20);
            this.label14.Text = "BlockSize:";
            // 
            // textBox15693BlockNumber
            // 
            this.textBox15693BlockNumber.Location = new System.Drawing.Point(116, 94);
            this.textBox15693BlockNumber.Name = "textBox15693BlockNumber";
            this.textBox15693BlockNumber.Size = new System.Drawing.Size(98, 23);
            this.textBox15693BlockNumber.TabIndex = 33;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(114, 74);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(82, 20);
            this.label4.Text = "Block(Dec):";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(116, 30);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(104, 19);
            this.label3.Text = "Maximum Block:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(11, 29);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(63, 20);
            this.label2.Text = "TagType:";
            // 
            // comboBox15693UIDList
            // 
            this.comboBox15693UIDList.Location = new System.Drawing.Point(51, 5);
            this.comboBox15693UIDList.Name = "comboBox15693UIDList";
            this.comboBox15693UIDList.Size = new System.Drawing.Size(163, 23);
            this.comboBox15693UIDList.TabIndex = 32;
            this.comboBox15693UIDList.SelectedIndexChanged += new System.EventHandler(this.comboBox15693UIDList_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(45, 20);
            this.label1.Text = "UID:";
            // 
            // btn15693Write
            // 
            this.btn15693Write.Location = new System.Drawing.Point(133, 156);
            this.btn15693Write.Name = "btn15693Write";
            this.btn15693Write.Size = new System.Drawing.Size(81, 19);
            this.btn15693Write.TabIndex = 31;
            this.btn15693Write.Text = "Write";
            this.btn15693Write.Click += new System.EventHandler(this.btn15693Write_Click);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(12, 184);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(81, 20);
            this.label7.Text = "Data(Hex):";
            // 
            // btn15693Read
            // 
            this.btn15693Read.Location = new System.Drawing.Point(133, 213);
            this.btn15693Read.Name = "btn15693Read";
            this.btn15693Read.Size = new System.Drawing.Size(81, 19);
            this.btn15693Read.TabIndex = 30;
            this.btn15693Read.Text = "Read";
            this.btn15693Read.Click += new System.EventHandler(this.btn15693Read_Click);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(12, 128);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(72, 20);
            this.label5.Text = "Data(Hex):";
            // 
            // timer1
            // 
            this.timer1.Interval = 200;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // MainFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(238, 290);
            this.Controls.Add(this.tabControl1);
            this.KeyPreview = true;
            this.Name = "MainFrm";
            this.Text = "HF Demo V1.0";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.MainFrm_Closing);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainFrm_KeyUp);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainFrm_KeyDown);
            this.tabControl1.ResumeLayout(false);
            this.tabPageReader.ResumeLayout(false);
            this.tabPage14443ARead.ResumeLayout(false);
            this.tabPage14443ARW.ResumeLayout(false);
            this.tabPage15693Read.ResumeLayout(false);
            this.tabPage15693RW.ResumeLayout(false);
            this.ResumeLayout(false);

		}

        /// <summary>
        /// Holds the return code of the latest HFReader call. Every check treats 0 as success and
        /// any other value as failure.
        /// </summary>
        private int fCmdRet = 48;
        /// <summary>
        /// Block size in bytes (4 or 8) of the selected 15693 tag, written by GetTagInfoStr. It
        /// stays 0 until a tag with a known maker code has been selected, and the 15693 read and
        /// write buffers are sized from it.
        /// </summary>
        private byte ISO15693TagBlockSize = 0;
        /// <summary>
        /// Inventory output buffer of 8 * 20 bytes. The timer tick uses only the 8 bytes at offset
        /// 1, which follow the leading DSFID byte, as the UID.
        /// </summary>
        byte[] DSFIDAndUID = new byte[8 * 20];
        /// <summary>
        /// UID of the 15693 tag chosen in the UID combo box. It is replaced by a new array on each
        /// selection and is passed to every 15693 read, write and info call.
        /// </summary>
        byte[] selectUID = new byte[8];
        /// <summary>
        /// Seven-byte UID from the UltraLight anticollision. As hex it is 14 characters, a length
        /// other handlers test for.
        /// </summary>
        byte[] ultraLightUID = new byte[7];
        /// <summary>
        /// Four-byte UID from the regular anticollision. As hex it is 8 characters, which is the
        /// length that makes read and write authenticate first.
        /// </summary>
        byte[] mifareUID = new byte[4];
        /// <summary>
        /// While true, ShowResultDialog shows nothing.
        /// </summary>
        private bool fAppClose = false;
        

        /// <summary>
        /// A return code of 0 gives a short success box. Any other code shows both the return code
        /// and the reader's error code. Callers that have no error code pass 0.
        /// </summary>
        private void ShowResultDialog(string cmdStr, int cmdRet, byte errorCode)
        {
            if (fAppClose) return;
            if (cmdRet == 0)
            {
                MessageBox.Show(cmdStr + ": Succ!");
            }
            else
            {
                MessageBox.Show(string.Format("{0}:return {1}, errorCode{2}", cmdStr, cmdRet, errorCode), "Information");
            }
        }

        /// <summary>
        /// Maps the port combo index to a power-on call. 0 "Auto" calls PowerOn(); 1 "USB" calls
        /// PowerOnEx(0); 2 "COM1" calls PowerOnEx(1); 3 "COM7" calls PowerOnEx(7). With no valid
        /// selection, result stays -1 and the failure branch runs.
        /// </summary>
        private void btnConnect_Click(object sender, System.EventArgs e)
        {
            int method = this.comboBox1.SelectedIndex;

            int result = -1;
            switch (method)
            {
                case 0: result = HFReader.PowerOn(); break;
                case 1: result = HFReader.PowerOnEx(0); break;
                case 2: result = HFReader.PowerOnEx(1); break;
                case 3: result = HFReader.PowerOnEx(7); break;
                default: break;
            }
            // The button states are the connection record: on success PowerOn is disabled and
            // PowerOff is enabled, and on failure the reverse.
            if (result == 0)
            {
                MessageBox.Show("power on success.", "Communication");
				btnConnect.Enabled = false;
				btnDisconnect.Enabled = true;
            }
            else                                                    
            {
                MessageBox.Show("power on failed.", "power");
				btnConnect.Enabled = true;
				btnDisconnect.Enabled = false;
            }
        }

        private void btnOpenRF_Click(object sender, System.EventArgs e)
        {
			if (btnConnect.Enabled)
			{
				MessageBox.Show("Connect to the reader first","Warning");
				return;
			}

            // OpenRf gives no error code, so 0 is passed as the error code.
            ShowResultDialog("OpenRF", Ixvenor.RFID.HFReader.OpenRf(), 0);
        }

        private void btnCloseRF_Click(object sender, System.EventArgs e)
        {
			if (btnConnect.Enabled)
			{
				MessageBox.Show("Connect to the reader first","Warning");
				return;
			}

            ShowResultDialog("CloseRF", Ixvenor.RFID.HFReader.CloseRf(), 0);
        }

        /// <summary>
        /// Switches to 14443A mode without checking that the reader is powered on.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            ShowResultDialog("change to 14443A mode", Ixvenor.RFID.HFReader.ChangeTo14443A(), 0);
        }

        private void button2_Click(object sender, System.EventArgs e)
        {
           ShowResultDialog("change to 15693 mode", Ixvenor.RFID.HFReader.ChangeTo15693(), 0);
        }

        /// <summary>
        /// When PowerOff fails, the form assumes the reader is still on and keeps PowerOff enabled.
        /// </summary>
        private void btnDisconnect_Click(object sender, System.EventArgs e)
        {
            if (HFReader.PowerOff() == 0)
            {
                MessageBox.Show("power off success.", "Communication");
                btnConnect.Enabled = true;
                btnDisconnect.Enabled = false;
            }
            else
            {
                MessageBox.Show("power off failed.", "Communication");
                btnConnect.Enabled = false;
                btnDisconnect.Enabled = true;
            }
        }

        /// <summary>
        /// Strips spaces, then converts each pair of hex digits into one byte, for example "FF 01
        /// A0" becomes {0xFF, 0x01, 0xA0}. Callers must pass an even number of hex digits, because
        /// an odd count makes the last Substring(i, 2) throw. A non-hex pair makes Convert.ToByte
        /// throw.
        /// </summary>
        private byte[] HexStringToByteArray(string s)
        {
            s = s.Replace(" ", "");
            byte[] buffer = new byte[s.Length / 2];
            for (int i = 0; i < s.Length; i += 2)
                buffer[i / 2] = Convert.ToByte(s.Substring(i, 2), 16);
            return buffer;
        }

        /// <summary>
        /// Writes each byte as two uppercase hex digits with no separators, padding single digits
        /// with a zero, for example {0x44, 0x00} becomes "4400".
        /// </summary>
        private string ByteArrayToHexString(byte[] data)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(data.Length * 3);
            foreach (byte b in data)
                sb.Append(Convert.ToString(b, 16).PadLeft(2, '0'));
            return sb.ToString().ToUpper();
        }

        /// <summary>
        /// KeyPreview is set on the form, so this handler sees the scan key whichever control has
        /// focus.
        /// </summary>
        private void MainFrm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Only this one key code starts scanning, and only on the 14443A Read tab (1) or the
            // 15693 Read tab (3). The target lists are cleared first. Scanning stops when this key
            // comes up, or on any tab change.
            if (e.KeyValue != (int)Keys.F23) return;
            switch (tabControl1.SelectedIndex)
            {
                case 1:
                    listBox14443A.Items.Clear();
                    timer1.Enabled = true; break;
                case 3:
                    listBoxUIDList.Items.Clear();
                    comboBox15693UIDList.Items.Clear();
                    timer1.Enabled = true; break;
                default: break;
            }
        }

        private void MainFrm_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyData == System.Windows.Forms.Keys.F23)
            {
                timer1.Enabled = false;
            }
        }

        /// <summary>
        /// One pass per tick for the active tab. A failed reader call just ends the tick, and the
        /// next tick tries again, so an empty field produces no message.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            switch (tabControl1.SelectedIndex)
            {
                case 1:
                    {
                        byte[] tagType = new byte[2];
                        byte errorCode = 0;
                        byte mode = 1;

                        // One request per tick on the 14443A Read tab. A tag is listed only if the
                        // request and the 4-byte anticollision both succeed.
                        fCmdRet = Ixvenor.RFID.HFReader.ISO14443A_Request(mode, tagType, ref errorCode);

                        if (fCmdRet != 0) break;
                        // "4400" is the tag type that GetTagID handles with the 7-byte UltraLight
                        // anticollision. The scan skips such tags rather than reading their UID
                        // with the 4-byte call.
                        if (ByteArrayToHexString(tagType) == "4400") return;

                        fCmdRet = Ixvenor.RFID.HFReader.ISO14443A_Anticoll(mifareUID, ref errorCode);
                        if (fCmdRet != 0) break;
                        string strTempUID = ByteArrayToHexString(mifareUID);
                        // Skipping UIDs already listed keeps each tag once, however many ticks see
                        // it.
                        if (listBox14443A.Items.IndexOf(strTempUID) != -1) break;
                        listBox14443A.Items.Add(strTempUID);
                    } break;
                case 3:
                    {
                        byte state = 0;
                        byte tagCount = 0;
                        byte errorCode = 0, AFI = 0;

                        // Only the first UID in the inventory buffer is taken, whatever tagCount
                        // says. A tag is added to both the read list and the 15693 R&W combo, so
                        // scanning here is what fills the UID choices on the R&W tab.
                        fCmdRet = Ixvenor.RFID.HFReader.ISO15693_Inventory(state, DSFIDAndUID, ref tagCount, ref errorCode, AFI);
                        if (fCmdRet != 0) break;

                        byte[] tagUID = new byte[8];
                        Buffer.BlockCopy(DSFIDAndUID, 1, tagUID, 0, 8);
                        string tUID = ByteArrayToHexString(tagUID);
                        if (!listBoxUIDList.Items.Contains(tUID))
                        {
                            listBoxUIDList.Items.Add(tUID);
                            comboBox15693UIDList.Items.Add(tUID);
                        }
                    } break;
                default: break;
            }
        }

        /// <summary>
        /// Any tab change stops scanning, so a held key cannot keep polling while the list it fills
        /// is hidden.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            timer1.Enabled = false;
        }

        private void btn14443AGetTag_Click(object sender, System.EventArgs e)
        {
            GetTagID();
        }

        /// <summary>
        /// Runs request, then anticollision (and Select, for 4-byte UIDs), and leaves the UID as
        /// hex in textBox14443AUID. Tag type "4400" takes the 7-byte UltraLight path, giving 14
        /// characters; every other type takes the 4-byte path, giving 8 characters. Returns false
        /// after showing a message on any failure.
        /// </summary>
        private bool GetTagID()
        {
            byte[] tagType = new byte[2];
            byte errorCode = 0;
            byte mode = 1;
            byte resLen = 0;
            if (btnConnect.Enabled)
            {
                MessageBox.Show("Connect to the reader first", "Warning");
                return false;
            }
            fCmdRet = Ixvenor.RFID.HFReader.ISO14443A_Request(mode, tagType, ref errorCode);
            if (fCmdRet != 0)
            {

                ShowResultDialog("ISO14443ARequest", fCmdRet, errorCode);
                return false;
            }
            // The UID box is cleared only after the request succeeds. A failed request therefore
            // leaves the previous UID text in place.
            textBox14443AUID.Text = "";
            if (ByteArrayToHexString(tagType) == "4400")
            {
                fCmdRet = Ixvenor.RFID.HFReader.ISO14443A_ULAnticoll(ultraLightUID, ref errorCode);
                textBox14443AUID.Text = "";
                if (fCmdRet == 0)
                {
                    textBox14443AUID.Text = ByteArrayToHexString(ultraLightUID);
                }
                else
                {
                    ShowResultDialog("UltraLight Anticoll", fCmdRet, errorCode);
                    return false;
                }
            }
            else
            {
                fCmdRet = Ixvenor.RFID.HFReader.ISO14443A_Anticoll(mifareUID, ref errorCode);
                textBox14443AUID.Text = "";
                if (fCmdRet == 0)
                {
                    textBox14443AUID.Text = ByteArrayToHexString(mifareUID);
                }
                else
                {
                    ShowResultDialog("ISO14443AAnticoll", fCmdRet, errorCode);
                    return false;
                }
                // Only the 4-byte path issues a Select here; the 7-byte path ends after its
                // anticollision.
                fCmdRet = Ixvenor.RFID.HFReader.ISO14443A_Select(mifareUID, ref resLen, ref errorCode);
                if (fCmdRet != 0)
                {
                    ShowResultDialog("ISO14443ASelect", fCmdRet, errorCode);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Fetches the tag again through GetTagID on every click, so the current UID length decides
        /// the path. An 8-character UID authenticates the sector with the chosen key. Any other
        /// length skips authentication and forces the sector to 0, so the block number is used as
        /// the absolute block.
        /// </summary>
        private void btn14443ARead_Click(object sender, System.EventArgs e)
        {
			byte keyType = 0;
			byte nSector;
			byte[] authKey = new byte[6];
			string atstr;
			byte blockIndex, blockNum;
			byte errorCode = 0;
			byte[] tagBlockData = new byte[16];

			if (btnConnect.Enabled) {
                MessageBox.Show("Connect to the reader first", "Warning");
				return;
			}
            if (!GetTagID()) return;
            if (textBox14443AUID.Text.Length == 8)
            {
				if (rdbtn14443AUseKeyA.Checked)
					keyType = 0;
				else if (rdbtn14443AUseKeyB.Checked)
					keyType = 1;

				// A sector that is not a number from 0 to 255 is refused.
				if (!byte.TryParse(textBox14443ASector.Text.Trim(), out nSector))
				{
					MessageBox.Show("Incorrectness sector", "Warning");
					return;
				}

				// The key must be exactly 12 hex digits, which is 6 bytes. The default is twelve F
				// characters.
				if (textBox14443AKey.Text.Trim().Length == 12 && System.Linq.Enumerable.All(textBox14443AKey.Text.Trim(), Uri.IsHexDigit))
					atstr = textBox14443AKey.Text.Trim();
				else
				{
					MessageBox.Show("Incorrectness Key", "Warning");
					return;
				}
				authKey = HexStringToByteArray(atstr);

				// keyType is 0 when Key A is checked and 1 when Key B is checked.
				fCmdRet = Ixvenor.RFID.HFReader.ISO14443A_AuthKey(keyType, nSector, authKey, ref errorCode);
				if ( fCmdRet != 0)
				{
					MessageBox.Show("Authentication failed", "Warning");
					return;
				}
			}
			else
                nSector = 0;


			if (byte.TryParse(textBox14443ABlockNum.Text.Trim(), out blockNum))
            {
                // Sectors 0 to 31 are taken as 4 blocks each, and sectors from 32 as 16 blocks
                // each starting at block 128. For example, sector 5 block 2 gives 22, and sector
                // 33 block 15 gives 128 + 16 + 15 = 159. The sum is cast to a byte, so a result
                // above 255 wraps: sector 40 block 0 gives 256, which becomes 0.
                if (nSector >= 32)
                    blockIndex = (byte)(128 + ((nSector - 32) * 16 + blockNum));
                else
                    blockIndex = (byte)(nSector * 4 + blockNum);
			}
			else
			{
				MessageBox.Show("Incorrectness block number", "Warning");
				return;
			}
			fCmdRet  = Ixvenor.RFID.HFReader.ISO14443A_Read(blockIndex, tagBlockData, ref errorCode);
			// Cleared before the result is checked, so a failed read leaves the box empty.
			textBox14443ADataReaded.Text = "";
			if (fCmdRet != 0)
			{
				ShowResultDialog("ISO14443A read", fCmdRet, errorCode);
				return;
			}

			// The 16-byte block is shown as 32 hex characters.
			textBox14443ADataReaded.Text = ByteArrayToHexString(tagBlockData);
        }

        /// <summary>
        /// Unlike the read handler, this one does not call GetTagID. It relies on the UID text and
        /// tag state left by an earlier Get Tag or Read. Authentication still happens only when
        /// that UID text is 8 characters long.
        /// </summary>
        private void btn14443AWrite_Click(object sender, System.EventArgs e)
        {

			byte keyType = 0;
			byte nSector;
			byte[] authKey = new byte[6];
			string atstr;
			byte blockIndex, blockNum;
			byte errorCode = 0;
			byte[] tagBlockData = new byte[16];

			if (btnConnect.Enabled)
			{
				MessageBox.Show("Connect to the reader first", "Warning");
				return;
			}
            if (textBox14443AUID.Text.Length == 8)
            {
				if (rdbtn14443AUseKeyA.Checked)
					keyType = 0;
				else if (rdbtn14443AUseKeyB.Checked)
					keyType = 1;

				if (!byte.TryParse(textBox14443ASector.Text.Trim(), out nSector))
				{
					MessageBox.Show("Incorrectness sector","Warning");
					return;
				}

				if (textBox14443AKey.Text.Trim().Length == 12 && System.Linq.Enumerable.All(textBox14443AKey.Text.Trim(), Uri.IsHexDigit))
					atstr = textBox14443AKey.Text.Trim();
				else
				{
					MessageBox.Show("Incorrectness Key","Warning");
					return;
				}
				authKey = HexStringToByteArray(atstr);

				fCmdRet=Ixvenor.RFID.HFReader.ISO14443A_AuthKey(keyType, nSector, authKey, ref errorCode);
				if ( fCmdRet != 0)
				{
					ShowResultDialog("Authentication", fCmdRet, errorCode);
					return;
				}
			}
			else
                nSector = 0;

			// Block index is worked out exactly as in the read handler, with the same byte wrap
			// above 255.
			if (byte.TryParse(textBox14443ABlockNum.Text.Trim(), out blockNum))
            {
                if (nSector >= 32)
                    blockIndex = (byte)(128 + ((nSector - 32) * 16 + blockNum));
                else
                    blockIndex = (byte)(nSector * 4 + blockNum);
			}
			else
			{
				MessageBox.Show("Incorrectness block number", "Warning");
				return;
			}

			// The data must fill the box's current MaxLength with hex digits. That is 32 digits
			// (16 bytes), or 8 digits (4 bytes) when GotFocus last saw a 14-character UID.
			if (textBox14443AWriteData.Text.Trim().Length == textBox14443AWriteData.MaxLength && System.Linq.Enumerable.All(textBox14443AWriteData.Text.Trim(), Uri.IsHexDigit))
				tagBlockData = HexStringToByteArray(textBox14443AWriteData.Text.Trim());
			else
			{
				MessageBox.Show("Incorrectness data to write", "Warning");
				return;
			}

            fCmdRet = Ixvenor.RFID.HFReader.ISO14443A_Write(blockIndex, tagBlockData, ref errorCode);
			ShowResultDialog("ISO14443AWrite", fCmdRet, errorCode);

        }

        /// <summary>
        /// Sets the write length from the UID shown when the box gains focus: 8 hex digits for a
        /// 14-character UID, otherwise 32.
        /// </summary>
        private void textBox14443AWriteData_GotFocus(object sender, System.EventArgs e)
        {
            if (textBox14443AUID.Text.Length == 14)
            {
                textBox14443AWriteData.MaxLength = 8;
            }
            else
            {
                textBox14443AWriteData.MaxLength = 32;
            }
        }

        private void textBox14443AWriteData_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // KeyPress fires before the typed character is added, so the +1 counts it. For
            // example, typing the 4th digit gives (3 + 1) / 2 = 2 bytes. An odd count rounds down,
            // and Backspace is counted as one more character too.
            label15.Text = "Inputed " + ((textBox14443AWriteData.Text.Length + 1) / 2).ToString() + " bytes";
        }

        /// <summary>
        /// Powers the reader off on every close, whatever the connection state, and ignores the
        /// result.
        /// </summary>
        private void MainFrm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            HFReader.PowerOff();
        }

        /// <summary>
        /// Limits typing to two hex digits per block byte. While the block size is still 0,
        /// MaxLength is left as it was.
        /// </summary>
        private void textBox15693Data_GotFocus(object sender, System.EventArgs e)
        {
            if (ISO15693TagBlockSize == 4)
            {
                textBox15693Data.MaxLength = 8;
            }
            else if (ISO15693TagBlockSize == 8)
            {
                textBox15693Data.MaxLength = 16;
            }
        }

        /// <summary>
        /// Maps a maker code byte to a block size, a block count, tag type letters and a maker name
        /// string. For code 0x05, OtherCode 0xE0 gives 250 blocks, and any other value gives 58. An
        /// unknown code sets only FirmName to empty and leaves BlockSize, BlockNum and TagType as
        /// the caller passed them.
        /// </summary>
        private void GetTagInfoStr(byte FirmCode, byte OtherCode, ref string FirmName, ref byte BlockSize, ref byte BlockNum, ref string TagType)
        {
            switch (FirmCode)
            {
                case 0x02:

                    BlockSize = 4;
                    BlockNum = 16;
                    TagType = "B";
                    FirmName = "STMicroelectronics";
                    break;
                case 0x04:
                    BlockSize = 4;
                    BlockNum = 28;
                    TagType = "B";
                    FirmName = "Philips Semiconductors";
                    break;

                case 0x05:
                    BlockSize = 4;
                    BlockNum = 58;
                    if (OtherCode == 0xE0)
                    {
                        BlockNum = 250;
                    }
                    else if (OtherCode == 0x60)
                    {
                        BlockNum = 58;
                    }
                    TagType = "B";
                    FirmName = "Infineon";
                    break;

                case 0x07:

                    BlockSize = 4;
                    BlockNum = 64;
                    TagType = "A";
                    FirmName = "Texas Instruments";
                    break;

                case 0x08:

                    BlockSize = 8;
                    BlockNum = 250;
                    TagType = "A/B";
                    FirmName = "Fujitsu";
                    break;

                case 0x16:

                    BlockSize = 4;
                    BlockNum = 14;
                    TagType = "A";
                    FirmName = "EM Microelectronic";
                    break;
                default:
                    FirmName = "";
                    break;
            }
        }

        private void comboBox15693UIDList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            byte state = 0;
            byte informationFlag = 0;
            byte DSFID = 0;
            byte AFI = 0;
            byte ICReference = 0;
            byte[] tagUID = new byte[8];
            byte[] memorySize = new byte[2];
            byte errorCode = 0;
            byte blockNum = 0;

            string tagType = "";
            string firmName = "";
            // The selected item is the hex text from the scan, and it is turned back into the
            // 8-byte UID that later 15693 calls address.
            selectUID = HexStringToByteArray(comboBox15693UIDList.SelectedItem.ToString());
            fCmdRet = Ixvenor.RFID.HFReader.ISO15693_GetTagInfo(state, ref informationFlag, tagUID, ref DSFID, ref AFI, memorySize, ref ICReference, ref errorCode, selectUID);
            textBox15693MaxBlock.Text = "";
            if (fCmdRet == 0)
            {
                // Bytes 6 and 7 of the returned UID are passed as the two codes.
                // ISO15693TagBlockSize is updated by reference, so an unknown code keeps the
                // previous tag's block size.
                GetTagInfoStr(tagUID[6], tagUID[7], ref firmName, ref ISO15693TagBlockSize, ref blockNum, ref tagType);
                // "A" and "A/B" both select TYPE A. "B", or an empty string from an unknown code,
                // selects TYPE B.
                if (tagType.IndexOf("A") >= 0)
                {
                    comboBox15693TagType.SelectedIndex = 0;
                }
                else
                {
                    comboBox15693TagType.SelectedIndex = 1;
                }
                // Shows the highest block index, for example 27 for a 28-block tag. With an
                // unknown code, blockNum stays 0 and the box shows -1.
                textBox15693MaxBlock.Text = (blockNum - 1).ToString();
                // A block size of 4 selects index 0 and 8 selects index 1. A size of 0 gives -1,
                // which clears the selection.
                comboBox15693BlockSize.SelectedIndex = (ISO15693TagBlockSize / 4) - 1;
            }
            else
            {
                MessageBox.Show("Get tag information failed", "Warning");
            }
        }

        private void btn15693Read_Click(object sender, System.EventArgs e)
        {
            byte optSelect;
            byte blockNumber = 0;
            byte securityStatus = 0;
            byte errorCode = 0;

            textBox15693DataReaded.Text = "";

			if (btnConnect.Enabled) {
				MessageBox.Show("Connect to the reader first","Warning");
				return;
			}

			if (comboBox15693UIDList.Items.Count == 0 || comboBox15693UIDList.SelectedItem == null || comboBox15693UIDList.SelectedItem.ToString() == "") {
				MessageBox.Show("Incorrectness UID","Warning");
				return;
			}

			if (!byte.TryParse(textBox15693BlockNumber.Text.Trim(), out blockNumber))
            {
                MessageBox.Show("Incorrectness block number", "Warning");
                return;
            }
            // Passes 0x00 for 4-byte blocks and 0x04 for any other size. The tag type combo is not
            // consulted here, unlike in the write handler.
            optSelect = ISO15693TagBlockSize == 4 ? (byte)0x00 : (byte)0x04;
            byte[] readData = new byte[ISO15693TagBlockSize];

            fCmdRet = Ixvenor.RFID.HFReader.ISO15693_ReadSingleBlock(optSelect, blockNumber, ref securityStatus, readData, ref errorCode, selectUID);
            if (fCmdRet == 0)
            {
                // Shows the block as hex followed by the security status byte in brackets, for
                // example "01020304(00)". A failed read leaves the box empty and shows no dialog.
                textBox15693DataReaded.Text = ByteArrayToHexString(readData) + "(" + securityStatus.ToString("X2") + ")";
            }
        }

        private void btn15693Write_Click(object sender, System.EventArgs e)
        {
			byte optSelect = 0x00;
			byte blockNumber = 0x00;
			byte errorCode = 0;

			if (btnConnect.Enabled)
			{
				MessageBox.Show("Connect to the reader first", "Warning");
				return;
			}

			if (comboBox15693UIDList.Items.Count == 0 || comboBox15693UIDList.SelectedItem == null || comboBox15693UIDList.SelectedItem.ToString() == "")
			{
				MessageBox.Show("Incorrectness UID", "Warning");
				return;
			}

			if (!byte.TryParse(textBox15693BlockNumber.Text.Trim(), out blockNumber))
			{
				MessageBox.Show("Incorrectness block number", "Warning");
				return;
			}
			byte[] writeData = new byte[ISO15693TagBlockSize];

			// The data must be exactly two hex digits per block byte: 8 digits for 4-byte blocks,
			// 16 for 8-byte blocks.
			if (textBox15693Data.Text.Trim().Length == ISO15693TagBlockSize * 2 && System.Linq.Enumerable.All(textBox15693Data.Text.Trim(), Uri.IsHexDigit))
				writeData= HexStringToByteArray(textBox15693Data.Text.Trim());
			else
			{
				MessageBox.Show("Data to write error", "Warning");
				return;
			}

			// optSelect comes from block size and the tag type combo. Four-byte blocks give 0x00
			// for type A and 0x08 otherwise. Eight-byte blocks give 0x04 for type A and 0x0C
			// otherwise. Any other size leaves 0x00.
			if (ISO15693TagBlockSize == 4)
			{
				if (comboBox15693TagType.SelectedIndex == 0)
					optSelect = 0x00;
				else
					optSelect = 0x08;
			}
			else if (ISO15693TagBlockSize == 8)
			{
				if (comboBox15693TagType.SelectedIndex == 0)
					optSelect = 0x04;
				else
					optSelect = 0x0C;
			}
            fCmdRet = Ixvenor.RFID.HFReader.ISO15693_WriteSingleBlock(optSelect, blockNumber, writeData, ref errorCode, selectUID);
            ShowResultDialog("WriteSingleBlock", fCmdRet, errorCode);
        }
    }
}
