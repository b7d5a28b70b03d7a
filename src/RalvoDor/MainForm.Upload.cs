/*
 * A timer drives a step machine, kept in step_B, that uploads a device's configuration over the
 * MG_CONFIG socket. Step 0 sends the control bytes and step 1 reads the echo along with any
 * version data. Step 2 sends the control bytes again, and step 3 reads a 39-byte header, a port
 * block sized from the config's COM entries, and a counted payload into GlobalClass.send_data.
 * Step 4 reports success, closes the socket and rebuilds the form from the config. Because of the
 * sleeps, one tick may move through several steps, and a SocketException resets everything to step
 * 0 and disconnects.
 */
namespace RalvoDor
{
    using IDevicePart.Tools;
    using RalvoDor.Properties;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Net.Sockets;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml.Linq;

    public partial class MainForm : Form
    {
        /// <summary>
        /// Runs on each timer tick, with step_B carrying progress between ticks. A step that waits
        /// for data only moves on once Available shows bytes, so a slow device just delays the next
        /// step to a later tick.
        /// </summary>
        private void data_receive_timer_Tick(object sender, EventArgs e)
        {
            // While disconnected, the tick only toggles the status label, so it blinks once per
            // interval.
            if (!(this.isconnect))
            {
                this.label_DownStatu.Visible = !(this.label_DownStatu.Visible);
                return;
            }
            this.label_DownStatu.Visible = false;
            if (GlobalClass.Language == "zh")
            {
                this.setTipBarMessage("开始上传。。。");
            }
            else
            {
                this.setTipBarMessage("Start upload。。。");
            }
            try
            {
                if (this.step_B == 0)
                {
                    this.MG_CONFIG.Send(ctrlbyte_B);
                    this.step_B = 1;
                    // The pause gives the device time to answer, so the Available check below can
                    // see the reply in this same tick.
                    Thread.Sleep(50);
                }
                if ((this.MG_CONFIG.Available > 0) & (this.step_B == 1))
                {
                    // Stale bytes are cleared first, so a short reply leaves zeros rather than
                    // data from an earlier reply.
                    Array.Clear(Bx_byte, 0, 20);
                    // A reply of exactly 10 bytes carries the hardware version in bytes 2–5 and
                    // the software version in bytes 6–9. Any other size is read as having no
                    // version.
                    if (this.MG_CONFIG.Available == 10)
                    {
                        this.MG_CONFIG.Receive(Bx_byte);
                        // Only an echo of the first two control bytes advances to step 2.
                        // Otherwise step_B stays 1 and the next tick reads again.
                        if ((Bx_byte[0] == ctrlbyte_B[0]) & (Bx_byte[1] == ctrlbyte_B[1]))
                        {
                            this.step_B = 2;
                        }
                        byte[] DeviceHardVersionByte = BytesToolsHelper.MyByteTakeSpecial(Bx_byte, 2, 4);
                        byte[] DeviceSoftVersionByte = BytesToolsHelper.MyByteTakeSpecial(Bx_byte, 6, 4);
                        string VersionString;
                        if (GlobalClass.Language == "zh")
                        {
                            VersionString = "设备版本：H" + BytesToolsHelper.MyVerToString(DeviceHardVersionByte) + "&S" + BytesToolsHelper.MyVerToString(DeviceSoftVersionByte);
                        }
                        else
                        {
                            VersionString = "Version：H" + BytesToolsHelper.MyVerToString(DeviceHardVersionByte) + "&S" + BytesToolsHelper.MyVerToString(DeviceSoftVersionByte);
                        }
                        // This flag, together with PortTypeCan_Dev, later chooses 16 rather than
                        // 15 bytes per port entry.
                        GlobalClass.PortTypeCan_Ver = true;
                        VersionDisplay(VersionString);
                    }
                    else
                    {
                        this.MG_CONFIG.Receive(Bx_byte);
                        if ((Bx_byte[0] == ctrlbyte_B[0]) & (Bx_byte[1] == ctrlbyte_B[1]))
                        {
                            this.step_B = 2;
                        }
                        // A reply without version info forces the 15-byte port entries in step 3,
                        // whatever the device model.
                        GlobalClass.PortTypeCan_Ver = false;
                        if (GlobalClass.Language == "zh")
                        {
                            VersionDisplay("设备版本：无信息");
                        }
                        else
                        {
                            VersionDisplay("Version：No information");
                        }
                    }
                }
                // The second request goes out only once the receive buffer is empty, so leftover
                // bytes from step 1 are not mixed into the header.
                if (((this.MG_CONFIG.Available == 0) & (this.step_B == 2)))
                {
                    this.MG_CONFIG.Send(ctrlbyte_B);
                    Thread.Sleep(100);
                    this.step_B = 3;
                }
                if ((this.step_B == 3) & (this.MG_CONFIG.Available > 0))
                {
                    // send_data is cleared first, so a shorter upload does not leave bytes from an
                    // earlier upload behind its end.
                    Array.Clear(GlobalClass.send_data, 0, GlobalClass.send_data.Length);
                    // 39-byte fixed header; byte 1 selects the device model. It may come in
                    // pieces, as may the port block below, so both are read with ReceiveAll.
                    byte[] reply = new byte[39];
                    this.ReceiveAll(reply);
                    // Each known model replaces the existing root node, if there is exactly one,
                    // and adds its own. A model byte outside 1–4 leaves the tree and
                    // PortTypeCan_Dev as they were.
                    switch (reply[1])
                    {
                        case 1:
                            if (this.ConfigTree.Nodes.Count == 1)
                            {
                                this.ConfigTree.Nodes[0].Remove();
                                GlobalClass.slavename_group.Clear();
                            }
                            this.add_device("NORVERIO-S2E1");
                            GlobalClass.PortTypeCan_Dev = false;
                            break;

                        case 2:
                            if (this.ConfigTree.Nodes.Count == 1)
                            {
                                this.ConfigTree.Nodes[0].Remove();
                                GlobalClass.slavename_group.Clear();
                            }
                            // Only this model sets PortTypeCan_Dev to true.
                            this.add_device("NORVERIO-S4E2");
                            GlobalClass.PortTypeCan_Dev = true;
                            break;

                        case 3:
                            if (this.ConfigTree.Nodes.Count == 1)
                            {
                                this.ConfigTree.Nodes[0].Remove();
                                GlobalClass.slavename_group.Clear();
                            }
                            this.add_device("MG-S1EX");
                            GlobalClass.PortTypeCan_Dev = false;
                            break;
                        case 4:
                            if (this.ConfigTree.Nodes.Count == 1)
                            {
                                this.ConfigTree.Nodes[0].Remove();
                                GlobalClass.slavename_group.Clear();
                            }
                            this.add_device("NORVERIO-S2E2");
                            GlobalClass.PortTypeCan_Dev = false;
                            break;
                    }
                    // The port block's size depends on the number of COM elements in the loaded
                    // config, not on anything the device sends.
                    IEnumerable<XElement> commList = from el in GlobalClass.config.Root.Element("ComPort").Elements("COM") select el;
                    byte[] port_block;
                    // Both the version reply and the model must allow it. For example, 4 COM
                    // elements give 64 bytes with both flags set and 60 bytes otherwise.
                    if ((GlobalClass.PortTypeCan_Ver) & (GlobalClass.PortTypeCan_Dev))
                    {
                        port_block = new byte[0x10 * commList.Count()];
                    }
                    else
                    {
                        port_block = new byte[0xf * commList.Count()];
                    }
                    this.ReceiveAll(port_block);
                    reply = reply.Concat(port_block).ToArray();
                    // The last two bytes of header plus port block form a big-endian count, which
                    // is multiplied by 12. For example, 0x01 and 0x02 give 258 × 12 = 3096 payload
                    // bytes.
                    int payload_length = ((reply[reply.Length - 2] * 0x100) + reply[reply.Length - 1]) * 12;
                    // This keeps the Array.Copy into send_data below within bounds. An oversized
                    // count is treated as a socket error.
                    if (payload_length > GlobalClass.send_data.Length - reply.Length)
                    {
                        throw new SocketException((int)SocketError.MessageSize);
                    }
                    byte[] chunk = new byte[0x400];
                    int sum = 0;
                    while (sum < payload_length)
                    {
                        // Math.Min caps each read at what is still owed, so the loop never
                        // consumes bytes past the payload.
                        int receive_num = this.MG_CONFIG.Receive(chunk, Math.Min(chunk.Length, payload_length - sum), SocketFlags.None);

                        if (receive_num == 0)
                        {
                            throw new SocketException((int)SocketError.ConnectionReset);
                        }
                        // A full 0x400 read is appended whole.
                        if (receive_num == 0x400)
                        {
                            reply = reply.Concat(chunk).ToArray();
                            sum += receive_num;
                        }
                        else if (receive_num < 0x400)
                        {
                            byte[] chunk_part = new byte[receive_num];
                            Array.Copy(chunk, chunk_part, receive_num);
                            sum += receive_num;
                            reply = reply.Concat(chunk_part).ToArray();
                        }
                    }
                    // The whole reply, starting with the header, lands at index 0 of send_data.
                    // That is the buffer the setfrom_config methods presumably read from.
                    Array.Copy(reply, GlobalClass.send_data, reply.Length);
                    this.step_B = 4;
                }
                // This is reached in the same tick that step 3 finished.
                if (this.step_B == 4)
                {
                    if (GlobalClass.Language == "zh")
                    {
                        this.sending_info_tipbar.Text = "上载成功";
                    }
                    else
                    {
                        this.sending_info_tipbar.Text = "Upload complete";
                    }
                    // The timer is stopped before the socket is closed, so no later tick uses the
                    // closed socket.
                    this.data_receive_timer.Stop();
                    if (this.isconnect)
                    {
                        try
                        {
                            this.ConnectMG_menu.Checked = false;
                            this.DisConnect_menu.Checked = true;
                            this.ConState_tipbar.Image = Resources.red;
                            // If Close throws, isconnect is still cleared in the catch, but the
                            // menu state set above stays as it is.
                            this.MG_CONFIG.Close();
                            this.isconnect = false;
                        }
                        catch (SocketException exception)
                        {
                            MessageBox.Show(exception.Message);
                            this.isconnect = false;
                        }
                    }
                    // Each model text picks SET_MGDPM's first argument: 1 for the MG-S1E1 to S6E1
                    // family, 2 for NORVERIO-S4E2, and 0 for the rest. Any other text skips the
                    // call.
                    switch (this.ConfigTree.Nodes[0].Text)
                    {
                        case "NORVERIO-MG-S1E1":
                            this.SET_MGDPM(1, "NORVERIO-MG-S1E1");
                            break;

                        case "NORVERIO-MG-S2E1":
                            this.SET_MGDPM(1, "NORVERIO-MG-S2E1");
                            break;

                        case "NORVERIO-MG-S3E1":
                            this.SET_MGDPM(1, "NORVERIO-MG-S3E1");
                            break;

                        case "NORVERIO-MG-S4E1":
                            this.SET_MGDPM(1, "NORVERIO-MG-S4E1");
                            break;

                        case "NORVERIO-MG-S5E1":
                            this.SET_MGDPM(1, "NORVERIO-MG-S5E1");
                            break;

                        case "NORVERIO-MG-S6E1":
                            this.SET_MGDPM(1, "NORVERIO-MG-S6E1");
                            break;

                        case "NORVERIO-MG-SAE1":
                            this.SET_MGDPM(0, "NORVERIO-MG-SAE1");
                            break;

                        case "NORVERIO-MG-SCE1":
                            this.SET_MGDPM(0, "NORVERIO-MG-SCE1");
                            break;

                        case "NORVERIO-MG-SDE1":
                            this.SET_MGDPM(0, "NORVERIO-MG-SDE1");
                            break;

                        case "NORVERIO-MG-SEE1":
                            this.SET_MGDPM(0, "NORVERIO-MG-SEE1");
                            break;

                        case "NORVERIO-MG-SFE1":
                            this.SET_MGDPM(0, "NORVERIO-MG-SFE1");
                            break;

                        case "NORVERIO-S2E1":
                            this.SET_MGDPM(0, "NORVERIO-S2E1");
                            break;

                        case "MG-S1EX":
                            this.SET_MGDPM(0, "MG-S1EX");
                            break;
                        case "NORVERIO-S4E2":
                            this.SET_MGDPM(2, "NORVERIO-S4E2");
                            break;
                        case "NORVERIO-S2E2":
                            this.SET_MGDPM(0, "NORVERIO-S2E2");
                            break;
                    }
                    // copyslave is reset before the form is rebuilt, so it starts empty for the
                    // new upload.
                    GlobalClass.copyslave = new XElement("root");
                    // The four rebuild calls run in this fixed order after the upload data is in
                    // place.
                    this.setfrom_config_workmode();
                    this.setfrom_config_IP();
                    this.setfrom_config_tree();
                    this.setfrom_config_tree_slave();
                    // Resetting to 0 lets the next connection start a fresh upload.
                    this.step_B = 0;
                }
            }
            catch (SocketException ex)
            {
                // Errors thrown here include those from ReceiveAll, from the payload loop's
                // closed-link check and from the size guard. All of them lead to the same
                // disconnect.
                if (GlobalClass.Language == "zh")
                {
                    MessageBox.Show(ex.Message + "\n连接出现问题，请重新连接");
                }
                else
                {
                    MessageBox.Show(ex.Message + "\nconnection failure, please reconnect");
                }
                this.data_receive_timer.Stop();
                // step_B returns to 0 so that reconnecting restarts at the first request instead
                // of mid-transfer.
                this.step_B = 0;
                this.isconnect = false;
                this.ConnectMG_menu.Checked = false;
                this.DisConnect_menu.Checked = true;
                this.ConState_tipbar.Image = Resources.red;
                this.MG_CONFIG.Close();
            }
        }

        /// <summary>
        /// Receives until buffer is full: a reply may come in pieces, so one receive can return
        /// fewer bytes than asked. Zero bytes mean the peer closed the link.
        /// </summary>
        private void ReceiveAll(byte[] buffer)
        {
            // got counts the bytes filled so far. Each read asks only for the remainder, so an
            // empty buffer returns at once without reading.
            for (int got = 0; got < buffer.Length; )
            {
                // Writing at offset got appends each piece after the previous one.
                int receive_num = this.MG_CONFIG.Receive(buffer, got, buffer.Length - got, SocketFlags.None);
                if (receive_num == 0)
                {
                    throw new SocketException((int)SocketError.ConnectionReset);
                }
                got += receive_num;
            }
        }
    }
}
