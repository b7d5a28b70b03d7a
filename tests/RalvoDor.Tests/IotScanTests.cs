/*
 * Drives the Scan window over UDP on loopback, either against an IotStandIn device or against a
 * one-shot socket that replies with chosen bytes. Each test gets a fresh Scan from the
 * constructor. Helpers add grid rows, call the window's private methods through Ui, and read the
 * grid and status bar back. Message boxes raised during a call are closed with OK and their texts
 * returned, so an empty list means the call raised none.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows.Forms;
using DeviceStandIn;
using RalvoDor.IOT.UI;
using Xunit;

namespace RalvoDor.Tests
{
    /// <summary>The Scan window against the IOT stand-in, broadcasting from 127.0.0.1 only.</summary>
    public class IotScanTests : IDisposable
    {
        const string StandInMac = "00-1A-2B-3C-4D-5E";
        /// <summary>
        /// Started only through StartDevice. The refusal test never starts it because
        /// AnswerOnceWith binds the same port itself.
        /// </summary>
        readonly IotStandIn device = new IotStandIn(IotStandIn.DefaultPort);
        /// <summary>
        /// Lets Dispose stop only a device that was actually started.
        /// </summary>
        bool started;
        readonly Scan scan;

        public IotScanTests()
        {
            // Fixed before the window is made: the asserted status and message texts are English,
            // and the scan must stay on loopback.
            GlobalClass.Language = "en";
            GlobalClass.LocalIP = "127.0.0.1";
            GlobalClass.Netcard = null;
            scan = NewScan(null);
        }

        public void Dispose()
        {
            scan.Dispose();
            if (started) device.Stop();
        }

        static Scan NewScan(MainForm main)
        {
            Scan form = new Scan(main);
            form.Show();
            // Set again after Show, so loopback holds whatever showing the window did to LocalIP.
            GlobalClass.LocalIP = "127.0.0.1";
            return form;
        }

        void StartDevice() { device.Start(); started = true; }

        DataGridView Grid(Scan form = null) => Ui.Get<DataGridView>(form ?? scan, "DataGridView_SCAN");
        string Status => Ui.Get<ToolStripStatusLabel>(scan, "toolStripStatusLabel_MSG").Text;
        /// <summary>
        /// Cell values of row i in column order, as strings. The columns follow the order of
        /// DataGridViewAddOne's arguments.
        /// </summary>
        string[] Row(int i) => Grid().Rows[i].Cells.Cast<DataGridViewCell>().Select(c => c.Value.ToString()).ToArray();
        /// <summary>
        /// Calls a private Scan method while each message box it opens is closed with OK. Returns
        /// their texts, so an empty list means none appeared.
        /// </summary>
        List<string> Run(string method) => Ui.Answering(() => Ui.Call(scan, method));

        /// <summary>A row as an import or a scan adds it, made the current one.</summary>
        void AddRow(Scan form, string mac, string ip, string dhcp)
        {
            Ui.Call(form, "DataGridViewAddOne", "MG-IOT01", "1.0.0.0", "1.0.2.0", mac, ip, "255.255.0.0", "10.77.0.1", "1.1.1.1", "9.9.9.9", dhcp);
            DataGridView grid = Grid(form);
            // StartConfig and Light act on the current row, so the row just added, which is the
            // last one, is made current.
            grid.CurrentCell = grid.Rows[grid.RowCount - 1].Cells[0];
        }

        /// <summary>Plays a device that answers the next request with these bytes.</summary>
        static void AnswerOnceWith(byte[] reply)
        {
            // Bound to the port the device would use, so the Scan window's request reaches this
            // socket. The task answers one datagram to its sender and closes, freeing the port for
            // the next call.
            UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Any, IotStandIn.DefaultPort));
            Task.Run(() =>
            {
                IPEndPoint from = null;
                udp.Receive(ref from);
                udp.Send(reply, reply.Length, from);
                udp.Close();
            });
        }

        [Fact]
        public void Scan_lists_the_device()
        {
            StartDevice();
            Assert.Empty(Run("StartScan"));
            Assert.Equal(1, Grid().RowCount);
            // The values the device reports before any configuration, with DHCP reading 0.
            Assert.Equal(new[] { "MG-IOT01", "1.0.0.0", "1.0.2.0", StandInMac, "192.168.1.200", "255.255.255.0", "192.168.1.1", "8.8.8.8", "8.8.4.4", "0" }, Row(0));
            Assert.StartsWith("Search complete", Status);
        }

        [Fact]
        public void Configure_sends_the_row_and_a_scan_shows_it()
        {
            StartDevice();
            AddRow(scan, StandInMac, "10.77.0.50", "1");
            Assert.Empty(Run("StartConfig"));
            Assert.Equal("Configuration completed", Status);
            // A fresh scan reads back what the device now holds, so Row(0) shows the sent values
            // rather than the defaults checked in Scan_lists_the_device.
            Run("StartScan");
            Assert.Equal(new[] { "MG-IOT01", "1.0.0.0", "1.0.2.0", StandInMac, "10.77.0.50", "255.255.0.0", "10.77.0.1", "1.1.1.1", "9.9.9.9", "1" }, Row(0));
        }

        [Fact]
        public void Light_is_answered_by_the_device()
        {
            StartDevice();
            AddRow(scan, StandInMac, "192.168.1.200", "0");
            // A second row with another MAC becomes current, so the device's row is reached only
            // through the right click.
            AddRow(scan, "00-1A-2B-3C-4D-99", "192.168.1.201", "0");
            // A right click on the device's row, not the current one, makes it the row the menu acts on.
            Ui.Call(Grid(), "OnCellMouseDown", new DataGridViewCellMouseEventArgs(4, 0, 1, 1, new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 0)));
            Assert.Empty(Run("Light"));
            Assert.Equal("Successful lighting", Status);
        }

        [Fact]
        public void Export_writes_the_list_and_import_reads_it_back()
        {
            StartDevice();
            Run("StartScan");
            string file = Path.Combine(Path.GetTempPath(), "iot-scan-test.xml");
            // button_Export_Click after its save dialog:
            Ui.Call(scan, "UpdateXml");
            // UpdateXml has filled IOTGetwayconfig from the grid. Saving it to a fixed temp path
            // takes the place of the file the dialog would choose.
            GlobalClass.IOTGetwayconfig.Save(file);
            string[] scanned = Row(0);
            // Empties the grid so the one row checked afterwards can only come from the file.
            Ui.Call(scan, "ClearDataGridView_SCAN");
            Ui.Call(scan, "ImportConfig", file);
            Assert.Equal(1, Grid().RowCount);
            Assert.Equal(scanned, Row(0));
            Assert.Equal("1 informations has been imported", Status);
            File.Delete(file);
        }

        [Fact]
        public void Ok_or_a_double_click_fills_the_main_window()
        {
            using (MainForm main = new MainForm())
            {
                // Load is run by hand because the form is never shown. Language is set again after
                // it, since loading may change it.
                Ui.Call(main, "MainForm_Load", null, EventArgs.Empty);
                GlobalClass.Language = "en";
                Scan viaOk = NewScan(main);
                AddRow(viaOk, StandInMac, "10.77.0.50", "1");
                // OK copies the current row's addresses into the main window's boxes, ticks DHCP
                // from the row's last column ("1"), and closes the Scan window.
                Ui.Click(viaOk, "button_Ok_Click");
                Assert.Equal(new[] { "10.77.0.50", "255.255.0.0", "10.77.0.1", "1.1.1.1", "9.9.9.9" },
                    new[] { "MGIP_TEXTBOX", "MGSUBIP_TEXTBOX", "NET_GW_TEXTBOX", "DNSMainIP_TEXTBOX", "DNSBackupIP_TEXTBOX" }.Select(n => Ui.Get<TextBox>(main, n).Text));
                Assert.True(Ui.Get<CheckBox>(main, "CheckBox_DHCPEnable").Checked);
                Assert.True(viaOk.IsDisposed);

                Scan viaDoubleClick = NewScan(main);
                AddRow(viaDoubleClick, StandInMac, "10.77.0.60", "0");
                // A double click on the first cell of row 0 does the same as OK. Here DHCP is "0",
                // so it clears the tick set by the first half.
                Ui.Call(Grid(viaDoubleClick), "OnCellMouseDoubleClick", new DataGridViewCellMouseEventArgs(0, 0, 1, 1, new MouseEventArgs(MouseButtons.Left, 2, 1, 1, 0)));
                Assert.Equal("10.77.0.60", Ui.Get<TextBox>(main, "MGIP_TEXTBOX").Text);
                Assert.False(Ui.Get<CheckBox>(main, "CheckBox_DHCPEnable").Checked);
            }
        }

        [Fact]
        public void Answers_with_a_bad_crc_a_wrong_length_or_another_mac_are_refused()
        {
            // Sealed with a 67-byte body, then one bit flipped so the checksum no longer matches.
            byte[] badCrc = IotStandIn.Seal(0x1A, new byte[67]);
            badCrc[72] ^= 1;
            AnswerOnceWith(badCrc);
            Assert.Equal(new[] { "CRC error,please search again" }, Run("StartScan"));
            // One byte shorter body, sealed normally, so only the length is wrong.
            AnswerOnceWith(IotStandIn.Seal(0x1A, new byte[66]));
            Assert.Equal(new[] { "Length error of returned data" }, Run("StartScan"));
            // Neither refused answer added a row.
            Assert.Equal(0, Grid().RowCount);

            AddRow(scan, StandInMac, "192.168.1.200", "0");
            // The answer Light receives carries a MAC ending in 5F instead of the row's 5E.
            AnswerOnceWith(IotStandIn.Seal(0x1C, new byte[] { 0, 0x1A, 0x2B, 0x3C, 0x4D, 0x5F }));
            Assert.Equal(new[] { "MAC address error in response message " }, Run("Light"));
        }
    }
}
