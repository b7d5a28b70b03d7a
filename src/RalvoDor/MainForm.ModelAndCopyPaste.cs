/*
 * Handles the form's configuration tree: it checks the gateway IP typed by the user, rebuilds the
 * tree for another device model, highlights four buttons on hover, and copies and pastes slave
 * definitions between serial ports. A copy puts the matching "slaves" elements from
 * GlobalClass.config into GlobalClass.copyslave and keeps the port text in GlobalClass.Copyport. A
 * paste renumbers the copied slaves for the selected port and appends them to the config's
 * "address" element. It then rebuilds the tree through setfrom_config_tree and
 * setfrom_config_tree_slave. In workmode 2 a paste also moves each entry's MGaddress into free
 * space of its data area. Keyboard shortcuts on the tree reach the same handlers, picked by the
 * selected node's level.
 */
using RalvoDor.IOT.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace RalvoDor
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs when the gateway textbox loses focus. The trimmed text must parse as an IP address
        /// and also split into exactly four dot-separated parts. When the text passes, nothing
        /// happens here and no value is stored.
        /// </summary>
        private void NET_GW_TEXTBOX_Leave(object sender, EventArgs e)
        {
            System.Net.IPAddress address;
            // The non-short-circuiting | runs both tests every time. The part count rejects short
            // forms that IPAddress.TryParse accepts: "192.168.1" parses but has 3 parts, so it is
            // refused.
            if (!(System.Net.IPAddress.TryParse(NET_GW_TEXTBOX.Text.Trim(), out address)) | NET_GW_TEXTBOX.Text.Trim().Split(new char[] { '.' }).Length != 4 )
            {
                // When the input is rejected, the textbox is reset to the GateWayIP stored for
                // EHT1.
                IEnumerable<XElement> eth1 = from el in GlobalClass.config.Root.Element("InternetPort").Elements("IntPort") where (string)el.Attribute("name") == "EHT1" select el;

                // First() throws if the config has no IntPort element named EHT1.
                NET_GW_TEXTBOX.Text = eth1.First().Element("GateWayIP").Value;

                if (GlobalClass.Language == "zh")
                {
                    MessageBox.Show("输入的网关IP格式不正确！");
                }
                else
                {
                    MessageBox.Show("The format of the gateway IP entered is incorrect!");
                }

                return;
            }
        }

        /// <summary>
        /// The context-menu entry reuses the tree's double-click handler and passes on the same
        /// sender and event arguments.
        /// </summary>
        private void toolStripMenuItem_deviceserialinf_Click(object sender, EventArgs e)
        {
            ConfigTree_DoubleClick(sender, e);
        }

        /// <summary>
        /// Changing the model removes the tree's first root node, clears the slave name registry
        /// and then has add_device build the named model. Nodes[0] throws if the tree is empty. The
        /// next three handlers follow the same steps for other models.
        /// </summary>
        private void ToolStripMenuItem_changeto_odots2e1_Click(object sender, EventArgs e)
        {
            ConfigTree.Nodes[0].Remove();
            GlobalClass.slavename_group.Clear();
            add_device("NORVERIO-S2E1");
        }

        private void ToolStripMenuItem_changeto_odots2e2_Click(object sender, EventArgs e)
        {
            ConfigTree.Nodes[0].Remove();
            GlobalClass.slavename_group.Clear();
            add_device("NORVERIO-S2E2");
        }

        private void ToolStripMenuItem_changeto_odots4e2_Click(object sender, EventArgs e)
        {
            ConfigTree.Nodes[0].Remove();
            GlobalClass.slavename_group.Clear();
            add_device("NORVERIO-S4E2");
        }

        private void ToolStripMenuItem_changeto_mgs1ex_Click(object sender, EventArgs e)
        {
            ConfigTree.Nodes[0].Remove();
            GlobalClass.slavename_group.Clear();
            add_device("MG-S1EX");
        }

        /// <summary>
        /// Hover feedback: MouseMove paints the button light grey (192,192,192) and the matching
        /// MouseLeave sets it back to Transparent. The download, import and output buttons below
        /// use the same pair.
        /// </summary>
        private void upload_address_btn_MouseMove(object sender, MouseEventArgs e)
        {
            upload_address_btn.BackColor = Color.FromArgb(192, 192, 192);
        }

        private void upload_address_btn_MouseLeave(object sender, EventArgs e)
        {
            upload_address_btn.BackColor = Color.Transparent;
        }

        private void download_address_btn_MouseLeave(object sender, EventArgs e)
        {
            download_address_btn.BackColor = Color.Transparent;
        }

        private void download_address_btn_MouseMove(object sender, MouseEventArgs e)
        {
            download_address_btn.BackColor = Color.FromArgb(192, 192, 192);
        }

        private void ImportConfig_btn_MouseLeave(object sender, EventArgs e)
        {
            ImportConfig_btn.BackColor = Color.Transparent;
        }

        private void ImportConfig_btn_MouseMove(object sender, MouseEventArgs e)
        {
            ImportConfig_btn.BackColor = Color.FromArgb(192, 192, 192);
        }

        private void Output_btn_MouseLeave(object sender, EventArgs e)
        {
            Output_btn.BackColor = Color.Transparent;
        }

        private void Output_btn_MouseMove(object sender, MouseEventArgs e)
        {
            Output_btn.BackColor = Color.FromArgb(192, 192, 192);
        }

        /// <summary>
        /// Copies every slave of the selected port node, matching the slaves' comport attribute
        /// against the node's Name. copyslave is replaced before the check, so copying a port that
        /// has no slaves empties the clipboard and also shows the message.
        /// </summary>
        private void toolStripMenuItem_copyslave_Click(object sender, EventArgs e)
        {
            GlobalClass.copyslave = new XElement("root");
            XElement rootconfig = GlobalClass.config.Root;
            IEnumerable<XElement> slaves = from el in rootconfig.Elements("address").Elements("slaves") where (string)el.Attribute("comport") == ConfigTree.SelectedNode.Name select el;

            if (slaves.Count() > 0)
            {
                GlobalClass.copyslave.RemoveAll();
                // The matched elements already belong to the config, so XContainer.Add stores
                // copies. Later edits to the clipboard do not touch the config.
                GlobalClass.copyslave.Add(slaves);
                GlobalClass.Copyport = ConfigTree.SelectedNode.Text;
            }
            else
            {
                if (GlobalClass.Language == "zh")
                {
                    MessageBox.Show("该串口下没有有效的从站配置信息，请进行配置");
                }
                else
                {
                    MessageBox.Show("No configuration information is available, please check whether the configuration is complete");
                }
            }
        }

        /// <summary>
        /// Pastes the clipboard slaves under the selected port node. It finds a free station number
        /// to start from, gives each copied slave the next number and a matching name, and stops at
        /// the address and per-port limits. It then appends the result to the config and rebuilds
        /// the tree.
        /// </summary>
        private void toolStripMenuItem_paste_Click(object sender, EventArgs e)
        {
            // The loops below change these clipboard elements in place. After a paste the
            // clipboard keeps the names and numbers just written, and the next paste renumbers
            // them again.
            IEnumerable<XElement> copyslaves = from el in GlobalClass.copyslave.Elements("slaves") select el;

            // Workmode 1 only renumbers the slaves. Workmode 2 below also repacks data addresses
            // and caps the total number of entries.
            if (workmode == 1)
            {
                int countnum = 0;
                uint i = 0;

                XElement copyslave = new XElement("root");
                XElement rootconfig = GlobalClass.config.Root;
                XElement address = rootconfig.Element("address");

                IEnumerable<XElement> slaves = from el in rootconfig.Elements("address").Elements("slaves") select el;

                IEnumerable<XElement> gateway = from el in GlobalClass.config.Root.Element("InternetPort").Elements("IntPort") where (string)el.Attribute("name") == "EHT1" select el;

                // i becomes the highest slavenum across all slaves in the config. If the running
                // maximum lands just below the gateway's ModBusNo, it is raised to that number so
                // the gateway's number is not handed out. Example: ModBusNo 5 with slaves 1–4
                // gives i = 5, so the first pasted slave gets 6.
                foreach (XElement element in slaves)
                {
                    if (i < Convert.ToUInt32(element.Attribute("slavenum").Value))
                    {
                        i = Convert.ToUInt32(element.Attribute("slavenum").Value);
                    }
                    if (i == Convert.ToUInt32(gateway.First().Element("ModBusNo").Value) - 1)
                    {
                        i = Convert.ToUInt32(gateway.First().Element("ModBusNo").Value);
                    }
                }
                
                // Keeps moving the start past numbers already in slavename_group. The key is the
                // port text written twice, then "_", the number and "#".
                while (GlobalClass.slavename_group.Keys.Contains(ConfigTree.SelectedNode.Text + ConfigTree.SelectedNode.Text + "_" + (i + 1) + "#"))
                {
                    i++;
                }

                // i and countnum go up before any check, so countnum includes the slave that
                // triggers a break. The warnings below rely on this to see an overflow.
                foreach (XElement element in copyslaves)
                {
                    i++;
                    countnum++;

                    // Skips the gateway's own station number. Example: i = 5 and ModBusNo 6 means
                    // this slave gets 7.
                    if (i == Convert.ToUInt32(gateway.First().Element("ModBusNo").Value))
                    {
                        i++;
                    }

                    // 247 is the highest Modbus slave address. Slaves numbered before the break
                    // are still pasted.
                    if( i > 247)
                    {
                        break;
                    }

                    // COM3 on the NORVERIO-S2E2 takes only one slave in total. Every other port
                    // takes up to 31, counting the slaves already under the tree node.
                    if (ConfigTree.Nodes[0].Text == ("NORVERIO-S2E2") && ConfigTree.SelectedNode.Text == "COM3")
                    {
                        if (countnum + ConfigTree.SelectedNode.Nodes.Count <= 1)
                        { }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        // countnum plus the port's existing child nodes is the port's new total.
                        // Example: with 29 existing slaves, the first two copies give 30 and 31,
                        // and the third gives 32 and stops the loop, so two are pasted.
                        if (countnum + ConfigTree.SelectedNode.Nodes.Count > 31)
                        {
                            break;
                        }
                    }

                    // The name follows the pattern port text, "_", number, "#", for example
                    // "COM2_7#". comport gets the node's Name, which is the value the copy
                    // handlers match on.
                    element.Attribute("name").Value = ConfigTree.SelectedNode.Text + "_" + i + "#";
                    element.Attribute("slavenum").Value = i.ToString();
                    element.Attribute("comport").Value = ConfigTree.SelectedNode.Name;

                    // The element's parent is still the clipboard root, so the local root receives
                    // a copy of it.
                    copyslave.Add(element);
                }

                // i passes 247 only when the loop stopped on the address limit, so this warning
                // only shows after a cut-short paste.
                if (i > 247)
                {
                    if (GlobalClass.Language == "zh")
                    {
                        MessageBox.Show("站号超限，请手动修改");
                    }
                    else
                    {
                        MessageBox.Show("The station number exceeds the limit, please manually modify");
                    }
                }
                
                if (ConfigTree.Nodes[0].Text == ("NORVERIO-S2E2") && ConfigTree.SelectedNode.Text == "COM3")
                {
                    if (countnum + ConfigTree.SelectedNode.Nodes.Count > 1)
                    {
                        if (GlobalClass.Language == "zh")
                        {
                            MessageBox.Show("该串口所连接从站数量已经达到上限");
                        }
                        else
                        {
                            MessageBox.Show("The number of slaves connected to the serial port has reached the upper limit");
                        }
                    }
                }
                else
                {
                    if (countnum + ConfigTree.SelectedNode.Nodes.Count > 31)
                    {
                        if (GlobalClass.Language == "zh")
                        {
                            MessageBox.Show("该串口所连接从站数量已经达到上限");
                        }
                        else
                        {
                            MessageBox.Show("The number of slaves connected to the serial port has reached the upper limit");
                        }
                    }
                }

                // The port text is read before the tree is rebuilt, so the same port node can be
                // selected again afterwards by its index.
                string portname = ConfigTree.SelectedNode.Text;

                copyslaves = from el in copyslave.Elements("slaves") select el;

                // The new slaves are appended after the existing ones under the config's "address"
                // element.
                address.Add(copyslaves);

                // The tree is rebuilt from the updated config. The re-selection below takes
                // COM1–COM4 as children 0–3 of the root node, so it depends on the ports being in
                // that order.
                setfrom_config_tree();

                setfrom_config_tree_slave();

                ConfigTree.Nodes[0].Expand();

                if (portname == "COM1")
                {
                    ConfigTree.SelectedNode = ConfigTree.Nodes[0].Nodes[0];
                    ConfigTree.Nodes[0].Nodes[0].Expand();
                }
                if (portname == "COM2")
                {
                    ConfigTree.SelectedNode = ConfigTree.Nodes[0].Nodes[1];
                    ConfigTree.Nodes[0].Nodes[1].Expand();
                }
                if (portname == "COM3")
                {
                    ConfigTree.SelectedNode = ConfigTree.Nodes[0].Nodes[2];
                    ConfigTree.Nodes[0].Nodes[2].Expand();
                }
                if (portname == "COM4")
                {
                    ConfigTree.SelectedNode = ConfigTree.Nodes[0].Nodes[3];
                    ConfigTree.Nodes[0].Nodes[3].Expand();
                }
            }

            // Works like workmode 1 but also gives each pasted entry a fresh MGaddress in its data
            // area. The total number of sladdress entries in the config is capped at 512.
            if (workmode == 2)
            {
                int countnum2 = 0;
                // modbus_address counts the entries pasted so far. mg_0, mg_1, mg_3 and mg_4 hold
                // the next free offset in each of the four data areas.
                int modbus_address = 0;
                uint modbus_no = 0;
                uint mg_4 = 0;
                uint mg_1 = 0;
                uint mg_3 = 0;
                uint mg_0 = 0;

                XElement copyslave = new XElement("root");
                XElement rootconfig = GlobalClass.config.Root;
                XElement address = rootconfig.Element("address");
                IEnumerable<XElement> slaves_ALL = from el in rootconfig.Element("address").Elements("slaves") select el;
                // Unlike workmode 1, only the selected port's slaves set the starting number here,
                // and comport is compared with the node's Text rather than its Name.
                IEnumerable<XElement>  slaves = from el in rootconfig.Elements("address").Elements("slaves") where(string)el.Attribute("comport") == ConfigTree.SelectedNode.Text select el;
                // This query runs again at each Count() call. The config is not changed until the
                // append further down, so it gives the same count of existing entries throughout
                // the loops.
                IEnumerable<XElement> sladdress = from el in rootconfig.Element("address").Elements("slaves").Elements("sladdress") select el;
                IEnumerable<XElement> gateway = from el in GlobalClass.config.Root.Element("InternetPort").Elements("IntPort") where (string)el.Attribute("name") == "EHT1" select el;

                foreach (XElement element in slaves)
                {
                    if (modbus_no < Convert.ToUInt32(element.Attribute("slavenum").Value))
                    {
                        modbus_no = Convert.ToUInt32(element.Attribute("slavenum").Value);
                    }
                    if (modbus_no == Convert.ToUInt32(gateway.First().Element("ModBusNo").Value) - 1)
                    {
                        modbus_no = Convert.ToUInt32(gateway.First().Element("ModBusNo").Value);
                    }
                }

                while (GlobalClass.slavename_group.Keys.Contains(ConfigTree.SelectedNode.Text + ConfigTree.SelectedNode.Text + "_" + (modbus_no + 1) + "#"))
                {
                    modbus_no++;
                }


                // Finds the end of each data area from every existing entry on all ports, as the
                // largest MGaddress + datanum per MODUFC group: 01/05/15 for area 0, 02 for area
                // 1, 04 for area 3, and 03/06/16 for area 4. Example: area-0 entries at 0 with 16
                // points and at 16 with 8 points give mg_0 = 24. Entries with other codes are
                // ignored.
                foreach (XElement element in slaves_ALL)
                {
                    foreach (XElement elementsl in from el in element.Elements("sladdress") select el)
                    {
                        if (elementsl.Element("MODUFC").Value == "01" || elementsl.Element("MODUFC").Value == "05" || elementsl.Element("MODUFC").Value == "15")
                        {
                            uint num = Convert.ToUInt32(elementsl.Element("MGaddress").Value) + Convert.ToUInt32(elementsl.Element("datanum").Value);

                            if (num > mg_0)
                            {
                                mg_0 = num;
                            }
                        }
                        else if (elementsl.Element("MODUFC").Value == "02")
                        {
                            uint num = Convert.ToUInt32(elementsl.Element("MGaddress").Value) + Convert.ToUInt32(elementsl.Element("datanum").Value);

                            if (num > mg_1)
                            {
                                mg_1 = num;
                            }
                        }
                        else if (elementsl.Element("MODUFC").Value == "04")
                        {
                            uint num = Convert.ToUInt32(elementsl.Element("MGaddress").Value) + Convert.ToUInt32(elementsl.Element("datanum").Value);

                            if (num > mg_3)
                            {
                                mg_3 = num;
                            }
                        }
                        else if (elementsl.Element("MODUFC").Value == "03" || elementsl.Element("MODUFC").Value == "06" || elementsl.Element("MODUFC").Value == "16")
                        {
                            uint num = Convert.ToUInt32(elementsl.Element("MGaddress").Value) + Convert.ToUInt32(elementsl.Element("datanum").Value);

                            if (num > mg_4)
                            {
                                mg_4 = num;
                            }
                        }
                    }
                }

                // Station numbering, the gateway skip and the per-port limits are the same as in
                // workmode 1.
                foreach (XElement element in copyslaves)
                {
                    modbus_no++;
                    countnum2++;

                    if (modbus_no == Convert.ToUInt32(gateway.First().Element("ModBusNo").Value))
                    {
                        modbus_no++;
                    }

                    if (modbus_no > 247)
                    {
                        break;
                    }

                    if (ConfigTree.Nodes[0].Text == ("NORVERIO-S2E2") && ConfigTree.SelectedNode.Text == "COM3")
                    {
                        if (countnum2 + ConfigTree.SelectedNode.Nodes.Count <= 1)
                        { }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        if (countnum2 + ConfigTree.SelectedNode.Nodes.Count > 31)
                        {
                            break;
                        }
                    }

                    element.Attribute("name").Value = ConfigTree.SelectedNode.Text + "_" + modbus_no + "#";
                    element.Attribute("slavenum").Value = modbus_no.ToString();
                    element.Attribute("comport").Value = ConfigTree.SelectedNode.Name;

                    // The clone starts with no sladdress children, and only entries that pass the
                    // limit checks are added back. A slave cut short by an area limit is therefore
                    // pasted with fewer entries rather than dropped.
                    XElement tempslave = new XElement(element);
                    tempslave.Elements("sladdress").Remove();

                    // The loop walks the clipboard element's own entries. Each entry gets the
                    // current free offset of its area, and that offset then moves on by datanum.
                    // Example: mg_4 = 100 and datanum 10 writes "100" and leaves mg_4 at 110.
                    foreach (XElement elementsl in from el in element.Elements("sladdress") select el)
                    {
                        modbus_address++;

                        // The counter goes up before the test, so it stays above the cap after a
                        // break. Example: with 500 existing entries, the 13th pasted entry makes
                        // 513 and stops the loop. The same test then stops the outer loop as well.
                        if (modbus_address + sladdress.Count() > 512)
                        {
                            break;
                        }

                        if (elementsl.Element("MODUFC").Value == "01" || elementsl.Element("MODUFC").Value == "05" || elementsl.Element("MODUFC").Value == "15")
                        {
                            elementsl.Element("MGaddress").Value = mg_0.ToString();
                            mg_0 = mg_0 + Convert.ToUInt32(elementsl.Element("datanum").Value);

                            // An entry that runs past its area is not added, although its
                            // MGaddress has already been written. The break drops every later
                            // entry of this slave, whatever its area. Following slaves still get
                            // entries until they reach an entry in an area that is already full.
                            // Areas 0 and 1 end at 8191, and areas 3 and 4 end at 2047.
                            if(mg_0 > 8191)
                            {
                                break;
                            }
                        }
                        else if (elementsl.Element("MODUFC").Value == "02")
                        {
                            elementsl.Element("MGaddress").Value = mg_1.ToString();
                            mg_1 = mg_1 + Convert.ToUInt32(elementsl.Element("datanum").Value);

                            if (mg_1 > 8191)
                            {
                                break;
                            }
                        }
                        else if (elementsl.Element("MODUFC").Value == "04")
                        {
                            elementsl.Element("MGaddress").Value = mg_3.ToString();
                            mg_3 = mg_3 + Convert.ToUInt32(elementsl.Element("datanum").Value);

                            if (mg_3 > 2047)
                            {
                                break;
                            }

                        }
                        else if (elementsl.Element("MODUFC").Value == "03" || elementsl.Element("MODUFC").Value == "06" || elementsl.Element("MODUFC").Value == "16")
                        {
                            elementsl.Element("MGaddress").Value = mg_4.ToString();
                            mg_4 = mg_4 + Convert.ToUInt32(elementsl.Element("datanum").Value);

                            if (mg_4 > 2047)
                            {
                                break;
                            }
                        }

                        // elementsl still belongs to the clipboard element, so the clone receives
                        // a copy of it.
                        tempslave.Add(elementsl);
                    }

                    // Stops the paste entirely once the entry cap is passed. The slave whose
                    // entries hit the cap is not added.
                    if (modbus_address + sladdress.Count() > 512)
                    {
                        break;
                    }

                    copyslave.Add(tempslave);
                }


                // Each limit is reported separately, so one paste can show several messages.
                if (modbus_address + sladdress.Count() > 512)
                {
                    if (GlobalClass.Language == "zh")
                    {
                        MessageBox.Show("通讯命令条数已达到512条，请手动调整");
                    }
                    else
                    {
                        MessageBox.Show("The number of communication commands has reached 512, please manually adjust");
                    }
                }
                if (modbus_no > 247)
                {
                    if (GlobalClass.Language == "zh")
                    {
                        MessageBox.Show("站号超限，请手动修改");
                    }
                    else
                    {
                        MessageBox.Show("The slave address exceeds the limit, please adjust it manually");
                    }
                }

                if (mg_0 > 8191)
                {
                    if (GlobalClass.Language == "zh")
                    {
                        MessageBox.Show("0区数据超限，请手动修改");
                    }
                    else
                    {
                        MessageBox.Show("The number of data in 0XXXX  exceeds the limit, please adjust it manually");
                    }
                }
                if (mg_1 > 8191)
                {
                    if (GlobalClass.Language == "zh")
                    {
                        MessageBox.Show("1区数据超限，请手动修改");
                    }
                    else
                    {
                        MessageBox.Show("The number of data in 1XXXX  exceeds the limit, please adjust it manually");
                    }
                }
                if (mg_3 > 2047)
                {
                    if (GlobalClass.Language == "zh")
                    {
                        MessageBox.Show("3区数据超限，请手动修改");
                    }
                    else
                    {
                        MessageBox.Show("The number of data in 3XXXX  exceeds the limit, please adjust it manually");
                    }
                }

                if (mg_4 > 2047)
                {
                    if (GlobalClass.Language == "zh")
                    {
                        MessageBox.Show("4区数据超限，请手动修改");
                    }
                    else
                    {
                        MessageBox.Show("The number of data in 4XXXX  exceeds the limit, please adjust it manually");
                    }
                }

                if (ConfigTree.Nodes[0].Text == ("NORVERIO-S2E2") && ConfigTree.SelectedNode.Text == "COM3")
                {
                    if (countnum2 + ConfigTree.SelectedNode.Nodes.Count > 1)
                    {
                        if (GlobalClass.Language == "zh")
                        {
                            MessageBox.Show("该串口所连接从站数量已经达到上限");
                        }
                        else
                        {
                            MessageBox.Show("The number of slaves connected to the serial port has reached the upper limit");
                        }
                    }
                }
                else
                {
                    if (countnum2 + ConfigTree.SelectedNode.Nodes.Count > 31 )
                    {
                        if (GlobalClass.Language == "zh")
                        {
                            MessageBox.Show("该串口所连接从站数量已经达到上限");
                        }
                        else
                        {
                            MessageBox.Show("The number of slaves connected to the serial port has reached the upper limit");
                        }
                    }
                }

                // Appending, rebuilding and selecting the port again work as in workmode 1.
                string portname = ConfigTree.SelectedNode.Text;

                copyslaves = from el in copyslave.Elements("slaves") select el;

                address.Add(copyslaves);

                setfrom_config_tree();

                setfrom_config_tree_slave();

                ConfigTree.Nodes[0].Expand();

                if (portname == "COM1")
                {
                    ConfigTree.SelectedNode = ConfigTree.Nodes[0].Nodes[0];
                    ConfigTree.Nodes[0].Nodes[0].Expand();
                }
                if (portname == "COM2")
                {
                    ConfigTree.SelectedNode = ConfigTree.Nodes[0].Nodes[1];
                    ConfigTree.Nodes[0].Nodes[1].Expand();
                }
                if (portname == "COM3")
                {
                    ConfigTree.SelectedNode = ConfigTree.Nodes[0].Nodes[2];
                    ConfigTree.Nodes[0].Nodes[2].Expand();
                }
                if (portname == "COM4")
                {
                    ConfigTree.SelectedNode = ConfigTree.Nodes[0].Nodes[3];
                    ConfigTree.Nodes[0].Nodes[3].Expand();
                }
            }
        }

        /// <summary>
        /// Copies one slave: its name must equal the selected node's Text and its comport must
        /// equal the parent port's Name. Copyport keeps the parent port's text. As with a port
        /// copy, the clipboard is replaced before the match is checked.
        /// </summary>
        private void ToolStripMenuItem_copy_Click(object sender, EventArgs e)
        {
            GlobalClass.copyslave = new XElement("root");
            XElement rootconfig = GlobalClass.config.Root;
            IEnumerable<XElement> slaves = from el in rootconfig.Elements("address").Elements("slaves") where ((string)el.Attribute("name") == ConfigTree.SelectedNode.Text & (string)el.Attribute("comport") == ConfigTree.SelectedNode.Parent.Name) select el;

            if (slaves.Count() > 0)
            {
                GlobalClass.copyslave.RemoveAll();
                GlobalClass.copyslave.Add(slaves);
                GlobalClass.Copyport = ConfigTree.SelectedNode.Parent.Text;
            }
            else
            {
                if (GlobalClass.Language == "zh")
                {
                    MessageBox.Show("该从站没有进行有效的配置，请进行配置");
                }
                else
                {
                    MessageBox.Show("No configuration information is available, please check whether the configuration is complete");
                }
            }
        }

        /// <summary>
        /// Delete on a level-2 (slave) node runs the delete handler whether or not Ctrl is held.
        /// All other keys are acted on only with Ctrl.
        /// </summary>
        private void ConfigTree_KeyDown(object sender, KeyEventArgs e)
        {
            if (ConfigTree.SelectedNode != null)
            {
                Keys key = e.KeyCode;
                if (key == Keys.Delete && ConfigTree.SelectedNode.Level == 2)
                {
                    menu_delslave_click(sender, e);
                }

                if (e.Control != true)
                {
                    return;
                }

                // Ctrl+C on a port node copies the whole port, and on a slave node copies that
                // slave. Ctrl+V pastes only onto a port node. Each shortcut first checks that
                // there is something to copy or paste. So a keyboard copy of an empty port shows
                // no message and leaves the previous clipboard in place, where the menu handlers
                // would replace it.
                switch (key)
                {
                    case Keys.C:
                        if( ConfigTree.SelectedNode.Level ==1 )
                        {
                            if(GlobalClass.config.Root.Elements("address").Elements("slaves").Where(el=>(string)el.Attribute("comport") == ConfigTree.SelectedNode.Name).Count() > 0)
                            {
                                toolStripMenuItem_copyslave_Click(sender, e);
                            }
                        }
                        if (ConfigTree.SelectedNode.Level == 2)
                        {
                            if (GlobalClass.config.Root.Elements("address").Elements("slaves").Where(el => (string)el.Attribute("name") == ConfigTree.SelectedNode.Text & (string)el.Attribute("comport") == ConfigTree.SelectedNode.Parent.Name).Count() > 0)
                            {
                                ToolStripMenuItem_copy_Click(sender, e);
                            }
                        }
                        break;
                    case Keys.V:
                        if (ConfigTree.SelectedNode.Level == 1)
                        {
                            if (GlobalClass.copyslave.Elements("slaves").Select(el => el).Count() > 0)
                            {
                                toolStripMenuItem_paste_Click(sender, e);
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        private void ToolStripMenuItem_Scan_Click(object sender, EventArgs e)
        {
            // Opens the Scan window as a modal dialog and passes it this form.
            Scan sm = new Scan(this);
            sm.ShowDialog();
        }

        private void ToolStripMenuItem_Config_Click(object sender, EventArgs e)
        {
        }
    }
}
