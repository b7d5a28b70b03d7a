/*
 * Rebuilds sensor address entries in the shared XML config from a received byte packet, shows
 * network settings, and handles the form's menu and textbox events. getback_address reads one
 * 12-byte record from GlobalClass.send_data at the offset GlobalClass.data_length and advances
 * that offset, so callers walk the packet by calling it repeatedly. WriteUI and VersionDisplay can
 * be called from any thread and move their work onto the UI thread. The language items save a
 * choice to Config.xml and offer a restart. The rename handler keeps the tree node, the config
 * "slaves" element and the GlobalClass.slavename_group name list in step.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;

namespace RalvoDor
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Appends one record under the config's "address" element and moves data_length forward by
        /// 12 so the next call reads the following record. Only one workmode branch can match. If
        /// workmode is neither "1" nor "2", nothing is added and the offset does not move.
        /// </summary>
        private void getback_address()//执行恢复传感器地址
        {
            XElement xEle = GlobalClass.config.Root.Element("address");
            // In mode "1" only offsets 0, 1, 9 and 10 are read. For example, 3 and 5 at offsets 0
            // and 1 give the name "COM3_5#", and 0x01, 0xF4 at offsets 9 and 10 give timeout
            // "500".
            if (GlobalClass.config.Root.Element("workinfo").Element("workmode").Value == "1")//主机模式
            {
                temp_com_num = "";
                temp_slave_num = "";
                temp_timeout = "";
                //读取数据包中的数据并按一定格式整理出来
                temp_com_num = "COM" + GlobalClass.send_data[GlobalClass.data_length].ToString();
                temp_slave_num = GlobalClass.send_data[GlobalClass.data_length + 1].ToString();
                // Two-byte values are read high byte first, as high*256+low.
                uint uitemp = Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length + 9]) * 256
                                        + Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length + 10]);
                temp_timeout = uitemp.ToString();
                //将整理出来的数据写入到文件中
                xEle.Add(new XElement("slaves",
                    new XAttribute("name", temp_com_num + "_" + temp_slave_num + "#"),
                    new XAttribute("comport", temp_com_num),
                    new XAttribute("slavenum", temp_slave_num),
                    new XAttribute("timeout", temp_timeout)
                    ));
                // The full 12 bytes are skipped even though bytes 2 to 8 and byte 11 are unused in
                // this mode, so the offset stays aligned with the next record.
                GlobalClass.data_length += 12;
            }
            // In mode "2", records with the same COM/slave pair share one "slaves" element, and
            // each record adds its own "sladdress" child to it.
            if (GlobalClass.config.Root.Element("workinfo").Element("workmode").Value == "2")
            {
                temp_com_num = "";
                temp_slave_num = "";
                temp_timeout = "";
                temp_datachangeout = "";
                temp_MODUFC = "";
                temp_Modeladdress = "";
                temp_datanum = "";
                temp_MGaddress = "";
                //整理数据过程
                uint uitemp = Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length + 11]);
                // A byte value of 0 maps to "False" and 1 maps to "True". Any other value leaves
                // temp_datachangeout as the empty string set just above.
                switch (uitemp)
                {
                    case 0:
                        temp_datachangeout = "False";
                        break;
                    case 1:
                        temp_datachangeout = "True";
                        break;
                }
                temp_com_num = "COM" + GlobalClass.send_data[GlobalClass.data_length].ToString();
                temp_slave_num = GlobalClass.send_data[GlobalClass.data_length + 1].ToString();
                // PadLeft only widens short values. Function code 3 becomes "03", and address
                // bytes 0x00, 0x64 become "0100". A five-digit value such as 40001 is kept
                // unchanged.
                temp_MODUFC = GlobalClass.send_data[GlobalClass.data_length + 2].ToString().PadLeft(2, '0');
                uitemp = Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length + 3]) * 256
                                        + Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length + 4]);
                temp_Modeladdress = uitemp.ToString().PadLeft(4, '0');
                uitemp = Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length + 5]) * 256
                                        + Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length + 6]);
                temp_datanum = uitemp.ToString();
                uitemp = Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length + 7]) * 256
                                        + Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length + 8]);
                temp_MGaddress = uitemp.ToString().PadLeft(4, '0');
                uitemp = Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length + 9]) * 256
                                        + Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length + 10]);
                temp_timeout = uitemp.ToString();
                //查询该传感器位置
                var binfos = from el in xEle.Elements("slaves")
                             where (string)el.Attribute("name") == (temp_com_num + "_" + temp_slave_num + "#")    //传感器名字由COM口加#使用
                             select el;
                //判断该传感器有没有，有加子项
                if (binfos.Count() > 0)
                {
                    binfos.First().Add(new XElement("sladdress",
                    new XElement("MODUFC", temp_MODUFC),
                    new XElement("Modeladdress", temp_Modeladdress),
                    new XElement("datanum", temp_datanum),
                    new XElement("MGaddress", temp_MGaddress),
                    new XElement("timeout", temp_timeout),
                    new XElement("datachangeout", temp_datachangeout)
                    ));

                }
                else//没有，先添加在加子项
                {
                    // The element created in this mode has no timeout attribute, because the
                    // timeout is stored inside each "sladdress" child instead.
                    xEle.Add(new XElement("slaves",
                    new XAttribute("name", temp_com_num + "_" + temp_slave_num + "#"),
                    new XAttribute("comport", temp_com_num),
                    new XAttribute("slavenum", temp_slave_num)
                    ));
                    // The element was added just above, so this re-query finds it and First() has
                    // a result.
                    var binfosadd = from el in xEle.Elements("slaves")
                                    where (string)el.Attribute("name") == (temp_com_num + "_" + temp_slave_num + "#")    //传感器名字由COM口加#使用
                                    select el;
                    binfosadd.First().Add(new XElement("sladdress",
                    new XElement("MODUFC", temp_MODUFC),
                    new XElement("Modeladdress", temp_Modeladdress),
                    new XElement("datanum", temp_datanum),
                    new XElement("MGaddress", temp_MGaddress),
                    new XElement("timeout", temp_timeout),
                    new XElement("datachangeout", temp_datachangeout)
                    ));
                }
                GlobalClass.data_length += 12;
            }

        }

        /// <summary>
        /// When called off the UI thread, this method re-runs itself through a blocking Invoke. All
        /// controls are therefore updated in a single UI-thread pass before the caller continues.
        /// </summary>
        public void WriteUI(string ip, string subNet, string GateWayIP,string DNSMainIP,string DNSBackupIP,string EnableDHCP)
        {
            #region 跨线程
            //跨线程访问控件
            if (this.InvokeRequired)    //InvokeRequired判断跟控件创建的线程是否一样
            {
                this.Invoke(new Action(() => { WriteUI(ip, subNet, GateWayIP,DNSMainIP,DNSBackupIP,EnableDHCP); }));
            }
            else
            #endregion
            {
                MGIP_TEXTBOX.Text = ip;
                MGSUBIP_TEXTBOX.Text = subNet;
                NET_GW_TEXTBOX.Text = GateWayIP;
                DNSMainIP_TEXTBOX.Text = DNSMainIP;
                DNSBackupIP_TEXTBOX.Text = DNSBackupIP;
                // Only the exact string "1" ticks the DHCP box; any other value clears it.
                if (EnableDHCP == "1")
                {
                    CheckBox_DHCPEnable.Checked = true;
                }
                else
                {
                    CheckBox_DHCPEnable.Checked = false;
                }

                // ipEndPoint.Address is refreshed from the address now shown in the IP textbox, so
                // later sends through ipEndPoint target the displayed address.
                IPAddress parsedAddress;
                IPAddress.TryParse(MGIP_TEXTBOX.Text.Trim(), out parsedAddress);
                ipEndPoint.Address = parsedAddress;
            }
        }
        /// <summary>
        /// Writes "zh" into docTemp and saves it to Config.xml. GlobalClass.Language is not changed
        /// here, so the new language only takes effect after a restart. Nothing happens if Chinese
        /// is already active.
        /// </summary>
        private void 中文ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (GlobalClass.Language != "zh")
            {
                docTemp.Root.Element("language").Value = "zh";
                docTemp.Save("Config.xml");
                MessageBox.Show("请重启软件");
                // Only Yes restarts, by starting the executing assembly again and exiting this
                // instance. No and Cancel keep the current session running with the saved setting.
                if (MessageBox.Show("需要重启软件，是否重启？", "提示", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    Process.Start(Assembly.GetExecutingAssembly().Location);
                    Application.Exit();
                }
            }
        }

        /// <summary>
        /// This is the English counterpart of the Chinese handler, with a single restart prompt.
        /// </summary>
        private void englishToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (GlobalClass.Language != "en")
            {
                docTemp.Root.Element("language").Value = "en";
                docTemp.Save("Config.xml");
                if (MessageBox.Show("Need to restart software. Do it now ？", "Warning ", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    Process.Start(Assembly.GetExecutingAssembly().Location);
                    Application.Exit();
                }
            }
        }

        /// <summary>
        /// The text must both parse as an IPAddress and contain exactly four dot-separated parts.
        /// The part count rejects short forms such as "10.1" that TryParse accepts. On failure the
        /// box reverts to the stored value and keeps focus.
        /// </summary>
        private void DNSMainIP_TEXTBOX_Leave(object sender, EventArgs e)
        {
            IPAddress ipAddress = null;
            if (!(IPAddress.TryParse(DNSMainIP_TEXTBOX.Text.Trim(), out ipAddress)) | (DNSMainIP_TEXTBOX.Text.Trim().Split('.').Length != 4))
            {
                var infos = from el in GlobalClass.config.Root.Element("InternetPort").Elements("IntPort")
                            where (string)el.Attribute("name") == "EHT1"
                            select el;
                // Restores DNSMainIP from the IntPort element named "EHT1". First() throws if that
                // element is missing, so the config must contain it.
                DNSMainIP_TEXTBOX.Text = infos.First().Element("DNSMainIP").Value;
                if (GlobalClass.Language == "zh")
                {
                    MessageBox.Show("输入的DNS服务器IP格式不正确！");
                }
                else
                {
                    MessageBox.Show("The format of the DNS server ip entered is incorrect!");
                }
                DNSMainIP_TEXTBOX.Focus();
            }
        }

        /// <summary>
        /// Applies the same four-part check as the main DNS box, and reverts to DNSBackupIP from
        /// the "EHT1" port on failure.
        /// </summary>
        private void DNSBackupIP_TEXTBOX_Leave(object sender, EventArgs e)
        {
            IPAddress ipAddress = null;
            if (!(IPAddress.TryParse(DNSBackupIP_TEXTBOX.Text.Trim(), out ipAddress)) | (DNSBackupIP_TEXTBOX.Text.Trim().Split('.').Length != 4))
            {
                var infos = from el in GlobalClass.config.Root.Element("InternetPort").Elements("IntPort")
                            where (string)el.Attribute("name") == "EHT1"
                            select el;
                DNSBackupIP_TEXTBOX.Text = infos.First().Element("DNSBackupIP").Value;
                if (GlobalClass.Language == "zh")
                {
                    MessageBox.Show("输入的DNS服务器IP格式不正确！");
                }
                else
                {
                    MessageBox.Show("The format of the DNS server ip entered is incorrect!");
                }
                DNSBackupIP_TEXTBOX.Focus();
            }
        }

        private void ConfigTree_AfterSelect(object sender, TreeViewEventArgs e)
        {

        }

        private void changeMAC_menuitem_Click(object sender, EventArgs e)
        {
            // Requires at least one tree node. The MAC dialog opens only after the password
            // dialog, opened with windowswitch set to 1, returns OK.
            if (ConfigTree.Nodes.Count != 0)
            {
                inputpassword t = new inputpassword();
                t.windowswitch = 1;
                if (t.ShowDialog() == DialogResult.OK)
                {
                    changeMac change_mac_ip_ = new changeMac();
                    change_mac_ip_.ShowDialog();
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
                    MessageBox.Show("Please add a device first ！");
                }
            }
        }

        private void namechange_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Level 2 nodes are sensors, and their parent node's text is the COM port used to
            // match the config's comport attribute.
            if (ConfigTree.SelectedNode != null && ConfigTree.SelectedNode.Level == 2)//在修改名称的时候先判断选中的节点是不是传感器
            {
                string comportname = ConfigTree.SelectedNode.Parent.Text;
                changeslavename change_Name_ = new changeslavename();
                change_Name_.COMportAndName = ConfigTree.SelectedNode.Parent.Text + ConfigTree.SelectedNode.Text;
                change_Name_.OldName = ConfigTree.SelectedNode.Text;
                // The shared result field is cleared before the dialog opens, so a value from an
                // earlier rename cannot be reused.
                GlobalClass.change_name_use = "";

                TreeNode selectnode = ConfigTree.SelectedNode;
                string old_name = ConfigTree.SelectedNode.Text;
                GlobalClass.Portname = selectnode.Parent.Text;
                
                if (change_Name_.ShowDialog() == DialogResult.OK)
                {
                    //在列表中删除传感器使用的名字
                    GlobalClass.slavename_group.Remove(selectnode.Parent.Text + old_name);
                    //将新名字付给界面
                    selectnode.Text = GlobalClass.change_name_use;
                    //将新名字修改到配置文件
                    //查询该传感器位置
                    var infos = from el in GlobalClass.config.Root.Element("address").Elements("slaves")
                                where (string)el.Attribute("name") == old_name
                                && (string)el.Attribute("comport") == comportname
                                select el;
                    // If no config element matches, only the tree text changes; the new name is
                    // neither saved nor added to the duplicate-name list.
                    if (infos.Count() > 0)//判断是否存在再进行修改
                    {
                        // The key is port plus new name, and the value is port plus slave number.
                        GlobalClass.slavename_group.Add(GlobalClass.Portname + GlobalClass.change_name_use, GlobalClass.Portname + infos.First().Attribute("slavenum").Value);//添加新名字到重名检测列表     
                        infos.First().Attribute("name").Value = GlobalClass.change_name_use;
                    }
                }
            }
        }

        private void toolStripMenuItem_rename_Click(object sender, EventArgs e)
        {
            // This context-menu entry shares the main rename logic and its level-2 node check.
            namechange_ToolStripMenuItem_Click(sender, e);
        }

        //软件信息显示
        private void 关于ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the version information dialog modally.
            aboutCK about_version = new aboutCK();
            about_version.ShowDialog();
        }
        private void Open_Config_menu_Click(object sender, EventArgs e)
        {
            // The menu item reuses the import button's handler.
            ImportConfig_btn_Click(sender, e);
         }

        private void Save_Config_menu_Click(object sender, EventArgs e)
        {
            // The menu item reuses the export button's handler.
            Output_btn_Click(sender, e);
        }
        /// <summary>
        /// Puts the version string in the status strip, moving onto the UI thread the same way
        /// WriteUI does.
        /// </summary>
        private void VersionDisplay(string Ver)
        {
            if (this.InvokeRequired)    //InvokeRequired判断跟控件创建的线程是否一样
            {
                this.Invoke(new Action(() => { VersionDisplay(Ver); }));
            }
            else
            { toolStripStatus_DVVS.Text = Ver; }
        }

        protected override void Dispose(bool disposing)
        {
            // The designer component container is released only on an explicit dispose, before the
            // base form cleans up.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
