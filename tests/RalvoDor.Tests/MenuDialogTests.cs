/*
 * Opens the main window's menu dialogs (About, the password prompt, the debug frame view and the
 * MAC change) and checks what they show or store. NewMainForm loads a MainForm with English texts
 * and, on request, one added device. Dialogs raised by a call are handled through Ui.Answering,
 * whose callback can fill a dialog before choosing its result. The MAC tests read the stored MAC
 * straight from the EHT1 port of GlobalClass.config and from the frame that set_data writes into
 * GlobalClass.send_data.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace RalvoDor.Tests
{
    public class MenuDialogTests
    {
        /// <summary>
        /// Language and DownloadMac are fixed before loading, so each test starts with English
        /// texts and DownloadMac cleared. The device gives set_data and the MAC tests a
        /// configuration to work on.
        /// </summary>
        static MainForm NewMainForm(bool device)
        {
            MainForm form = new MainForm();
            GlobalClass.Language = "en";
            GlobalClass.DownloadMac = false;
            Ui.Call(form, "MainForm_Load", null, EventArgs.Empty);
            if (device) form.add_device("NORVERIO-S2E1");
            return form;
        }

        static string StoredMac()
        {
            // The MAC text of the IntPort named EHT1 under InternetPort. First throws if no such
            // port exists.
            return GlobalClass.config.Root.Element("InternetPort").Elements("IntPort").First(el => (string)el.Attribute("name") == "EHT1").Element("MAC").Value;
        }

        [Fact]
        public void About_shows_the_name_and_version()
        {
            using (MainForm form = NewMainForm(false))
            {
                string[] shown = null;
                // The callback reads the labels while the dialog is still open, then closes it
                // with OK. The returned list holds its caption.
                var seen = Ui.Answering(() => Ui.Click(form, "关于ToolStripMenuItem_Click"), dialog =>
                {
                    shown = new[] { Ui.Get<Label>(dialog, "label_name").Text, Ui.Get<Label>(dialog, "label_version").Text };
                    return DialogResult.OK;
                });
                Assert.Equal("About", seen.Single());
                Assert.Equal(new[] { "Name: RalvoDor", "Version: " + typeof(MainForm).Assembly.GetName().Version }, shown);
            }
        }

        [Fact]
        public void Password_dialog_refuses_an_entry_and_cancel_opens_nothing()
        {
            using (MainForm form = NewMainForm(false))
            {
                bool openAfterOk = false;
                var seen = Ui.Answering(() => Ui.Click(form, "DeBugForm_show_menuitem_Click"), dialog =>
                {
                    // Any other modal window, here the wrong-password box, is closed with OK.
                    if (!(dialog is inputpassword)) return DialogResult.OK;
                    Ui.Get<TextBox>(dialog, "password_textbox").Text = "secret";
                    // Queued so the click runs inside the prompt's own modal loop, where the timer
                    // can still close the box it raises.
                    dialog.BeginInvoke(new Action(() =>
                    {
                        Ui.Get<Button>(dialog, "OK_btn").PerformClick();
                        // If the prompt is still visible with no result after OK, the wrong entry
                        // kept it open.
                        openAfterOk = dialog.Visible && dialog.DialogResult == DialogResult.None;
                        // Cancel closes the prompt; the test then checks that no debug window was
                        // opened.
                        dialog.DialogResult = DialogResult.Cancel;
                    }));
                    // Returning None stops Answering from closing the prompt itself.
                    return DialogResult.None;
                });
                Assert.Equal(new[] { "Enter the password", "Wrong password!" }, seen);
                Assert.True(openAfterOk);
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is INFODEBUGFORM);
            }
        }

        [Fact]
        public void Debug_window_shows_the_frame_set_data_built()
        {
            using (MainForm form = NewMainForm(true))
            {
                Ui.Call(form, "set_data");
                using (INFODEBUGFORM debug = new INFODEBUGFORM())
                {
                    // The frame is shown as two-digit hex bytes separated by single spaces, so the
                    // number of parts equals the number of bytes in the frame.
                    string[] shown = Ui.Get<TextBox>(debug, "frame_textbox").Text.Split(' ');
                    Assert.Equal(GlobalClass.data_length, shown.Length);
                    // Work mode 1 (transparent), then the model code of NORVERIO-S2E1.
                    Assert.Equal(new[] { "01", "01" }, shown.Take(2));
                    Assert.Equal(GlobalClass.send_data[GlobalClass.data_length - 1].ToString("X2"), shown.Last());
                }
            }
        }

        [Fact]
        public void Change_mac_keeps_the_mac_and_the_next_download_sends_it()
        {
            using (MainForm form = NewMainForm(true))
            {
                using (changeMac change = new changeMac())
                {
                    Ui.Get<TextBox>(change, "mac_textbox").Text = "1A-2B-3C-4D-5E-6F";
                    Ui.Click(change, "OK_btn_Click");
                    Assert.Equal(DialogResult.OK, change.DialogResult);
                }
                // The MAC is stored in the config exactly as typed, dashes included.
                Assert.Equal("1A-2B-3C-4D-5E-6F", StoredMac());
                // set_data raises a single box that names the new MAC.
                var seen = Ui.Answering(() => Ui.Call(form, "set_data"));
                Assert.Contains("1A-2B-3C-4D-5E-6F", Assert.Single(seen));
                // The six MAC bytes sit right after the frame's first two bytes, which the debug
                // test shows as work mode and model code.
                Assert.Equal(new byte[] { 0x1A, 0x2B, 0x3C, 0x4D, 0x5E, 0x6F }, GlobalClass.send_data.Skip(2).Take(6));
            }
        }

        [Fact]
        public void Change_mac_refuses_a_malformed_mac()
        {
            using (MainForm form = NewMainForm(true))
            {
                string before = StoredMac();
                using (changeMac change = new changeMac())
                {
                    // G is not a hex digit, so the last pair is malformed.
                    Ui.Get<TextBox>(change, "mac_textbox").Text = "1A-2B-3C-4D-5E-6G";
                    Assert.Contains("malformed", Assert.Single(Ui.Answering(() => Ui.Click(change, "OK_btn_Click"))));
                    // The result stays None, so the dialog is not closed.
                    Assert.Equal(DialogResult.None, change.DialogResult);
                }
                Assert.Equal(before, StoredMac());
                // A refused MAC leaves DownloadMac cleared, as NewMainForm set it.
                Assert.False(GlobalClass.DownloadMac);
            }
        }
    }
}
