/*
 * Runs a one-shot download of the gateway configuration, and keeps the configuration tree and the
 * network input boxes consistent with GlobalClass.config. The download timer blinks a status label
 * until isconnect is true. It then checks the address and port text and saves the settings to the
 * config file. Next it does a handshake on the MG_CONFIG socket, reads any version bytes, calls
 * set_data, sends GlobalClass.send_data and reads a two-byte status before closing the socket.
 * Tree mouse and hover handlers build context menus and prune slaves by port mode. The input
 * handlers put back values from the "EHT1" IntPort element whenever the text is not valid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using RalvoDor.Properties;
using System.IO;
using System.Xml.Linq;
using System.Net.Sockets;
using System.Net;
using IDevicePart.Tools;


namespace RalvoDor
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// While isconnect is false, each tick only toggles the label's visibility and returns, so
        /// the label blinks until a connection exists. The first tick after connecting runs the
        /// whole download once.
        /// </summary>
        private void timer_DownLoadConn_Tick(object sender, EventArgs e)//用于闪烁显示正在执行下载任务
        {
            if (!isconnect)//如果没有连接首先连接网关
            {
                label_DownStatu.Visible = !label_DownStatu.Visible;
                return;
            }
            label_DownStatu.Visible = false;
            // The timer is switched off before the download work, so later ticks don't start a
            // second download. No path below turns it back on.
            timer_DownLoadConn.Enabled = false;
            if (GlobalClass.Language == "zh")
            {
                setTipBarMessage("开始下载。。。");
            }
            else
            {
                setTipBarMessage("Start download。。。");
            }
            try
            {
                // IPAddress.Parse throws FormatException on text it can't read. That goes to the
                // outer catch, which shows the message and disconnects before anything is saved or
                // sent.
                IPAddress.Parse(MGIP_TEXTBOX.Text);
                IPAddress.Parse(MGSUBIP_TEXTBOX.Text);
                IPAddress.Parse(NET_GW_TEXTBOX.Text);
                IPAddress.Parse(DNSMainIP_TEXTBOX.Text);
                IPAddress.Parse(DNSBackupIP_TEXTBOX.Text);
                IPAddress.Parse(NET_GW_TEXTBOX.Text);
                // Convert.ToUInt32 throws on negative or non-numeric text, which goes to the outer
                // catch. A value above 65535 shows a message and disconnects, so nothing is saved
                // or sent.
                if (Convert.ToUInt32(MGPORT_CONTROL_TEXTBOX.Text) > 65535)
                {
                    if (GlobalClass.Language == "zh")
                    {
                        MessageBox.Show("控制端口号不能大于65535");
                    }
                    else
                    {
                        MessageBox.Show("The port number cannot be greater than 65535");
                    }
                    DisConnect_btn_Click(sender, e);
                    return;
                }
                if (Convert.ToUInt32(MGPORT_DATA_TEXTBOX.Text) > 65535)
                {
                    if (GlobalClass.Language == "zh")
                    {
                        MessageBox.Show("数据端口号不能大于65535");
                    }
                    else
                    {
                        MessageBox.Show("The port number cannot be greater than 65535");
                    }
                    DisConnect_btn_Click(sender, e);
                    return;
                }
                // The settings are written to the config file before any bytes go to the device,
                // so they stay saved even if the handshake or download then fails. "EHT1" is the
                // same IntPort name the validation handlers below read their fallback values from.
                // The two checkboxes are stored as "1" or "0".
                GlobalClass.SaveIpPortToXML("EHT1", "00-00-00-00-00-00", MGIP_TEXTBOX.Text,
                                            MGSUBIP_TEXTBOX.Text, NET_GW_TEXTBOX.Text,DNSMainIP_TEXTBOX.Text,
                                            DNSBackupIP_TEXTBOX.Text,
                                            (CheckBox_DHCPEnable.Checked)?"1":"0", 
                                            MGPORT_DATA_TEXTBOX.Text, 
                                            MGPORT_CONTROL_TEXTBOX.Text,
                                            (CheckBox_WatchDogEnable.Checked)?"1":"0",TEXTBOX_WatchDogOutTime.Text);//更新配置文件
                
                // An empty tree means there is no device configuration to send. That case shows a
                // message and disconnects instead of using the socket.
                if (ConfigTree.Nodes.Count != 0)
                {
                    if (isconnect)
                    {
                        if (GlobalClass.Language == "zh")
                        {
                            setTipBarMessage("正在进行下载中......");
                        }
                        else
                        {
                            setTipBarMessage("Downloading......");
                        }
                        // Handshake step: ctrlbyte_A is sent, and after 100 ms the number of bytes
                        // waiting in the socket decides which reply layout is expected.
                        MG_CONFIG.Send(ctrlbyte_A);//发送握手信号
                        System.Threading.Thread.Sleep(100);
                        // Receive overwrites only as many bytes as arrive. Clearing the first 50
                        // entries keeps leftovers from an earlier reply from being read as part of
                        // this one.
                        Array.Clear(Ax_byte, 0, 50);//清除数组，保证每次接受的数据完整性
                        // Exactly 10 waiting bytes is read as an echo plus version data: two
                        // command bytes, four hardware bytes, then four software bytes. Any other
                        // count takes the else branch, which checks only the echo.
                        if (MG_CONFIG.Available == 10)//判断接收的信息是否为10字节
                        {
                            MG_CONFIG.Receive(Ax_byte);//接收握手信息
                            // The device must echo the first two bytes of ctrlbyte_A. On a
                            // mismatch the socket is disconnected and the method returns before
                            // set_data or any data send.
                            if ((Ax_byte[0] != ctrlbyte_A[0]) || (Ax_byte[1] != ctrlbyte_A[1]))//下位机回送命令必须与命令字节一致
                            {
                                if (GlobalClass.Language == "zh")
                                {
                                    setTipBarMessage("下位机回送命令字节错误！");
                                }
                                else
                                {
                                    setTipBarMessage("Slave loopback command byte error!!");
                                }
                                DisConnect_btn_Click(sender, e);
                                return;
                            }
                            else
                            {
                                // Version bytes are taken from the handshake reply in Ax_byte:
                                // hardware at offsets 2..5, software at 6..9.
                                byte[] hardware = BytesToolsHelper.MyByteTakeSpecial(Ax_byte, 2, 4);
                                byte[] software = BytesToolsHelper.MyByteTakeSpecial(Ax_byte, 6, 4);
                                string vshow;
                                if (GlobalClass.Language == "zh")
                                {
                                    vshow = "设备版本：" + "H" + BytesToolsHelper.MyVerToString(hardware) + "&"
                                                      + "S" + BytesToolsHelper.MyVerToString(software);
                                }
                                else
                                {
                                    vshow = "Version：" + "H" + BytesToolsHelper.MyVerToString(hardware) + "&"
                                                      + "S" + BytesToolsHelper.MyVerToString(software);
                                }
                                // Set to true only when version bytes were received. The other
                                // branch sets it to false, so after every successful handshake it
                                // shows whether the device reported a version.
                                GlobalClass.PortTypeCan_Ver = true;
                                VersionDisplay(vshow);

                            }

                        }
                        else //收到的信息不是10个字节
                        {
                            // The same echo check as in the 10-byte case, but no version bytes are
                            // read, so only the flag and a "no information" text are set.
                            MG_CONFIG.Receive(Ax_byte);//接收握手信息
                            if ((Ax_byte[0] != ctrlbyte_A[0]) || (Ax_byte[1] != ctrlbyte_A[1]))//下位机回送命令必须与命令字节一致
                            {
                                if (GlobalClass.Language == "zh")
                                {
                                    setTipBarMessage("下位机回送命令字节错误！");
                                }
                                else
                                {
                                    setTipBarMessage("Slave loopback command byte error!!");
                                }
                                DisConnect_btn_Click(sender, e);
                                return;
                            }
                            else
                            {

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

                        // The send below takes its bytes from GlobalClass.send_data and its count
                        // from GlobalClass.data_length, so the data is refreshed here, after the
                        // handshake and before the send.
                        set_data();//更新数据
                        if (GlobalClass.Language == "zh")
                        {
                            setTipBarMessage("发送数据中");
                        }
                        else
                        {
                            setTipBarMessage("Sending data");
                        }
                        // The download is framed as the command bytes, a 100 ms pause, then the
                        // first data_length bytes of send_data in one Send call.
                        MG_CONFIG.Send(ctrlbyte_A);//发送命令字节进行下载配置文件
                        System.Threading.Thread.Sleep(100);
                        MG_CONFIG.Send(GlobalClass.send_data, 0, GlobalClass.data_length, SocketFlags.None);//发送数据
                        Array.Clear(Ax_byte, 0, 50);//清除数组，保证每次接受的数据完整性
                        // The first two bytes of the device's reply decide the outcome. 0xA0 0xA0
                        // shows the completion message, 0xEE 0xEE shows the device-type mismatch
                        // message, and anything else shows the device-failure message.
                        MG_CONFIG.Receive(Ax_byte);//接收数据
                        if (Ax_byte[0] == 0xA0 && Ax_byte[1] == 0xA0)
                        {
                            if (GlobalClass.Language == "zh")
                            {
                                setTipBarMessage("下载成功!");
                            }
                            else
                            {
                                setTipBarMessage("Download completed!");
                            }
                            IPAddress ipAddress;  //设置Ip地址变量  将文本框中的IP地址信息转化为IPAdress类型

                            // The address and control port in the boxes are copied into ipEndPoint
                            // only on the 0xA0 0xA0 reply, so it holds the values the device just
                            // accepted.
                            IPAddress.TryParse(MGIP_TEXTBOX.Text.Trim(), out ipAddress);
                            // int.Parse can't overflow here: the same text already passed the
                            // ToUInt32 check against 65535 above.
                            int port = int.Parse(MGPORT_CONTROL_TEXTBOX.Text);//记录下位机的端口
                            ipEndPoint.Address = ipAddress;
                            ipEndPoint.Port = port;
                        }
                        else if (Ax_byte[0] == 0xEE && Ax_byte[1] == 0xEE)
                        {
                            if (GlobalClass.Language == "zh")
                            {
                                setTipBarMessage("设备型号不匹配，请选择正确的设备型号！");
                            }
                            else
                            {
                                setTipBarMessage("The device type does not match, please change!");
                            }
                        }
                        else
                        {
                            if (GlobalClass.Language == "zh")
                            {
                                setTipBarMessage("下载失败，设备内部出现故障！");
                            }
                            else
                            {
                                setTipBarMessage("Download failure, device failure!");
                            }
                        }
                        // Whatever the status reply was, the connection is closed and the menus
                        // and status icon are set to disconnected, so each download needs a new
                        // connection.
                        if (isconnect)
                        {
                            try
                            {
                                //结束后需要断开连接
                                ConnectMG_menu.Checked = false;
                                DisConnect_menu.Checked = true;
                                ConState_tipbar.Image = Resources.red;
                                // Shutdown can throw SocketException if the peer has already
                                // dropped. The socket is closed and isconnect cleared in both paths
                                // so the state matches the closed socket.
                                MG_CONFIG.Shutdown(SocketShutdown.Both);
                                MG_CONFIG.Close();
                                isconnect = false;
                            }
                            catch (SocketException socketEx)
                            {
                                MG_CONFIG.Close();
                                MessageBox.Show(socketEx.Message);
                                isconnect = false;
                            }
                        }
                    }
                    else
                    {
                        // Reached only when isconnect is false at this point; no socket operation
                        // is attempted.
                        if (GlobalClass.Language == "zh")
                        {
                            MessageBox.Show("请先连接网关");
                            setTipBarMessage("请先连接网关");
                        }
                        else
                        {

                            MessageBox.Show("Please connect the gateway first");
                            setTipBarMessage("Please connect the gateway first");
                        }
                    }
                }
                else
                {
                    if (GlobalClass.Language == "zh")
                    {
                        MessageBox.Show("请先添加设备配置地址");
                    }
                    else
                    {
                        MessageBox.Show("Please add the device configuration address first");
                    }
                    // The disconnect handler is called even though no data was exchanged, so the
                    // connection state matches the aborted download.
                    DisConnect_btn_Click(sender, e);
                }
            }
            catch (Exception ex)
            {
                // Any exception in the block ends up here: unreadable address or port text, a
                // failed config write, or a socket error during Send or Receive. The message is
                // shown and the disconnect handler is called.
                MessageBox.Show(ex.Message);
                DisConnect_btn_Click(sender,e);
            }
            label_DownStatu.Visible = false;
        }
        private void ConfigTree_DragDrop(object sender, DragEventArgs e)
        {
            // FileDrop data is an array of paths, and only the first is used when several files
            // are dropped. The extension check is case-sensitive, so "config.XML" is rejected.
            string strPath = ((Array)e.Data.GetData(DataFormats.FileDrop)).GetValue(0).ToString();//获取拖动松手处的路径
            if (Path.GetExtension(strPath) != ".xml")
            {
                if (GlobalClass.Language == "zh")
                {
                    MessageBox.Show("非XML配置文件！");
                }
                else
                {
                    MessageBox.Show("It's not a XML configuration file!");
                }
                return;
            }
            // The dropped path is kept in openfilename before the import, the same field
            // ImportConfig receives here.
            openfilename = strPath;
            ImportConfig(openfilename);
        }

        private void ConfigTree_DragEnter(object sender, DragEventArgs e)
        {

            // Giving file drops the Link effect lets the drop go ahead so DragDrop fires. Any
            // other data gets None, so DragDrop is never raised for it.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))//不管有没有松手
            {
                e.Effect = DragDropEffects.Link;//返回true或false给对话窗体 设置拖动图标！
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Same rule as ConfigTree_DragDrop, so a configuration file can also be dropped on the
        /// panel around the tree.
        /// </summary>
        private void tableLayoutPanel1_DragDrop(object sender, DragEventArgs e)
        {
            string strPath = ((Array)e.Data.GetData(DataFormats.FileDrop)).GetValue(0).ToString();//获取拖动松手处的路径
            if (Path.GetExtension(strPath) != ".xml")
            {
                if (GlobalClass.Language == "zh")
                {
                    MessageBox.Show("非XML配置文件！");
                }
                else
                {
                    MessageBox.Show("It's not a XML configuration file!");
                }
                return;
            }
            openfilename = strPath;
            ImportConfig(openfilename);
        }

        private void tableLayoutPanel1_DragEnter(object sender, DragEventArgs e)
        {

            // Mirrors ConfigTree_DragEnter so the panel accepts the same file drops as the tree.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))//不管有没有松手
            {
                e.Effect = DragDropEffects.Link;//返回true或false给对话窗体 设置拖动图标！
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void ConfigTree_context_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        private void ConfigTree_Enter(object sender, EventArgs e)
        {

        }

        private void ConfigTree_Validated(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Picks the context menu by the depth of the selected node: level 0 gets the delete-device
        /// menu, level 1 (a port) the port menu, and level 2 (a slave) the slave menu. The menus
        /// are rebuilt on every click, so the indexes 2 and 3 used below always refer to items
        /// added in this same call.
        /// </summary>
        private void ConfigTree_MouseClick(object sender, MouseEventArgs e)
        {
            // With no node selected, ContextMenuStrip keeps the menu assigned on the previous
            // click.
            if (ConfigTree.SelectedNode == null)
                return;
            if (ConfigTree.SelectedNode.Level == 0)
            {
                ConfigTree.ContextMenuStrip = ConfigTree_deldevice;
            }
            if (ConfigTree.SelectedNode.Level == 1)
            {
                // A port whose mastermode is 0 offers only the port-info item. Any other mode, or
                // node text outside COM1..COM4, gets all four items. For example, node "COM2" with
                // com2mastermode 1 gets add, info, copy and paste.
                if (((ConfigTree.SelectedNode.Text == "COM1") && (GlobalClass.com1mastermode == 0)) ||
                    ((ConfigTree.SelectedNode.Text == "COM2") && (GlobalClass.com2mastermode == 0)) ||
                    ((ConfigTree.SelectedNode.Text == "COM3") && (GlobalClass.com3mastermode == 0)) ||
                    ((ConfigTree.SelectedNode.Text == "COM4") && (GlobalClass.com4mastermode == 0)))//slave 模式
                {
                    ConfigTree_aslave.Items.Clear();
                    ConfigTree_aslave.Items.Add(toolStripMenuItem_cominfo);
                }
                else//master模式
                {
                    ConfigTree_aslave.Items.Clear();
                    ConfigTree_aslave.Items.Add(toolStripMenuItem_addslave);
                    ConfigTree_aslave.Items.Add(toolStripMenuItem_cominfo);
                    ConfigTree_aslave.Items.Add(toolStripMenuItem_copyslave);
                    ConfigTree_aslave.Items.Add(toolStripMenuItem_paste);
                    // Copy (index 2) is enabled only if the config has a slaves element whose
                    // comport attribute equals the node's Name; this test uses Name, not Text.
                    if (GlobalClass.config.Root.Elements("address").Elements("slaves").Where(xel =>
                        (string)xel.Attribute("comport") == ConfigTree.SelectedNode.Name).Count() > 0)
                    {
                        ConfigTree_aslave.Items[2].Enabled = true;
                    }
                    else
                    {
                        ConfigTree_aslave.Items[2].Enabled = false;
                    }
                    // Paste (index 3) is enabled only when GlobalClass.copyslave holds at least
                    // one slaves element, which is the case after a copy.
                    if (GlobalClass.copyslave.Elements("slaves").Select(el => el).Count() > 0)
                    {
                        ConfigTree_aslave.Items[3].Enabled = true;
                    }
                    else
                    {
                        ConfigTree_aslave.Items[3].Enabled = false;
                    }

                }

                ConfigTree.ContextMenuStrip = ConfigTree_aslave;
            }
            if (ConfigTree.SelectedNode.Level == 2)
            {
                // The workmode 1 and 2 menus differ only in their third item, slave info or data
                // table. Any other workmode leaves the menu from the previous click in place.
                if (workmode == 1)
                {
                    ConfigTree_dslave.Items.Clear();
                    ConfigTree_dslave.Items.Add(toolStripMenuItem_dlslave);
                    ConfigTree_dslave.Items.Add(toolStripMenuItem_rename);
                    ConfigTree_dslave.Items.Add(ToolStripMenuItem_slaveinf);
                    ConfigTree_dslave.Items.Add(ToolStripMenuItem_copy);
                    // Here index 3 is the copy item. It is enabled when a slaves element's name
                    // attribute matches the node's Text.
                    if (GlobalClass.config.Root.Elements("address").Elements("slaves").Where(xel =>
                        (string)xel.Attribute("name") == ConfigTree.SelectedNode.Text).Count() > 0)
                    {
                        ConfigTree_dslave.Items[3].Enabled = true;
                    }
                    else
                    {
                        ConfigTree_dslave.Items[3].Enabled = false;
                    }
                    ConfigTree.ContextMenuStrip = ConfigTree_dslave;
                }
                if (workmode == 2)
                {
                    ConfigTree_dslave.Items.Clear();
                    ConfigTree_dslave.Items.Add(toolStripMenuItem_dlslave);
                    ConfigTree_dslave.Items.Add(toolStripMenuItem_rename);
                    ConfigTree_dslave.Items.Add(ToolStripMenuItem_datatable);
                    ConfigTree_dslave.Items.Add(ToolStripMenuItem_copy);
                    if (GlobalClass.config.Root.Elements("address").Elements("slaves").Where(xel =>
                        (string)xel.Attribute("name") == ConfigTree.SelectedNode.Text).Count() > 0)
                    {
                        ConfigTree_dslave.Items[3].Enabled = true;
                    }
                    else
                    {
                        ConfigTree_dslave.Items[3].Enabled = false;
                    }
                    ConfigTree.ContextMenuStrip = ConfigTree_dslave;
                }
            }
        }



        private void ConfigTree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Setting SelectedNode on every node click makes a right-clicked node, not only a
            // left-clicked one, the node that ConfigTree_MouseClick reads when it chooses the
            // menu.
            ConfigTree.SelectedNode = e.Node;
        }

        /// <summary>
        /// Each time the mouse rests on the tree's group box, the tree and config are brought
        /// back in line with the port modes. Nodes are reached by fixed position, so the tree must
        /// have one root with four port children in COM1..COM4 order.
        /// </summary>
        private void ConfigTree_Groupbox_MouseHover(object sender, EventArgs e)
        {
            // If the COM1 ComType is "2", the children of port node index 1 are cleared, and COM3
            // works the same way with index 3. Only tree nodes are removed here; config elements
            // and slavename_group keys are left as they are. The Count check keeps First from
            // throwing when the entry is missing.
            var com1 = GlobalClass.config.Root.Element("ComPort").Elements("COM").Where(el => (string)el.Attribute("name") == "COM1").Elements("ComType");
            if (com1.Count() > 0)
            {
                if (com1.First().Value == "2")
                {
                    ConfigTree.Nodes[0].Nodes[1].Nodes.Clear();
                }
            }
            var com3 = GlobalClass.config.Root.Element("ComPort").Elements("COM").Where(el => (string)el.Attribute("name") == "COM3").Elements("ComType");
            if (com3.Count() > 0)
            {
                if (com3.First().Value == "2")
                {
                    ConfigTree.Nodes[0].Nodes[3].Nodes.Clear();
                }
            }
            //2、移出所有原来的项目，恢复传感器配置项目；
            if (GlobalClass.com1mastermode == 0)
            {
                var via = GlobalClass.config.Root.Element("address").Elements("slaves").Where(el => (string)el.Attribute("comport") == "COM1");
                while (ConfigTree.Nodes[0].Nodes[0].Nodes.Count > 0)
                {
                    GlobalClass.slavename_group.Remove("COM1" + ConfigTree.Nodes[0].Nodes[0].Nodes[0].Text);
                    ConfigTree.Nodes[0].Nodes[0].Nodes[0].Remove();
                }
                // The LINQ to XML Remove extension takes a snapshot of the matched elements before
                // removing them, so removing from the config while the lazy query runs over it is
                // allowed.
                via.Remove();
            }
            if (GlobalClass.com2mastermode == 0)
            {
                // Same steps as COM1, for the second port node and comport "COM2".
                var via = GlobalClass.config.Root.Element("address").Elements("slaves").Where(el => (string)el.Attribute("comport") == "COM2");
                while (ConfigTree.Nodes[0].Nodes[1].Nodes.Count > 0)
                {
                    GlobalClass.slavename_group.Remove("COM2" + ConfigTree.Nodes[0].Nodes[1].Nodes[0].Text);
                    ConfigTree.Nodes[0].Nodes[1].Nodes[0].Remove();
                }
                via.Remove();
            }
            if (GlobalClass.com3mastermode == 0)
            {
                // Same steps for the third port node and comport "COM3".
                var via = GlobalClass.config.Root.Element("address").Elements("slaves").Where(el => (string)el.Attribute("comport") == "COM3");
                while (ConfigTree.Nodes[0].Nodes[2].Nodes.Count > 0)
                {
                    GlobalClass.slavename_group.Remove("COM3" + ConfigTree.Nodes[0].Nodes[2].Nodes[0].Text);
                    ConfigTree.Nodes[0].Nodes[2].Nodes[0].Remove();
                }
                via.Remove();
            }

            if (GlobalClass.com4mastermode == 0)
            {
                // Same steps for the fourth port node and comport "COM4".
                var via = GlobalClass.config.Root.Element("address").Elements("slaves").Where(el => (string)el.Attribute("comport") == "COM4");
                while (ConfigTree.Nodes[0].Nodes[3].Nodes.Count > 0)
                {
                    GlobalClass.slavename_group.Remove("COM4" + ConfigTree.Nodes[0].Nodes[3].Nodes[0].Text);
                    ConfigTree.Nodes[0].Nodes[3].Nodes[0].Remove();
                }
                via.Remove();
            }
        }

        /// <summary>
        /// Runs on every edit. Text outside 0..65535, or text that is not an integer, makes Convert
        /// throw or fail the range check. Empty text counts, so deleting every digit puts the value
        /// back at once. The fallback is ModTcpPort from the EHT1 entry, and setting Text raises
        /// this handler again, which then passes quietly on a valid value.
        /// </summary>
        private void MGPORT_DATA_TEXTBOX_TextChanged(object sender, EventArgs e)
        {
            try
            {
                int value = Convert.ToInt32(MGPORT_DATA_TEXTBOX.Text);
                if ((value > 65535) || (value < 0))
                {
                    if (GlobalClass.Language == "zh")
                    {
                        MessageBox.Show("输入的整数范围为“0-65535”");
                    }
                    else
                    {
                        MessageBox.Show("Integer range is \"0 - 65535\"");
                    }
                    var eth1 =
                    GlobalClass.config.Root.Element("InternetPort").Elements("IntPort").Where(el => (string)el.Attribute("name") == "EHT1");

                    // The box is refilled from the saved config, so it holds the last value
                    // written by SaveIpPortToXML.
                    MGPORT_DATA_TEXTBOX.Text = eth1.First().Element("ModTcpPort").Value;

                }
            }
            catch
            {
                // Reached on FormatException or OverflowException. For example, "70000" fails the
                // range check above, but "99999999999" overflows Int32 and lands here.
                var eth1 =
                    GlobalClass.config.Root.Element("InternetPort").Elements("IntPort").Where(el => (string)el.Attribute("name") == "EHT1");

                MGPORT_DATA_TEXTBOX.Text = eth1.First().Element("ModTcpPort").Value;
                if (GlobalClass.Language == "zh")
                {
                    MessageBox.Show("请输入范围为“0-65535”的整数");
                }
                else
                {
                    MessageBox.Show("Please enter an integer between \"0 - 65535\"");
                }
            }
        }
        /// <summary>
        /// The same check-and-revert pattern as the data port, but the fallback comes from the
        /// MGConfigPort element.
        /// </summary>
        private void MGPORT_CONTROL_TEXTBOX_TextChanged(object sender, EventArgs e)
        {
            try
            {
                int value = Convert.ToInt32(MGPORT_CONTROL_TEXTBOX.Text);
                if ((value > 65535) || (value < 0))
                {
                    if (GlobalClass.Language == "zh")
                    {
                        MessageBox.Show("请输入范围为“0-65535”的整数");
                    }
                    else
                    {
                        MessageBox.Show("Please enter an integer between \"0 - 65535\"");
                    }
                    var eth1 =
                            GlobalClass.config.Root.Element("InternetPort").Elements("IntPort").Where(el => (string)el.Attribute("name") == "EHT1");

                    MGPORT_CONTROL_TEXTBOX.Text = eth1.First().Element("MGConfigPort").Value;
                }
            }
            catch
            {
                var eth1 =
                    GlobalClass.config.Root.Element("InternetPort").Elements("IntPort").Where(el => (string)el.Attribute("name") == "EHT1");

                MGPORT_CONTROL_TEXTBOX.Text = eth1.First().Element("MGConfigPort").Value;
                if (GlobalClass.Language == "zh")
                {
                    MessageBox.Show("请输入范围为“0-65535”的整数");
                }
                else
                {
                    MessageBox.Show("Please enter an integer between \"0 - 65535\"");
                }
            }
        }
        /// <summary>
        /// Accepts only 1..65535, so 0 or an empty box puts the WatchDogTimeOut value from EHT1
        /// back into the box and shows the range message.
        /// </summary>
        private void TEXTBOX_WatchDogOutTime_TextChanged(object sender, EventArgs e)
        {
            try
            {
                int value = Convert.ToInt32(TEXTBOX_WatchDogOutTime.Text);
                if ((value > 65535) || (value < 1))
                {
                    if (GlobalClass.Language == "zh")
                    {
                        MessageBox.Show("请输入范围为“0-65535”的整数");
                    }
                    else
                    {
                        MessageBox.Show("Please enter an integer between \"0 - 65535\"");
                    }
                    var eth1 =
                             GlobalClass.config.Root.Element("InternetPort").Elements("IntPort").Where(el => (string)el.Attribute("name") == "EHT1");
                    TEXTBOX_WatchDogOutTime.Text = eth1.First().Element("WatchDogTimeOut").Value;
                }
            }
            catch
            {
                var eth1 =
                    GlobalClass.config.Root.Element("InternetPort").Elements("IntPort").Where(el => (string)el.Attribute("name") == "EHT1");

                TEXTBOX_WatchDogOutTime.Text = eth1.First().Element("WatchDogTimeOut").Value;
                if (GlobalClass.Language == "zh")
                {
                    MessageBox.Show("请输入范围为“0-65535”的整数");
                }
                else
                {
                    MessageBox.Show("Please enter an integer between \"0 - 65535\"");
                }
            }
        }

        private void MGIP_TEXTBOX_Leave(object sender, EventArgs e)
        {

            IPAddress ipAddress;
            // The result of TryParse and the part count are combined with a non-short-circuit &,
            // so both are always evaluated.
            bool isLegal = IPAddress.TryParse(MGIP_TEXTBOX.Text.Trim(), out ipAddress);
            // The four-part check rejects inputs that TryParse accepts in shorter forms (e.g.
            // "10.1" gives two parts) and IPv6 text. The handler hangs on the box's Leave event, so
            // an address is checked once the user leaves the box, not while it is typed.
            if (!(isLegal & (MGIP_TEXTBOX.Text.Trim().Split('.').Length == 4)))
            {
                // On a failed check the box gets the RemotIP value from EHT1 back before the
                // message appears. For example, "192.168.1" has three parts and is put back.
                var eth1 =
                    GlobalClass.config.Root.Element("InternetPort").Elements("IntPort").Where(el => (string)el.Attribute("name") == "EHT1");

                MGIP_TEXTBOX.Text = eth1.First().Element("RemotIP").Value;
                if (GlobalClass.Language == "zh")
                {
                    MessageBox.Show("输入的IP地址格式不正确！");
                }
                else
                {
                    MessageBox.Show("The format of the IP address entered is incorrect!");
                }
            }
        }
      
        private void MGSUBIP_TEXTBOX_Leave(object sender, EventArgs e)
        {
            IPAddress ipAddress;
            // Same four-part check as the IP box, with the SubNet value from EHT1 as the fallback.
            // This is the mask text the download later saves and parses.
            bool isLegal = IPAddress.TryParse(MGSUBIP_TEXTBOX.Text.Trim(), out ipAddress);
            if (!(isLegal & (MGSUBIP_TEXTBOX.Text.Trim().Split('.').Length == 4)))
            {
                var eth1 =
                    GlobalClass.config.Root.Element("InternetPort").Elements("IntPort").Where(el => (string)el.Attribute("name") == "EHT1");

                MGSUBIP_TEXTBOX.Text = eth1.First().Element("SubNet").Value;
                if (GlobalClass.Language == "zh")
                {
                    MessageBox.Show("输入的子网掩码格式不正确！");
                }
                else
                {
                    MessageBox.Show("The format of the subnet mask entered is incorrect!");
                }
            }
           
        }
    }

}
