/*
 * Drives the network status window, Form1, against the device state set through State, and checks
 * its labels, icon frames and dialog texts. Each test builds a fresh form after dropping any
 * network link. Reports can arrive from background threads, so tests pump until the expected frame
 * shows rather than asserting at once. The signal tests turn timer1 off and tick it by hand
 * through Ticks, while battery changes come either from the device state, through PowerManager's
 * half-second poll, or directly through Power.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Ixvenor;
using Microsoft.WindowsCE.Forms;
using NetworkDemo;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The network status window against the device and input-panel stand-ins, one test a job.
    /// </summary>
    public class NetworkTests : IDisposable
    {
        readonly Form1 form;

        public NetworkTests()
        {
            State();
            // This runs before Form1 is built, so a link left by an earlier test, such as the WLAN
            // one that StartShowsWhatTheDeviceReports makes, doesn't show as connected at start.
            Device.DisconnectNetwork();
            form = new Form1();
        }

        public void Dispose()
        {
            // ExitAsksFirstAndStopsTheManagers disposes the window itself, so Close is skipped
            // then.
            if (!form.IsDisposed) form.Close();
            form.Dispose();
        }

        /// <summary>
        /// Writes the device's state: both radios on with a signal, off AC at 55 percent, with
        /// the given lines after, which win.
        /// </summary>
        static void State(params string[] changes)
        {
            Ui.StandIn("DEVICE_STATE", new[] { "gsm_power = 1", "gsm_signal = 18", "wlan_power = 1", "wlan_signal = -62", "ac_line = 0", "battery = 55" }.Concat(changes).ToArray());
        }

        T C<T>(string name)
        {
            return Ui.Get<T>(form, name);
        }

        int Frame(string picture)
        {
            // ImageIndex is the frame of the icon strip that is drawn, so tests compare it with
            // the form's image-type enums cast to int.
            return C<PDADemo.PictureControl>(picture).ImageIndex;
        }

        /// <summary>
        /// Clicks a button and returns every network status the label went through.
        /// </summary>
        List<string> Statuses(string button, int frame)
        {
            Label status = C<Label>("lblNetStatus");
            List<string> seen = new List<string>();
            // Each text is recorded on TextChanged, so a status shown only briefly, such as
            // connecting, is still caught.
            EventHandler record = delegate { seen.Add(status.Text); };
            status.TextChanged += record;
            C<Button>(button).PerformClick();
            // Waits up to 3000 for the expected frame and for at least two statuses, the
            // in-progress one and the result; the handler is then removed so later texts aren't
            // recorded.
            Ui.Pump(3000, () => Frame("netStatus") == frame && seen.Count > 1);
            status.TextChanged -= record;
            return seen;
        }

        /// <summary>
        /// Lets timer1 tick n times.
        /// </summary>
        void Ticks(int n)
        {
            for (int i = 0; i < n; i++)
                Ui.Raise(C<Timer>("timer1"), "OnTick", EventArgs.Empty);
        }

        void Power(int acLine, int percent)
        {
            // form.PowerMgr goes in as the sender, as PowerManager's own reports have it, so
            // battery handling is tested without waiting for a poll.
            Ui.Raise(form, "PowerNotify", form.PowerMgr, new PowerNotifyEventArgs(acLine, percent));
        }

        [Fact]
        public void StartShowsWhatTheDeviceReports()
        {
            // The link stands before the form starts, and DeviceWatcher polls once at Start, so
            // the first report is WLAN connected.
            Device.ConnectNetwork((int)ConnType.Wlan);
            form.Show();
            Ui.Pump(3000, () => Frame("batteryStatus") != 0 && Frame("netStatus") != 0);
            // 已连接 means connected; the default state, off AC at 55 percent, gives the Normal
            // battery frame.
            Assert.Equal("已连接", C<Label>("lblNetStatus").Text);
            Assert.Equal((int)Form1.NetImageType.WlanConnected, Frame("netStatus"));
            Assert.Equal((int)Form1.BatteryImageType.Normal, Frame("batteryStatus"));
            Assert.Equal(96, C<PDADemo.PictureControl>("batteryStatus").BackgroundImage.Width);
            Assert.Equal(25, C<PDADemo.PictureControl>("picClose").BackgroundImage.Width);
        }

        [Fact]
        public void ConnectNetworkWithWifiAndGprs()
        {
            form.Show();
            // No radio is chosen before this first connect, yet it gives WLAN.
            Assert.Equal(new[] { "正在连接...", "已连接" }, Statuses("btnNetChange", (int)Form1.NetImageType.WlanConnected));
            Assert.Equal("WIFI", C<Label>("lblNetType").Text);
            C<RadioButton>("rbGprs").Checked = true;
            Assert.Equal(new[] { "正在连接...", "已连接" }, Statuses("btnNetChange", (int)Form1.NetImageType.GprsConnected));
            Assert.Equal("GPRS", C<Label>("lblNetType").Text);

            // A GSM signal of 99 means none, and the GPRS connect fails: connecting, then 未连接, not
            // connected.
            State("gsm_signal = 99");
            Assert.Equal(new[] { "正在连接...", "未连接" }, Statuses("btnNetChange", (int)Form1.NetImageType.NoConnect));
        }

        [Fact]
        public void CloseNetworkAndALinkTheDeviceDrops()
        {
            form.Show();
            Statuses("btnNetChange", (int)Form1.NetImageType.WlanConnected);
            // Closing shows disconnecting, then not connected, the two states Disconnect raises in
            // turn.
            Assert.Equal(new[] { "正在断开连接...", "未连接" }, Statuses("gbtnCloseNetwork", (int)Form1.NetImageType.NoConnect));

            Statuses("btnNetChange", (int)Form1.NetImageType.WlanConnected);
            // With the WLAN radio off, the link drops; NetworkManager's poll finds -1 and reports
            // NotConnected with no button pressed.
            State("wlan_power = 0");
            Ui.Pump(3000, () => Frame("netStatus") == (int)Form1.NetImageType.NoConnect);
            Assert.Equal("未连接", C<Label>("lblNetStatus").Text);
        }

        [Fact]
        public void SignalOfTheSelectedTypeEvery26thTick()
        {
            Label strength = C<Label>("lblSignalStrength");
            form.Show();
            C<Timer>("timer1").Enabled = false;
            // With timer1 off, only hand ticks count: after 25 ticks the strength is still 0, and
            // the 26th reads the WLAN signal of -62.
            Ticks(25);
            Assert.Equal("0", strength.Text);
            Ticks(1);
            Assert.Equal("-62", strength.Text);
            Assert.Equal((int)Form1.SignalImageType.Good, Frame("signalStatus"));

            // Connecting GPRS sets ConnectType to Gprs, so later reads take the GSM signal; any 26
            // ticks in a row include exactly one read.
            C<RadioButton>("rbGprs").Checked = true;
            C<Button>("btnNetChange").PerformClick();
            State("gsm_signal = 22");
            Ticks(26);
            Assert.Equal("22", strength.Text);
            Assert.Equal((int)Form1.SignalImageType.Strong, Frame("signalStatus"));
            State("gsm_power = 0");
            Ticks(26);
            // With the GSM modem off, the label reads 无, none.
            Assert.Equal("无", strength.Text);
            Assert.Equal((int)Form1.SignalImageType.None, Frame("signalStatus"));
        }

        [Fact]
        public void SignalBucketsAtTheirEdges()
        {
            form.Show();
            C<Timer>("timer1").Enabled = false;
            // Each pair is a reading and its expected frame, taken on both sides of each bucket
            // edge: GSM 11 and 12 fall in frames 1 and 2, and 99 lands in frame 0, as 0 does.
            var gsm = new[] { Tuple.Create(0, 0), Tuple.Create(1, 1), Tuple.Create(11, 1), Tuple.Create(12, 2), Tuple.Create(16, 2), Tuple.Create(17, 3), Tuple.Create(21, 3), Tuple.Create(22, 4), Tuple.Create(31, 4), Tuple.Create(99, 0) };
            // WLAN readings are in dBm: -92 and below give frame 0, -57 and above frame 4, and 0,
            // no signal, frame 0.
            var wlan = new[] { Tuple.Create(0, 0), Tuple.Create(-92, 0), Tuple.Create(-91, 1), Tuple.Create(-82, 1), Tuple.Create(-81, 2), Tuple.Create(-71, 2), Tuple.Create(-70, 3), Tuple.Create(-58, 3), Tuple.Create(-57, 4) };
            foreach (var edge in wlan)
            {
                State("wlan_signal = " + edge.Item1);
                Ticks(26);
                Assert.Equal(edge.Item2, Frame("signalStatus"));
            }
            // ConnectType is static, so setting it switches the form to GSM readings without
            // connecting, and it stays set after this test.
            NetworkManager.ConnectType = ConnType.Gprs;
            foreach (var edge in gsm)
            {
                State("gsm_signal = " + edge.Item1);
                Ticks(26);
                Assert.Equal(edge.Item2, Frame("signalStatus"));
            }
        }

        [Fact]
        public void BatteryIconAndLowBatteryAlert()
        {
            // Starting at 7 percent shows the Danger frame but raises no alert within the first
            // second.
            State("battery = 7");
            List<string> alerts = Ui.Answer(delegate
            {
                form.Show();
                Ui.Pump(1000);
            });
            Assert.Empty(alerts);
            Assert.Equal((int)Form1.BatteryImageType.Danger, Frame("batteryStatus"));
            // Ten minutes on, the alert shows once, and not again within the next ten.
            typeof(Form1).GetField("lastAlertTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(form, DateTime.Now.AddMinutes(-11));
            // The alert text says the battery is too low and asks to change it.
            Assert.Equal(new[] { "电量太低，请注意换电池" }, Ui.Answer(() => Power(0, 6)));
            Assert.Empty(Ui.Answer(() => Power(0, 5)));

            // The AC change comes through PowerManager's poll of the device state, so the test
            // waits for the AC frame.
            State("ac_line = 1", "battery = 5");
            Ui.Pump(3000, () => Frame("batteryStatus") == (int)Form1.BatteryImageType.AC);
            Assert.Equal((int)Form1.BatteryImageType.AC, Frame("batteryStatus"));
        }

        [Fact]
        public void BatteryBucketsAtTheirEdges()
        {
            // Pairs of percent and frame sit on both sides of each edge, in steps of twenty: 8 to
            // 20 gives frame 0, and 81 to 100 gives frame 4; none of them raises an alert.
            var edges = new[] { Tuple.Create(8, 0), Tuple.Create(20, 0), Tuple.Create(21, 1), Tuple.Create(40, 1), Tuple.Create(41, 2), Tuple.Create(60, 2), Tuple.Create(61, 3), Tuple.Create(80, 3), Tuple.Create(81, 4), Tuple.Create(100, 4) };
            foreach (var edge in edges)
            {
                Assert.Empty(Ui.Answer(() => Power(0, edge.Item1)));
                Assert.Equal(edge.Item2, Frame("batteryStatus"));
            }
            // On AC, even 7 percent raises no alert.
            Assert.Empty(Ui.Answer(() => Power(1, 7)));
        }

        [Fact]
        public void InputMethodMenuPicksAMethodOrHidesThePanel()
        {
            form.Show();
            ContextMenu menu = C<ContextMenu>("contextMenu1");
            InputPanel panel = C<InputPanel>("inputPanel1");
            // 隐藏输入面板 means hide input panel; a separator sets it apart from the two input methods.
            Assert.Equal(new[] { "Keyboard", "Letter Recognizer", "-", "隐藏输入面板" }, menu.MenuItems.Cast<MenuItem>().Select(i => i.Text));
            Control button = C<Control>("imageButton1");
            // Picking a method makes it current and shows the panel; picking the last item hides
            // the panel.
            Ui.Pick(form, menu, () => Ui.Raise(button, "OnClick", EventArgs.Empty), "Letter Recognizer");
            Assert.Equal("Letter Recognizer", panel.CurrentInputMethod.Name);
            Assert.True(panel.Enabled);
            Ui.Pick(form, menu, () => Ui.Raise(button, "OnClick", EventArgs.Empty), "隐藏输入面板");
            Assert.False(panel.Enabled);
        }

        [Fact]
        public void F2ShowsTheKeyboard()
        {
            form.Show();
            InputPanel panel = C<InputPanel>("inputPanel1");
            Ui.Raise(form, "OnKeyDown", new KeyEventArgs(Keys.F2));
            // F2 makes the method with this Clsid current and shows the panel.
            Assert.Equal(new Guid("42429667-ae04-11d0-a4f8-00aa00a749b9"), panel.CurrentInputMethod.Clsid);
            Assert.True(panel.Enabled);
        }

        [Fact]
        public void ExitAsksFirstAndStopsTheManagers()
        {
            form.Show();
            Control close = C<Control>("picClose");
            // Answering No keeps the window open; Yes closes and disposes it.
            Assert.Equal(new[] { "Exit?[Y/N]" }, Ui.Answer(() => Ui.Raise(close, "OnClick", EventArgs.Empty), DialogResult.No));
            Assert.True(form.Visible);
            Ui.Answer(() => Ui.Raise(close, "OnClick", EventArgs.Empty), DialogResult.Yes);
            Assert.True(form.IsDisposed);

            // After exit, a battery change over 1200, more than two half-second polls, is expected
            // to raise no PowerNotify, as the watcher's thread has been stopped.
            int notices = 0;
            form.PowerMgr.PowerNotify += delegate { notices++; };
            State("battery = 90");
            Ui.Pump(1200);
            Assert.Equal(0, notices);
        }
    }
}
