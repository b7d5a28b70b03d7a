/*
 * Builds and edits the device configuration tree from the XML held in GlobalClass.config, switches
 * the form between work mode 1 and work mode 2, and packs the configuration into
 * GlobalClass.send_data for transfer. setfrom_config_tree creates the single device root and its
 * COM port children, and setfrom_config_tree_slave then hangs slave nodes under those ports by
 * key, so it must run after the root exists. The form field workmode, the workmode element in the
 * XML, the shared slavename_group map and GlobalClass.Slavename are the state these handlers read
 * and write. Double-clicks on tree nodes are dispatched by node level to modal dialogs. Upload and
 * download start Connect_btn_Click on a background task, and three busy flags (two timers and a
 * status label) keep a new transfer from starting while one is in progress.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Resources;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Win32;

namespace RalvoDor
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// 配置树设置为用于设置MG设备
        /// </summary>
        private void setfrom_config_tree()
        {
            // Clearing first leaves at most one root node, which the rest of the form reaches as
            // Nodes[0]; when the model name matches no case the tree stays empty, and other
            // handlers test Nodes.Count == 0 for exactly that state.
            ConfigTree.Nodes.Clear();
            // Element returns null when workinfo or modelname is absent, so a config without them
            // throws NullReferenceException here rather than falling into the default case.
            switch (GlobalClass.config.Root.Element("workinfo").Element("modelname").Value)
            {
                case "NORVERIO-MG-S1E1":
                    // Key and text are both the model name, and image index 2 marks the device;
                    // port nodes use index 0 and slave nodes index 1.
                    ConfigTree.Nodes.Add("NORVERIO-MG-S1E1", "NORVERIO-MG-S1E1", 2, 2);
                    // The port key "COM1" must equal the comport attribute of slaves elements,
                    // because setfrom_config_tree_slave looks up the port node by this key.
                    ConfigTree.Nodes[0].Nodes.Add("COM1", "COM1", 0, 0);
                    // The context menu is attached only when a device node was added; an unmatched
                    // model leaves whatever menu was set before.
                    ConfigTree.ContextMenuStrip = ConfigTree_deldevice;
                    break;
                case "NORVERIO-MG-S2E1":
                    ConfigTree.Nodes.Add("NORVERIO-MG-S2E1", "NORVERIO-MG-S2E1", 2, 2);
                    ConfigTree.Nodes[0].Nodes.Add("COM1", "COM1", 0, 0);
                    ConfigTree.ContextMenuStrip = ConfigTree_deldevice;
                    break;
                case "NORVERIO-MG-S3E1":
                    ConfigTree.Nodes.Add("NORVERIO-MG-S3E1", "NORVERIO-MG-S3E1", 2, 2);
                    ConfigTree.Nodes[0].Nodes.Add("COM1", "COM1", 0, 0);
                    ConfigTree.ContextMenuStrip = ConfigTree_deldevice;
                    break;
                case "NORVERIO-MG-S4E1":
                    ConfigTree.Nodes.Add("NORVERIO-MG-S4E1", "NORVERIO-MG-S4E1", 2, 2);
                    ConfigTree.Nodes[0].Nodes.Add("COM1", "COM1", 0, 0);
                    ConfigTree.ContextMenuStrip = ConfigTree_deldevice;
                    break;
                case "NORVERIO-MG-S5E1":
                    ConfigTree.Nodes.Add("NORVERIO-MG-S5E1", "NORVERIO-MG-S5E1", 2, 2);
                    ConfigTree.Nodes[0].Nodes.Add("COM1", "COM1", 0, 0);
                    ConfigTree.ContextMenuStrip = ConfigTree_deldevice;
                    break;
                case "NORVERIO-MG-S6E1":
                    ConfigTree.Nodes.Add("NORVERIO-MG-S6E1", "NORVERIO-MG-S6E1", 2, 2);
                    ConfigTree.Nodes[0].Nodes.Add("COM1", "COM1", 0, 0);
                    ConfigTree.ContextMenuStrip = ConfigTree_deldevice;
                    break;
                // Two-port models add COM1 and COM2 as siblings under the device node; a slave
                // bound to COM2 on a one-port model has no node to attach to.
                case "NORVERIO-MG-SAE1":
                    ConfigTree.Nodes.Add("NORVERIO-MG-SAE1", "NORVERIO-MG-SAE1", 2, 2);
                    ConfigTree.Nodes[0].Nodes.Add("COM1", "COM1", 0, 0);
                    ConfigTree.Nodes[0].Nodes.Add("COM2", "COM2", 0, 0);
                    ConfigTree.ContextMenuStrip = ConfigTree_deldevice;
                    break;
                case "NORVERIO-S2E1":
                    ConfigTree.Nodes.Add("NORVERIO-S2E1", "NORVERIO-S2E1", 2, 2);
                    ConfigTree.Nodes[0].Nodes.Add("COM1", "COM1", 0, 0);
                    ConfigTree.Nodes[0].Nodes.Add("COM2", "COM2", 0, 0);
                    ConfigTree.ContextMenuStrip = ConfigTree_deldevice;
                    break;
                case "MG-S1EX":
                    ConfigTree.Nodes.Add("MG-S1EX", "MG-S1EX", 2, 2);
                    ConfigTree.Nodes[0].Nodes.Add("COM1", "COM1", 0, 0);
                    ConfigTree.Nodes[0].Nodes.Add("COM2", "COM2", 0, 0);
                    ConfigTree.ContextMenuStrip = ConfigTree_deldevice;
                    break;
                case "NORVERIO-S4E2":
                    // This model is the only case with four ports, COM1 through COM4, which is why
                    // the double-click handler has a COM4/COM3 branch as well as COM2/COM1.
                    ConfigTree.Nodes.Add("NORVERIO-S4E2", "NORVERIO-S4E2", 2, 2);
                    ConfigTree.Nodes[0].Nodes.Add("COM1", "COM1", 0, 0);
                    ConfigTree.Nodes[0].Nodes.Add("COM2", "COM2", 0, 0);
                    ConfigTree.Nodes[0].Nodes.Add("COM3", "COM3", 0, 0);
                    ConfigTree.Nodes[0].Nodes.Add("COM4", "COM4", 0, 0);
                    ConfigTree.ContextMenuStrip = ConfigTree_deldevice;
                    break;
                case "NORVERIO-S2E2":
                    ConfigTree.Nodes.Add("NORVERIO-S2E2", "NORVERIO-S2E2", 2, 2);
                    ConfigTree.Nodes[0].Nodes.Add("COM1", "COM1", 0, 0);
                    ConfigTree.Nodes[0].Nodes.Add("COM2", "COM2", 0, 0);
                    ConfigTree.ContextMenuStrip = ConfigTree_deldevice;
                    break;
                case "NORVERIO-MG-SCE1":
                    ConfigTree.Nodes.Add("NORVERIO-MG-SCE1", "NORVERIO-MG-SCE1", 2, 2);
                    ConfigTree.Nodes[0].Nodes.Add("COM1", "COM1", 0, 0);
                    ConfigTree.Nodes[0].Nodes.Add("COM2", "COM2", 0, 0);
                    ConfigTree.ContextMenuStrip = ConfigTree_deldevice;
                    break;
                case "NORVERIO-MG-SDE1":
                    ConfigTree.Nodes.Add("NORVERIO-MG-SDE1", "NORVERIO-MG-SDE1", 2, 2);
                    ConfigTree.Nodes[0].Nodes.Add("COM1", "COM1", 0, 0);
                    ConfigTree.Nodes[0].Nodes.Add("COM2", "COM2", 0, 0);
                    ConfigTree.ContextMenuStrip = ConfigTree_deldevice;
                    break;
                case "NORVERIO-MG-SEE1":
                    ConfigTree.Nodes.Add("NORVERIO-MG-SEE1", "NORVERIO-MG-SEE1", 2, 2);
                    ConfigTree.Nodes[0].Nodes.Add("COM1", "COM1", 0, 0);
                    ConfigTree.Nodes[0].Nodes.Add("COM2", "COM2", 0, 0);
                    ConfigTree.ContextMenuStrip = ConfigTree_deldevice;
                    break;
                case "NORVERIO-MG-SFE1":
                    ConfigTree.Nodes.Add("NORVERIO-MG-SFE1", "NORVERIO-MG-SFE1", 2, 2);
                    ConfigTree.Nodes[0].Nodes.Add("COM1", "COM1", 0, 0);
                    ConfigTree.Nodes[0].Nodes.Add("COM2", "COM2", 0, 0);
                    ConfigTree.ContextMenuStrip = ConfigTree_deldevice;
                    break;
                // No nodes are added, so Nodes[0] does not exist and any later call that indexes
                // it, such as setfrom_config_tree_slave, throws.
                default:
                    break;
            }
        }
        /// <summary>
        /// 配置树设置为用于设置MG设备的从站信息
        /// </summary>
        private void setfrom_config_tree_slave()
        {
            // The map is rebuilt from the XML each time, so entries for slaves of an earlier tree
            // do not survive.
            GlobalClass.slavename_group.Clear();
            // Each slaves element under address becomes one tree node, in document order.
            foreach (XElement el in from el in GlobalClass.config.Root.Element("address").Elements("slaves") select el)
            {
                // The string indexer on Nodes returns null for an unknown key, so a comport value
                // with no matching port node (for example COM3 on a two-port model) throws
                // NullReferenceException when .Nodes is read.
                ConfigTree.Nodes[0].Nodes[el.Attribute("comport").Value].Nodes.Add(el.Attribute("name").Value, el.Attribute("name").Value, 1, 1);
                // The key joins comport and name, the value joins comport and slavenum: comport
                // "COM1", name "A", slavenum "3" gives key "COM1A" and value "COM13". A repeated
                // key keeps the first value, but the duplicate tree node is still added above.
                if (!GlobalClass.slavename_group.Keys.Contains(el.Attribute("comport").Value + el.Attribute("name").Value))
                {
                    GlobalClass.slavename_group.Add(el.Attribute("comport").Value + el.Attribute("name").Value, el.Attribute("comport").Value + el.Attribute("slavenum").Value);
                }
            }
        }
        
        /// <summary>
        /// 调试窗口
        /// </summary>
        private void DeBugForm_show_menuitem_Click(object sender, EventArgs e)
        {
            // The debug window opens only when the password dialog returns OK; any other result
            // does nothing.
            inputpassword inpd = new inputpassword { windowswitch = 0 };
            if (inpd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Show is non-modal, so each successful password entry opens another, separate
                // debug window.
                INFODEBUGFORM infodebug = new INFODEBUGFORM();
                infodebug.Show();
            }
        }
        /// <summary>
        /// 配置界面，点击透传图片时，程序要做出的响应
        /// </summary>
        private void directoutput_menu_item_Click(object sender, EventArgs e)
        {
            // Acts only when the form is in mode 2; clicking while already in mode 1 changes
            // nothing.
            string modelname = "";
            if (workmode == 2)
            {
                // With no device in the tree there is nothing to rebuild, so only the mode value,
                // menu checks and status bar change.
                if (ConfigTree.Nodes.Count == 0)
                {
                    // Writing "1" to the XML keeps the config in step with the workmode field;
                    // set_data later sends this XML value, not the field.
                    GlobalClass.config.Element("config").Element("workinfo").Element("workmode").Value = "1";

                    reflection_menu_item.Checked = false;
                    directoutput_menu_item.Checked = true;
                    workmode = 1;
                    if (GlobalClass.Language == "zh")
                    {
                        workmode_tipbar.Text = "当前工作模式：" + "透传";
                    }
                    else
                    {
                        workmode_tipbar.Text = "Current mode ：" + "Transmission transparent";
                    }
                    workmode_tipbar.Image = Properties.Resources.directout;
                }
                else
                {
                    // Same mode update as the empty-tree branch; the difference is the tree
                    // rebuild that follows.
                    GlobalClass.config.Element("config").Element("workinfo").Element("workmode").Value = "1";

                    reflection_menu_item.Checked = false;
                    directoutput_menu_item.Checked = true;
                    workmode = 1;
                    if (GlobalClass.Language == "zh")
                    {
                        workmode_tipbar.Text = "当前工作模式：" + "透传";
                    }
                    else
                    {
                        workmode_tipbar.Text = "Current mode ：" + "Transmission transparent";
                    }

                    workmode_tipbar.Image = Properties.Resources.directout;
                    // The model name is read before the root node is removed, because it is the
                    // only input add_device gets for rebuilding the device.
                    modelname = GlobalClass.config.Element("config").Element("workinfo").Element("modelname").Value;

                    // Removing the root drops its ports and all slave nodes, since slave nodes
                    // differ between the two modes.
                    ConfigTree.Nodes[0].Remove();

                    // The map is cleared together with the slave nodes so that no entry refers to
                    // a node that no longer exists.
                    GlobalClass.slavename_group.Clear();

                    // add_device receives the saved model name after the workmode value and the
                    // field have both been set to 1.
                    add_device(modelname);
                }
            }
        }
        /// <summary>
        /// 配置界面，点击地址映射图片时，程序要做出的响应
        /// </summary>
        private void reflection_menu_item_Click(object sender, EventArgs e)
        {
            // Mirror of the handler above: acts only in mode 1 and moves the form to mode 2.
            string modelname = "";
            if (workmode == 1)
            {
                if (ConfigTree.Nodes.Count == 0)
                {
                    // Writing "2" keeps the XML workmode equal to the field, which set_data and
                    // the device dialog compare against.
                    GlobalClass.config.Element("config").Element("workinfo").Element("workmode").Value = "2";

                    reflection_menu_item.Checked = true;
                    directoutput_menu_item.Checked = false;
                    workmode = 2;
                    if (GlobalClass.Language == "zh")
                    {
                        workmode_tipbar.Text = "当前工作模式：" + "地址映射";
                    }
                    else
                    {
                        workmode_tipbar.Text = "Current mode ：" + "Mapping model";
                    }
                    workmode_tipbar.Image = Properties.Resources.reflection;
                }
                else
                {
                    GlobalClass.config.Element("config").Element("workinfo").Element("workmode").Value = "2";

                    reflection_menu_item.Checked = true;
                    directoutput_menu_item.Checked = false;
                    workmode = 2;
                    if (GlobalClass.Language == "zh")
                    {
                        workmode_tipbar.Text = "当前工作模式：" + "地址映射";
                    }
                    else
                    {
                        workmode_tipbar.Text = "Current mode ：" + "Mapping model";
                    }
                    workmode_tipbar.Image = Properties.Resources.reflection;
                    // The model name must be captured before Nodes[0].Remove below, because
                    // add_device needs it to recreate the root.
                    modelname = GlobalClass.config.Element("config").Element("workinfo").Element("modelname").Value;

                    ConfigTree.Nodes[0].Remove();

                    GlobalClass.slavename_group.Clear();

                    // Rebuilds the device under mode 2 with an empty slave map.
                    add_device(modelname);
                }
            }
        }
        /// <summary>
        /// 断开连接按钮
        /// </summary>
        private void DisConnect_btn_Click(object sender, EventArgs e)
        {

            // Disconnecting is ignored when there is no connection. If a SocketException occurs,
            // the socket is still closed and the state marked as disconnected so that the UI does
            // not keep a dead socket as live.
            if (isconnect)
            {
                try
                {
                    // The send and receive timers stop before the socket is shut down, so no tick
                    // runs against a socket that is closing.
                    data_send_timer.Stop();
                    data_receive_timer.Stop();
                    if (GlobalClass.Language == "zh")
                    {
                        sending_info_tipbar.Text = "当前未下载";
                    }
                    else
                    {
                        sending_info_tipbar.Text = "No download";
                    }
                    // The menu checks and red status icon are set before Shutdown, so they show
                    // disconnected even when Shutdown throws.
                    ConnectMG_menu.Checked = false;
                    DisConnect_menu.Checked = true;
                    ConState_tipbar.Image = Properties.Resources.red;
                    // Shutdown ends both directions before Close releases the socket.
                    MG_CONFIG.Shutdown(SocketShutdown.Both);
                    MG_CONFIG.Close();
                    isconnect = false;
                }
                catch (SocketException ex)
                {
                    // Only SocketException is caught here; the timers and UI were already updated
                    // in the try block before the throw.
                    MG_CONFIG.Close();
                    MessageBox.Show(ex.Message);
                    isconnect = false;
                }
            }
        }
        /// <summary>
        /// 上载按钮
        /// </summary>
        private void upload_address_btn_Click(object sender, EventArgs e)
        {
            // Any one of the three flags means a transfer is still running;
            // download_address_btn_Click checks the same three, so an upload and a download cannot
            // overlap.
            if (data_receive_timer.Enabled || label_DownStatu.Visible || timer_DownLoadConn.Enabled)
            {
                if (GlobalClass.Language == "zh")
                {
                    MessageBox.Show("请等待上次数据发送完成");
                }
                else
                {
                    MessageBox.Show("Please wait for the last data to be sent");
                }
            }
            else
            {
                if (GlobalClass.Language == "zh")
                {
                    setTipBarMessage("正在上载");
                }
                else
                {
                    setTipBarMessage("Uploading");
                }
                // Connect_btn_Click runs on a thread-pool task so the UI thread is not blocked
                // while connecting.
                Task.Factory.StartNew(() => Connect_btn_Click(sender, e));
                // Enabling the receive timer right after starting the task is what makes the busy
                // check above refuse a second upload.
                data_receive_timer.Enabled = true;
                if (GlobalClass.Language == "zh")
                {
                    sending_info_tipbar.Text = "开始上传配置";
                }
                else
                {
                    sending_info_tipbar.Text = "Start upload the configuration";
                }
            }
        }
        
        /// <summary>
        /// 双击配置树控件
        /// </summary>
        private void ConfigTree_DoubleClick(object sender, EventArgs e)
        {
            // Node level selects the dialog: 0 is the device, 1 a COM port, 2 a slave.
            if (ConfigTree.SelectedNode != null)
            {
                if (ConfigTree.SelectedNode.Level == 0)
                {
                    // The device dialog is modal, so its result is read from DS.DialogResult after
                    // ShowDialog returns.
                    DeviceSerialInf DS = new DeviceSerialInf();
                    DS.ShowDialog();
                    if (DS.DialogResult == DialogResult.OK)
                    {
                        ///判定设备的工作模式是否进行了改变，如果发生了变化就进行同步操作
                        string savedModBusNo = GlobalClass.config.Root.Element("InternetPort").Elements("IntPort").Where(el => (string)el.Attribute("name") == "EHT1").First().Element("ModBusNo").Value;

                        // The dialog may have rewritten the XML workmode; if it now differs from
                        // the field, the matching menu handler rebuilds the tree. The EHT1
                        // ModBusNo value read just above is written back afterwards, so whatever
                        // the mode switch does to it is not kept. First throws if no IntPort is
                        // named EHT1.
                        if (workmode == 2 && GlobalClass.config.Element("config").Element("workinfo").Element("workmode").Value == "1")
                        {
                            // The handler writes "1" to the XML again, which is harmless because
                            // the dialog already set it.
                            directoutput_menu_item_Click(sender, e);

                        }

                        if (workmode == 1 && GlobalClass.config.Element("config").Element("workinfo").Element("workmode").Value == "2")
                        {
                            reflection_menu_item_Click(sender, e);
                        }

                        // This restore runs after either mode switch, and also when no switch
                        // happened.
                        GlobalClass.config.Root.Element("InternetPort").Elements("IntPort").Where(el => (string)el.Attribute("name") == "EHT1").First().Element("ModBusNo").Value = savedModBusNo;
                    }
                }
                else if (ConfigTree.SelectedNode.Level == 1)
                {
                    // Port settings: the dialog title and comportname are chosen below from the
                    // selected node's text.
                    COMPORT_SET cs = new COMPORT_SET();
                    // For COM2 the dialog may edit COM1 instead: if COM1's ComType is "2" the
                    // dialog opens with comportname "COM1"; if it is another value or missing,
                    // with "COM2".
                    if (ConfigTree.SelectedNode.Text == "COM2")
                    {
                        // Elements("ComType") runs over the filtered COM elements, so p is empty
                        // when no COM1 element exists or it has no ComType child.
                        var p = GlobalClass.config.Root.Element("ComPort").Elements("COM").Where(el => (string)el.Attribute("name") == "COM1").Elements("ComType");
                        if (p.Count() > 0)
                        {
                            if (p.First().Value == "2")
                            {
                                if (GlobalClass.Language == "zh")
                                {
                                    cs.Text = "COM1设置";
                                }
                                else
                                {
                                    cs.Text = "COM1 configuration";
                                }
                                cs.comportname = "COM1";
                            }
                            else
                            {
                                if (GlobalClass.Language == "zh")
                                {
                                    cs.Text = "COM2设置";
                                }
                                else
                                {
                                    cs.Text = "COM2 configuration";
                                }
                                cs.comportname = "COM2";
                            }
                        }
                        else
                        {
                            if (GlobalClass.Language == "zh")
                            {
                                cs.Text = "COM2设置";
                            }
                            else
                            {
                                cs.Text = "COM2 configuration";
                            }
                            cs.comportname = "COM2";
                        }
                    }
                    else if (ConfigTree.SelectedNode.Text == "COM4")
                    {
                        // Same rule one pair higher: a COM4 click edits COM3 when COM3's ComType
                        // is "2", otherwise COM4.
                        var p = GlobalClass.config.Root.Element("ComPort").Elements("COM").Where(el => (string)el.Attribute("name") == "COM3").Elements("ComType");
                        if (p.Count() > 0)
                        {
                            if (p.First().Value == "2")
                            {
                                if (GlobalClass.Language == "zh")
                                {
                                    cs.Text = "COM3设置";
                                }
                                else
                                {
                                    cs.Text = "COM3 configuration";
                                }
                                cs.comportname = "COM3";
                            }
                            else
                            {
                                if (GlobalClass.Language == "zh")
                                {
                                    cs.Text = "COM4设置";
                                }
                                else
                                {
                                    cs.Text = "COM4 configuration";
                                }
                                cs.comportname = "COM4";
                            }
                        }
                        else
                        {
                            if (GlobalClass.Language == "zh")
                            {
                                cs.Text = "COM4设置";
                            }
                            else
                            {
                                cs.Text = "COM4 configuration";
                            }
                            cs.comportname = "COM4";
                        }
                    }
                    else
                    {
                        // Ports without a paired rule (COM1, COM3) use the node text directly as
                        // title stem and comportname.
                        if (GlobalClass.Language == "zh")
                        {
                            cs.Text = ConfigTree.SelectedNode.Text + "设置";
                        }
                        else
                        {
                            cs.Text = ConfigTree.SelectedNode.Text + " configuration";
                        }
                        cs.comportname = ConfigTree.SelectedNode.Text;
                    }

                    cs.ShowDialog();
                    if (cs.DialogResult == DialogResult.OK)
                    {
                        // The hover handler is called only when the port dialog returns OK.
                        ConfigTree_Groupbox_MouseHover(sender, e);
                    }
                }
                else if (ConfigTree.SelectedNode.Level == 2)
                {
                    // Slave editing passes the node name through GlobalClass.Slavename: it is set
                    // before the dialog opens, and whatever the dialog leaves there decides the
                    // outcome.
                    if (workmode == 1)
                    {
                        StationNumSet snumpwd = new StationNumSet { comportname = ConfigTree.SelectedNode.Parent.Text };
                        GlobalClass.Slavename = ConfigTree.SelectedNode.Text;
                        snumpwd.ShowDialog();
                        if (snumpwd.DialogResult == DialogResult.OK)
                        {
                            // On OK the node is renamed to the value the dialog left in Slavename.
                            ConfigTree.SelectedNode.Text = GlobalClass.Slavename;
                        }

                        // This check runs whatever the dialog result was: an empty Slavename
                        // removes the node, for example after the dialog clears it to delete the
                        // slave.
                        if (GlobalClass.Slavename == "")
                        {
                            ConfigTree.SelectedNode.Remove();
                        }
                        // Reset to empty so the next edit does not inherit this slave's name.
                        GlobalClass.Slavename = "";
                    }

                    if (workmode == 2)
                    {
                        // Mode 2 uses the address grid dialog instead of the station number
                        // dialog, with the parent port's text as its port name.
                        AddressGrid addgrid = new AddressGrid { COMport_name = ConfigTree.SelectedNode.Parent.Text };

                        GlobalClass.Slavename = ConfigTree.SelectedNode.Text;
                        addgrid.ShowDialog();
                        if (addgrid.DialogResult == DialogResult.OK)
                        {
                            ConfigTree.SelectedNode.Text = GlobalClass.Slavename;
                        }

                        // As in mode 1, an empty name after the dialog removes the node, whether
                        // or not OK was pressed.
                        if (GlobalClass.Slavename == "")
                        {
                            ConfigTree.SelectedNode.Remove();
                        }

                        GlobalClass.Slavename = "";
                    }
                }
            }
        }
        /// <summary>
        /// 数据地址映射表菜单
        /// </summary>
        private void 数据地址映射表ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu item acts on the currently selected node exactly as a double-click would.
            ConfigTree_DoubleClick(sender, e);
        }
        /// <summary>
        /// 从站属性菜单
        /// </summary>
        private void 从站属性ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same dispatch as a double-click, so the dialog opened depends on the selected node's
            // level and the work mode.
            ConfigTree_DoubleClick(sender, e);
        }

        /// <summary>
        /// 下载按钮
        /// </summary>
        private void download_address_btn_Click(object sender, EventArgs e)
        {
            // A download needs a device node; an empty tree shows a message instead.
            if (ConfigTree.Nodes.Count != 0)
            {
                IPAddress temip = null;
                
                // TryParse also accepts short forms, so the four-part split is required too:
                // "192.168.1" parses but splits into 3 parts and is rejected. The
                // non-short-circuit | evaluates both sides even when parsing fails.
                if (!IPAddress.TryParse(MGIP_TEXTBOX.Text.Trim(), out temip)|!(MGIP_TEXTBOX.Text.Trim().Split('.').Length == 4))
                {
                    if (GlobalClass.Language == "zh")
                    {
                        MessageBox.Show("设置的IP地址不正确！");
                    }
                    else
                    {
                        MessageBox.Show("Set IP address is incorrect!");
                    }
                    MGIP_TEXTBOX.Focus();
                    return;
                }
                // A typed address that differs from the current endpoint means the device's IP
                // will change, so the user must confirm with both addresses shown; Cancel aborts
                // without a message.
                if (ipEndPoint.Address.ToString() != temip.ToString())
                {
                    if (GlobalClass.Language == "zh")
                    {
                        if (DialogResult.OK == MessageBox.Show("确定将IP地址为" + ipEndPoint.Address.ToString() + "的设备的IP地址改为" + temip.ToString(), "警告", MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
                        {
                            // The busy check comes after the confirmation, so a confirmed change
                            // is still refused while a transfer runs.
                            if (timer_DownLoadConn.Enabled || label_DownStatu.Visible || data_receive_timer.Enabled)
                            {
                                MessageBox.Show("请等待上次数据发送完成");
                            }
                            else
                            {
                                setTipBarMessage("正在下载");
                                // The connection runs on a background task and timer_DownLoadConn
                                // marks the download as running for the busy checks.
                                Task.Factory.StartNew(() => Connect_btn_Click(sender, e));
                                timer_DownLoadConn.Enabled = true;
                            }
                        }
                    }
                    else
                    {
                        if (DialogResult.OK == MessageBox.Show("Make sure that the IP address of the device with IP address " + ipEndPoint.Address.ToString() + " is changed to " + temip.ToString(), "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
                        {
                            if (timer_DownLoadConn.Enabled || label_DownStatu.Visible || data_receive_timer.Enabled)
                            {
                                MessageBox.Show("Please wait for the last data to be sent");
                            }
                            else
                            {
                                setTipBarMessage("Downloading");
                                Task.Factory.StartNew(() => Connect_btn_Click(sender, e));
                                timer_DownLoadConn.Enabled = true;
                            }
                        }
                    }
                }
                else
                {
                    // With an unchanged address no confirmation is asked; only the busy check
                    // applies.
                    if (timer_DownLoadConn.Enabled || label_DownStatu.Visible || data_receive_timer.Enabled)
                    {
                        if (GlobalClass.Language == "zh")
                        {
                            MessageBox.Show("请等待上次数据发送完成");
                        }
                        else
                        {
                            MessageBox.Show("Please wait for the last data to be sent");
                        }
                    }
                    else
                    {
                        if (GlobalClass.Language == "zh")
                        {
                            setTipBarMessage("正在下载");
                        }
                        else
                        {
                            setTipBarMessage("Downloading");
                        }
                        Task.Factory.StartNew(() => Connect_btn_Click(sender, e));
                        timer_DownLoadConn.Enabled = true;
                    }
                }
            }
            else
            {
                if (GlobalClass.Language == "zh")
                {
                    MessageBox.Show("请先添加设备");
                }
                else
                {
                    MessageBox.Show("Please add equipment first");
                }
            }
        }

        /// <summary>
        /// 下载起始地址框失去焦点
        /// </summary>
        private void MODBUSslave_NUM_textbox_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 计算MG设备的ip
        /// </summary>
        /// <param name="offset">计算分段偏移量</param>
        /// <param name="MGIP">被计算的IP（格式为用点分隔）</param>
        /// <param name="splitc">分隔符</param>
        /// <returns>返回MGIP数值</returns>
        public byte GET_MGIP(int offset, string MGIP, char splitc)
        {
            return Convert.ToByte(MGIP.Split(splitc)[offset]);
        }
        /// <summary>
        /// 计算MG设备的ip
        /// </summary>
        /// <param name="offset">计算分段偏移量</param>
        /// <param name="MGIP">被计算的IP（格式为用点分隔）</param>
        /// <param name="splitc">分隔符</param>
        /// <returns>返回MGIP数值</returns>
        public byte GET_MGIP_MAC(int offset, string MGIP, char splitc)
        {
            // Same as GET_MGIP but the field is parsed as hexadecimal: "00:1A:2B" with ':' and
            // offset 1 gives 0x1A, which is 26.
            return Convert.ToByte(MGIP.Split(splitc)[offset], 16);
        }
        /// <summary>
        /// 分析XML并填入数据格式
        /// </summary>
        private void set_data()
        {
            // The root is kept in fill_root so fill_ip, fill_com and fill_address can read it
            // after this method.
            fill_root = GlobalClass.config.Root;    // 取根节点

            //设置起始点
            GlobalClass.data_length = 0;
            //清空存储数组
            Array.Clear(GlobalClass.send_data, 0, GlobalClass.send_data.Length);

            ///设置工作模式
            if (workmode == 1)
            {
                // Byte 0 is the workmode from the XML, not from the field, so the two must agree
                // before sending; "2" becomes 0x02.
                GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(fill_root.Element("workinfo").Element("workmode").Value);
                GlobalClass.data_length++;
                // Byte 1 is a model code from 0x01 to 0x04 for the four listed models; any other
                // model leaves the zero from Array.Clear, yet data_length still moves past it.
                switch (fill_root.Element("workinfo").Element("modelname").Value)
                {
                    case "NORVERIO-S2E1":
                        GlobalClass.send_data[GlobalClass.data_length] = 0x01;
                        break;
                    case "NORVERIO-S4E2":
                        GlobalClass.send_data[GlobalClass.data_length] = 0x02;
                        break;
                    case "MG-S1EX":
                        GlobalClass.send_data[GlobalClass.data_length] = 0x03;
                        break;
                    case "NORVERIO-S2E2":
                        GlobalClass.send_data[GlobalClass.data_length] = 0x04;
                        break;
                    default:
                        break;
                }
                GlobalClass.data_length++;
                // These three run in this order once data_length is 2, after the mode byte and the
                // model byte.
                fill_ip();
                fill_com();
                fill_address(1);                
            }

            // Identical to the mode 1 branch except that fill_address gets 2. When workmode is
            // neither 1 nor 2, send_data stays all zero and data_length stays 0.
            if (workmode == 2)
            {
                GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(fill_root.Element("workinfo").Element("workmode").Value);
                GlobalClass.data_length++;
                switch (fill_root.Element("workinfo").Element("modelname").Value)
                {
                    case "NORVERIO-S2E1":
                        GlobalClass.send_data[GlobalClass.data_length] = 0x01;
                        break;
                    case "NORVERIO-S4E2":
                        GlobalClass.send_data[GlobalClass.data_length] = 0x02;
                        break;
                    case "MG-S1EX":
                        GlobalClass.send_data[GlobalClass.data_length] = 0x03;
                        break;
                    case "NORVERIO-S2E2":
                        GlobalClass.send_data[GlobalClass.data_length] = 0x04;
                        break;
                    default:
                        break;
                }
                GlobalClass.data_length++;
                fill_ip();
                fill_com();
                // Passing 2 here is the only point at which the two branches differ.
                fill_address(2);                      
            }
        }
    }
}
