/*
 * Drives MainForm and its dialogs through their private handlers, called by name. The tests build
 * a gateway's device tree; add, edit, copy, paste and delete slaves; switch the work mode; and
 * save and import configurations. They then check the tree, GlobalClass.config and
 * GlobalClass.slavename_group. Open gives each test a newly loaded form in English with an empty
 * name registry. Select sets the tree's selected node, and Answer builds the delegates that fill
 * and confirm each dialog a handler opens. Tests that compare message or status texts hold only
 * with Language set to "en".
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace RalvoDor.Tests
{
    /// <summary>The device tree through MainForm's handlers, then the rules it rests on.</summary>
    public class DeviceTreeTests
    {
        /// <summary>
        /// Language and the registry are set after MainForm_Load has run, so whatever the load left
        /// in them is overridden. A null model leaves the form without a gateway, which the import
        /// tests need.
        /// </summary>
        static MainForm Open(string model)
        {
            MainForm form = new MainForm();
            Ui.Call(form, "MainForm_Load", null, EventArgs.Empty);
            GlobalClass.Language = "en";
            GlobalClass.slavename_group.Clear();
            if (model != null)
                Ui.Call(form, "add_device", model);
            return form;
        }

        static TreeView Tree(MainForm form) { return Ui.Get<TreeView>(form, "ConfigTree"); }

        /// <summary>
        /// Starts at the gateway node, Nodes[0], and follows one '/'-separated text at a time. ""
        /// selects the gateway itself; "COM1/COM1_2#" selects its COM1 child and then that child's
        /// COM1_2# node. First throws when a text is missing, so the test fails there.
        /// </summary>
        static TreeNode Select(MainForm form, string path)
        {
            TreeNode node = Tree(form).Nodes[0];
            foreach (string part in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                node = node.Nodes.Cast<TreeNode>().First(n => n.Text == part);
            return Tree(form).SelectedNode = node;
        }

        static string Status(MainForm form) { return Ui.Get<ToolStripStatusLabel>(form, "workmode_tipbar").Text; }

        /// <summary>
        /// Returns null when no slaves element under address matches both port and name. The tests
        /// use that null as proof that a save was refused or a slave removed.
        /// </summary>
        static XElement Slave(string port, string name)
        {
            return GlobalClass.config.Root.Element("address").Elements("slaves")
                .FirstOrDefault(el => (string)el.Attribute("comport") == port && (string)el.Attribute("name") == name);
        }

        static T Control<T>(Form dialog, string name) { return Ui.Get<T>(dialog, name); }

        /// <summary>
        /// Answers a dialog of type T: fills it and clicks its OK handler (outside the timer's tick, so
        /// a message box it opens is answered too), then cancels it if it stays open.
        /// </summary>
        static Func<Form, DialogResult> Answer<T>(Action<T> fill, string ok) where T : Form
        {
            return dialog =>
            {
                // A form of any other type is given OK as its result and is not touched.
                if (!(dialog is T)) return DialogResult.OK;
                // The fill and the click are posted to the dialog's thread. They run only once the
                // dialog handles its messages, after this delegate has returned None.
                dialog.BeginInvoke(new Action(() =>
                {
                    fill((T)dialog);
                    Ui.Click(dialog, ok);
                    // When the OK handler refused, the result is not OK. Setting Cancel closes the
                    // modal dialog so the test does not wait on it.
                    if (dialog.DialogResult != DialogResult.OK) dialog.DialogResult = DialogResult.Cancel;
                }));
                return DialogResult.None;
            };
        }

        /// <summary>Adds a slave on port through the COM menu; name and number null keep the proposal.</summary>
        static System.Collections.Generic.List<string> AddSlave(MainForm form, string port, string name = null, string number = null)
        {
            // Slave_number_and_name_rules counts the entries returned here; two entries mean a
            // refused input.
            Select(form, port);
            return Ui.Answering(() => Ui.Click(form, "menu_addslave_click"), Answer<StationNumSet>(dialog =>
            {
                if (name != null) Control<TextBox>(dialog, "name_textbox").Text = name;
                if (number != null) Control<TextBox>(dialog, "num_textbox").Text = number;
            }, "OK_btn_Click"));
        }

        /// <summary>
        /// A NORVERIO-S4E2 gateway brings four COM nodes and transparent mode. A second gateway is
        /// refused with one message naming the first.
        /// </summary>
        [Fact]
        public void Gateway_is_added_refused_twice_changed_and_deleted()
        {
            using (MainForm form = Open("NORVERIO-S4E2"))
            {
                Assert.Equal(new[] { "COM1", "COM2", "COM3", "COM4" }, Tree(form).Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal("Current mode ：Transmission transparent", Status(form));
                var seen = Ui.Answering(() => Ui.Call(form, "add_device", "MG-S1EX"));
                Assert.StartsWith("You have added the gateway：NORVERIO-S4E2", seen.Single());

                // The slave added on COM1 does not survive the change to NORVERIO-S2E1: afterwards
                // there are two ports and an empty address element.
                AddSlave(form, "COM1");
                Ui.Click(form, "ToolStripMenuItem_changeto_odots2e1_Click");
                Assert.Equal("NORVERIO-S2E1", Tree(form).Nodes[0].Text);
                Assert.Equal(2, Tree(form).Nodes[0].Nodes.Count);
                Assert.Empty(GlobalClass.config.Root.Element("address").Elements());

                AddSlave(form, "COM2");
                // Deleting from the gateway node clears the tree, every slaves element and the
                // name registry.
                Select(form, "");
                Ui.Answering(() => Ui.Click(form, "toolStripMenuItem_deldevice_Click"));
                Assert.Empty(Tree(form).Nodes);
                Assert.Empty(GlobalClass.config.Root.Element("address").Elements("slaves"));
                Assert.Empty(GlobalClass.slavename_group);
            }
        }

        /// <summary>
        /// Port counts follow the model, four only for NORVERIO-S4E2 and two for the others. The
        /// count holds both in the tree and in the ComPort element.
        /// </summary>
        [Fact]
        public void Each_model_gets_its_ports()
        {
            foreach (var model in new[] { Tuple.Create("NORVERIO-S2E1", 2), Tuple.Create("NORVERIO-S2E2", 2), Tuple.Create("NORVERIO-S4E2", 4), Tuple.Create("MG-S1EX", 2) })
                using (MainForm form = Open(model.Item1))
                {
                    Assert.Equal(model.Item2, Tree(form).Nodes[0].Nodes.Count);
                    Assert.Equal(model.Item2, GlobalClass.config.Root.Element("ComPort").Elements("COM").Count());
                    Assert.Equal(model.Item1, GlobalClass.config.Root.Element("workinfo").Element("modelname").Value);
                }
        }

        /// <summary>
        /// Index 1 of the work-mode combo is stored as workmode "2" and shown in the status bar as
        /// the mapping mode. The station number goes to the first IntPort's ModBusNo.
        /// </summary>
        [Fact]
        public void Gateway_properties_save_station_number_and_work_mode()
        {
            using (MainForm form = Open("NORVERIO-S2E2"))
            {
                Select(form, "");
                Ui.Answering(() => Ui.Click(form, "toolStripMenuItem_deviceserialinf_Click"), Answer<DeviceSerialInf>(dialog =>
                {
                    Control<ComboBox>(dialog, "combox_Getwaymodel").SelectedIndex = 1;
                    Control<TextBox>(dialog, "textbox_Getwaynumber").Text = "9";
                }, "OK_BTN_Click"));
                Assert.Equal("9", GlobalClass.config.Root.Element("InternetPort").Element("IntPort").Element("ModBusNo").Value);
                Assert.Equal("2", GlobalClass.config.Root.Element("workinfo").Element("workmode").Value);
                Assert.Equal("Current mode ：Mapping model", Status(form));
            }
        }

        [Fact]
        public void Com_port_settings_are_saved_from_the_com_node()
        {
            using (MainForm form = Open("NORVERIO-S2E1"))
            {
                Select(form, "COM2");
                // Double-clicking a COM node opens its COMPORT_SET. The stored values are codes,
                // not the combo texts: mode index 1 is stored as "2", and the frame text "200t" as
                // "7".
                var seen = Ui.Answering(() => Ui.Call(form, "ConfigTree_DoubleClick", null, EventArgs.Empty), Answer<COMPORT_SET>(dialog =>
                {
                    Control<ComboBox>(dialog, "mode_combo").SelectedIndex = 1;
                    Control<ComboBox>(dialog, "baud_combo").Text = "19200";
                    Control<ComboBox>(dialog, "frame_combo").Text = "200t";
                }, "OK_btn_Click"));
                Assert.Equal("COM2 configuration", seen.Single());
                // Last() is COM2 here, because NORVERIO-S2E1 has exactly two COM elements.
                XElement com = GlobalClass.config.Root.Element("ComPort").Elements("COM").Last();
                Assert.Equal(new[] { "2", "19200", "7" }, new[] { com.Element("ComMode").Value, com.Element("BaudRate").Value, com.Element("FrameTime").Value });
                Assert.Equal(0, GlobalClass.com2mastermode);
            }
        }

        [Fact]
        public void Transparent_slave_is_added_and_edited()
        {
            using (MainForm form = Open("NORVERIO-S2E1"))
            {
                AddSlave(form, "COM1");
                // Number 1 is the gateway's own ModBusNo, so 2 is proposed.
                XElement slave = Slave("COM1", "COM1_2#");
                // A transparent slave is named port_number#, so number 2 on COM1 gives COM1_2#.
                // Its default timeout is 500.
                Assert.Equal(new[] { "2", "500" }, new[] { (string)slave.Attribute("slavenum"), (string)slave.Attribute("timeout") });
                // Editing through StationNumSet replaces the element's name, so the old name no
                // longer finds a slave.
                Select(form, "COM1/COM1_2#");
                Ui.Answering(() => Ui.Call(form, "ConfigTree_DoubleClick", null, EventArgs.Empty), Answer<StationNumSet>(dialog =>
                {
                    Control<TextBox>(dialog, "name_textbox").Text = "Meter";
                    Control<NumericUpDown>(dialog, "timeout_updown").Value = 800;
                }, "OK_btn_Click"));
                Assert.Equal("Meter", Tree(form).Nodes[0].Nodes[0].Nodes[0].Text);
                Assert.Null(Slave("COM1", "COM1_2#"));
                Assert.Equal("800", (string)Slave("COM1", "Meter").Attribute("timeout"));
                // Registry keys join port and name, and the values join port and slave number.
                // COM1 + Meter maps to COM1 + 2, giving "COM12", and the old key is dropped.
                Assert.Equal("COM12", GlobalClass.slavename_group["COM1Meter"]);
                Assert.False(GlobalClass.slavename_group.ContainsKey("COM1COM1_2#"));
            }
        }

        [Fact]
        public void Mapping_slave_is_added_with_its_address_table()
        {
            using (MainForm form = Open("NORVERIO-S2E1"))
            {
                // In mapping mode the add-slave menu opens AddressGrid instead of StationNumSet.
                Ui.Click(form, "reflection_menu_item_Click");
                Select(form, "COM1");
                bool refused = false;
                var added = Ui.Answering(() => Ui.Click(form, "menu_addslave_click"), Answer<AddressGrid>(dialog =>
                {
                    DataGridView grid = Control<DataGridView>(dialog, "AddressView_grid");
                    // Row cells follow the order of the sladdress children: MODUFC, Modeladdress,
                    // datanum, MGaddress, timeout and datachangeout. The third cell is the one
                    // checked in datanum.
                    grid.Rows.Add("03 (4x) Read Holding Registers(读保持寄存器)", "0", "10", "0", "500", false);
                    // A write of multiple registers takes 1-125 of them, as its message says.
                    grid.Rows.Add("16 (4x) Write Multiple Register(写多个寄存器)", "100", "126", "100", "500", false);
                    // The first save must fail on row 2's count of 126. Removing that row and
                    // saving again stores the slave with row 1 alone.
                    Ui.Click(dialog, "OK_GridClose_btn_Click");
                    refused = Slave("COM1", "COM1_2#") == null;
                    grid.Rows.RemoveAt(1);
                    Ui.Click(dialog, "OK_GridClose_btn_Click");
                }, "GridClose_btn_Click"));
                Assert.True(refused);
                Assert.Equal("Row 2 the \"Number of data\" range is 1-125", added[1]);
                Assert.Equal("COM1_2#", Tree(form).Nodes[0].Nodes[0].Nodes[0].Text);
                Assert.Equal("10", Slave("COM1", "COM1_2#").Element("sladdress").Element("datanum").Value);
                // Its own name is no clash when the table is opened again.
                Select(form, "COM1/COM1_2#");
                // Leaving the name box while it still holds the slave's own name brings back only
                // one entry, so no duplicate-name message is added.
                var seen = Ui.Answering(() => Ui.Click(form, "数据地址映射表ToolStripMenuItem_Click"),
                    Answer<AddressGrid>(dialog => Ui.Click(dialog, "name_textbox_Leave"), "GridClose_btn_Click"));
                Assert.Single(seen);
                // A new slave that would bring the entries of all slaves past 512 is refused.
                XElement stored = Slave("COM1", "COM1_2#");
                // The stored slave already has one entry, and 511 more make 512. A new slave with
                // one row would bring the total to 513, so it is refused.
                for (int i = 1; i < 512; i++)
                    stored.Add(new XElement("sladdress", new XElement("MODUFC", "01"), new XElement("Modeladdress", "0000"), new XElement("datanum", "1"),
                        new XElement("MGaddress", i.ToString()), new XElement("timeout", "500"), new XElement("datachangeout", "False")));
                seen = MappingSlave(form, "COM2", dialog => Save(dialog, "Meter", "3", Read03, "100"));
                Assert.Contains("The total number of orders will be 513, more than 512, please modify!", seen);
                Assert.Null(Slave("COM2", "Meter"));
            }
        }

        const string Read03 = "03 (4x) Read Holding Registers(读保持寄存器)";

        /// <summary>Opens AddressGrid from the COM menu on port, lets act fill and save it, then closes it.</summary>
        static System.Collections.Generic.List<string> MappingSlave(MainForm form, string port, Action<AddressGrid> act)
        {
            // The dialog is closed through GridClose_btn_Click after act, whether or not act's
            // save went through.
            Select(form, port);
            return Ui.Answering(() => Ui.Click(form, "menu_addslave_click"), Answer(act, "GridClose_btn_Click"));
        }

        /// <summary>Types the name, the number and one row (function, gateway address), then presses Save.</summary>
        static void Save(AddressGrid dialog, string name, string number, string function, string gateway)
        {
            // Slave address 100, count 10 and timeout 500 are fixed. Only the function and the
            // gateway address vary, and those are what the overlap tests turn on.
            Control<TextBox>(dialog, "name_textbox").Text = name;
            Control<TextBox>(dialog, "slave_num_textbox").Text = number;
            Control<DataGridView>(dialog, "AddressView_grid").Rows.Add(function, "100", "10", gateway, "500", false);
            Ui.Click(dialog, "OK_GridClose_btn_Click");
        }

        [Fact]
        public void Mapping_slave_with_a_taken_name_or_number_is_refused()
        {
            using (MainForm form = Open("NORVERIO-S4E2"))
            {
                Ui.Click(form, "reflection_menu_item_Click");
                // Sensor1, number 5, on COM1 is the state each refusal below is measured against;
                // registry is a snapshot of it.
                MappingSlave(form, "COM1", dialog => Save(dialog, "Sensor1", "5", Read03, "0"));
                var registry = GlobalClass.slavename_group.ToList();
                bool open = false;
                // The same name on the same port is refused, and the dialog stays open so the
                // entry can be corrected.
                var seen = MappingSlave(form, "COM1", dialog =>
                {
                    Save(dialog, "Sensor1", "6", Read03, "20");
                    open = dialog.Visible;
                });
                Assert.Equal(new[] { "The slave name already exists. Please rename!", "Please correct the error and save again" }, seen.Skip(1).Take(2));
                Assert.True(open);
                // Number 5 again on COM1 is refused, even with a new name and another gateway
                // address.
                seen = MappingSlave(form, "COM1", dialog => Save(dialog, "Sensor2", "5", Read03, "20"));
                Assert.Equal(new[] { "The slave address already exists", "Please correct the error and save again" }, seen.Skip(1).Take(2));
                Assert.Equal("5", (string)Slave("COM1", "Sensor1").Attribute("slavenum"));
                Assert.Single(GlobalClass.config.Root.Element("address").Elements("slaves"));
                // Neither refusal may add to or change the name registry.
                Assert.Equal(registry, GlobalClass.slavename_group.ToList());
            }
        }

        [Fact]
        public void Mapping_slave_overlapping_another_slave_is_refused()
        {
            using (MainForm form = Open("NORVERIO-S4E2"))
            {
                Ui.Click(form, "reflection_menu_item_Click");
                // Sensor1's ten holding registers start at gateway address 0. Drive2 starting at 5
                // overlaps them and is refused; a start of 10 does not overlap and passes.
                MappingSlave(form, "COM1", dialog => Save(dialog, "Sensor1", "5", Read03, "0"));
                bool refused = false;
                var seen = MappingSlave(form, "COM2", dialog =>
                {
                    Save(dialog, "Drive2", "7", Read03, "5");
                    refused = Slave("COM2", "Drive2") == null;
                    // Ending an edit of column 3, the gateway address, while it still holds 5
                    // repeats the overlap message. That gives the third entry compared below.
                    Ui.Call(dialog, "AddressView_grid_CellEndEdit", null, new DataGridViewCellEventArgs(3, 0));
                    Control<DataGridView>(dialog, "AddressView_grid").Rows[0].Cells[3].Value = "10";
                    Ui.Click(dialog, "OK_GridClose_btn_Click");
                });
                Assert.True(refused);
                Assert.Contains("the slave Sensor1 under theCOM1", seen[1]);
                Assert.Equal(new[] { seen[1], "Please correct the error and save again", seen[1] }, seen.Skip(1));
                Assert.Equal("10", Slave("COM2", "Drive2").Element("sladdress").Element("MGaddress").Value);
                // Another area of the gateway may use the same addresses.
                Assert.Single(MappingSlave(form, "COM3", dialog => Save(dialog, "Meter3", "8", "04 (3x) Read Input Registers(读输入寄存器)", "5")));
                // Function 04 reads another area, so Meter3 at the same start, 5, was stored with
                // a single entry back.
                Assert.NotNull(Slave("COM3", "Meter3"));
                // A slave of the same name on another port is another slave.
                seen = MappingSlave(form, "COM4", dialog => Save(dialog, "Sensor1", "9", Read03, "0"));
                // Sensor1 on COM4 at address 0 is refused for overlapping COM1's Sensor1, as the
                // message naming COM1 shows.
                Assert.Contains(seen, text => text.Contains("the slave Sensor1 under theCOM1"));
                Assert.Null(Slave("COM4", "Sensor1"));
                // A count that is no number is reported, and not compared with the other slaves.
                using (AddressGrid grid = new AddressGrid { COMport_name = "COM4" })
                {
                    // A grid made directly and loaded through its Load handler checks the cell
                    // edit without MainForm's menus. A count of "abc" brings two entries back.
                    Ui.Call(grid, "AddressGrid_Load", null, EventArgs.Empty);
                    Control<DataGridView>(grid, "AddressView_grid").Rows.Add(Read03, "0", "abc", "5", "500", false);
                    Assert.Equal(2, Ui.Answering(() => Ui.Call(grid, "AddressView_grid_CellEndEdit", null, new DataGridViewCellEventArgs(2, 0))).Count);
                }
            }
        }

        [Fact]
        public void Mapping_slave_emptied_is_removed_from_its_own_port()
        {
            using (MainForm form = Open("NORVERIO-S4E2"))
            {
                Ui.Click(form, "reflection_menu_item_Click");
                MappingSlave(form, "COM1", dialog => Save(dialog, "Sensor1", "5", Read03, "0"));
                // Both ports get a Sensor1 numbered 5, but only COM2's is edited. COM1's copy then
                // shows that the removal stays on its own port.
                MappingSlave(form, "COM2", dialog => Save(dialog, "Sensor1", "5", Read03, "100"));
                int stored = 0;
                Select(form, "COM2/Sensor1");
                Ui.Answering(() => Ui.Call(form, "ConfigTree_DoubleClick", null, EventArgs.Empty), Answer<AddressGrid>(dialog =>
                {
                    // A number changed and changed back, saved twice, keeps one element.
                    TextBox number = Control<TextBox>(dialog, "slave_num_textbox");
                    number.Text = "6";
                    // The Leave handler runs after each number edit, as it would when focus moves.
                    // Changing 5 to 6 and back must not leave a second element after the saves.
                    Ui.Click(dialog, "slave_num_textbox_Leave");
                    number.Text = "5";
                    Ui.Click(dialog, "slave_num_textbox_Leave");
                    Ui.Click(dialog, "OK_GridClose_btn_Click");
                    Ui.Click(dialog, "OK_GridClose_btn_Click");
                    // Counted before the row is removed, while COM2's slave still exists.
                    stored = GlobalClass.config.Root.Element("address").Elements("slaves").Count(el => (string)el.Attribute("comport") == "COM2");
                    // Saving a grid with no rows removes the slave from COM2's configuration, from
                    // its tree node and from the registry.
                    Control<DataGridView>(dialog, "AddressView_grid").Rows.RemoveAt(0);
                    Ui.Click(dialog, "OK_GridClose_btn_Click");
                }, "GridClose_btn_Click"));
                Assert.Equal(1, stored);
                Assert.Null(Slave("COM2", "Sensor1"));
                Assert.NotNull(Slave("COM1", "Sensor1"));
                Assert.Empty(Tree(form).Nodes[0].Nodes[1].Nodes);
                Assert.Equal(new[] { "COM1Sensor1" }, GlobalClass.slavename_group.Keys);
            }
        }

        [Fact]
        public void Slaves_are_renamed_copied_pasted_and_deleted()
        {
            using (MainForm form = Open("NORVERIO-S2E1"))
            {
                // Two transparent slaves are added on COM1 with proposed names; the first,
                // COM1_2#, is renamed below.
                AddSlave(form, "COM1");
                AddSlave(form, "COM1");
                Select(form, "COM1/COM1_2#");
                Ui.Answering(() => Ui.Click(form, "toolStripMenuItem_rename_Click"),
                    Answer<changeslavename>(dialog => Control<TextBox>(dialog, "newname_textbox").Text = "Pump", "OK_btn_Click"));
                Assert.NotNull(Slave("COM1", "Pump"));
                Assert.True(GlobalClass.slavename_group.ContainsKey("COM1Pump"));

                // The renamed node keeps its old key; Ctrl+C finds the slave by the name shown.
                Ui.Call(form, "ConfigTree_KeyDown", null, new KeyEventArgs(Keys.Control | Keys.C));
                Assert.Equal("Pump", (string)GlobalClass.copyslave.Elements("slaves").Single().Attribute("name"));
                Select(form, "COM1");
                // Ctrl+C on the COM node copies the port's slaves, both of them. Ctrl+V on COM2
                // pastes them under names of the form COM2_number#.
                Ui.Call(form, "ConfigTree_KeyDown", null, new KeyEventArgs(Keys.Control | Keys.C));
                Select(form, "COM2");
                Ui.Call(form, "ConfigTree_KeyDown", null, new KeyEventArgs(Keys.Control | Keys.V));
                Assert.Equal(new[] { "COM2_4#", "COM2_5#" }, Tree(form).Nodes[0].Nodes[1].Nodes.Cast<TreeNode>().Select(n => n.Text));

                Select(form, "COM1/Pump");
                // Delete on the selected slave removes its element and its node, leaving COM1's
                // other slave.
                Ui.Answering(() => Ui.Call(form, "ConfigTree_KeyDown", null, new KeyEventArgs(Keys.Delete)));
                Assert.Null(Slave("COM1", "Pump"));
                Assert.Single(Tree(form).Nodes[0].Nodes[0].Nodes);
            }
        }

        [Fact]
        public void Work_mode_switch_rebuilds_the_tree()
        {
            // The transparent slave on COM1 does not carry into mapping mode: after the switch
            // COM1's node is empty.
            using (MainForm form = Open("MG-S1EX"))
            {
                AddSlave(form, "COM1");
                Ui.Click(form, "reflection_menu_item_Click");
                Assert.Equal("Current mode ：Mapping model", Status(form));
                Assert.Empty(Tree(form).Nodes[0].Nodes[0].Nodes);
                Assert.Equal("2", GlobalClass.config.Root.Element("workinfo").Element("workmode").Value);
                Ui.Click(form, "directoutput_menu_item_Click");
                Assert.Equal("Current mode ：Transmission transparent", Status(form));
            }
        }

        [Fact]
        public void Malformed_ethernet_fields_are_refused_and_restored()
        {
            using (MainForm form = Open("NORVERIO-S2E1"))
            {
                // DNSBackupIP gets a value first, so the restore below is checked against a known
                // element text.
                XElement eth = GlobalClass.config.Root.Element("InternetPort").Element("IntPort");
                eth.Element("DNSBackupIP").Value = "8.8.4.4";
                foreach (var field in new[] { Tuple.Create("DNSBackupIP_TEXTBOX", "DNSBackupIP_TEXTBOX_Leave", "DNSBackupIP"),
                    Tuple.Create("MGIP_TEXTBOX", "MGIP_TEXTBOX_Leave", "RemotIP"), Tuple.Create("NET_GW_TEXTBOX", "NET_GW_TEXTBOX_Leave", "GateWayIP") })
                {
                    TextBox box = Ui.Get<TextBox>(form, field.Item1);
                    // "10.1" has two parts instead of four. Leaving the box reports it and puts
                    // back the value of the matching element.
                    box.Text = "10.1";
                    var seen = Ui.Answering(() => Ui.Click(form, field.Item2));
                    Assert.Contains("incorrect", seen.Single());
                    Assert.Equal(eth.Element(field.Item3).Value, box.Text);
                }
                TextBox port = Ui.Get<TextBox>(form, "MGPORT_DATA_TEXTBOX");
                // A port over 65535 is refused as soon as the text changes, without any Leave. The
                // box is then restored from ModTcpPort.
                Assert.Single(Ui.Answering(() => port.Text = "70000"));
                Assert.Equal(eth.Element("ModTcpPort").Value, port.Text);
            }
        }

        [Fact]
        public void Saved_configuration_imports_back_by_dropping_it()
        {
            // The file sits in the temp folder and is shared between the saving form and the
            // importing form.
            string file = Path.Combine(Path.GetTempPath(), "tree-test-config.xml");
            using (MainForm form = Open("NORVERIO-S4E2"))
            {
                Ui.Click(form, "reflection_menu_item_Click");
                // A slave written straight into the XML (Meter, COM3, number 4) must come back
                // through the import.
                GlobalClass.config.Root.Element("address").Add(new XElement("slaves", new XAttribute("name", "Meter"),
                    new XAttribute("comport", "COM3"), new XAttribute("slavenum", "4")));
                // Each entry is "prefix:value", where the prefix names the box prefix_TEXTBOX.
                foreach (var box in new[] { "MGIP:127.0.0.9", "MGSUBIP:255.0.0.0", "NET_GW:127.0.0.1", "DNSMainIP:127.0.0.1", "DNSBackupIP:127.0.0.2", "MGPORT_DATA:1502", "MGPORT_CONTROL:1024" })
                    Ui.Get<TextBox>(form, box.Split(':')[0] + "_TEXTBOX").Text = box.Split(':')[1];
                // The save dialog takes its file name from here. Deleting the file first makes
                // File.Exists prove the save.
                Ui.Get<SaveFileDialog>(form, "saveConFigXml").FileName = file;
                File.Delete(file);
                // A port over 65535 (here from an imported file) is refused before the save dialog.
                XElement eth = GlobalClass.config.Root.Element("InternetPort").Element("IntPort");
                foreach (var port in new[] { "MGPORT_CONTROL:MGConfigPort", "MGPORT_DATA:ModTcpPort" })
                {
                    TextBox box = Ui.Get<TextBox>(form, port.Split(':')[0] + "_TEXTBOX");
                    string kept = box.Text;
                    // Element and box both hold 70000, so neither source can pass the check. The
                    // save is refused before any file dialog and nothing is written; both are
                    // restored afterwards.
                    eth.Element(port.Split(':')[1]).Value = "70000";
                    Ui.Answering(() => box.Text = "70000");
                    Assert.Equal(new[] { "The port number cannot be greater than 65535" }, Ui.Answering(() => Ui.Click(form, "Save_Config_menu_Click")));
                    Assert.False(File.Exists(file));
                    eth.Element(port.Split(':')[1]).Value = box.Text = kept;
                }
                // The file dialog saves through its own Save button.
                var seen = Ui.Answering(() => Ui.Click(form, "Save_Config_menu_Click"), d => { d.AcceptButton.PerformClick(); return DialogResult.None; });
                // The delegate pressed the file dialog's accept button, its Save, and returned
                // None; "Save As" is the one entry expected.
                Assert.Equal("Save As", seen.Single());
                Assert.True(File.Exists(file));
            }
            // This form has no gateway, so the tree, the boxes, the status and the registry can
            // only come from the dropped file. The registry maps COM3Meter to COM3 + 4.
            using (MainForm form = Open(null))
            {
                var drop = new DataObject(DataFormats.FileDrop, new[] { file });
                Ui.Call(form, "ConfigTree_DragDrop", null, new DragEventArgs(drop, 0, 0, 0, DragDropEffects.Link, DragDropEffects.Link));
                Assert.Equal("NORVERIO-S4E2", Tree(form).Nodes[0].Text);
                Assert.Equal("Meter", Select(form, "COM3/Meter").Text);
                Assert.Equal("127.0.0.9", Ui.Get<TextBox>(form, "MGIP_TEXTBOX").Text);
                Assert.Equal("Current mode ：Mapping model", Status(form));
                Assert.Equal("COM34", GlobalClass.slavename_group["COM3Meter"]);
            }
        }

        [Fact]
        public void Import_of_an_unknown_model_or_a_broken_file_is_reported()
        {
            string file = Path.Combine(Path.GetTempPath(), "tree-test-unknown.xml");
            using (MainForm form = Open("NORVERIO-S2E1"))
            {
                XDocument other = new XDocument(GlobalClass.config);
                // The program does not know this model name. The message joins its text to the
                // name with no space, and the configuration in memory keeps NORVERIO-S2E1.
                other.Root.Element("workinfo").Element("modelname").Value = "NORVERIO-MG-S1E1";
                other.Save(file);
                var seen = Ui.Answering(() => Ui.Call(form, "ImportConfig", file));
                Assert.Equal("The device was not foundNORVERIO-MG-S1E1", seen.Single());
                Assert.Equal("NORVERIO-S2E1", GlobalClass.config.Root.Element("workinfo").Element("modelname").Value);

                // A file that is no well-formed XML is refused with a message.
                File.WriteAllText(file, "<config><workinfo>");
                seen = Ui.Answering(() => Ui.Call(form, "ImportConfig", file));
                Assert.Equal("It's not a correct configuration file!", seen.Single());
                Assert.Equal("NORVERIO-S2E1", GlobalClass.config.Root.Element("workinfo").Element("modelname").Value);

                // A file without its EHT1 entry, or with a control port that is no number, is
                // reported, and its tree is still built.
                other.Root.Element("workinfo").Element("modelname").Value = "NORVERIO-S4E2";
                // Each broken copy starts from other, now NORVERIO-S4E2, so a tree of four ports
                // proves the import built the tree despite the message.
                foreach (string broken in new[] { "name", "MGConfigPort" })
                {
                    XDocument copy = new XDocument(other);
                    if (broken == "name")
                        copy.Root.Element("InternetPort").Element("IntPort").Attribute("name").Value = "EHT2";
                    else
                        copy.Root.Element("InternetPort").Element("IntPort").Element(broken).Value = "abc";
                    copy.Save(file);
                    // Clearing the tree before each import makes the checked nodes the ones this
                    // import built.
                    Tree(form).Nodes.Clear();
                    seen = Ui.Answering(() => Ui.Call(form, "ImportConfig", file));
                    Assert.NotEmpty(seen);
                    Assert.Equal("NORVERIO-S4E2", Tree(form).Nodes[0].Text);
                    Assert.Equal(4, Tree(form).Nodes[0].Nodes.Count);
                }
            }
        }

        [Fact]
        public void Slave_number_and_name_rules()
        {
            using (MainForm form = Open("NORVERIO-S2E1"))
            {
                // The same name and number are allowed on another port.
                AddSlave(form, "COM1", "A", "7");
                AddSlave(form, "COM2", "A", "7");
                Assert.NotNull(Slave("COM2", "A"));
                // Each bad pair is refused with two entries back. The pairs are: an empty name;
                // name A, already taken on COM1; numbers 0 and 248, outside 1-247; a non-number;
                // 1, the gateway's own number; and 7, taken on COM1.
                foreach (var bad in new[] { Tuple.Create("", "9"), Tuple.Create("A", "9"), Tuple.Create("B", "0"), Tuple.Create("B", "248"),
                    Tuple.Create("B", "x"), Tuple.Create("B", "1"), Tuple.Create("B", "7") })
                {
                    Assert.Equal(2, AddSlave(form, "COM1", bad.Item1, bad.Item2).Count);
                }
                Assert.Single(Tree(form).Nodes[0].Nodes[0].Nodes);
                // A free proposal skips the gateway's number and those used on the port.
                AddSlave(form, "COM2");
                // The free proposal on COM2 skips 1, the gateway's number, and gives COM2_2#.
                Assert.NotNull(Slave("COM2", "COM2_2#"));

                Select(form, "COM2/A");
                // Renaming A to COM2_2#, which already exists on the same port, is refused and A
                // stays.
                var renamed = Ui.Answering(() => Ui.Click(form, "namechange_ToolStripMenuItem_Click"),
                    Answer<changeslavename>(dialog => Control<TextBox>(dialog, "newname_textbox").Text = "COM2_2#", "OK_btn_Click"));
                Assert.Contains("The slave name already exists. Please rename!", renamed);
                Assert.NotNull(Slave("COM2", "A"));
            }
        }

        [Fact]
        public void Com_save_codes_and_port_type()
        {
            using (MainForm form = Open("NORVERIO-S4E2"))
            {
                // ComMode "2" written straight into the XML shows in the dialog as slave mode.
                GlobalClass.config.Root.Element("ComPort").Elements("COM").First().Element("ComMode").Value = "2";
                var dialog = new COMPORT_SET { comportname = "COM1" };
                Ui.Call(dialog, "COMPORT_SET_Load", null, EventArgs.Empty);
                Assert.Equal("Slave mode(从站模式)", Control<ComboBox>(dialog, "mode_combo").Text);
                Control<ComboBox>(dialog, "type_combo").SelectedIndex = 1;
                Control<ComboBox>(dialog, "mode_combo").SelectedIndex = 0;
                Control<ComboBox>(dialog, "parity_combo").Text = "Even(偶校验)";
                Control<ComboBox>(dialog, "protocol_combo").Text = "ModBus ASCII";
                Control<ComboBox>(dialog, "timeoutmode_combo").Text = "Cleaning(数据清零)";
                Control<NumericUpDown>(dialog, "delay_updown").Value = 65535;
                // Each combo choice is stored as a code. Type index 1 becomes ComType "2", mode
                // index 0 becomes ComMode "1", and even parity, ModBus ASCII and Cleaning each
                // become "2". The delay keeps its maximum, 65535.
                Ui.Click(dialog, "OK_btn_Click");
                XElement com = GlobalClass.config.Root.Element("ComPort").Elements("COM").First();
                Assert.Equal(new[] { "2", "1", "2", "2", "2", "65535" }, new[] { "ComType", "ComMode", "OddCheck", "WorkModde", "TimeoutMode", "SlaveRespondDelay" }.Select(n => com.Element(n).Value));
                Assert.Equal(1, GlobalClass.com1mastermode);
                // COM2 carries no port type of its own.
                dialog = new COMPORT_SET { comportname = "COM2" };
                Ui.Call(dialog, "COMPORT_SET_Load", null, EventArgs.Empty);
                // The port-type combo is disabled on COM2 of NORVERIO-S4E2 and on COM1 of
                // NORVERIO-S2E1.
                Assert.False(Control<ComboBox>(dialog, "type_combo").Enabled);
            }
            using (MainForm form = Open("NORVERIO-S2E1"))
            {
                var dialog = new COMPORT_SET { comportname = "COM1" };
                Ui.Call(dialog, "COMPORT_SET_Load", null, EventArgs.Empty);
                Assert.False(Control<ComboBox>(dialog, "type_combo").Enabled);
            }
        }

        [Fact]
        public void Paste_renumbers_and_keeps_its_limits()
        {
            using (MainForm form = Open("NORVERIO-S2E1"))
            {
                // Gateway number 246 puts the paste near 247, the top of the range, where the
                // numbers run out.
                GlobalClass.config.Root.Element("InternetPort").Element("IntPort").Element("ModBusNo").Value = "246";
                AddSlave(form, "COM1", "A", "244");
                AddSlave(form, "COM1", "B", "3");
                Select(form, "COM1");
                Ui.Click(form, "toolStripMenuItem_copyslave_Click");
                Select(form, "COM2");
                var seen = Ui.Answering(() => Ui.Click(form, "toolStripMenuItem_paste_Click"));
                // 245 is free, 246 is the gateway's, 247 is the last number.
                Assert.Equal(new[] { "COM2_245#", "COM2_247#" }, Tree(form).Nodes[0].Nodes[1].Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Empty(seen);
                // A second paste onto COM2 finds no number left for the copies. It reports this
                // and adds no node.
                seen = Ui.Answering(() => Ui.Click(form, "toolStripMenuItem_paste_Click"));
                Assert.Equal("The station number exceeds the limit, please manually modify", seen.Single());
                Assert.Equal(2, Tree(form).Nodes[0].Nodes[1].Nodes.Count);
            }
        }
    }
}
