/*
 * Drives the reader tool's MainFrm through its controls and checks the strings each action yields
 * and the values left in its fields, with the tags in the reader's field given as strings to
 * Field. Each test gets a fresh window with one MIFARE 1K tag in the field. Ready powers the
 * reader on, opens RF and picks a protocol, and Choose15693 builds on Ready to scan for and pick a
 * 15693 UID, so tests call these helpers first and then exercise one job. Click returns a list of
 * strings that tests compare with the expected messages; an action that succeeds quietly gives an
 * empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using HFReaderCS;
using Ixvenor.RFID;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The reader tool's window against the reader stand-in, one test a job.
    /// </summary>
    public class HFReaderTests : IDisposable
    {
        /// <summary>
        /// Each tag string is a type and then a UID; the 15693 tags written inline add two more
        /// numbers, which the tests treat as bytes per block and block count.
        /// </summary>
        const string Mifare1K = "MIFARE1K 1A2B3C4D", UltraLight = "ULTRALIGHT 04A1B2C3D4E5F6";
        /// <summary>
        /// xUnit builds a new instance of this class for each test, so each test gets its own
        /// window and no state on a form carries from one test to the next.
        /// </summary>
        readonly MainFrm form = new MainFrm();

        public HFReaderTests()
        {
            // Every test starts with the 1K tag in the field; a test that needs other tags calls
            // Field again before it acts.
            Field(Mifare1K);
            form.Show();
        }

        public void Dispose()
        {
            // A test may close the window itself, as PowerOffByButtonAndWhenTheWindowCloses does,
            // so Close runs only on a window that is still open; Dispose follows either way.
            if (!form.IsDisposed) form.Close();
            form.Dispose();
        }

        static void Field(params string[] tags)
        {
            // Field() with no tags is how the tests model an empty field, as in the failure cases
            // of GetTagFillsTheUidOrReportsTheFailure.
            Ui.StandIn("HFREADER_FIELD", tags);
        }

        T C<T>(string name)
        {
            // Every lookup goes against this test's own form, by a field name such as "timer1" or
            // "tabControl1" and a type.
            return Ui.Get<T>(form, name);
        }

        /// <summary>
        /// Opens the button's tab, as a hidden button takes no click, and clicks it.
        /// </summary>
        List<string> Click(string button)
        {
            Button target = C<Button>(button);
            // The cast holds only for a button placed directly on a tab page; a button nested in a
            // panel would make it throw InvalidCastException.
            C<TabControl>("tabControl1").SelectedTab = (TabPage)target.Parent;
            return Ui.Click(target);
        }

        void Key(string method, Keys key)
        {
            // Key events go to the window itself; the scan tests use Keys.F23, holding it down and
            // releasing it.
            Ui.Raise(form, method, new KeyEventArgs(key));
        }

        /// <summary>
        /// Powers on with Auto, opens RF and presses a mode button.
        /// </summary>
        void Ready(string modeButton)
        {
            // Concat keeps the power-on message ahead of the RF one, so both must succeed, in that
            // order, before the mode button is pressed.
            C<ComboBox>("comboBox1").SelectedIndex = 0;
            Assert.Equal(new[] { "power on success.", "OpenRF: Succ!" }, Click("btnConnect").Concat(Click("btnOpenRF")));
            // Its message isn't checked here; ModeButtonsSwitchProtocol checks it.
            Click(modeButton);
        }

        /// <summary>
        /// Scans the 15693 tab with the scan key and picks the first UID on the R&amp;W tab.
        /// </summary>
        void Choose15693(string tag)
        {
            Field(tag);
            Ready("button2");
            // The scan key is pressed with tab 3 selected, and the UID is picked on tab 4.
            C<TabControl>("tabControl1").SelectedIndex = 3;
            Key("OnKeyDown", Keys.F23);
            // Setting SelectedIndex to 0 assumes the scan found at least one UID; on an empty
            // combo box it throws ArgumentOutOfRangeException.
            Ui.Pump(300);
            C<TabControl>("tabControl1").SelectedIndex = 4;
            C<ComboBox>("comboBox15693UIDList").SelectedIndex = 0;
        }

        [Fact]
        public void PowerOnTakesThePortChoice()
        {
            ComboBox port = C<ComboBox>("comboBox1");
            port.SelectedIndex = 0;
            // Port choices 0 and 3 both power on; after each, Connect is greyed out and Disconnect
            // is enabled until power off.
            Assert.Equal(new[] { "power on success." }, Click("btnConnect"));
            Assert.False(C<Button>("btnConnect").Enabled);
            Assert.True(C<Button>("btnDisconnect").Enabled);
            Click("btnDisconnect");
            port.SelectedIndex = 3;
            Assert.Equal(new[] { "power on success." }, Click("btnConnect"));
            Click("btnDisconnect");

            // With no list choice, the typed text "COM3" is not enough to power on.
            port.SelectedIndex = -1;
            port.Text = "COM3";
            Assert.Equal(new[] { "power on failed." }, Click("btnConnect"));
            // Points HFREADER_FIELD, the name Field uses, at a missing file; power on then fails
            // even with a listed port, and both buttons stay in their powered-off state.
            Environment.SetEnvironmentVariable("HFREADER_FIELD", "/nonexistent/field.txt");
            port.SelectedIndex = 1;
            Assert.Equal(new[] { "power on failed." }, Click("btnConnect"));
            Assert.True(C<Button>("btnConnect").Enabled);
            Assert.False(C<Button>("btnDisconnect").Enabled);
        }

        [Fact]
        public void PowerOffByButtonAndWhenTheWindowCloses()
        {
            Ready("button1");
            Assert.Equal(new[] { "power off success." }, Click("btnDisconnect"));
            Assert.True(C<Button>("btnConnect").Enabled);
            // After power off, RF can't be opened: OpenRf returns the PowerError status.
            Assert.Equal((int)HFReader.Status.PowerError, HFReader.OpenRf());

            // Closing the window while the reader is on leaves it unpowered too, so OpenRf again
            // gives PowerError.
            Click("btnConnect");
            form.Close();
            Assert.Equal((int)HFReader.Status.PowerError, HFReader.OpenRf());
        }

        [Fact]
        public void OpenAndCloseRfNeedPower()
        {
            // Without power, both RF buttons refuse with the same message; after Ready, CloseRF
            // succeeds because RF is open.
            Assert.Equal(new[] { "Connect to the reader first" }, Click("btnOpenRF"));
            Assert.Equal(new[] { "Connect to the reader first" }, Click("btnCloseRF"));
            Ready("button1");
            Assert.Equal(new[] { "CloseRF: Succ!" }, Click("btnCloseRF"));
        }

        [Fact]
        public void ModeButtonsSwitchProtocol()
        {
            // Before power on, the mode change fails, and the message carries return 132 and error
            // code 0 as given.
            Assert.Equal(new[] { "change to 14443A mode:return 132, errorCode0" }, Click("button1"));
            Ready("button1");
            Assert.Equal(new[] { "change to 15693 mode: Succ!" }, Click("button2"));
            Assert.Equal(new[] { "change to 14443A mode: Succ!" }, Click("button1"));
        }

        [Fact]
        public void ScanKeyLists14443AUidsOnceAndSkipsUltraLight()
        {
            Ready("button1");
            TabControl tabs = C<TabControl>("tabControl1");
            Timer timer = C<Timer>("timer1");
            ListBox list = C<ListBox>("listBox14443A");
            // Tab 1 is the 14443A scan tab: pressing F23 there starts timer1.
            tabs.SelectedIndex = 1;
            Field(UltraLight);
            Key("OnKeyDown", Keys.F23);
            Assert.True(timer.Enabled);
            Ui.Pump(500);
            Assert.Empty(list.Items);
            // Each UID shows once even though the timer ticks several times in 500, and the 1K's
            // UID stays listed after that tag leaves the field, so the list gathers distinct UIDs.
            Field(Mifare1K);
            Ui.Pump(500);
            Field("MIFARE4K 5E6F7081");
            Ui.Pump(500);
            Assert.Equal(new[] { "1A2B3C4D", "5E6F7081" }, list.Items.Cast<string>());

            Key("OnKeyUp", Keys.F23);
            Assert.False(timer.Enabled);
            // Pressing the key again starts the timer, and leaving for tab 2 stops it.
            Key("OnKeyDown", Keys.F23);
            tabs.SelectedIndex = 2;
            Assert.False(timer.Enabled);
        }

        [Fact]
        public void ScanKeyLists15693UidsOnBothTabs()
        {
            // The last two numbers give 4 bytes a block and 64 blocks; only the UID matters here,
            // and it reaches both the list box and the combo box.
            Choose15693("ISO15693 11223344556607E0 4 64");
            Assert.Equal(new[] { "11223344556607E0" }, C<ListBox>("listBoxUIDList").Items.Cast<string>());
            Assert.Equal(new[] { "11223344556607E0" }, C<ComboBox>("comboBox15693UIDList").Items.Cast<string>());
        }

        [Fact]
        public void GetTagFillsTheUidOrReportsTheFailure()
        {
            TextBox uid = C<TextBox>("textBox14443AUID");
            Ready("button1");
            // A successful GetTag shows no message and writes the UID, for 1K and UltraLight
            // alike; the UltraLight's seven-byte UID shows as fourteen hex digits.
            Assert.Empty(Click("btn14443AGetTag"));
            Assert.Equal("1A2B3C4D", uid.Text);
            Field(UltraLight);
            Assert.Empty(Click("btn14443AGetTag"));
            Assert.Equal("04A1B2C3D4E5F6", uid.Text);

            // Three failures follow, each with its own return and error code: no tag in the field,
            // RF closed, and the reader in 15693 mode after button2.
            Field();
            Assert.Equal(new[] { "ISO14443ARequest:return 16, errorCode32" }, Click("btn14443AGetTag"));
            Click("btnCloseRF");
            Assert.Equal(new[] { "ISO14443ARequest:return 5, errorCode0" }, Click("btn14443AGetTag"));
            Click("btnOpenRF");
            Click("button2");
            Assert.Equal(new[] { "ISO14443ARequest:return 31, errorCode0" }, Click("btn14443AGetTag"));
        }

        [Fact]
        public void ReadAuthenticatesMifareSectorsAndWarnsOnBadInput()
        {
            // On a MIFARE Classic 4K, sectors 32 and up have sixteen blocks, so block 15 of sector
            // 33 is its last block, as block 3 is of sector 1; both reads return these same 32
            // digits.
            const string trailer = "FFFFFFFFFFFFFF078069FFFFFFFFFFFF";
            TextBox sector = C<TextBox>("textBox14443ASector"), block = C<TextBox>("textBox14443ABlockNum"), key = C<TextBox>("textBox14443AKey");
            TextBox data = C<TextBox>("textBox14443ADataReaded");
            Field("MIFARE4K 5E6F7081");
            Ready("button1");
            sector.Text = "1";
            block.Text = "3";
            Assert.Empty(Click("btn14443ARead"));
            Assert.Equal(trailer, data.Text);
            C<RadioButton>("rdbtn14443AUseKeyB").Checked = true;
            sector.Text = "33";
            block.Text = "15";
            Assert.Empty(Click("btn14443ARead"));
            Assert.Equal(trailer, data.Text);

            // A wrong key fails authentication, and a key that isn't twelve hex digits, whether
            // too short or holding a G, is refused as input.
            key.Text = "000000000000";
            Assert.Equal(new[] { "Authentication failed" }, Click("btn14443ARead"));
            key.Text = "FFFF";
            Assert.Equal(new[] { "Incorrectness Key" }, Click("btn14443ARead"));
            key.Text = "FFFFFFFFFFFG";
            Assert.Equal(new[] { "Incorrectness Key" }, Click("btn14443ARead"));
            key.Text = "FFFFFFFFFFFF";
            block.Text = "";
            Assert.Equal(new[] { "Incorrectness block number" }, Click("btn14443ARead"));
            block.Text = "b";
            Assert.Equal(new[] { "Incorrectness block number" }, Click("btn14443AWrite"));
            // Block is still "b" when the sector is made empty, yet the sector message comes out,
            // so the sector is checked before the block in both Read and Write.
            sector.Text = "";
            Assert.Equal(new[] { "Incorrectness sector" }, Click("btn14443ARead"));
            sector.Text = "s";
            Assert.Equal(new[] { "Incorrectness sector" }, Click("btn14443AWrite"));

            // UltraLight reads take no sector or key; block 0 starts with the first three UID
            // bytes, 04A1B2.
            Field(UltraLight);
            block.Text = "0";
            Assert.Empty(Click("btn14443ARead"));
            Assert.StartsWith("04A1B2", data.Text);
        }

        [Fact]
        public void WriteTakesSixteenBytesForMifareAndFourForUltraLight()
        {
            TextBox write = C<TextBox>("textBox14443AWriteData"), data = C<TextBox>("textBox14443ADataReaded");
            Ready("button1");
            Click("btn14443AGetTag");
            C<TextBox>("textBox14443ASector").Text = "2";
            C<TextBox>("textBox14443ABlockNum").Text = "1";
            // Focus sets the box's limit from the tag GetTag last found; the byte counter includes
            // the key being pressed, so five digits plus '2' make six digits, 3 bytes.
            Ui.Raise(write, "OnGotFocus", EventArgs.Empty);
            write.Text = "00112";
            Ui.Raise(write, "OnKeyPress", new KeyPressEventArgs('2'));
            Assert.Equal("Inputed 3 bytes", C<Label>("label15").Text);
            Assert.Equal(new[] { "Incorrectness data to write" }, Click("btn14443AWrite"));
            // MIFARE writes take exactly 32 hex digits, 16 bytes; a G fails the check, and a good
            // write reads back unchanged.
            write.Text = "00112233445566778899AABBCCDDEEFG";
            Assert.Equal(new[] { "Incorrectness data to write" }, Click("btn14443AWrite"));
            write.Text = "00112233445566778899AABBCCDDEEFF";
            Assert.Equal(new[] { "ISO14443AWrite: Succ!" }, Click("btn14443AWrite"));
            Click("btn14443ARead");
            Assert.Equal(write.Text, data.Text);

            Field(UltraLight);
            Click("btn14443AGetTag");
            C<TextBox>("textBox14443ABlockNum").Text = "4";
            // After GetTag finds the UltraLight, focus limits the box to 8 digits, 4 bytes, which
            // block 4 takes, and a read starts with them.
            Ui.Raise(write, "OnGotFocus", EventArgs.Empty);
            Assert.Equal(8, write.MaxLength);
            write.Text = "DEADBEEF";
            Assert.Equal(new[] { "ISO14443AWrite: Succ!" }, Click("btn14443AWrite"));
            Click("btn14443ARead");
            Assert.StartsWith("DEADBEEF", data.Text);
        }

        [Fact]
        public void ChoosingA15693UidFillsTypeMaxBlockAndBlockSize()
        {
            // 8 and 250 give 8-byte blocks and 250 blocks: the max block shown is 249, one less
            // than the count, and the block-size combo box lands on index 1.
            Choose15693("ISO15693 A1A2A3A4A5A608E0 8 250");
            Assert.Equal(0, C<ComboBox>("comboBox15693TagType").SelectedIndex);
            Assert.Equal("249", C<TextBox>("textBox15693MaxBlock").Text);
            Assert.Equal(1, C<ComboBox>("comboBox15693BlockSize").SelectedIndex);

            // Back in 14443A mode, picking a UID fails to get tag information; the UID is
            // duplicated so that a new index can be picked and the change fires.
            Click("button1");
            ComboBox uids = C<ComboBox>("comboBox15693UIDList");
            uids.Items.Add(uids.Items[0]);
            Assert.Equal(new[] { "Get tag information failed" }, Ui.Answer(() => uids.SelectedIndex = 1));
        }

        [Fact]
        public void Read15693ShowsTheBlockWithItsSecurityStatus()
        {
            // With 16 blocks of 4 bytes, block 15, the last, reads as eight zero digits with the
            // security status in parentheses; block 16 leaves the box empty, and 256 is refused as
            // input.
            Choose15693("ISO15693 01020304050602E0 4 16");
            C<TextBox>("textBox15693BlockNumber").Text = "15";
            Assert.Empty(Click("btn15693Read"));
            Assert.Equal("00000000(00)", C<TextBox>("textBox15693DataReaded").Text);
            C<TextBox>("textBox15693BlockNumber").Text = "16";
            Click("btn15693Read");
            Assert.Equal("", C<TextBox>("textBox15693DataReaded").Text);
            C<TextBox>("textBox15693BlockNumber").Text = "256";
            Assert.Equal(new[] { "Incorrectness block number" }, Click("btn15693Read"));
        }

        [Fact]
        public void Write15693SetsTheOptionFromBlockSizeAndType()
        {
            TextBox block = C<TextBox>("textBox15693BlockNumber"), write = C<TextBox>("textBox15693Data");
            Choose15693("ISO15693 B1B2B3B4B5B608E0 8 250");
            // Type index 1 with 8-byte blocks gives a 16-digit limit; the data must be 16 hex
            // digits, and a space inside fails the check.
            C<ComboBox>("comboBox15693TagType").SelectedIndex = 1;
            Ui.Raise(write, "OnGotFocus", EventArgs.Empty);
            Assert.Equal(16, write.MaxLength);
            block.Text = "249";
            write.Text = "0102";
            Assert.Equal(new[] { "Data to write error" }, Click("btn15693Write"));
            write.Text = "01020304 5060708";
            Assert.Equal(new[] { "Data to write error" }, Click("btn15693Write"));
            write.Text = "0102030405060708";
            Assert.Equal(new[] { "WriteSingleBlock: Succ!" }, Click("btn15693Write"));
            Click("btn15693Read");
            Assert.Equal("0102030405060708(00)", C<TextBox>("textBox15693DataReaded").Text);
            // 249 is the last of 250 blocks; 250 passes the input check but the write fails with
            // the codes in the message.
            block.Text = "250";
            Assert.Equal(new[] { "WriteSingleBlock:return 12, errorCode16" }, Click("btn15693Write"));
            block.Text = "x";
            Assert.Equal(new[] { "Incorrectness block number" }, Click("btn15693Write"));
        }
    }
}
