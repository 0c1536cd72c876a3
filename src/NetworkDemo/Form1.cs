/*
 * A status screen that shows network connection state, signal strength and battery level as small
 * icons and labels, and lets the user connect over GPRS or WIFI, disconnect, and pick a soft input
 * method from a pop-up menu. NetworkManager and PowerManager report changes through events, which
 * ConnectNotify and PowerNotify forward to the UI thread before OnConnectNotify and OnPowerNotify
 * turn them into label text and enum values used as icon ImageIndex. Signal strength is polled
 * instead, by a one-second timer that only reads the device every 26th tick. Form1_Load sets the
 * connection type and starts both managers, and Form1_Closed stops them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using Microsoft.WindowsCE.Forms;

using Ixvenor;
using NetworkDemo.Properties;


namespace NetworkDemo
{
    /// <summary>
    /// Summary description for Form1.
    /// </summary>
    public class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Member order matters: OnConnectNotify casts these values straight to
        /// netStatus.ImageIndex, so reordering or inserting members changes which image is shown.
        /// </summary>
        public enum NetImageType
        {
            NoConnect,
            Connecting,
            WlanConnected,
            GprsConnected,
        }

        /// <summary>
        /// Cast to signalStatus.ImageIndex by timer1_Tick; None is also the fallback when the radio
        /// is off or no threshold matches.
        /// </summary>
        public enum SignalImageType
        {
            None,
            Low,
            Normal,
            Good,
            Strong
        }

        /// <summary>
        /// Cast to batteryStatus.ImageIndex by OnPowerNotify; Danger is the default when no higher
        /// band applies.
        /// </summary>
        public enum BatteryImageType
        {
            Danger,
            Low,
            Normal,
            Good,
            Full,
            AC,
        }

        public NetworkManager NetworkMgr
        {
            get { return this.networkMgr; }
            set { this.networkMgr = value; }
        }

        public PowerManager PowerMgr
        {
            get { return this.powerMgr; }
            set { this.powerMgr = value; }
        }

        /// <summary>
        /// Tick counter for timer1_Tick; it runs 1 to 26 and is reset to 0 on every 26th tick, so
        /// it never grows without bound.
        /// </summary>
        private int signalCount = 0;

        private Ixvenor.NetworkManager networkMgr = new NetworkManager();
        private Ixvenor.PowerManager powerMgr = new PowerManager();

        #region 软键盘相关变量
        /// <summary>
        /// 在InputPanel.dll中查看句柄名
        /// </summary>
        private string JianPanInput = "42429667-ae04-11d0-a4f8-00aa00a749b9";
        
        #endregion

        /// <summary>
        /// Starting at construction time means the low-battery dialog cannot appear during the
        /// first 600 seconds after the form is created.
        /// </summary>
        private DateTime lastAlertTime = DateTime.Now;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Timer timer1;
        private PDADemo.PictureControl netStatus;
        private PDADemo.PictureControl signalStatus;
        private PDADemo.PictureControl batteryStatus;
        private RadioButton rbGprs;
        private RadioButton rbWlan;
        private Label label1;
        private Panel panel1;
        private Button btnNetChange;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label lblNetStatus;
        private Label lblNetType;
        private Label lblSignalStrength;
        private Panel panel2;
        private Button gbtnCloseNetwork;
        private PDADemo.PictureControl picClose;
        private PDADemo.ImageButton imageButton1;
        private InputPanel inputPanel1;
        private ContextMenu contextMenu1;
        /// <summary>
        /// Handlers are attached here, before Form1_Load calls Start on either manager, so the
        /// first notifications are not missed.
        /// </summary>
        public Form1()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            
            networkMgr.ConnectNotify += new ConnectNotifyEventHandler(ConnectNotify);
            powerMgr.PowerNotify += new PowerNotifyEventHandler(PowerNotify);

            // The designer sets these three backgrounds to null, so the image strips must be
            // assigned after InitializeComponent runs.
            batteryStatus.BackgroundImage = Resources.battery;
            netStatus.BackgroundImage = Resources.net;
            signalStatus.BackgroundImage = Resources.signal;
            


        }

        private void Form1_Load(object sender, EventArgs e)
        {
            try
            {
                CreateIMEMenu();
                this.timer1.Enabled = true;
                // ConnectType is static and is read by timer1_Tick to decide which radio to poll,
                // so it is set before the managers start.
                NetworkManager.ConnectType = this.rbGprs.Checked ? ConnType.Gprs : ConnType.Wlan;
                this.lblNetType.Text = this.rbGprs.Checked ? "GPRS" : "WIFI";
                networkMgr.Start();
                powerMgr.Start();
            }
            catch (Exception)
            {
                MessageBox.Show("程序启动失败!", "系统提示",
                    MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Interval is 1000 ms, so the body below runs about every 26 seconds: tick 26 gives 26 %
        /// 26 == 0, the counter resets, and the next read is 26 ticks later.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if ((signalCount += 1) % 26 == 0)
            {
                signalCount = 0;
                SignalImageType st = SignalImageType.None;
                if (NetworkManager.ConnectType == ConnType.Gprs)
                {
                    if (Device.GetGsmPowerStatus() == 1)
                    {
                        int sq = Device.GetGsmSignalStrength();
                        this.lblSignalStrength.Text = sq.ToString();
                        // GPRS bands: 0 or 99 gives None, 22 and up Strong, 17 to 21 Good, 12 to
                        // 16 Normal, everything else (1 to 11, or negative) Low. For example sq =
                        // 17 fails sq > 21 and passes sq > 16, giving Good.
                        if (sq == 99 || sq == 0)
                        {
                            st = SignalImageType.None;
                        }
                        else if (sq > 21)
                        {
                            st = SignalImageType.Strong;
                        }
                        else if (sq > 16)
                        {
                            st = SignalImageType.Good;
                        }
                        else if (sq > 11)
                        {
                            st = SignalImageType.Normal;
                        }
                        else
                        {
                            st = SignalImageType.Low;
                        }
                    }
                    else
                    {
                        this.lblSignalStrength.Text = "无";
                    }
                }
                else if (NetworkManager.ConnectType == ConnType.Wlan)
                {
                    if (Device.GetWlanPowerStatus() == 1)
                    {
                        int sq = Device.GetWlanSignalStrength();
                        this.lblSignalStrength.Text = sq.ToString();
                        // WLAN bands: 0 gives None, -57 and up Strong, -70 to -58 Good, -81 to -71
                        // Normal, -91 to -82 Low; below -91 no branch matches and st stays None.
                        // For example sq = -75 fails -70 and passes -81, giving Normal.
                        if (sq == 0)
                        {
                            st = SignalImageType.None;
                        }
                        else if (sq >= -57)
                        {
                            st = SignalImageType.Strong;
                        }
                        else if (sq >= -70)
                        {
                            st = SignalImageType.Good;
                        }
                        else if (sq >= -81)
                        {
                            st = SignalImageType.Normal;
                        }
                        else if (sq >= -91)
                        {
                            st = SignalImageType.Low;
                        }
                    }
                    else
                        this.lblSignalStrength.Text = "无";
                }
                // Reached even when the radio is powered off or the type is neither GPRS nor WLAN;
                // st is then still None.
                this.signalStatus.ImageIndex = (int)st;
            }
        }
        #region NETWORK
        /// <summary>
        /// Uses BeginInvoke rather than Invoke, so the caller's thread queues the update and
        /// returns without waiting for the UI.
        /// </summary>
        public void ConnectNotify(object sender, ConnectNotifyEventArgs e)
        {
            if (this.InvokeRequired)
            {
                base.BeginInvoke(new ConnectNotifyEventHandler(this.OnConnectNotify), new object[] { sender, e });
            }
            else
            {
                this.OnConnectNotify(sender, e);
            }
        }

        private void OnConnectNotify(object sender, ConnectNotifyEventArgs e)
        {
            try
            {
                NetImageType tmpType = NetImageType.NoConnect;
                // Disconnecting deliberately reuses the Connecting image; any other state, and a
                // success with an unknown type, shows NoConnect.
                switch (e.ConnectResult)
                {
                    case ConnState.ConnectSuccess:
                        {
                            switch (e.ConnectType)
                            {
                                case ConnType.Gprs:
                                    tmpType = NetImageType.GprsConnected;
                                    lblNetStatus.Text = "已连接";
                                    break;
                                case ConnType.Wlan:
                                    tmpType = NetImageType.WlanConnected;
                                    lblNetStatus.Text = "已连接";
                                    break;
                                default:
                                    tmpType = NetImageType.NoConnect;
                                    lblNetStatus.Text = "未连接";
                                    break;
                            }
                            break;
                        }
                    case ConnState.Connecting:
                        {
                            tmpType = NetImageType.Connecting;
                            lblNetStatus.Text = "正在连接...";
                            break;
                        }
                    case ConnState.Disconnectiong:
                        {
                            tmpType = NetImageType.Connecting;
                            lblNetStatus.Text = "正在断开连接...";
                            break;
                        }
                    default:
                        {
                            tmpType = NetImageType.NoConnect;
                            lblNetStatus.Text = "未连接";
                            break;
                        }
                }
                // Any exception while updating the controls is swallowed, leaving the previous
                // icon and text in place.
                netStatus.ImageIndex = (int)tmpType;
            }
            catch (Exception)
            {

            }
        }
        #endregion

        #region POWER
        /// <summary>
        /// Same marshalling pattern as ConnectNotify, queuing OnPowerNotify onto the UI thread.
        /// </summary>
        private void PowerNotify(object sender, PowerNotifyEventArgs e)
        {
            if (this.InvokeRequired)
            {
                base.BeginInvoke(new PowerNotifyEventHandler(this.OnPowerNotify), new object[] { sender, e });
            }
            else
            {
                this.OnPowerNotify(sender, e);
            }
        }

        private void OnPowerNotify(object sender, PowerNotifyEventArgs e)
        {
            // Alerts only when off AC power, at 7 percent or less, and more than 600 seconds after
            // the last alert ended.
            if (e.ACLineStatus != 1 && e.BatteryLifePercent <= 7 && DateTime.Now - lastAlertTime > new TimeSpan(0, 0, 600))
            {
                // While the modal dialog is open, DateTime.Now - MaxValue is negative, so any
                // OnPowerNotify run re-entered meanwhile fails the time test and cannot open a
                // second dialog.
                lastAlertTime = DateTime.MaxValue;
                MessageBox.Show("电量太低，请注意换电池", "提示",
                    MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                    
                Application.DoEvents();
                // Timestamp is taken after the dialog closes, so the next alert comes at least 10
                // minutes after the user dismissed this one.
                lastAlertTime = System.DateTime.Now;
            }
            BatteryImageType st = BatteryImageType.Danger;
            // AC power wins over any percentage; otherwise 81 to 100 Full, 61 to 80 Good, 41 to 60
            // Normal, 21 to 40 Low, 20 or less Danger. For example 45 percent gives Normal.
            if (e.ACLineStatus == 1)
            {
                st = BatteryImageType.AC;
            }
            else if (e.BatteryLifePercent > 80)
            {
                st = BatteryImageType.Full;
            }
            else if (e.BatteryLifePercent > 60)
            {
                st = BatteryImageType.Good;
            }
            else if (e.BatteryLifePercent > 40)
            {
                st = BatteryImageType.Normal;
            }
            else if (e.BatteryLifePercent > 20)
            {
                st = BatteryImageType.Low;
            }

            batteryStatus.ImageIndex = (int)st;
        }
        #endregion

        #region 窗口相关事件
        /// <summary>
        /// Both managers are stopped here; an exception from either Stop is swallowed, and if
        /// networkMgr.Stop throws, powerMgr.Stop is skipped.
        /// </summary>
        private void Form1_Closed(object sender, EventArgs e)
        {
            try
            {
                networkMgr.Stop();
                powerMgr.Stop();
            }
            catch (Exception)
            {

            }
        }
        #endregion

        #region 事件处理
        /// <summary>
        /// The type label changes at once, while lblNetStatus only changes when ConnectNotify
        /// reports progress.
        /// </summary>
        private void btnNetChange_Click(object sender, EventArgs e)
        {
            if (this.rbGprs.Checked)
            {
                networkMgr.Connect(ConnType.Gprs);
                this.lblNetType.Text = "GPRS";
            }
            else
            {
                networkMgr.Connect(ConnType.Wlan);
                this.lblNetType.Text = "WIFI";
            }
        }
        private void gbtnCloseNetwork_Click(object sender, EventArgs e)
        {
            networkMgr.Disconnect();
        }
        #endregion

        /// <summary>
        /// Closing the form raises Closed, which runs Form1_Closed and stops the managers.
        /// </summary>
        private void picClose_Click(object sender, EventArgs e)
        {
            if(MessageBox.Show("Exit?[Y/N]","Tip",
                    MessageBoxButtons.YesNo,MessageBoxIcon.Information,MessageBoxDefaultButton.Button1)==DialogResult.Yes)
            {
                this.Close();
            }
        }

        private void imageButton1_Click(object sender, EventArgs e)
        {
            // The offset is relative to imageButton1, which sits near the bottom-right corner, so
            // the menu opens up and to the left of it.
            contextMenu1.Show(this.imageButton1, new Point(-100, -80));
        }

        private void IMEMenu_Click(object sender, EventArgs e)
        {
            try
            {
                MenuItem menuItem = (MenuItem)sender;
                // This literal must match the text CreateIMEMenu gives the hide item, or choosing
                // that item would fall into the method-selection branch.
                if (menuItem.Text == "隐藏输入面板")
                {
                    inputPanel1.Enabled = false;
                }
                else
                {
                    // Every method is checked; with duplicate names the last match wins, and with
                    // no match the current method stays but the panel is still enabled.
                    foreach (InputMethod im in inputPanel1.InputMethods)
                    {
                        if (im.Name == menuItem.Text)
                        {
                            inputPanel1.CurrentInputMethod = im;
                        }
                    }
                    inputPanel1.Enabled = true;
                }
            }
            catch (Exception)
            {
                MessageBox.Show("软键盘出现错误，详细情况请参阅日志！", "提示信息", 
                    MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Called once from Form1_Load; calling it again would append a second copy of every item.
        /// The "-" item gets no Click handler.
        /// </summary>
        private void CreateIMEMenu()
        {
            MenuItem menuItem;
            foreach (InputMethod im in inputPanel1.InputMethods)
            {
                menuItem = new MenuItem();
                menuItem.Text = im.Name;
                menuItem.Click += new EventHandler(IMEMenu_Click);
                contextMenu1.MenuItems.Add(menuItem);
            }
            menuItem = new MenuItem();
            menuItem.Text = "-";
            contextMenu1.MenuItems.Add(menuItem);
            menuItem = new MenuItem();
            menuItem.Text = "隐藏输入面板";
            menuItem.Click += new EventHandler(IMEMenu_Click);
            contextMenu1.MenuItems.Add(menuItem);
        }

        /// <summary>
        /// Picks the first input method whose Clsid text equals JianPanInput and shows the panel;
        /// if none matches nothing changes, and errors are swallowed.
        /// </summary>
        public void EnableInputMethod()
        {
            try
            {
                foreach (InputMethod im in inputPanel1.InputMethods)
                {
                    if (im.Clsid.ToString() == JianPanInput)
                    {
                        inputPanel1.CurrentInputMethod = im;
                        inputPanel1.Enabled = true;
                        break;
                    }
                }
            }
            catch (Exception)
            {
 
            }
        }

        /// <summary>
        /// KeyPreview is true, so F2 reaches this handler even when a child control has focus.
        /// </summary>
        private void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            switch(e.KeyCode)
            {
                case Keys.F2:
                    this.EnableInputMethod();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns inputPanel1, which was created with it, so disposing it also
            // releases the input panel.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.timer1 = new System.Windows.Forms.Timer();
            this.rbGprs = new System.Windows.Forms.RadioButton();
            this.rbWlan = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnNetChange = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblNetStatus = new System.Windows.Forms.Label();
            this.lblNetType = new System.Windows.Forms.Label();
            this.lblSignalStrength = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.picClose = new PDADemo.PictureControl();
            this.signalStatus = new PDADemo.PictureControl();
            this.netStatus = new PDADemo.PictureControl();
            this.batteryStatus = new PDADemo.PictureControl();
            this.gbtnCloseNetwork = new System.Windows.Forms.Button();
            this.imageButton1 = new PDADemo.ImageButton();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // rbGprs
            // 
            this.rbGprs.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.rbGprs.Location = new System.Drawing.Point(101, 29);
            this.rbGprs.Name = "rbGprs";
            this.rbGprs.Size = new System.Drawing.Size(62, 20);
            this.rbGprs.TabIndex = 11;
            this.rbGprs.TabStop = false;
            this.rbGprs.Text = "GPRS";
            // 
            // rbWlan
            // 
            this.rbWlan.Checked = true;
            this.rbWlan.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.rbWlan.Location = new System.Drawing.Point(31, 29);
            this.rbWlan.Name = "rbWlan";
            this.rbWlan.Size = new System.Drawing.Size(53, 20);
            this.rbWlan.TabIndex = 12;
            this.rbWlan.Text = "WIFI";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(1, 1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 20);
            this.label1.Text = "可选网络类型";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.panel1.Controls.Add(this.rbWlan);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.rbGprs);
            this.panel1.Location = new System.Drawing.Point(25, 125);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(191, 55);
            // 
            // btnNetChange
            // 
            this.btnNetChange.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btnNetChange.Location = new System.Drawing.Point(32, 198);
            this.btnNetChange.Name = "btnNetChange";
            this.btnNetChange.Size = new System.Drawing.Size(68, 27);
            this.btnNetChange.TabIndex = 15;
            this.btnNetChange.Text = "连接网络";
            this.btnNetChange.Click += new System.EventHandler(this.btnNetChange_Click);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(10, 49);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 20);
            this.label2.Text = "当前网络状态:";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(10, 69);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 20);
            this.label3.Text = "当前网络类型:";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label4.Location = new System.Drawing.Point(10, 89);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(125, 20);
            this.label4.Text = "当前网络信号强度:";
            // 
            // lblNetStatus
            // 
            this.lblNetStatus.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lblNetStatus.ForeColor = System.Drawing.Color.Blue;
            this.lblNetStatus.Location = new System.Drawing.Point(125, 49);
            this.lblNetStatus.Name = "lblNetStatus";
            this.lblNetStatus.Size = new System.Drawing.Size(110, 20);
            this.lblNetStatus.Text = "未连接";
            // 
            // lblNetType
            // 
            this.lblNetType.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lblNetType.ForeColor = System.Drawing.Color.Blue;
            this.lblNetType.Location = new System.Drawing.Point(125, 69);
            this.lblNetType.Name = "lblNetType";
            this.lblNetType.Size = new System.Drawing.Size(97, 20);
            this.lblNetType.Text = "WIFI";
            // 
            // lblSignalStrength
            // 
            this.lblSignalStrength.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lblSignalStrength.ForeColor = System.Drawing.Color.Blue;
            this.lblSignalStrength.Location = new System.Drawing.Point(125, 89);
            this.lblSignalStrength.Name = "lblSignalStrength";
            this.lblSignalStrength.Size = new System.Drawing.Size(97, 20);
            this.lblSignalStrength.Text = "0";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.panel2.Controls.Add(this.picClose);
            this.panel2.Controls.Add(this.signalStatus);
            this.panel2.Controls.Add(this.netStatus);
            this.panel2.Controls.Add(this.batteryStatus);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(238, 26);
            // 
            // picClose
            // 
            this.picClose.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picClose.BackgroundImage")));
            this.picClose.ImageIndex = 0;
            this.picClose.Location = new System.Drawing.Point(211, 0);
            this.picClose.Name = "picClose";
            this.picClose.Size = new System.Drawing.Size(25, 25);
            this.picClose.TabIndex = 11;
            this.picClose.Click += new System.EventHandler(this.picClose_Click);
            // 
            // signalStatus
            // 
            this.signalStatus.BackgroundImage = null;
            this.signalStatus.ImageIndex = 0;
            this.signalStatus.Location = new System.Drawing.Point(89, 6);
            this.signalStatus.Name = "signalStatus";
            this.signalStatus.Size = new System.Drawing.Size(16, 16);
            this.signalStatus.TabIndex = 7;
            // 
            // netStatus
            // 
            this.netStatus.BackgroundImage = null;
            this.netStatus.ImageIndex = 0;
            this.netStatus.Location = new System.Drawing.Point(47, 6);
            this.netStatus.Name = "netStatus";
            this.netStatus.Size = new System.Drawing.Size(16, 16);
            this.netStatus.TabIndex = 6;
            // 
            // batteryStatus
            // 
            this.batteryStatus.BackgroundImage = null;
            this.batteryStatus.ImageIndex = 0;
            this.batteryStatus.Location = new System.Drawing.Point(127, 6);
            this.batteryStatus.Name = "batteryStatus";
            this.batteryStatus.Size = new System.Drawing.Size(16, 16);
            this.batteryStatus.TabIndex = 10;
            // 
            // gbtnCloseNetwork
            // 
            this.gbtnCloseNetwork.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.gbtnCloseNetwork.Location = new System.Drawing.Point(127, 198);
            this.gbtnCloseNetwork.Name = "gbtnCloseNetwork";
            this.gbtnCloseNetwork.Size = new System.Drawing.Size(68, 27);
            this.gbtnCloseNetwork.TabIndex = 15;
            this.gbtnCloseNetwork.Text = "关闭网络";
            this.gbtnCloseNetwork.Click += new System.EventHandler(this.gbtnCloseNetwork_Click);
            // 
            // imageButton1
            // 
            this.imageButton1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("imageButton1.BackgroundImage")));
            this.imageButton1.Location = new System.Drawing.Point(219, 278);
            this.imageButton1.Name = "imageButton1";
            this.imageButton1.Size = new System.Drawing.Size(16, 16);
            this.imageButton1.TabIndex = 17;
            this.imageButton1.Click += new System.EventHandler(this.imageButton1_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(238, 297);
            this.ControlBox = false;
            this.Controls.Add(this.imageButton1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.lblSignalStrength);
            this.Controls.Add(this.lblNetType);
            this.Controls.Add(this.lblNetStatus);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.gbtnCloseNetwork);
            this.Controls.Add(this.btnNetChange);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "Form1";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Closed += new System.EventHandler(this.Form1_Closed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
