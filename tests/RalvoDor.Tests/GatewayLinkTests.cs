using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using DeviceStandIn;
using Xunit;

namespace RalvoDor.Tests
{
    /// <summary>The gateway link against the gateway stand-in on a free 127.0.0.1 port.</summary>
    public class GatewayLinkTests
    {
        /// <summary>
        /// The language is set before the load handler runs because the tests compare English
        /// texts. The endpoint is set after it, so whatever the load leaves in that field is
        /// replaced by the loopback port.
        /// </summary>
        static MainForm Start(int port)
        {
            MainForm form = new MainForm();
            GlobalClass.Language = "en";
            Ui.Call(form, "MainForm_Load", null, EventArgs.Empty);
            Ui.Set(form, "ipEndPoint", new IPEndPoint(IPAddress.Loopback, port));
            return form;
        }

        // Clicks the button, then lets the program's timer tick until it stops itself; returns
        // the messages shown meanwhile.
        static List<string> Run(MainForm form, string button, string timer)
        {
            return Ui.Answering(() =>
            {
                Ui.Click(form, button);
                // The 20-second deadline keeps a timer that never stops from hanging the test; the
                // loop then just ends and the assertions see whatever state was reached.
                DateTime end = DateTime.Now.AddSeconds(20);
                while (Ui.Get<System.Windows.Forms.Timer>(form, timer).Enabled && DateTime.Now < end)
                {
                    // A Windows Forms timer ticks only through the message loop, so without
                    // DoEvents the timer would never fire on this thread.
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
            });
        }

        static string Text(MainForm form, string control)
        {
            object c = Ui.Get<object>(form, control);
            // CheckBox is tested first because it is also a Control; its Checked state ("True" or
            // "False") is compared instead of its caption. Anything that is not a Control is taken
            // as a ToolStripItem, such as a status-bar label.
            return c is CheckBox ? ((CheckBox)c).Checked.ToString() : c is Control ? ((Control)c).Text : ((ToolStripItem)c).Text;
        }

        static void Type(MainForm form, string box, string text)
        {
            Ui.Get<TextBox>(form, box).Text = text;
        }

        // The Ethernet fields as a user types them, the link's own address and port among them.
        static void Fields(MainForm form, int port)
        {
            Type(form, "MGIP_TEXTBOX", "127.0.0.1");
            Type(form, "MGSUBIP_TEXTBOX", "255.255.0.0");
            Type(form, "NET_GW_TEXTBOX", "10.1.2.3");
            Type(form, "DNSMainIP_TEXTBOX", "10.9.8.7");
            Type(form, "DNSBackupIP_TEXTBOX", "10.6.5.4");
            Type(form, "MGPORT_DATA_TEXTBOX", "1502");
            Type(form, "MGPORT_CONTROL_TEXTBOX", port.ToString());
            Type(form, "TEXTBOX_WatchDogOutTime", "300");
            Ui.Get<CheckBox>(form, "CheckBox_WatchDogEnable").Checked = true;
        }

        static string Tree(TreeNodeCollection nodes)
        {
            // Each node becomes name/text followed by its children in brackets, recursively; node
            // A with text x holding child B with text y gives "A/x(B/y())".
            return string.Concat(nodes.Cast<TreeNode>().Select(n => n.Name + "/" + n.Text + "(" + Tree(n.Nodes) + ")"));
        }

        // What the window shows and the configuration holds (the MAC is the gateway's own).
        static string Shown(MainForm form)
        {
            // The constructor makes a deep copy, so removing MAC below leaves the live
            // configuration untouched.
            XElement config = new XElement(GlobalClass.config.Root);
            config.Descendants("MAC").Remove();
            string[] fields = { "MGIP_TEXTBOX", "MGSUBIP_TEXTBOX", "NET_GW_TEXTBOX", "DNSMainIP_TEXTBOX", "DNSBackupIP_TEXTBOX",
                "MGPORT_DATA_TEXTBOX", "MGPORT_CONTROL_TEXTBOX", "TEXTBOX_WatchDogOutTime", "CheckBox_DHCPEnable", "CheckBox_WatchDogEnable", "workmode_tipbar" };
            // Four parts joined by newlines: tree, field texts separated by '|', the workmode
            // value and the configuration XML.
            return Tree(Ui.Get<TreeView>(form, "ConfigTree").Nodes) + "\n" + string.Join("|", fields.Select(f => Text(form, f)))
                + "\n" + Ui.Get<int>(form, "workmode") + "\n" + config;
        }

        // A link passed through to the gateway; the gateway's replies go on in pieces of at most
        // piece bytes, a pause after each, as a reply split across TCP segments arrives.
        static int Relay(int gateway, int piece)
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint once
            // the listener has started.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            new Thread(() =>
            {
                using (Socket client = listener.AcceptSocket())
                using (Socket device = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                {
                    // The listener stops after the first accept, so only one client is relayed.
                    listener.Stop();
                    device.Connect(IPAddress.Loopback, gateway);
                    // The client-to-gateway direction runs on a background thread in 4096-byte
                    // pieces; this thread splits the gateway-to-client direction. When it returns,
                    // the using blocks close both sockets, which ends the other thread's Receive.
                    new Thread(() => Pass(client, device, 4096)) { IsBackground = true }.Start();
                    Pass(device, client, piece);
                }
            }) { IsBackground = true }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        static void Pass(Socket from, Socket to, int piece)
        {
            byte[] buffer = new byte[4096];
            // Errors from sockets closed by the other side are swallowed, so a relay thread just
            // ends.
            try
            {
                // Receive returns 0 once the peer closes, ending the loop. With piece 20, a
                // 45-byte read goes out as 20, 20 and 5 bytes.
                for (int count; (count = from.Receive(buffer)) > 0; )
                    for (int i = 0; i < count; i += piece)
                    {
                        to.Send(buffer, i, Math.Min(piece, count - i), SocketFlags.None);
                        // The pause follows every piece in both directions, including each
                        // 4096-byte chunk sent toward the gateway.
                        Thread.Sleep(150);
                    }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds one sladdress element whose children hold the given values as text.
        /// </summary>
        static XElement Row(string fc, string from, string count, string to, string timeout, string change)
        {
            return new XElement("sladdress", new XElement("MODUFC", fc), new XElement("Modeladdress", from), new XElement("datanum", count),
                new XElement("MGaddress", to), new XElement("timeout", timeout), new XElement("datachangeout", change));
        }

        [Theory]
        [InlineData(1, "NORVERIO-S2E1", 1)]
        [InlineData(2, "NORVERIO-S4E2", 2)]
        public void Download_then_a_fresh_upload_gives_the_configuration_back(int mode, string model, byte code)
        {
            GatewayStandIn gateway = new GatewayStandIn(0, code);
            gateway.Start();
            GlobalClass.PortTypeCan_Dev = true;
            MainForm form = Start(gateway.Port);
            // Only mode 2 clicks the reflection menu item, and only mode 2 gives its slaves
            // sladdress rows.
            if (mode == 2)
            {
                Ui.Click(form, "reflection_menu_item_Click");
            }
            Ui.Call(form, "add_device", model);
            XElement address = GlobalClass.config.Root.Element("address");
            if (mode == 1)
            {
                address.Add(new XElement("slaves", new XAttribute("name", "COM1_3#"), new XAttribute("comport", "COM1"), new XAttribute("slavenum", "3"), new XAttribute("timeout", "500")),
                    new XElement("slaves", new XAttribute("name", "COM2_7#"), new XAttribute("comport", "COM2"), new XAttribute("slavenum", "7"), new XAttribute("timeout", "1000")));
            }
            else
            {
                address.Add(new XElement("slaves", new XAttribute("name", "COM1_5#"), new XAttribute("comport", "COM1"), new XAttribute("slavenum", "5"),
                        Row("03", "0100", "10", "0000", "500", "True"), Row("16", "0300", "2", "0010", "300", "False")),
                    new XElement("slaves", new XAttribute("name", "COM3_9#"), new XAttribute("comport", "COM3"), new XAttribute("slavenum", "9"),
                        Row("01", "0000", "8", "0020", "1000", "False")));
                // ElementAt(2) is the third COM element.
                GlobalClass.config.Root.Element("ComPort").Elements("COM").ElementAt(2).Element("ComType").Value = "2";
            }
            // The last COM port gets a changed baud rate, so the round trip also covers a port
            // setting.
            GlobalClass.config.Root.Element("ComPort").Elements("COM").Last().Element("BaudRate").Value = "115200";
            Ui.Call(form, "setfrom_config_tree_slave");
            Fields(form, gateway.Port);

            // An empty list means no message box appeared during the download.
            Assert.Empty(Run(form, "download_address_btn_Click", "timer_DownLoadConn"));
            Assert.Equal("Download completed!", Text(form, "sending_info_tipbar"));
            Assert.Equal("Version：H1.0.0.0&S2.1.0.0", Text(form, "toolStripStatus_DVVS"));
            // Snapshot taken before the form is disposed; the fresh forms must show exactly this.
            string sent = Shown(form);
            form.Dispose();

            // A new form that never saw the configuration uploads it from the gateway, so equality
            // shows the gateway returned what was downloaded.
            MainForm fresh = Start(gateway.Port);
            Assert.Empty(Run(fresh, "upload_address_btn_Click", "data_receive_timer"));
            Assert.Equal("Upload complete", Text(fresh, "sending_info_tipbar"));
            Assert.Equal(sent, Shown(fresh));
            fresh.Dispose();

            // The same upload with the configuration reply arriving in pieces of 20 bytes.
            MainForm pieces = Start(Relay(gateway.Port, 20));
            Assert.Empty(Run(pieces, "upload_address_btn_Click", "data_receive_timer"));
            Assert.Equal("Upload complete", Text(pieces, "sending_info_tipbar"));
            Assert.Equal(sent, Shown(pieces));
            pieces.Dispose();
            gateway.Stop();
        }

        [Fact]
        public void A_port_over_65535_or_a_gateway_of_another_model_stops_the_download()
        {
            GatewayStandIn gateway = new GatewayStandIn(0, 2);
            gateway.Start();
            MainForm form = Start(gateway.Port);
            Ui.Call(form, "add_device", "NORVERIO-S2E1");
            Fields(form, gateway.Port);
            // Such a port comes in with an imported file; typed, the box refuses it at once.
            GlobalClass.config.Root.Element("InternetPort").Element("IntPort").Element("ModTcpPort").Value = "70000";
            // Answering absorbs the message the text box shows when refusing the typed value, so
            // only the configuration holds 70000.
            Ui.Answering(() => Type(form, "MGPORT_DATA_TEXTBOX", "70000"));
            // The download's only message is the port check, and isconnect stays false afterwards.
            Assert.Equal(new[] { "The port number cannot be greater than 65535" }, Run(form, "download_address_btn_Click", "timer_DownLoadConn"));
            Assert.False(Ui.Get<bool>(form, "isconnect"));
            // With a valid port the download reaches the gateway and stops on the model check
            // instead.
            Type(form, "MGPORT_DATA_TEXTBOX", "1502");
            Assert.Empty(Run(form, "download_address_btn_Click", "timer_DownLoadConn"));
            Assert.Equal("The device type does not match, please change!", Text(form, "sending_info_tipbar"));
            Assert.False(Ui.Get<bool>(form, "isconnect"));
            form.Dispose();
            gateway.Stop();
        }

        [Fact]
        public void Settings_point_the_link_at_the_gateway_and_a_refused_connection_reopens_them()
        {
            GatewayStandIn gateway = new GatewayStandIn(0, 1);
            gateway.Start();
            MainForm form = Start(1);
            Ui.Answering(() => Ui.Click(form, "Settings_menu_Click"), dialog =>
            {
                Ui.Get<TextBox>(dialog, "textBox2").Text = gateway.Port.ToString();
                Ui.Click(dialog, "button1_Click");
                // Returning None leaves the dialog's own button handler to decide its result.
                return DialogResult.None;
            });
            Ui.Click(form, "Connect_btn_Click");
            Assert.True(Ui.Get<ToolStripMenuItem>(form, "ConnectMG_menu").Checked);
            Assert.False(Ui.Get<ToolStripMenuItem>(form, "DisConnect_menu").Checked);
            Ui.Click(form, "DisConnect_btn_Click");
            Assert.False(Ui.Get<ToolStripMenuItem>(form, "ConnectMG_menu").Checked);
            Assert.True(Ui.Get<ToolStripMenuItem>(form, "DisConnect_menu").Checked);

            gateway.Stop();
            var seen = Ui.Answering(() => Ui.Click(form, "Connect_btn_Click"), dialog => DialogResult.Cancel);
            Assert.Equal(new[] { "Connection gateway failed, Please check the configure port is correct!", "Configuration for communication" }, seen);
            Assert.False(Ui.Get<bool>(form, "isconnect"));
            form.Dispose();
        }

        [Fact]
        public void Settings_dialog_keeps_only_a_well_formed_address_and_port()
        {
            GlobalClass.Language = "en";
            IPEndPoint point = new IPEndPoint(IPAddress.Loopback, 1024);
            // The dialog edits the given endpoint in place, as the checks on point below show.
            Form_IPConfig dialog = new Form_IPConfig(point);
            TextBox ip = Ui.Get<TextBox>(dialog, "textBox1"), port = Ui.Get<TextBox>(dialog, "textBox2");
            ip.Text = "10.1";
            Assert.Equal(new[] { "IP address is not correct!" }, Ui.Answering(() => Ui.Click(dialog, "button1_Click")));
            ip.Text = "127.0.0.2";
            // Each bad port is refused with the range message and leaves the endpoint as it was.
            foreach (string bad in new[] { "65536", "-1" })
            {
                // The key filter blocks '-', but a negative number can be pasted.
                port.Text = bad;
                Assert.Equal(new[] { "Port range （0-65535）" }, Ui.Answering(() => Ui.Click(dialog, "button1_Click")));
            }
            Assert.Equal("127.0.0.1:1024", point.ToString());
            Ui.Click(dialog, "button_Reset_Click");
            // Reset puts the default address in the box and the port box back to 1024 after the
            // last bad value.
            Assert.Equal("192.168.1.254:1024", ip.Text + ":" + port.Text);
            Ui.Click(dialog, "button1_Click");
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            // Only an accepted click writes the boxes back into the endpoint.
            Assert.Equal("192.168.1.254:1024", point.ToString());
            dialog.Dispose();
        }

        // Frame: workmode, model, Ethernet block (35 bytes), a block per port (ComType first only
        // when both PortTypeCan flags are set), row count, 12-byte rows; numbers big-endian.
        [Fact]
        public void Frame_ports_carry_com_type_only_with_both_flags_and_numbers_are_big_endian()
        {
            MainForm form = Start(1);
            Ui.Call(form, "add_device", "NORVERIO-S4E2");
            XElement root = GlobalClass.config.Root;
            root.Element("InternetPort").Element("IntPort").Element("ModTcpPort").Value = "502";
            root.Element("InternetPort").Element("IntPort").Element("MGConfigPort").Value = "1024";
            root.Element("ComPort").Elements("COM").ElementAt(1).Element("BaudRate").Value = "115200";
            root.Element("address").Add(new XElement("slaves", new XAttribute("name", "S"), new XAttribute("comport", "COM2"), new XAttribute("slavenum", "7"), new XAttribute("timeout", "1000")));
            GlobalClass.PortTypeCan_Ver = true;
            foreach (bool comType in new[] { true, false })
            {
                GlobalClass.PortTypeCan_Dev = comType;
                // set_data fills send_data and data_length from the configuration and flags.
                Ui.Call(form, "set_data");
                // Only the first data_length bytes are the frame; the buffer can be longer.
                byte[] frame = GlobalClass.send_data.Take(GlobalClass.data_length).ToArray();
                // 37 is 2 header bytes plus the 35-byte Ethernet block; this model has four port
                // blocks. With ComType, size is 16, com2 is 53, rows is 101 and the frame is 115
                // bytes.
                int size = comType ? 16 : 15, com2 = 37 + size, rows = 37 + 4 * size;
                Assert.Equal(rows + 2 + 12, frame.Length);
                // Workmode 1 and model code 2 for NORVERIO-S4E2.
                Assert.Equal(new byte[] { 1, 2 }, frame.Take(2));
                // 0x01F6 is 502 and 0x0400 is 1024, high byte first.
                Assert.Equal(new byte[] { 0x01, 0xF6, 0x04, 0x00 }, frame.Skip(30).Take(4));
                // 0x0001C200 is 115200; the offset lands 2 bytes into the COM2 block with ComType
                // and 1 byte in without it.
                Assert.Equal(new byte[] { 0x00, 0x01, 0xC2, 0x00 }, frame.Skip(com2 + size - 14).Take(4));
                // Row count 1 as two bytes, then the row starts with 2 and 7 for COM2 and slave 7.
                Assert.Equal(new byte[] { 0, 1, 2, 7 }, frame.Skip(rows).Take(4));
                // 0x03E8 is the 1000 timeout, 9 bytes into the row.
                Assert.Equal(new byte[] { 0x03, 0xE8 }, frame.Skip(rows + 2 + 9).Take(2));
            }
            form.Dispose();
        }
    }
}
