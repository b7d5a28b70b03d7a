/*
 * Manages the gateway configuration form's device tree, its XML configuration and the TCP link
 * used to configure the gateway. Adding a slave checks the selected port node against a per-port
 * limit. It then opens a dialog chosen by workmode, and on OK adds a child node named from
 * GlobalClass.Slavename. Deleting removes the slave from GlobalClass.config,
 * GlobalClass.slavename_group and the tree together. Importing validates a file, replaces
 * GlobalClass.config, then refreshes work mode, IP fields, tree and slaves in that order.
 * setfrom_config_IP fills ipEndPoint, which Connect_btn_Click then uses to open the TCP link with
 * a bounded wait.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using RalvoDor.Properties;

namespace RalvoDor
{
    public partial class MainForm : Form
    {//主程序类

        /// <summary>
        /// 菜单中的编辑按钮事件
        /// </summary>
        public void menu_addslave_click(object sender, EventArgs e)
        {
            // With no node selected the handler does nothing, so every later SelectedNode access
            // can assume a non-null node.
            if (ConfigTree.SelectedNode != null)
            {
                // Level 1 nodes are the port nodes directly under the device root; clicks on the
                // root (level 0) or on a slave (level 2) are ignored.
                if (ConfigTree.SelectedNode.Level == 1)//如果选中的是节点
                {
                    // Only COM3 on an NORVERIO-S2E2 takes this branch, and it allows a single
                    // slave. Every other port goes to the else branch, which allows up to 31.
                    if ((ConfigTree.Nodes[0].Text == "NORVERIO-S2E2") & (ConfigTree.SelectedNode.Text == "COM3"))
                    {
                        // The limit here is one slave, so a port that already has a child goes to
                        // the message branch.
                        if (ConfigTree.SelectedNode.Nodes.Count < 1)
                        {
                            // The two workmode checks are separate ifs, so any workmode other than
                            // 1 or 2 shows no dialog and adds nothing.
                            if (workmode == 1)
                            {
                                //workmode1的情况下 配置从站
                                StationNumSet StationNumSetObj = new StationNumSet();
                               
                                // The port name given to the dialog follows the paired port. For
                                // COM2, if COM1's ComType is "2" the dialog gets COM1; a different
                                // value or a missing COM1 entry gives COM2.
                                if (ConfigTree.SelectedNode.Text == "COM2")//如果是com2
                                {
                                    //去掉com1 com2 协议转换的情况
                                    var result1 = from el in GlobalClass.config.Root.Element("ComPort").Elements("COM")
                                                  where (string)el.Attribute("name") == "COM1"
                                                  select el.Element("ComType");
                                    // Count() > 0 guards the First() call below, which would throw
                                    // on an empty sequence.
                                    if (result1.Count() > 0)
                                    {
                                        if (result1.First().Value == "2")
                                        {
                                            StationNumSetObj.comportname = "COM1";
                                        }
                                        else
                                        {
                                            StationNumSetObj.comportname = "COM2";
                                        }
                                    }
                                    else
                                    {
                                        StationNumSetObj.comportname = "COM2";
                                    }
                                }
                                else if (ConfigTree.SelectedNode.Text == "COM4")//如果是com4
                                {
                                    //去掉com3 com4 协议转换的情况
                                    var result1 = from el in GlobalClass.config.Root.Element("ComPort").Elements("COM")
                                                  where (string)el.Attribute("name") == "COM3"
                                                  select el.Element("ComType");
                                    if (result1.Count() > 0)
                                    {
                                        if (result1.First().Value == "2")
                                        {
                                            StationNumSetObj.comportname = "COM3";
                                        }
                                        else
                                        {
                                            StationNumSetObj.comportname = "COM4";
                                        }
                                    }
                                    else
                                    {
                                        StationNumSetObj.comportname = "COM4";
                                    }
                                }
                                else
                                {
                                    StationNumSetObj.comportname = ConfigTree.SelectedNode.Text;
                                }

                                // GlobalClass.Slavename is how the dialog's chosen name reaches
                                // this method. It is cleared first so a value left from an earlier
                                // dialog is not what gets added.
                                GlobalClass.Slavename = "";
                                // ShowDialog is modal, so the code below runs only after the
                                // dialog has closed.
                                StationNumSetObj.ShowDialog();
                                if (StationNumSetObj.DialogResult == DialogResult.OK)///判断用户配置输入关闭，添加从站成功
                                {
                                    // The slave name serves as both node key and display text, and
                                    // image index 1 is used for both normal and selected states.
                                    ConfigTree.SelectedNode.Nodes.Add(GlobalClass.Slavename, GlobalClass.Slavename, 1, 1);
                                }
                                // Cleared again so the name does not leak into the next add or
                                // into other users of the shared field.
                                GlobalClass.Slavename = "";
                            }
                            // Mapping mode uses AddressGrid instead of StationNumSet, with the
                            // same port-pairing rule and the same Slavename hand-off.
                            if (workmode == 2)
                            {
                                //workmode2的情况下 配置从站
                                AddressGrid addressgridObj = new AddressGrid();
                                //去掉com1 com2 协议转换的情况
                                if (ConfigTree.SelectedNode.Text == "COM2")//如果是com2
                                {
                                    // Same rule as in mode 1: for COM2, COM1's ComType decides
                                    // whether the grid is told COM1 or COM2.
                                    var result1 = from el in GlobalClass.config.Root.Element("ComPort").Elements("COM")
                                                  where (string)el.Attribute("name") == "COM1"
                                                  select el.Element("ComType");
                                    if (result1.Count() > 0)
                                    {
                                        if (result1.First().Value == "2")
                                        {
                                            addressgridObj.COMport_name = "COM1";
                                        }
                                        else
                                        {
                                            addressgridObj.COMport_name = "COM2";
                                        }
                                    }
                                    else
                                    {
                                        addressgridObj.COMport_name = "COM2";
                                    }
                                    
                                }
                                else if (ConfigTree.SelectedNode.Text == "COM4")//如果是com4
                                {
                                    // For COM4 the paired port is COM3, and a ComType of "2" on
                                    // COM3 sends the grid COM3.
                                    var result1 = from el in GlobalClass.config.Root.Element("ComPort").Elements("COM")
                                                  where (string)el.Attribute("name") == "COM3"
                                                  select el.Element("ComType");
                                    if (result1.Count() > 0)
                                    {
                                        if (result1.First().Value == "2")
                                        {
                                            addressgridObj.COMport_name = "COM3";
                                        }
                                        else
                                        {
                                            addressgridObj.COMport_name = "COM4";
                                        }
                                    }
                                    else
                                    {
                                        addressgridObj.COMport_name = "COM4";
                                    }
                                }
                                else
                                {
                                    addressgridObj.COMport_name = ConfigTree.SelectedNode.Text;
                                }
                                // The shared field is reset here before the dialog, and again
                                // after it, just as in the mode 1 path.
                                GlobalClass.Slavename = "";
                                addressgridObj.ShowDialog();
                                if (addressgridObj.DialogResult == DialogResult.OK)
                                {
                                    ConfigTree.SelectedNode.Nodes.Add(GlobalClass.Slavename, GlobalClass.Slavename, 1, 1);
                                }
                                GlobalClass.Slavename = "";
                            }
                        }
                        else
                        {
                            if (GlobalClass.Language == "zh")
                            {
                                // The current child count is appended to the text, so a port with
                                // one slave shows the message followed by 1.
                                MessageBox.Show("超出最大允许从站数量" + ConfigTree.SelectedNode.Nodes.Count);
                            }
                            else
                            {
                                MessageBox.Show("Beyond the maximum number of slaves" + ConfigTree.SelectedNode.Nodes.Count);
                            }
                        }
                    }
                    else
                    {
                        // Ports in this branch accept up to 31 slaves: at 30 children one more can
                        // be added, and at 31 the message shows 31.
                        if (ConfigTree.SelectedNode.Nodes.Count < 31)
                        {
                            if (workmode == 1)
                            {
                                //workmode1的情况下 配置从站
                                StationNumSet StationNumSetObj = new StationNumSet();
                                // No port pairing applies here; the dialog receives the selected
                                // port's own name.
                                StationNumSetObj.comportname = ConfigTree.SelectedNode.Text;
                                GlobalClass.Slavename = "";
                                StationNumSetObj.ShowDialog();
                                if (StationNumSetObj.DialogResult == DialogResult.OK)///判断用户配置输入关闭，添加从站成功
                                {
                                    ConfigTree.SelectedNode.Nodes.Add(GlobalClass.Slavename, GlobalClass.Slavename, 1, 1);
                                }
                                GlobalClass.Slavename = "";
                            }
                            if (workmode == 2)
                            {
                                //workmode2的情况下 配置从站
                                AddressGrid addressgridObj = new AddressGrid();
                                // The grid also gets the selected port's text unchanged.
                                addressgridObj.COMport_name = ConfigTree.SelectedNode.Text;
                                GlobalClass.Slavename = "";
                                addressgridObj.ShowDialog();
                                if (addressgridObj.DialogResult == DialogResult.OK)
                                {
                                    ConfigTree.SelectedNode.Nodes.Add(GlobalClass.Slavename, GlobalClass.Slavename, 1, 1);
                                }
                                GlobalClass.Slavename = "";
                            }
                        }
                        else
                        {
                            if (GlobalClass.Language == "zh")
                            {
                                MessageBox.Show("超出最大允许从站数量" + ConfigTree.SelectedNode.Nodes.Count);
                            }
                            else
                            {
                                MessageBox.Show("Beyond the maximum number of slaves" + ConfigTree.SelectedNode.Nodes.Count);
                            }
                        }
                    }
                    
                }
            }
            
        }
        /// <summary>
        /// 右键菜单中添加从站按钮事件 等价于编辑按钮
        /// </summary>
        private void toolStripMenuItem_addslave_Click(object sender, EventArgs e)
        {
            // The context-menu item reuses the menu handler, so both paths share the same limits
            // and dialogs.
            menu_addslave_click(sender, e);
        }
        /// <summary>
        /// 右键菜单中新配置按钮事件
        /// </summary>
        private void toolStripMenuItem_cominfo_Click(object sender, EventArgs e)
        {
            // The context-menu item runs the same handler as double-clicking the tree.
            ConfigTree_DoubleClick(sender, e);
        }

        /// <summary>
        /// 菜单中删除按钮事件
        /// </summary>
        public void menu_delslave_click(object sender, EventArgs e)
        {
            if (ConfigTree.SelectedNode != null)
            {
                // Only level 2 nodes (slaves) can be deleted; their Parent is the port node whose
                // text is used as the comport key below.
                if (ConfigTree.SelectedNode.Level == 2)//如果选中的是节点
                {
                    if (GlobalClass.Language == "zh")
                    {
                        if (DialogResult.OK == MessageBox.Show("您确定是否要删除?", "警告", MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
                        {
                            // The slave element is matched on both name and comport, since the
                            // same slave name can exist under different ports.
                            var result = from el in GlobalClass.config.Root.Element("address").Elements("slaves")
                                         where (string)el.Attribute("name") == ConfigTree.SelectedNode.Text
                                         & (string)el.Attribute("comport") == ConfigTree.SelectedNode.Parent.Text
                                         select el;  // 使用xmlElement.Element("…")来选取子节点
                            // Only the first matching element is removed; a missing element still
                            // lets the tree node and group entry be removed.
                            if (result.Count() != 0)
                            {
                                result.First().Remove();
                            }
                            // slavename_group is keyed by port text followed by slave name, e.g.
                            // "COM1" and "S1" give "COM1S1".
                            GlobalClass.slavename_group.Remove(ConfigTree.SelectedNode.Parent.Text + ConfigTree.SelectedNode.Text);
                            // The tree node is removed last because the lines above read
                            // SelectedNode and its Parent.
                            ConfigTree.SelectedNode.Remove();
                        }
                    }
                    else
                    {
                        // The English branch repeats the same three removals after confirmation.
                        if (DialogResult.OK == MessageBox.Show("Are you sure to delete?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
                        {
                            var result = from el in GlobalClass.config.Root.Element("address").Elements("slaves")
                                         where (string)el.Attribute("name") == ConfigTree.SelectedNode.Text
                                         & (string)el.Attribute("comport") == ConfigTree.SelectedNode.Parent.Text
                                         select el;  // 使用xmlElement.Element("…")来选取子节点
                            if (result.Count() != 0)
                            {
                                result.First().Remove();
                            }
                            GlobalClass.slavename_group.Remove(ConfigTree.SelectedNode.Parent.Text + ConfigTree.SelectedNode.Text);
                            ConfigTree.SelectedNode.Remove();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 右键菜单中删除从站按钮事件
        /// </summary>
        private void toolStripMenuItem_dlslave_Click(object sender, EventArgs e)
        {
            menu_delslave_click(sender, e);
        }

        /// <summary>
        /// 连接网关配置端口事件处理程序
        /// </summary>
        private void Connect_btn_Click(object sender, EventArgs e)
        {
            // When already connected the click does nothing; a new socket is only made after
            // isconnect is false.
            if (!isconnect)
            {
                try
                {
                    // A fresh socket is created on each attempt because a closed socket cannot be
                    // reused.
                    MG_CONFIG = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);//新建socket
                    MG_CONFIG.DontFragment = false;
                    // Synchronous receives on this socket give up after 40000 ms (40 s).
                    MG_CONFIG.ReceiveTimeout = 40000;
                    // BeginConnect is used so the wait below can be capped instead of blocking for
                    // the system connect timeout.
                    IAsyncResult result = MG_CONFIG.BeginConnect(ipEndPoint, null, null);
                    // Waits at most 5200 ms. If the connect has not finished by then, IsCompleted
                    // is false and the timeout branch runs.
                    result.AsyncWaitHandle.WaitOne(5200, true);
                    if (result.IsCompleted)
                    {
                        // A completed attempt can still have failed, e.g. a refused connection, so
                        // Connected separates success from failure.
                        if (MG_CONFIG.Connected)
                        {
                            // On success the menu checks, status icon and isconnect flag all
                            // switch to the connected state together.
                            ConnectMG_menu.Checked=true;
                            DisConnect_menu.Checked=false;
                            ConState_tipbar.Image = Resources.green;
                            isconnect = true;
                        }
                        else
                        {
                            // A failed attempt closes the socket, stops both timers and resets the
                            // status bar so nothing keeps using the dead link.
                            MG_CONFIG.Close();
                            isconnect = false;
                            timer_DownLoadConn.Enabled = false;
                            data_receive_timer.Enabled = false;
                            setTipBarMessage("");//状态栏未连接
                            label_DownStatu_Visible(false);
                            if (GlobalClass.Language == "zh")
                            {
                                MessageBox.Show("设备连接失败，请检查配置端口是否正确！");
                            }
                            else
                            {
                                MessageBox.Show("Connection gateway failed, Please check the configure port is correct!");
                            }
                            // The settings dialog is opened so the user can correct the endpoint
                            // before trying again.
                            Settings_menu_Click(sender, e);
                        }
                    }
                    else
                    {
                        // The timeout path does the same cleanup but shows a message about
                        // configuration and cabling.
                        MG_CONFIG.Close();
                        isconnect = false;
                        timer_DownLoadConn.Enabled = false;
                        data_receive_timer.Enabled = false;
                        setTipBarMessage("");//状态栏未连接
                        label_DownStatu_Visible(false);
                        if (GlobalClass.Language == "zh")
                        {
                            MessageBox.Show("设备连接失败，请检查配置及网线连接！");
                        }
                        else
                        {
                            MessageBox.Show("Connection gateway failed, please check configuration and network connection!");
                        }
                        
                        Settings_menu_Click(sender, e);
                    }
                }
                catch (SocketException EXP)
                {
                    // A SocketException thrown while creating or starting the connection lands
                    // here and gets the same cleanup.
                    MG_CONFIG.Close();
                    isconnect = false;
                    timer_DownLoadConn.Enabled = false;
                    data_receive_timer.Enabled = false;
                    label_DownStatu.Visible = false;
                    if (GlobalClass.Language == "zh")
                    {
                        MessageBox.Show(EXP.Message + "\n请检查检查配置及网线连接");
                    }
                    else
                    {
                        MessageBox.Show(EXP.Message + "\n Please check configuration and network connection!");
                    }

                    Settings_menu_Click(sender, e);
                }
            }
        }

        /// <summary>
        /// 写入网关参数事件处理程序
        /// </summary>
        private void Output_btn_Click(object sender, EventArgs e)
        {
            // Saving needs at least the device root node, whose text becomes the model name below.
            if (ConfigTree.Nodes.Count != 0)//至少有一个设备
            {
                try
                {
                    // IPAddress.Parse throws FormatException on bad text. The catch at the end
                    // shows the message and nothing is saved.
                    IPAddress.Parse(MGIP_TEXTBOX.Text);
                    IPAddress.Parse(MGSUBIP_TEXTBOX.Text);
                    IPAddress.Parse(NET_GW_TEXTBOX.Text);
                    // Convert.ToInt32 throws on non-numeric text, which goes to the same catch.
                    // Only the upper bound 65535 is checked here.
                    if (Convert.ToInt32(MGPORT_CONTROL_TEXTBOX.Text) > 65535)
                    {
                        if (GlobalClass.Language == "zh")
                        {
                            MessageBox.Show("控制端口号不能大于65535");
                        }
                        else
                        {
                            MessageBox.Show("The port number cannot be greater than 65535");
                        }
                        return;
                    }
                    if (Convert.ToInt32(MGPORT_DATA_TEXTBOX.Text) > 65535)
                    {
                        if (GlobalClass.Language == "zh")
                        {
                            MessageBox.Show("数据端口号不能大于65535");
                        }
                        else
                        {
                            MessageBox.Show("The port number cannot be greater than 65535");
                        }
                        return;
                    }

                    // The network fields are passed for entry EHT1, with each check box turned
                    // into "1" or "0".
                    GlobalClass.SaveIpPortToXML("EHT1","00-00-00-00-00-00", MGIP_TEXTBOX.Text, MGSUBIP_TEXTBOX.Text, NET_GW_TEXTBOX.Text,DNSMainIP_TEXTBOX.Text, DNSBackupIP_TEXTBOX.Text, CheckBox_DHCPEnable.Checked ? "1" : "0",MGPORT_DATA_TEXTBOX.Text, MGPORT_CONTROL_TEXTBOX.Text, CheckBox_WatchDogEnable.Checked ? "1" : "0", TEXTBOX_WatchDogOutTime.Text);
                    
                    // The model name stored here is what ImportConfig later checks against the
                    // devices list.
                    GlobalClass.config.Element("config").Element("workinfo").Element("modelname").Value = ConfigTree.Nodes[0].Text;//如果有子站则记录网关名称
                    // Cancelling the save dialog leaves the in-memory config updated but writes no
                    // file.
                    if (saveConFigXml.ShowDialog() == DialogResult.OK)
                    {
                        // savefilename keeps the chosen path after the save.
                        savefilename = saveConFigXml.FileName;
                        GlobalClass.config.Save(savefilename);
                    }
                }
                catch (Exception Exp)
                {
                    MessageBox.Show(Exp.Message);
                }
            }
            else
            {
                if (GlobalClass.Language == "zh")
                {
                    MessageBox.Show("你没有配置任何设备");
                }
                else
                {
                    MessageBox.Show("No device configured");
                }
            }
        }

        /// <summary>
        /// 导入配置按钮事件
        /// </summary>
        private void ImportConfig_btn_Click(object sender, EventArgs e)
        {

            // A cancelled open dialog leaves everything unchanged.
            if (openConFigXml.ShowDialog() == DialogResult.OK)
            {
                openfilename = openConFigXml.FileName;
                ImportConfig(openfilename);
            }
        }
        /// <summary>
        /// 导入配置函数 将保存的节点配置导入表格中 及 调用 setfrom_config_workmode() setfrom_config_IP()函数
        /// </summary>
        /// <param name="filepath">配置文件路径</param>
        private void ImportConfig(string filepath)
        {
            XDocument importedConfig;
            // Ignoring DTDs and setting no resolver means the loader does not process DTDs and
            // resolves no external resources.
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            readerSettings.DtdProcessing = DtdProcessing.Ignore;
            readerSettings.XmlResolver = null;
            // The load happens inside the try block below, so a malformed XML file shows the
            // config-file message.
            try
            {
                // The using block closes the file as soon as the document is loaded.
                using (XmlReader reader = XmlReader.Create(filepath, readerSettings))
                {
                    importedConfig = XDocument.Load(reader);
                }
                // A file without workinfo/modelname throws a NullReferenceException here, which
                // the catch turns into the config-file message.
                string devicename = importedConfig.Root.Element("workinfo").Element("modelname").Value;
                // Only model names in devices are accepted; anything else returns before any
                // global state is touched.
                if (devices.Contains(devicename))
                {
                    //正确配置      
                }
                else
                {
                    if (GlobalClass.Language == "zh")
                    {
                        MessageBox.Show("没有找到该设备" + devicename);
                    }
                    else
                    {
                        MessageBox.Show("The device was not found" + devicename);
                    }

                    // Returning here leaves GlobalClass.config and the form exactly as they were.
                    return;
                }
            }
            catch
            {
                if (GlobalClass.Language == "zh")
                {
                    MessageBox.Show("不是正确的配置文件！");
                }
                else
                {
                    MessageBox.Show("It's not a correct configuration file!");
                }
                return;
            }

            // These lookups run outside the try. A COM entry counts only if exactly one exists, so
            // a missing or duplicated entry leaves that port's master mode at its previous value.
            var result = from el in importedConfig.Root.Elements("ComPort").Elements("COM") where (string)el.Attribute("name") == "COM1" select el;
            if (result.Count() == 1)
            {
                // ComMode "1" sets master mode 1; any other value sets 0.
                if (result.First().Element("ComMode").Value == "1")
                {
                    GlobalClass.com1mastermode = 1;
                }
                else
                {
                    GlobalClass.com1mastermode = 0;
                }
            }
            result = from el in importedConfig.Root.Elements("ComPort").Elements("COM") where (string)el.Attribute("name") == "COM2" select el;
            if (result.Count() == 1)
            {
                if (result.First().Element("ComMode").Value == "1")
                {
                    GlobalClass.com2mastermode = 1;
                }
                else
                {
                    GlobalClass.com2mastermode = 0;
                }
            }
            result = from el in importedConfig.Root.Elements("ComPort").Elements("COM") where (string)el.Attribute("name") == "COM3" select el;
            if (result.Count() == 1)
            {
                if (result.First().Element("ComMode").Value == "1")
                {
                    GlobalClass.com3mastermode = 1;
                }
                else
                {
                    GlobalClass.com3mastermode = 0;
                }
            }
            result = from el in importedConfig.Root.Elements("ComPort").Elements("COM") where (string)el.Attribute("name") == "COM4" select el;
            if (result.Count() == 1)
            {
                if (result.First().Element("ComMode").Value == "1")
                {
                    GlobalClass.com4mastermode = 1;
                }
                else
                {
                    GlobalClass.com4mastermode = 0;
                }
            }
            // The imported document replaces the global config only after the model check, so a
            // rejected file never replaces it.
            GlobalClass.config = importedConfig;
            GlobalClass.modulename = GlobalClass.config.Root.Element("workinfo").Element("modelname").Value;
            // The temporary store of transparent-mode slaves is reset to an empty root so copies
            // from the previous config are not kept.
            GlobalClass.copyslave = new XElement("root");//清空透传从站的临时保存
            // These refreshes all read GlobalClass.config, so they must run after the assignment
            // above.
            setfrom_config_workmode();
            setfrom_config_IP();
            setfrom_config_tree();
            setfrom_config_tree_slave();

        }
        /// <summary>
        /// 从导入配置中配置工作模式
        /// </summary>
        private void setfrom_config_workmode()
        {
            // Mode "1" is transparent and "2" is mapping; any other value leaves the menus, the
            // tip bar and workmode unchanged.
            string mode = GlobalClass.config.Root.Element("workinfo").Element("workmode").Value;
            if (mode == "1")//透传
            {
                reflection_menu_item.Checked = false;
                directoutput_menu_item.Checked = true;
                workmode = 1;
                if (GlobalClass.Language == "zh")
                {
                    workmode_tipbar.Text = "当前工作模式：透传";
                }
                else
                {
                    workmode_tipbar.Text = "Current mode ：Transmission transparent";
                }
                workmode_tipbar.Image = Resources.directout;
                // Returning here skips the mode "2" check, which could not match anyway.
                return;
            }
            if (mode == "2")//地址影射
            {
                reflection_menu_item.Checked = true;
                directoutput_menu_item.Checked = false;
                workmode = 2;
                if (GlobalClass.Language == "zh")
                {
                    workmode_tipbar.Text = "当前工作模式：地址映射";
                }
                else
                {
                    workmode_tipbar.Text = "Current mode ：Mapping model";
                }
                workmode_tipbar.Image = Resources.reflection;
            }
        }
        /// <summary>
        /// 从导入配置中配置IP
        /// </summary>
        private void setfrom_config_IP()
        {
            try
            {

                // The EHT1 entry is required. Without it, First() throws an
                // InvalidOperationException, which the catch below shows as a message.
                var result = from el in GlobalClass.config.Root.Element("InternetPort").Elements("IntPort") where (string)el.Attribute("name") == "EHT1" select el;

                // Each First() call runs the query again; all calls return the same EHT1 element.
                MGIP_TEXTBOX.Text = result.First().Element("RemotIP").Value;
                MGSUBIP_TEXTBOX.Text = result.First().Element("SubNet").Value;
                NET_GW_TEXTBOX.Text = result.First().Element("GateWayIP").Value;
                // The DNS and DHCP elements are read only when DNSMainIP is present. Without it,
                // those controls keep their earlier values.
                if (result.First().Element("DNSMainIP") != null)
                {
                    DNSMainIP_TEXTBOX.Text = result.First().Element("DNSMainIP").Value;
                    DNSBackupIP_TEXTBOX.Text = result.First().Element("DNSBackupIP").Value;
                    // EnableDHCP "1" checks the box; any other text clears it.
                    CheckBox_DHCPEnable.Checked = ((result.First().Element("EnableDHCP").Value == "1") ? true : false);
                }
                MGPORT_CONTROL_TEXTBOX.Text = result.First().Element("MGConfigPort").Value;
                MGPORT_DATA_TEXTBOX.Text = result.First().Element("ModTcpPort").Value;
                // The watchdog element is read the same way: "1" checks the box.
                CheckBox_WatchDogEnable.Checked = ((result.First().Element("EnableWatchDog").Value=="1")?true:false);
                TEXTBOX_WatchDogOutTime.Text = result.First().Element("WatchDogTimeOut").Value;
                IPAddress validip;
                if (!IPAddress.TryParse(MGIP_TEXTBOX.Text.Trim(), out validip) | !(MGIP_TEXTBOX.Text.Trim().Split('.').Length == 4))
                {
                    if (GlobalClass.Language == "zh")
                    {
                        MessageBox.Show("IP地址不正确！");
                    }
                    else
                    {
                        MessageBox.Show("The IP address is not correct！");
                    }
                    
                    // On a bad address the text boxes are already filled, but ipEndPoint keeps its
                    // old value.
                    return;
                }
                // int.Parse throws on non-numeric text, and the catch below shows that too.
                int tempport = int.Parse(MGPORT_CONTROL_TEXTBOX.Text);
                // Only the upper bound is checked; 65536 is rejected, while 502 passes.
                if (tempport > 65535)
                {
                    if (GlobalClass.Language == "zh")
                    {
                        MessageBox.Show("端口范围（0-65535）");
                    }
                    else
                    {
                        MessageBox.Show("The port range is 0-65535");
                    }
                    return;
                }
                // ipEndPoint, which Connect_btn_Click connects to, changes only when both checks
                // pass. It uses the control port, not ModTcpPort.
                ipEndPoint.Address = validip;
                ipEndPoint.Port = tempport;
            }            
            catch (Exception EXP)
            {
                // Any exception above, including a missing EHT1 entry or a non-numeric port, ends
                // the method here after showing its message.
                MessageBox.Show(EXP.Message);
            }

        }
    }
}
