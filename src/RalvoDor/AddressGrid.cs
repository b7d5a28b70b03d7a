/*
 * Edits the address-mapping table of one slave on one port, stored in the shared XML config
 * GlobalClass.config as an address/slaves element with one sladdress child per grid row. Load
 * reads COMport_name and GlobalClass.Slavename, so both must be set before the form is shown; it
 * then fills the grid from the matching element or proposes a free default name and number. Grid
 * events keep have_change and the title star current, and CellEndEdit warns about bad values after
 * each cell edit. OK runs endcheck, then replaces or appends the slave's element and its
 * slavename_group entry, or removes both for an empty table; Close prompts while have_change is
 * set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Xml.Linq;

namespace RalvoDor
{
    public partial class AddressGrid : Form
    {
        /// <summary>
        /// Dirty flag for the table. RowsAdded, RowsRemoved and CellEndEdit set it; the end of Load
        /// and a successful save clear it, and the close handler asks before discarding while it is
        /// set.
        /// </summary>
        bool have_change = false;
        /// <summary>
        /// Port this slave belongs to. It filters every config query to this port and prefixes
        /// every slavename_group key, so it must hold its value before Load runs; left at the empty
        /// string, only slaves stored with an empty comport attribute would match.
        /// </summary>
        public string COMport_name = "";
        /// <summary>
        /// Slave number last accepted: set from the number box when Load finishes, and again
        /// whenever leaving the box finds the number unused on this port.
        /// </summary>
        public string slaveaddre = "";
        /// <summary>
        /// Slave number the stored element had when the form opened or was last saved. endcheck and
        /// the OK handler locate this slave's element by it plus COMport_name, so it must not
        /// follow the number box until the new element has been written.
        /// </summary>
        public string slaveaddreold = "";
        bool can_save = true;
        bool can_save_1 = true;
        bool can_save_2 = true;
        /// <summary>
        /// Verdict of endcheck for the OK handler. endcheck sets it back to true only once the name
        /// and number checks pass; every earlier refusal returns with it false, and the later row
        /// checks can only turn it false.
        /// </summary>
        bool can_save_end = true;
        /// <summary>
        /// Holds the choose_area label of the stored entry under comparison so that the overlap
        /// message can name the area.
        /// </summary>
        string FUNC_BACK_AREA = "";

        public AddressGrid()
        {
            // Builds the grid with its six columns, the context menu, the buttons and the two text
            // boxes; the grid holds no data rows until Load fills it.
            InitializeComponent();
        }

        /// <summary>
        /// Close handler. With unsaved edits, it asks before closing. Without edits, a table that
        /// has rows returns OK to the caller. An empty table also drops its name from
        /// slavename_group so the name can be reused.
        /// </summary>
        private void GridClose_btn_Click(object sender, EventArgs e)
        {
            // Only grid events set have_change, so edits made only in the name or number box close
            // without this prompt.
            if (have_change)
            {
                // Both language branches ask the same OKCancel question; Cancel leaves the form
                // open with its edits in place.
                if (GlobalClass.Language == "zh")
                {
                    if (DialogResult.OK == MessageBox.Show("有改动并且尚未保存,你确定是否要关闭编辑表?", "警告", 
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
                        this.Close();
                }
                else
                {
                    if (have_change)
                        if (DialogResult.OK == MessageBox.Show("Some changes have not been saved. Are you sure you want to close it?",
                            "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
                            this.Close();
                }
            }
            else
            {
                // Rows.Count includes the grid's trailing new-row placeholder, so more than 1
                // means at least one data row. For example one entered row gives Count 2 and the
                // OK result, while an untouched table gives Count 1 and takes the else branch.
                if (this.AddressView_grid.Rows.Count > 1)
                    this.DialogResult = DialogResult.OK;
                else
                {
                    // An empty table frees its registry entry, key port + current Slavename, so a
                    // later slave can take the name; any stored config element is left as it is in
                    // this branch.
                    if (GlobalClass.slavename_group.Keys.Contains(COMport_name + GlobalClass.Slavename))
                        GlobalClass.slavename_group.Remove(COMport_name + GlobalClass.Slavename);
                    this.Close();
                }                
            }
        }

        /// <summary>
        /// Turns a stored two-digit function code into the exact ModBusNum item text. The returned
        /// strings must equal the column's items character for character, because the combo cells
        /// and every switch in this class compare the full text. Any other code, such as "1"
        /// without its leading zero or "07", yields the "错误" sentinel that Load tests for.
        /// </summary>
        private string FUC_STRING(string code)
        {
            switch (code)
            {
                case "01":
                    return "01 (0x) Read Coils(读线圈)";
                case "02":
                    return "02 (1x) Read Discrete Inputs(读离散量输入)";
                case "03":
                    return "03 (4x) Read Holding Registers(读保持寄存器)";
                case "04":
                    return "04 (3x) Read Input Registers(读输入寄存器)";
                case "05":
                    return "05 (0x) Write Single Coil(写单个线圈)";
                case "06":
                    return "06 (4x) Write Single Register(写单个寄存器)";
                case "15":
                    return "15 (0x) Write Multiple Coil(写多个线圈)";
                case "16":
                    return "16 (4x) Write Multiple Register(写多个寄存器)";

            }
            // Sentinel text, also returned by choose_area; callers compare against this exact
            // string.
            return "错误";
        }

        /// <summary>
        /// Fills the form for the slave named GlobalClass.Slavename on COMport_name, or proposes a
        /// default name and number when no such element is stored.
        /// </summary>
        private void AddressGrid_Load(object sender, EventArgs e)
        {
            XElement oldelement;
            // Root of the shared config document; every lookup below reads address/slaves elements
            // from it.
            oldelement = GlobalClass.config.Root;
            // Candidate number for a new slave; the search starts at 1 and counts up.
            UInt32 candidate_num = 1;
            // Loop flag for the number search: it stays true while the candidate is unusable and
            // is set false by the scan that finds it free.
            bool num_taken = true;

            // Stored slave elements whose name and comport both match; only the first match is
            // used below.
            var stored =
                from el in oldelement.Elements("address").Elements("slaves")
                where (string)el.Attribute("name") == GlobalClass.Slavename
                & (string)el.Attribute("comport") == COMport_name
                select el;

            // Existing slave: restore its number and one grid row per sladdress child, in stored
            // order.
            if (stored.Count() > 0)
            {
                name_textbox.Text = GlobalClass.Slavename;
                // slavenum is read with .Value, so a stored slave without that attribute throws
                // here.
                slave_num_textbox.Text = stored.First().Attribute("slavenum").Value;
                // Each sladdress is read through the children MODUFC, Modeladdress, datanum,
                // MGaddress, timeout and datachangeout, the names the OK handler writes; a missing
                // child throws on .Value.
                foreach (XElement el in stored.First().Elements("sladdress"))
                {
                    // Entries whose code FUC_STRING does not know get a message instead of a row,
                    // so the next save, which rebuilds the element from the grid, no longer
                    // contains them.
                    if (FUC_STRING(el.Element("MODUFC").Value) != "错误")
                    {
                        // Values go in column order: function text, slave start address, count,
                        // gateway start address, timeout, data-change flag.
                        AddressView_grid.Rows.Add(FUC_STRING(el.Element("MODUFC").Value),
                        el.Element("Modeladdress").Value, el.Element("datanum").Value, el.Element("MGaddress").Value,
                        el.Element("timeout").Value,el.Element("datachangeout").Value);
                            // Rows.Count - 2 is the row just added, because the new-row
                            // placeholder stays last. The single writes 05 and 06 have a fixed
                            // count, so their count cell is greyed and locked, matching what
                            // CellEndEdit does after an edit.
                            switch (AddressView_grid.Rows[AddressView_grid.Rows.Count - 2].Cells[0].Value.ToString())
                            {
                                case "05 (0x) Write Single Coil(写单个线圈)":
                                case "06 (4x) Write Single Register(写单个寄存器)":
                                    AddressView_grid.Rows[AddressView_grid.Rows.Count - 2].Cells[2].Style.BackColor = Color.Gray;
                                    AddressView_grid.Rows[AddressView_grid.Rows.Count - 2].Cells[2].ReadOnly = true;
                                    break;
                                default:
                                    AddressView_grid.Rows[AddressView_grid.Rows.Count - 2].Cells[2].Style.BackColor = Color.White;
                                    AddressView_grid.Rows[AddressView_grid.Rows.Count - 2].Cells[2].ReadOnly = false;
                                    break;
                            }
                            // The data-change checkbox is editable only for write functions; for
                            // the reads 01-04 it is greyed and locked, as in CellEndEdit, though
                            // its loaded value is kept here.
                            switch (AddressView_grid.Rows[AddressView_grid.Rows.Count - 2].Cells[0].Value.ToString())
                            {
                                case "01 (0x) Read Coils(读线圈)":
                                case "02 (1x) Read Discrete Inputs(读离散量输入)":
                                case "03 (4x) Read Holding Registers(读保持寄存器)":
                                case "04 (3x) Read Input Registers(读输入寄存器)":
                                    AddressView_grid.Rows[AddressView_grid.Rows.Count - 2].Cells[5].ReadOnly = true;
                                    AddressView_grid.Rows[AddressView_grid.Rows.Count - 2].Cells[5].Style.BackColor = Color.Gray;
                                    break;
                                default:
                                    AddressView_grid.Rows[AddressView_grid.Rows.Count - 2].Cells[5].ReadOnly = false;
                                    AddressView_grid.Rows[AddressView_grid.Rows.Count - 2].Cells[5].Style.BackColor = Color.White;
                                    break;
                            }
                        }
                    else
                    {
                        // Shown once per unknown entry, so several bad entries produce several
                        // message boxes.
                        if (GlobalClass.Language == "zh")
                        {
                            MessageBox.Show("不明的功能代码错误");
                        }
                        else
                        {
                            MessageBox.Show("Function code error");
                        }
                    }               
                }
            }
            else
            {
                // New slave: this port's stored slaves are gathered so that their numbers can be
                // avoided.
                var port_slaves = oldelement.Elements("address").Elements("slaves").Where(el => (string)el.Attribute("comport") == COMport_name);
                // eht1_port.First() throws when the config has no IntPort named EHT1. Both search
                // loops read it for each number whose default name is not registered.
                var eht1_port = GlobalClass.config.Root.Element("InternetPort").Elements("IntPort").Where(el => (string)el.Attribute("name") == "EHT1");
                // Two search loops: with slaves on the port the candidate must also differ from
                // every stored slavenum, without them only the registry and EHT1 tests apply.
                if(port_slaves.Count()>0)
                    while (num_taken)
                    {
                        // The registry key tested is port + default name, COMport_name +
                        // COMport_name + "_" + n + "#", the same form the OK handler registers for
                        // a slave saved under this default name. A number equal to EHT1's ModBusNo
                        // is skipped too. When either test rejects n, num_taken is still true and
                        // the loop moves on to n + 1.
                        if (!GlobalClass.slavename_group.Keys.Contains(COMport_name + COMport_name + "_" +
                                   candidate_num.ToString() + "#") && candidate_num != Convert.ToUInt32(eht1_port.First().Element("ModBusNo").Value))
                        {
                            if (port_slaves.Count() > 0)
                            {
                                // n is free when no slave on this port already uses it as
                                // slavenum. A match sets num_taken and stops the scan. A full
                                // scan without a match leaves num_taken false, which ends the
                                // search.
                                foreach (var slave in port_slaves)
                                {
                                    if (candidate_num == Convert.ToUInt32(slave.Attribute("slavenum").Value))
                                    {
                                        num_taken = true;
                                        break;
                                    }
                                    else
                                        num_taken = false;
                                }
                            }
                            else
                                break;


                            // Example on port COM1 with stored slaves numbered 1 and 2, no default
                            // names registered and an EHT1 number of 5: n = 1 matches the first
                            // slave; n = 2 passes the first, sets num_taken false, then matches
                            // the second and sets it true; n = 3 matches neither, so the scan
                            // leaves num_taken false and the search stops at 3.
                            if (!num_taken)
                            {
                                break;
                            }
                        }
                        // Reached on every pass that did not break out, including passes where n
                        // was rejected before the scan.
                        candidate_num++;
                    }
                else
                    while (num_taken)
                    {
                        // With no stored slaves on the port, the first n whose default name is
                        // unregistered and which differs from EHT1's ModBusNo is taken.
                        if (!GlobalClass.slavename_group.Keys.Contains(COMport_name + COMport_name + "_" +
                                   candidate_num.ToString() + "#") && candidate_num != Convert.ToUInt32(eht1_port.First().Element("ModBusNo").Value))
                            break;
                        candidate_num++;
                    }
                // Proposes the default name port_n#, e.g. "COM1_3#", and the found number; nothing
                // reaches the config or the registry until OK.
                name_textbox.Text = COMport_name + "_" + candidate_num.ToString() + "#";
                slave_num_textbox.Text = candidate_num.ToString();
            }
            // Both copies start from the shown number. For a new slave no stored element on this
            // port has that number, so the first save takes the branch that appends a new element.
            slaveaddre = slave_num_textbox.Text;
            slaveaddreold = slaveaddre;
            name_textbox.Focus();
            if (GlobalClass.Language == "zh")
            {
                this.Text = name_textbox.Text + "从站地址映射表";
            }
            else
            {
                this.Text = "Slave address mapping table of \"" + name_textbox.Text;
            }
            

            // Rows.Add above raised RowsAdded, which set have_change; clearing it here makes a
            // freshly loaded table count as unchanged, and the title was already reset just above.
            have_change = false;
        }

        /// <summary>
        /// Runs every save check in order: name, free slave number in 1-247, blank cells and numeric
        /// fields per row, count range per function, gateway end address, overlaps within the
        /// table, overlaps with other slaves, and total entry count. The row checks stop at the first
        /// failure with one message and leave can_save_end false; the total entry count is checked
        /// even after a failed row, so a second message can follow. Cell indices 0-5 follow the column
        /// order ModBusNum, StartRemoteAddress, DataNums, BRINERIO_address, TimeOut, DataChange_chk.
        /// Letting the user reorder columns changes only their display position, not these indices.
        /// </summary>
        private void endcheck()
        {
            // An empty name is refused before any lookup, since the registry key and the config
            // queries below would use it.
            if (name_textbox.Text == "")
            {
                if (GlobalClass.Language == "zh")
                {
                    MessageBox.Show("请输入从站名");
                }
                else
                {
                    MessageBox.Show("Please enter the slave name");
                }
                name_textbox.Focus();
                can_save_end = false;
                return;
            }
            // A blank number gets its own message here, before the numeric conversion could report
            // it as out of range.
            if (slave_num_textbox.Text == "")
            {
                if (GlobalClass.Language == "zh")
                {
                    MessageBox.Show("请输入从站地址");
                }
                else
                {
                    MessageBox.Show("Please enter the slave address");
                }
                slave_num_textbox.Focus();
                can_save_end = false;
                return;
            }
            // name_taken shows its own warning, so this branch only refocuses and refuses.
            if (name_taken())
            {
                name_textbox.Focus();
                can_save_end = false;
                return;
            }
            try
            {
                // Convert.ToInt32 throws on text such as "abc" or a value beyond Int32; the catch
                // reports that with the same range message as an out-of-range number such as 0 or
                // 248.
                if (Convert.ToInt32(slave_num_textbox.Text.Trim()) >= 1 & Convert.ToInt32(slave_num_textbox.Text.Trim()) <= 247)
                {
                    // The only place can_save_end returns to true, so a refusal left by an earlier
                    // call is cleared only once the header checks pass.
                    can_save_end = true;
                }
                else
                {
                    if (GlobalClass.Language == "zh")
                    {
                        MessageBox.Show("从站地址范围只能在1-247");
                    }
                    else
                    {
                        MessageBox.Show("The address range of the slave is 1-247");
                    }
                    slave_num_textbox.Focus();
                    can_save_end = false;
                    return;
                }
            }
            catch (Exception)
            {
                if (GlobalClass.Language == "zh")
                {
                    MessageBox.Show("从站地址范围只能在1-247");
                }
                else
                {
                    MessageBox.Show("The address range of the slave is 1-247");
                }
                slave_num_textbox.Focus();
                can_save_end = false;
                return;
            }
            // Another slave of this port with the same number refuses the save, as the number box
            // warns.
            var same_num = from el in GlobalClass.config.Root.Elements("address").Elements("slaves")
                           where (string)el.Attribute("slavenum") == slave_num_textbox.Text.Trim() & (string)el.Attribute("comport") == COMport_name
                           & (string)el.Attribute("name") != GlobalClass.Slavename
                           select el;
            // The query leaves out the element named GlobalClass.Slavename, so keeping this
            // slave's own number is allowed; the trimmed box text is compared with the attribute
            // as stored.
            if (same_num.Count() > 0)
            {
                if (GlobalClass.Language == "zh")
                {
                    MessageBox.Show("从站站号与" + same_num.First().Attribute("comport").Value + "下的“" +
                        same_num.First().Attribute("name").Value + "”站号相同，请更改");
                }
                else
                {
                    MessageBox.Show("The slave address already exists");
                }
                slave_num_textbox.Focus();
                can_save_end = false;
                return;
            }
            // All row checks and the total-count check run only when the table holds data rows; an
            // empty table goes on to the OK handler's removal branch.
            if (this.AddressView_grid.Rows.Count > 1)
            {
                // RowCount - 1 leaves out the new-row placeholder.
                for (int i = 0; i < this.AddressView_grid.RowCount - 1; i++)
                {
                    // Cells 0-4 must all be filled; the data-change checkbox in cell 5 may stay
                    // unset.
                    if (this.AddressView_grid.Rows[i].Cells[0].Value == null |
                        this.AddressView_grid.Rows[i].Cells[1].Value == null |
                        this.AddressView_grid.Rows[i].Cells[2].Value == null |
                        this.AddressView_grid.Rows[i].Cells[3].Value == null|
                        this.AddressView_grid.Rows[i].Cells[4].Value == null)
                    {
                        if (GlobalClass.Language == "zh")
                        {
                            // Row numbers in messages are 1-based: index i shows as i + 1.
                            MessageBox.Show("第" + (i + 1).ToString() + "行有空白项，请填写参数");
                        }
                        else
                        {
                            MessageBox.Show("Please fill in the blank value of row " + (i + 1).ToString());
                        }
                        can_save_end = false;
                        break;
                    }
                    else
                    {
                        try
                        {
                            // The slave start address and the timeout must fit in 0-65535, and the
                            // raw exception text is shown to the user.
                            Convert.ToUInt16(this.AddressView_grid.Rows[i].Cells[1].Value);
                            Convert.ToUInt16(this.AddressView_grid.Rows[i].Cells[4].Value);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                            can_save_end = false;
                            break;
                        }
                        try
                        {
                            // The count must first fit a UInt16; a FormatException or
                            // OverflowException lands in the catch that names the count column.
                            Convert.ToUInt16(this.AddressView_grid.Rows[i].Cells[2].Value);
                            // Each case unlocks the count cell and checks its range. 05 and 06
                            // have no case, so their count, which CellEndEdit forces to 1, is not
                            // range-checked here.
                            switch (this.AddressView_grid.Rows[i].Cells[0].Value.ToString())
                            {
                                case "01 (0x) Read Coils(读线圈)":
                                    AddressView_grid.Rows[i].Cells[2].ReadOnly = false;
                                    if (Convert.ToUInt32(this.AddressView_grid.Rows[i].Cells[2].Value) > 2000 |
                                        Convert.ToUInt32(this.AddressView_grid.Rows[i].Cells[2].Value) < 1)
                                    {
                                        if (GlobalClass.Language == "zh")
                                        {
                                            MessageBox.Show("第" + (i + 1).ToString() + "行对应的“数据个数”范围为1 -2000");
                                        }
                                        else
                                        {
                                            MessageBox.Show("Row " + (i + 1).ToString() + " the \"Number of data\" range is 1-2000");
                                        }
                                        can_save_end = false;
                                        // This break leaves only the switch; the can_save_end test
                                        // after the switch ends the row loop.
                                        break;
                                    }
                                    break;
                                case "02 (1x) Read Discrete Inputs(读离散量输入)":
                                    AddressView_grid.Rows[i].Cells[2].ReadOnly = false;
                                    if (Convert.ToUInt32(this.AddressView_grid.Rows[i].Cells[2].Value) > 2000 |
                                        Convert.ToUInt32(this.AddressView_grid.Rows[i].Cells[2].Value) < 1)
                                    {
                                        if (GlobalClass.Language == "zh")
                                        {
                                            MessageBox.Show("第" + (i + 1).ToString() + "行对应的“数据个数”范围为1-2000");
                                        }
                                        else
                                        {
                                            MessageBox.Show("Row " + (i + 1).ToString() + " the \"Number of data\" range is 1-2000");
                                        }
                                        can_save_end = false;
                                        break;
                                    }
                                    break;
                                case "03 (4x) Read Holding Registers(读保持寄存器)":
                                    AddressView_grid.Rows[i].Cells[2].ReadOnly = false;
                                    // Register counts are limited to 1-125, so 126 is refused
                                    // while 125 passes.
                                    if (Convert.ToUInt32(this.AddressView_grid.Rows[i].Cells[2].Value) > 125 |
                                        Convert.ToUInt32(this.AddressView_grid.Rows[i].Cells[2].Value) < 1)
                                    {
                                        if (GlobalClass.Language == "zh")
                                        {
                                            MessageBox.Show("第" + (i + 1).ToString() + "行对应的“数据个数”范围为1-125");
                                        }
                                        else
                                        {
                                            MessageBox.Show("Row " + (i + 1).ToString() + " the \"Number of data\" range is 1-125");
                                        }
                                        can_save_end = false;
                                        break;
                                    }
                                    break;
                                case "04 (3x) Read Input Registers(读输入寄存器)":
                                    AddressView_grid.Rows[i].Cells[2].ReadOnly = false;
                                    if (Convert.ToUInt32(this.AddressView_grid.Rows[i].Cells[2].Value) > 125 |
                                        Convert.ToUInt32(this.AddressView_grid.Rows[i].Cells[2].Value) < 1)
                                    {
                                        if (GlobalClass.Language == "zh")
                                        {
                                            MessageBox.Show("第" + (i + 1).ToString() + "行对应的“数据个数”范围为1-125");
                                        }
                                        else
                                        {
                                            MessageBox.Show("Row " + (i + 1).ToString() + " the \"Number of data\" range is 1-125");
                                        }
                                        can_save_end = false;
                                        break;
                                    }
                                    break;
                                case "15 (0x) Write Multiple Coil(写多个线圈)":
                                    AddressView_grid.Rows[i].Cells[2].ReadOnly = false;
                                    if (Convert.ToUInt32(this.AddressView_grid.Rows[i].Cells[2].Value) > 2000 |
                                        Convert.ToUInt32(this.AddressView_grid.Rows[i].Cells[2].Value) < 1)
                                    {
                                        if (GlobalClass.Language == "zh")
                                        {
                                            MessageBox.Show("第" + (i + 1).ToString() + "行对应的“数据个数”范围为1-2000");
                                        }
                                        else
                                        {
                                            MessageBox.Show("Row " + (i + 1).ToString() + " the \"Number of data\" range is 1-2000");
                                        }
                                        can_save_end = false;
                                        break;
                                    }
                                    break;
                                case "16 (4x) Write Multiple Register(写多个寄存器)":
                                    AddressView_grid.Rows[i].Cells[2].ReadOnly = false;
                                    if (Convert.ToUInt32(this.AddressView_grid.Rows[i].Cells[2].Value) > 125 |
                                    Convert.ToUInt32(this.AddressView_grid.Rows[i].Cells[2].Value) < 1)
                                    {
                                        if (GlobalClass.Language == "zh")
                                        {
                                            MessageBox.Show("第" + (i + 1).ToString() + "行对应的“数据个数”范围为1-125");
                                        }
                                        else
                                        {
                                            MessageBox.Show("Row " + (i + 1).ToString() + " the \"Number of data\" range is 1-125");
                                        }
                                        can_save_end = false;
                                        break;
                                    }
                                    break;
                            }
                            // Needed because the breaks inside the switch cannot leave the for
                            // loop.
                            if (!can_save_end)
                            {
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                            if (GlobalClass.Language == "zh")
                            {
                                MessageBox.Show("第" + (i + 1).ToString() + "行“数据个数”" + ex.Message);
                            }
                            else
                            {
                                MessageBox.Show("Row " + (i + 1).ToString() + " \"Number of data\" " + ex.Message);
                            }
                            can_save_end = false;
                            break;
                        }
                        try
                        {
                            // The gateway start address must fit a UInt16 before the end-address
                            // check below uses it.
                            Convert.ToUInt16(this.AddressView_grid.Rows[i].Cells[3].Value);
                        }
                        catch (Exception ex)
                        {
                            if (GlobalClass.Language == "zh")
                            {
                                MessageBox.Show("第" + (i + 1).ToString() + "行“网关映射区起始地址”" + ex.Message);
                            }
                            else
                            {
                                MessageBox.Show("Row " + (i + 1).ToString() + " the \"Gateway register start address\" " + ex.Message);
                            }
                            can_save_end = false;
                            break;
                        }
                        // Checks that start + count - 1 stays inside the gateway area: the limit
                        // is 8191 in the cases Read_01, Read_02, Write_05 and Write_15 and 2047 in
                        // Read_03, Read_04, Write_06 and Write_16. For example, count 10 at
                        // gateway start 8182 ends at 8191 and passes; at 8185 it ends at 8194 and
                        // is refused. A code matching no FUNC_NUM case skips this check.
                        if (this.AddressView_grid.Rows[i].Cells[3].Value != null & this.AddressView_grid.Rows[i].Cells[2].Value != null)
                            switch (Convert.ToUInt16(this.AddressView_grid.Rows[i].Cells[0].Value.ToString().Substring(0, 2)))
                            {
                                case (int)(FUNC_NUM.Read_01):
                                    if (Convert.ToUInt32(AddressView_grid.Rows[i].Cells[2].Value) +
                                         Convert.ToUInt32(AddressView_grid.Rows[i].Cells[3].Value) - 1 > 8191)
                                    {
                                        if (GlobalClass.Language == "zh")
                                        {
                                            MessageBox.Show("第" + (i + 1).ToString() + "行网关离散变量或线圈使用区域地址超出范围（0000-8191）");
                                        }
                                        else
                                        {
                                            MessageBox.Show("Row " + (i + 1).ToString() + " The address of the discrete inputs or the coils of the gateway is out of range（0000-8191）");
                                        }
                                        can_save_end = false;
                                    }
                                    break;
                                case (int)(FUNC_NUM.Read_02):
                                    if (Convert.ToUInt32(AddressView_grid.Rows[i].Cells[2].Value) +
                                         Convert.ToUInt32(AddressView_grid.Rows[i].Cells[3].Value) - 1 > 8191)
                                    {
                                        if (GlobalClass.Language == "zh")
                                        {
                                            MessageBox.Show("第" + (i + 1).ToString() + "行网关离散变量或线圈使用区域地址超出范围（0000-8191）");
                                        }
                                        else
                                        {
                                            MessageBox.Show("Row " + (i + 1).ToString() + " The address of the discrete inputs or the coils of the gateway is out of range（0000-8191）");
                                        }
                                        can_save_end = false;
                                    }
                                    break;
                                case (int)(FUNC_NUM.Read_03):
                                    if (Convert.ToUInt32(AddressView_grid.Rows[i].Cells[2].Value) +
                                         Convert.ToUInt32(AddressView_grid.Rows[i].Cells[3].Value) - 1 > 2047)
                                    {
                                        if (GlobalClass.Language == "zh")
                                        {
                                            MessageBox.Show("第" + (i + 1).ToString() + "行网关模拟量或寄存器使用区域地址超出范围（0000-2047）");
                                        }
                                        else
                                        {
                                            MessageBox.Show("Row " + (i + 1).ToString() + " Gateway analog or register address is out of range（0000-2047）");
                                        }
                                        can_save_end = false;
                                    }
                                    break;
                                case (int)(FUNC_NUM.Read_04):
                                    if (Convert.ToUInt32(AddressView_grid.Rows[i].Cells[2].Value) +
                                         Convert.ToUInt32(AddressView_grid.Rows[i].Cells[3].Value) - 1 > 2047)
                                    {
                                        if (GlobalClass.Language == "zh")
                                        {
                                            MessageBox.Show("第" + (i + 1).ToString() + "行网关模拟量或寄存器使用区域地址超出范围（0000-2047）");
                                        }
                                        else
                                        {
                                            MessageBox.Show("Row " + (i + 1).ToString() + " Gateway analog or register address is out of range（0000-2047）");
                                        }
                                        can_save_end = false;
                                    }
                                    break;
                                case (int)(FUNC_NUM.Write_05):
                                    if (Convert.ToUInt32(AddressView_grid.Rows[i].Cells[2].Value) +
                                         Convert.ToUInt32(AddressView_grid.Rows[i].Cells[3].Value) - 1 > 8191)
                                    {
                                        if (GlobalClass.Language == "zh")
                                        {
                                            MessageBox.Show("第" + (i + 1).ToString() + "行网关离散变量或线圈使用区域地址超出范围（0000-8191）");
                                        }
                                        else
                                        {
                                            MessageBox.Show("Row " + (i + 1).ToString() + " The address of the discrete inputs or the coils of the gateway is out of range（0000-8191）");
                                        }
                                        can_save_end = false;
                                    }
                                    break;
                                case (int)(FUNC_NUM.Write_06):
                                    if (Convert.ToUInt32(AddressView_grid.Rows[i].Cells[2].Value) +
                                         Convert.ToUInt32(AddressView_grid.Rows[i].Cells[3].Value) - 1 > 2047)
                                    {
                                        if (GlobalClass.Language == "zh")
                                        {
                                            MessageBox.Show("第" + (i + 1).ToString() + "行网关模拟量或寄存器使用区域地址超出范围（0000-2047）");
                                        }
                                        else
                                        {
                                            MessageBox.Show("Row " + (i + 1).ToString() + " Gateway analog or register address is out of range（0000-2047）");
                                        }
                                        can_save_end = false;
                                    }
                                    break;
                                case (int)(FUNC_NUM.Write_15):
                                    if (Convert.ToUInt32(AddressView_grid.Rows[i].Cells[2].Value) +
                                         Convert.ToUInt32(AddressView_grid.Rows[i].Cells[3].Value) - 1 > 8191)
                                    {
                                        if (GlobalClass.Language == "zh")
                                        {
                                            MessageBox.Show("第" + (i + 1).ToString() + "行网关离散变量或线圈使用区域地址超出范围（0000-8191）");
                                        }
                                        else
                                        {
                                            MessageBox.Show("Row " + (i + 1).ToString() + " The address of the discrete inputs or the coils of the gateway is out of range（0000-8191）");
                                        }
                                        can_save_end = false;
                                    }
                                    break;
                                case (int)(FUNC_NUM.Write_16):
                                    if (Convert.ToUInt32(AddressView_grid.Rows[i].Cells[2].Value) +
                                         Convert.ToUInt32(AddressView_grid.Rows[i].Cells[3].Value) - 1 > 2047)
                                    {
                                        if (GlobalClass.Language == "zh")
                                        {
                                            MessageBox.Show("第" + (i + 1).ToString() + "行网关模拟量或寄存器使用区域地址超出范围（0000-2047）");
                                        }
                                        else
                                        {
                                            MessageBox.Show("Row " + (i + 1).ToString() + " Gateway analog or register address is out of range（0000-2047）");
                                        }
                                        can_save_end = false;
                                    }
                                    break;
                            }
                        // Leaves the row loop after a range failure, since the breaks above only
                        // ended the switch.
                        if (!can_save_end)
                            break;
                        // Compares row i with every earlier row j. Substring(4, 2) takes the area
                        // tag from the function text, e.g. "0x" from "01 (0x) Read Coils...", so
                        // only rows that touch the same data area are compared, whatever their
                        // function.
                        if (this.AddressView_grid.Rows[i].Cells[0].Value != null)
                            for (int j = 0; j < i; j++)							
                                {
                                // This first comparison takes the slave start address and count of
                                // both rows; the catch below reports values that do not convert to
                                // UInt32.
                                if (this.AddressView_grid.Rows[j].Cells[1].Value != null &
                                       this.AddressView_grid.Rows[j].Cells[2].Value != null & this.AddressView_grid.Rows[i].Cells[1].Value != null &
                                       this.AddressView_grid.Rows[i].Cells[2].Value != null)
                                {
                                    if (this.AddressView_grid.Rows[j].Cells[0].Value.ToString().Substring(4, 2) ==
                                        this.AddressView_grid.Rows[i].Cells[0].Value.ToString().Substring(4, 2))
                                    {
                                        try
                                        {
                                            check_address(Convert.ToUInt32(this.AddressView_grid.Rows[j].Cells[1].Value),
                                                        Convert.ToUInt32(this.AddressView_grid.Rows[j].Cells[2].Value),
                                                        Convert.ToUInt32(this.AddressView_grid.Rows[i].Cells[1].Value),
                                                        Convert.ToUInt32(this.AddressView_grid.Rows[i].Cells[2].Value));
                                        }
                                        catch (Exception)
                                        {
                                            if (GlobalClass.Language == "zh")
                                            {
                                                MessageBox.Show("第" + (i + 1).ToString() + "行的“从站数据起始地址”与“数据个数”请输入正确地址和数字");
                                            }
                                            else
                                            {
                                                MessageBox.Show("Please enter the correct number for the \"Slave register start address\" and the \"Number of data\" of rows " + (i + 1).ToString());
                                            }
                                            can_save_end = false;
                                            // Leaves the j loop; the can_save_end test at the end
                                            // of the row ends the i loop.
                                            break;
                                        }
                                    }
                                    // Gateway ranges of two same-area rows must not overlap.
                                    // Example: row j at 100 with count 10 covers 100-109; row i at
                                    // 105 with count 5 overlaps it, while row i at 110 does not.
                                    if (this.AddressView_grid.Rows[j].Cells[2].Value != null &
                                       this.AddressView_grid.Rows[j].Cells[3].Value != null & this.AddressView_grid.Rows[i].Cells[2].Value != null &
                                       this.AddressView_grid.Rows[i].Cells[3].Value != null)
                                    {
                                        if (this.AddressView_grid.Rows[j].Cells[0].Value.ToString().Substring(4, 2) ==
                                        this.AddressView_grid.Rows[i].Cells[0].Value.ToString().Substring(4, 2))
                                        {
                                            try
                                            {
                                                if (!check_address(Convert.ToUInt32(this.AddressView_grid.Rows[j].Cells[3].Value),
                                                            Convert.ToUInt32(this.AddressView_grid.Rows[j].Cells[2].Value),
                                                            Convert.ToUInt32(this.AddressView_grid.Rows[i].Cells[3].Value),
                                                            Convert.ToUInt32(this.AddressView_grid.Rows[i].Cells[2].Value)))
                                                {
                                                    if (GlobalClass.Language == "zh")
                                                    {
                                                        MessageBox.Show("检测到第" + (i + 1).ToString() + "行与" + (j +
                                                            1).ToString() + "行的 " + this.AddressView_grid.Rows[j].Cells[0].Value.ToString().Substring(4, 2) +
                                                            " 网关映射区地址设置重叠");
                                                    }
                                                    else
                                                    {
                                                        MessageBox.Show("Detection of no." + (i + 1).ToString() + " row and no." + (j +
                                                            1).ToString() + " row overlap in the \"" +
                                                            this.AddressView_grid.Rows[j].Cells[0].Value.ToString().Substring(4, 2) +
                                                            "\" in the mapping address of gateway");
                                                    }
                                                    can_save_end = false;
                                                    break;
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                if (GlobalClass.Language == "zh")
                                                {
                                                    MessageBox.Show("第" + (i + 1).ToString() + "行的“数据个数”与“网关映射区起始地址”请输入正确地址和数字");
                                                }
                                                else
                                                {
                                                    MessageBox.Show("Please enter the correct number for the \"Gateway register start address\" and the \"Number of data\" of rows " + (i + 1).ToString());
                                                }
                                                can_save_end = false; break;
                                            }
                                        }
                                    }
                                }
                            }
                        if (!can_save_end)
                            break;
                    }
                    // Compares row i's gateway range with the stored entries of the other slaves,
                    // on all ports.
                    if (this.AddressView_grid.Rows[i].Cells[2].Value != null & this.AddressView_grid.Rows[i].Cells[3].Value != null)
                    {
                        XElement oldelement;

                        oldelement = GlobalClass.config.Root;

                        var oldac =
                            oldelement.Elements("address").Elements("slaves");
                        // Leaves out this slave's stored element, found by its number at open or
                        // last save on this port; elements on other ports are all kept.
                        var oldac1 = from el in oldac
                                     where (string)el.Attribute("slavenum") != slaveaddreold | (string)el.Attribute("comport") != COMport_name
                                     select el;

                        foreach (var el in oldac1.Elements("sladdress"))
                        {
                            // Also skips elements carrying the name now in the box on this port.
                            if (el.Parent.Attribute("name").Value != name_textbox.Text.Trim() | el.Parent.Attribute("comport").Value != COMport_name)      //判断不是自己规定的名字的从站
                            {
                                // Areas are compared by choose_area label, which groups codes as
                                // the area tags do in the in-table check: Read_01, Write_05 and
                                // Write_15 share 0区, and Read_03, Write_06 and Write_16 share 4区.
                                FUNC_BACK_AREA = choose_area(el.Element("MODUFC").Value);
                                // A stored code that maps to the "错误" sentinel is never compared.
                                if (FUNC_BACK_AREA != "错误" & choose_area(this.AddressView_grid.Rows[i].Cells[0].Value.ToString().Substring(0, 2)) ==
                                    FUNC_BACK_AREA)                                         //判断功能码后的区域
                                {
                                    // Stored MGaddress and datanum are parsed with
                                    // Convert.ToUInt32, so zero-padded text such as "0005" reads
                                    // as 5.
                                    if (!check_address(Convert.ToUInt32(this.AddressView_grid.Rows[i].Cells[3].Value),
                                            Convert.ToUInt32(this.AddressView_grid.Rows[i].Cells[2].Value),
                                            Convert.ToUInt32(el.Element("MGaddress").Value),
                                            Convert.ToUInt32(el.Element("datanum").Value)))          //判断地址是否重复
                                    {
                                        if (GlobalClass.Language == "zh")
                                        {
                                            MessageBox.Show("检测到当前第" + (i + 1).ToString() + "行与串口" +
                                            el.Parent.Attribute("comport").Value + "下的从站" + el.Parent.Attribute("name").Value +
                                            "映射到网关" + FUNC_BACK_AREA + "的地址" + el.Element("MGaddress").Value + "有重叠");
                                        }
                                        else
                                        {
                                            MessageBox.Show("Detection The map address in \"" + FUNC_BACK_AREA + "\" of no." + (i +
                                            1).ToString() + " row and the slave " + el.Parent.Attribute("name").Value + " under the" +
                                            el.Parent.Attribute("comport").Value + " overlap at " + el.Element("MGaddress").Value);
                                        }
                                        can_save_end = false;
                                        // Leaves the scan of stored entries; the test after it
                                        // ends the row loop.
                                        break;
                                    }
                                }
                            }
                        }
                        if (!can_save_end)
                            break;
                    }
                }
                XElement oldelement1;
                oldelement1 = GlobalClass.config.Root;

                // Every stored address entry under the first address element, across all slaves
                // and ports.
                var all_entries =
                    from el in oldelement1.Element("address").Elements("slaves").Elements("sladdress")
                    select el;

                // The stored slave is found by the number it had when the form opened or was last
                // saved, together with the port, not by name. A rename typed into the name box
                // therefore still finds the old element. A slave not stored yet counts as an empty
                // element, so the limit applies to it too.
                var this_slave =
                    (from el in oldelement1.Element("address").Elements("slaves")
                    where (string)el.Attribute("slavenum") == slaveaddreold & (string)el.Attribute("comport") == COMport_name
                    select el).DefaultIfEmpty(new XElement("slaves")); //this_slave是匹配的地址 或者没有匹配的地址

                if (this_slave.Count() > 0)
                {
                    // Counting the children of this copy leaves the stored element untouched; an
                    // unstored slave contributes zero.
                    XElement el = new XElement(this_slave.First());

                    var this_slave_entries = from tt in el.Elements("sladdress") select tt;

                    // New total = all stored entries - this slave's stored entries + the grid's
                    // data rows. Example: 500 stored, 20 of them this slave's, and 30 rows in the
                    // grid (Rows.Count 31) give 510 and pass; 35 rows give 515 and are refused.
                    if (all_entries.Count() - this_slave_entries.Count() + AddressView_grid.Rows.Count - 1 > 512)
                    {
                        if (GlobalClass.Language == "zh")
                        {
                            MessageBox.Show("总命令条数将为" +
                                (all_entries.Count() - this_slave_entries.Count() + AddressView_grid.Rows.Count - 1).ToString()
                                + "条，超过512条，请修改");

                        }
                        else
                        {
                            MessageBox.Show("The total number of orders will be " +
                                (all_entries.Count() - this_slave_entries.Count() + AddressView_grid.Rows.Count - 1).ToString()
                                + ", more than 512, please modify!");

                        }
                        // No return follows, but this is the last check, so the refusal stands.
                        can_save_end = false;
                    }
                }
            }
        }
        /// <summary>
        /// Save handler. It validates with endcheck first. On success it writes this slave back
        /// into the shared config and then refreshes the slave's entry in slavename_group, or
        /// removes both when the table has no rows.
        /// </summary>
        private void OK_GridClose_btn_Click(object sender, EventArgs e)
        {
            // endcheck shows its own messages and leaves its verdict in can_save_end.
            endcheck();
            if (can_save_end)
            {
                // With data rows the slave is written back; an empty table instead removes it in
                // the else branch.
                if (this.AddressView_grid.Rows.Count > 1)
                {
                    // After a successful endcheck the number is already an integer in 1-247, so
                    // these checks find nothing to report; none of them stops the write below.
                    if (slave_num_textbox.Text == "")
                    {
                        if (GlobalClass.Language == "zh")
                        {
                            MessageBox.Show("请输入从站号");
                        }
                        else
                        {
                            MessageBox.Show("Please enter the number from the slave.");
                        }
                        slave_num_textbox.Focus();
                    }
                    else
                        try
                        {
                            if (!(Convert.ToInt32(slave_num_textbox.Text.Trim()) >= 1 & Convert.ToInt32(slave_num_textbox.Text.Trim()) <= 247))
                            {
                                if (GlobalClass.Language == "zh")
                                {
                                    MessageBox.Show("从站号范围只能在1-247");
                                }
                                else
                                {
                                    MessageBox.Show("Slave address can only be in the range of 1-247");
                                }
                                slave_num_textbox.Focus();
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                            slave_num_textbox.Focus();
                        }
                    // The stored element is located by the number it had at open or last save, not
                    // by the number now in the box, so a changed number still replaces the old
                    // element.
                    XElement oldelement;
                    oldelement = GlobalClass.config.Root;
                    var oldac1 =
                            oldelement.Elements("address").Elements("slaves");
                    var oldac2 = from el in oldac1
                                 where (string)el.Attribute("slavenum") == slaveaddreold & (string)el.Attribute("comport") == COMport_name
                                 select el;
                    // Existing slave: its element is removed and rebuilt from the grid, then
                    // appended at the end of the address element, so after a save it sits last
                    // among the slaves.
                    if (oldac2.Count() > 0) //先修改表
                    {
                        oldac2.First().Remove();
                        XElement ac1 = oldelement.Element("address");
                        // Name (trimmed) and number come from the boxes, so a rename or a new
                        // number takes effect in this element.
                        XElement newelement = new XElement("slaves",
                                new XAttribute("name", name_textbox.Text.Trim()),
                                new XAttribute("comport", COMport_name),
                                new XAttribute("slavenum", slave_num_textbox.Text));
                        // RowCount - 1 leaves out the new-row placeholder; rows are written in the
                        // grid's current row order, which Load restores.
                        for (int i = 0; i < this.AddressView_grid.RowCount - 1; i++)
                        {
                            // After endcheck cells 0-4 are filled, so every data row passes this
                            // test.
                            if (this.AddressView_grid.Rows[i].Cells[0].Value != null & this.AddressView_grid.Rows[i].Cells[1].Value != null &
                                this.AddressView_grid.Rows[i].Cells[2].Value != null & this.AddressView_grid.Rows[i].Cells[3].Value != null)
                            {
                                // Each entry gets all six children first, empty, and they are
                                // filled below; Load reads them by these names.
                                XElement newelement1 = new XElement("sladdress",
                                    new XElement("MODUFC"),
                                    new XElement("Modeladdress"),
                                    new XElement("datanum"),
                                    new XElement("MGaddress"),
                                    new XElement("timeout"),
                                    new XElement("datachangeout"));
                                // Only the two-digit code is stored, e.g. "03" from the
                                // holding-register item; Load turns it back into the item text
                                // with FUC_STRING.
                                newelement1.Element("MODUFC").Value = AddressView_grid.Rows[i].Cells[0].Value.ToString().Substring(0, 2);
                                // Each Convert.ToUInt32 only validates; on failure the assignments
                                // after it in this block are skipped and those children stay
                                // empty, while the entry is still added.
                                try
                                {
                                    Convert.ToUInt32(AddressView_grid.Rows[i].Cells[1].Value);
                                    // Stored zero-padded to four digits: "5" becomes "0005", while
                                    // "12345" stays as it is.
                                    newelement1.Element("Modeladdress").Value =
                                        AddressView_grid.Rows[i].Cells[1].Value.ToString().PadLeft(4, '0');
                                    Convert.ToUInt32(AddressView_grid.Rows[i].Cells[2].Value);
                                    newelement1.Element("datanum").Value = AddressView_grid.Rows[i].Cells[2].Value.ToString();
                                    Convert.ToUInt32(AddressView_grid.Rows[i].Cells[3].Value);
                                    newelement1.Element("MGaddress").Value =
                                        AddressView_grid.Rows[i].Cells[3].Value.ToString().PadLeft(4, '0');
                                }
                                catch (Exception)
                                {
                                    if (GlobalClass.Language == "zh")
                                    {
                                        MessageBox.Show("请不要填写负数或者非数字");
                                    }
                                    else
                                    {
                                        MessageBox.Show("Please do not fill in negative numbers or non numbers");
                                    }
                                }
                                try
                                {
                                    Convert.ToUInt32(AddressView_grid.Rows[i].Cells[4].Value);
                                    newelement1.Element("timeout").Value = AddressView_grid.Rows[i].Cells[4].Value.ToString();
                                }
                                catch (Exception ex)
                                {
                                    if (GlobalClass.Language == "zh")
                                    {
                                        MessageBox.Show(ex.Message + "\n请输入一个正确整数时间");
                                    }
                                    else
                                    {
                                        MessageBox.Show(ex.Message + "\nPlease enter a correct integer");
                                    }
                                }
                                // Stored from the checkbox's formatted value rather than its raw
                                // Value; Load passes the stored text back into the same column.
                                newelement1.Element("datachangeout").Value = AddressView_grid.Rows[i].Cells[5].FormattedValue.ToString();

                                newelement.Add(newelement1);
                            }
                            else
                            {
                                if (GlobalClass.Language == "zh")
                                {
                                    MessageBox.Show("请不要留空");
                                    break;
                                }
                                else
                                {
                                    MessageBox.Show("Please don't leave blank");
                                    break;
                                }
                            }
                        }
                        // The rebuilt element takes the place of the one removed above.
                        ac1.Add(newelement);
                    }
                    else
                    {
                        // New slave: appended in the same shape, but the cell values are stored as
                        // typed, without the zero padding of the rewrite branch.
                        XElement ac1 = oldelement.Element("address");
                        XElement newelement = new XElement("slaves",
                                new XAttribute("name", name_textbox.Text.Trim()),
                                new XAttribute("comport", COMport_name),
                                new XAttribute("slavenum", slave_num_textbox.Text));
                        for (int i = 0; i < this.AddressView_grid.RowCount - 1; i++)
                        {
                            if (this.AddressView_grid.Rows[i].Cells[0].Value != null & this.AddressView_grid.Rows[i].Cells[1].Value != null &
                                this.AddressView_grid.Rows[i].Cells[2].Value != null & this.AddressView_grid.Rows[i].Cells[3].Value != null)
                            {
                                XElement newelement1 = new XElement("sladdress",
                                    new XElement("MODUFC"),
                                    new XElement("Modeladdress"),
                                    new XElement("datanum"),
                                    new XElement("MGaddress"),
                                    new XElement("timeout"),
                                    new XElement("datachangeout"));
                                newelement1.Element("MODUFC").Value = AddressView_grid.Rows[i].Cells[0].Value.ToString().Substring(0, 2);
                                newelement1.Element("Modeladdress").Value = AddressView_grid.Rows[i].Cells[1].Value.ToString();
                                newelement1.Element("datanum").Value = AddressView_grid.Rows[i].Cells[2].Value.ToString();
                                newelement1.Element("MGaddress").Value = AddressView_grid.Rows[i].Cells[3].Value.ToString();
                                try
                                {
                                    newelement1.Element("timeout").Value = AddressView_grid.Rows[i].Cells[4].Value.ToString();
                                }
                                catch (Exception ex)
                                {
                                    if (GlobalClass.Language == "zh")
                                    {
                                        MessageBox.Show(ex.Message + "\n请输入一个正确整数");
                                    }
                                    else
                                    {
                                        MessageBox.Show(ex.Message + "\nPlease enter a correct integer");
                                    }
                                }
                                newelement1.Element("datachangeout").Value = AddressView_grid.Rows[i].Cells[5].FormattedValue.ToString();
                                newelement.Add(newelement1);
                            }
                            else
                            {
                                if (GlobalClass.Language == "zh")
                                {
                                    MessageBox.Show("请不要留空");
                                }
                                else
                                {
                                    MessageBox.Show("Please don't leave blank");
                                }
                                break;
                            }
                        }
                        ac1.Add(newelement);
                    }
                    // slaveaddreold takes the number just stored, so the next save looks for the
                    // element under that number.
                    slaveaddreold = slave_num_textbox.Text;
                }

                else
                {
                    // Empty table: the slave is dropped from the config and the registry, and
                    // Slavename is cleared.
                    if (GlobalClass.Language == "zh")
                    {
                        MessageBox.Show("因为从站内没有任何地址信息，因此该从站信息被清除\n" +
                            "配置文件内不会保存,也不会下载");
                    }
                    else
                    {
                        MessageBox.Show("Because the slave does not have any address information, so the slave information will be cleared ， " +
                            "configuration file will not be saved, will not be downloaded");
                    }
                    XElement oldelement;
                    oldelement = GlobalClass.config.Root;
                    var oldac1 =
                            oldelement.Elements("address").Elements("slaves");
                    // The slave to remove is found by the name in the box on this port.
                    var oldac2 = from el in oldac1
                                 where (string)el.Attribute("name") == name_textbox.Text.Trim() & (string)el.Attribute("comport") == COMport_name
                                 select el;
                    // Removes only the first element with this name on this port.
                    if (oldac2.Count() > 0)
                        oldac2.First().Remove();
                    // The registry entry is removed under the current Slavename, which may differ
                    // from the name in the box.
                    if (GlobalClass.slavename_group.Keys.Contains(COMport_name + GlobalClass.Slavename))
                        GlobalClass.slavename_group.Remove(COMport_name + GlobalClass.Slavename);
                    GlobalClass.Slavename = "";
                }
                // The stored table now matches the grid, so closing no longer prompts and the
                // title loses its star.
                have_change = false;
                if (GlobalClass.Language == "zh")
                {
                    this.Text = name_textbox.Text.Trim() + "从站地址映射表";
                }
                else
                {
                    this.Text = "Slave address mapping table of \"" + name_textbox.Text.Trim();
                }
            }
            else
            {
                // Refused save: nothing in the config or the registry has changed, and the form
                // stays open.
                if (GlobalClass.Language == "zh")
                {
                    MessageBox.Show("请先修正提示错误再保存");
                }
                else
                {
                    MessageBox.Show("Please correct the error and save again");
                }
                return;
            }
            // A slave removed for its empty table stays out of the registry, and its empty
            // Slavename tells the caller to remove its node.
            if (this.AddressView_grid.Rows.Count <= 1)
                return;
            if (GlobalClass.slavename_group.Keys.Contains(COMport_name + GlobalClass.Slavename))
                GlobalClass.slavename_group.Remove(COMport_name + GlobalClass.Slavename);
            // The registry key is port + slave name and the value is port + slave number. For
            // example, port "COM1", name "COM1_2#" and number "2" give key "COM1COM1_2#" and value
            // "COM12". The entry for the current Slavename is removed first so that a rename
            // replaces it. A refused save and a removed slave return before this step.
            GlobalClass.slavename_group.Add(COMport_name + name_textbox.Text.Trim(),
                COMport_name + slave_num_textbox.Text.Trim());
            // Slavename follows the saved name, so name_taken, slave_num_textbox_Leave and a
            // reload of the form treat it as this slave's own.
            GlobalClass.Slavename = name_textbox.Text.Trim();
        }

        /// <summary>
        /// Warns on leaving the number box when the number is outside 1-247 or already used by
        /// another slave on this port, and returns focus to the box; it never blocks a save, which
        /// endcheck checks again.
        /// </summary>
        private void slave_num_textbox_Leave(object sender, EventArgs e)
        {
            try
            {
                // Convert.ToInt32 throws on non-numeric text; the catch shows the exception text
                // unless the box is empty.
                if (Convert.ToInt32(slave_num_textbox.Text) >= 1 & Convert.ToInt32(slave_num_textbox.Text) <= 247)
                {
                    XElement oldelement;
                    oldelement = GlobalClass.config.Root;
                    var oldac1 =
                            oldelement.Elements("address").Elements("slaves");
                    var oldac2 = from el in oldac1
                                 where (string)el.Attribute("slavenum") == slave_num_textbox.Text
                                 & (string)el.Attribute("comport") == COMport_name
                                 select el;
                    // With no stored slave on this port using the number, the number is recorded
                    // in slaveaddre.
                    if (oldac2.Count() > 0)
                    {
                        // A match named as the slave being edited is its own number and is
                        // accepted silently; only another slave's number triggers the warning.
                        if (GlobalClass.Slavename != oldac2.First().Attribute("name").Value &
                            slave_num_textbox.Text.Trim() == oldac2.First().Attribute("slavenum").Value)
                        {

                            if (GlobalClass.Language == "zh")
                            {
                                MessageBox.Show("从站站号与" + oldac2.First().Attribute("comport").Value + "下的“" +
                                    oldac2.First().Attribute("name").Value + "”站号相同，请更改");
                            }
                            else
                            {
                                MessageBox.Show("The slave address already exists");
                            }
                            // Calling Focus() from a Leave handler pulls the caret back into the
                            // box.
                            slave_num_textbox.Focus();
                        }
                    }
                    else
                        slaveaddre = slave_num_textbox.Text;
                }
                else
                {
                    if (GlobalClass.Language == "zh")
                    {
                        MessageBox.Show("从站地址范围只能为1-247");
                    }
                    else
                    {
                        MessageBox.Show("Slave address range can only be 1-247");
                    }
                    slave_num_textbox.Focus();
                }
            }
            catch (Exception ex)
            {
                // An empty box is left for endcheck, which reports it on save.
                if (slave_num_textbox.Text != "")
                    MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// The grid raises this when the user enters the new-row placeholder; each new row starts
        /// with a timeout of 500 and the other cells empty. Cells["TimeOut"] is looked up by column
        /// Name, not header text.
        /// </summary>
        private void AddressView_grid_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
        {
            e.Row.Cells["TimeOut"].Value = 500;
        }

        /// <summary>
        /// Deletes the selected rows, skipping the new-row placeholder, which the grid does not let
        /// be removed.
        /// </summary>
        private void DelSelectRow_grid_rmt_Click(object sender, EventArgs e)
        {
            if (this.AddressView_grid.Rows.Count > 1)
            {
                // Counting down keeps i - 1 a valid index while each removal shrinks SelectedRows
                // by one; a skipped placeholder leaves the count unchanged. Each removal raises
                // RowsRemoved, which marks the table changed.
                for (int i = this.AddressView_grid.SelectedRows.Count; i > 0; i--)
                {
                    if (this.AddressView_grid.SelectedRows[i - 1].Index != this.AddressView_grid.Rows.Count - 1)
                    {
                        this.AddressView_grid.Rows.RemoveAt(this.AddressView_grid.SelectedRows[i - 1].Index);
                    }

                }
            }
        }

        /// <summary>
        /// Returns false when the ranges [a_address, a_address + a_num) and [b_address, b_address +
        /// b_num) overlap and true when they are apart, testing the end of the lower-starting range
        /// against the other start. Example: 100 with 10 and 110 with 5 gives 110 &gt; 110 false,
        /// so true; 100 with 10 and 105 with 5 gives 110 &gt; 105, so false. Equal starts take the
        /// else branch and overlap whenever b_num is at least 1.
        /// </summary>
        private bool check_address(UInt32 a_address, UInt32 a_num, UInt32 b_address, UInt32 b_num)
        {
            if (a_address < b_address)
                if (a_address + a_num > b_address)
                    return false;
                else
                    return true;
            else
                if (b_address + b_num > a_address)
                return false;
            else
                return true;

        }

        private int test_space()
        {
            return 0;
        }

        /// <summary>
        /// Runs after each finished cell edit: marks the table changed, applies the per-function
        /// cell locks, and warns about out-of-range, overlapping or malformed values. No warning
        /// undoes the edit; endcheck repeats the decisive checks on save.
        /// </summary>
        private void AddressView_grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            have_change = true;
            if (GlobalClass.Language == "zh")
            {
                this.Text = name_textbox.Text.Trim() + "从站地址映射表*";
            }
            else
            {
                this.Text = "Slave address mapping table of \"" + name_textbox.Text.Trim() + "\"*";
            }
            FUNC_BACK_AREA = "";
            if (AddressView_grid.Rows[e.RowIndex].Cells[0].Value != null)
            {
                // A single write, 05 or 06, always has count 1: the value is forced and the cell
                // locked, while any other function unlocks it.
                switch (this.AddressView_grid.Rows[e.RowIndex].Cells[0].Value.ToString())
                {
                    case "05 (0x) Write Single Coil(写单个线圈)":
                    case "06 (4x) Write Single Register(写单个寄存器)":
                        AddressView_grid.Rows[e.RowIndex].Cells[2].Style.BackColor = Color.Gray;
                        // Setting Value here overwrites whatever count was entered before the
                        // function was changed.
                        AddressView_grid.Rows[e.RowIndex].Cells[2].Value = 1;
                        AddressView_grid.Rows[e.RowIndex].Cells[2].ReadOnly = true;
                        break;
                    default:
                        AddressView_grid.Rows[e.RowIndex].Cells[2].Style.BackColor = Color.White;
                        AddressView_grid.Rows[e.RowIndex].Cells[2].ReadOnly = false;
                        break;
                }
            }
                try
                {
                    // Convert.ToUInt16 of a null cell gives 0, so an empty cell raises no warning
                    // here; text like "abc" or a value above 65535 shows the exception message.
                    Convert.ToUInt16(AddressView_grid.Rows[e.RowIndex].Cells[1].Value);
                }
                catch (Exception ex)
                {
                    if (GlobalClass.Language == "zh")
                    {
                        MessageBox.Show("从站数据起始地址" + ex.Message);
                    }
                    else
                    {
                        MessageBox.Show("Slave register start address " + ex.Message);
                    }
                }
                try
                {
                    // The timeout must likewise fit 0-65535.
                    Convert.ToUInt16(AddressView_grid.Rows[e.RowIndex].Cells[4].Value);
                }
                catch (Exception ex)
                {
                    if (GlobalClass.Language == "zh")
                    {
                        MessageBox.Show("响应超时时间" + ex.Message);
                    }
                    else
                    {
                        MessageBox.Show("Slave response timeout " + ex.Message);
                    }
                }
                // Count limits per function are 1-2000 for the coil and discrete-input functions
                // and 1-125 for the register reads and the multiple-register write.
                try
                {
                    // The count must be a UInt16 first; a failure shows the catch message and
                    // skips the range switch.
                    Convert.ToUInt16(AddressView_grid.Rows[e.RowIndex].Cells[2].Value);
                    // As in endcheck, each case unlocks the count cell; 05 and 06 have no case,
                    // their count being locked at 1 above.
                    if (AddressView_grid.Rows[e.RowIndex].Cells[2].Value != null & AddressView_grid.Rows[e.RowIndex].Cells[0].Value != null)
                        switch (this.AddressView_grid.Rows[e.RowIndex].Cells[0].Value.ToString())
                        {
                            case "01 (0x) Read Coils(读线圈)":
                                AddressView_grid.Rows[e.RowIndex].Cells[2].ReadOnly = false;
                                if (Convert.ToUInt32(this.AddressView_grid.Rows[e.RowIndex].Cells[2].Value) > 2000 |
                                    Convert.ToUInt32(this.AddressView_grid.Rows[e.RowIndex].Cells[2].Value) < 1)
                                {
                                    if (GlobalClass.Language == "zh")
                                    {
                                        MessageBox.Show("该功能码对应的数据个数范围为1-2000");
                                    }
                                    else
                                    {
                                        MessageBox.Show("The \"number of data\" range is 1-2000");
                                    }
                                }
                                break;
                            case "02 (1x) Read Discrete Inputs(读离散量输入)":
                                AddressView_grid.Rows[e.RowIndex].Cells[2].ReadOnly = false;
                                if (Convert.ToUInt32(this.AddressView_grid.Rows[e.RowIndex].Cells[2].Value) > 2000 |
                                    Convert.ToUInt32(this.AddressView_grid.Rows[e.RowIndex].Cells[2].Value) < 1)
                                {
                                    if (GlobalClass.Language == "zh")
                                    {
                                        MessageBox.Show("该功能码对应的数据个数范围为1-2000");
                                    }
                                    else
                                    {
                                        MessageBox.Show("The \"number of data\" range is 1-2000");
                                    }
                                }
                                break;
                            case "03 (4x) Read Holding Registers(读保持寄存器)":
                                AddressView_grid.Rows[e.RowIndex].Cells[2].ReadOnly = false;
                                if (Convert.ToUInt32(this.AddressView_grid.Rows[e.RowIndex].Cells[2].Value) > 125 |
                                    Convert.ToUInt32(this.AddressView_grid.Rows[e.RowIndex].Cells[2].Value) < 1)
                                {
                                    if (GlobalClass.Language == "zh")
                                    {
                                        MessageBox.Show("该功能码对应的数据个数范围为1-125");
                                    }
                                    else
                                    {
                                        MessageBox.Show("The \"number of data\" range is 1-125");
                                    }
                                }
                                break;
                            case "04 (3x) Read Input Registers(读输入寄存器)":
                                AddressView_grid.Rows[e.RowIndex].Cells[2].ReadOnly = false;
                                if (Convert.ToUInt32(this.AddressView_grid.Rows[e.RowIndex].Cells[2].Value) > 125 |
                                    Convert.ToUInt32(this.AddressView_grid.Rows[e.RowIndex].Cells[2].Value) < 1)
                                {
                                    if (GlobalClass.Language == "zh")
                                    {
                                        MessageBox.Show("该功能码对应的数据个数范围为1-125");
                                    }
                                    else
                                    {
                                        MessageBox.Show("The \"number of data\" range is 1-125");
                                    }
                                }
                                break;
                            case "15 (0x) Write Multiple Coil(写多个线圈)":
                                AddressView_grid.Rows[e.RowIndex].Cells[2].ReadOnly = false;
                                if (Convert.ToUInt32(this.AddressView_grid.Rows[e.RowIndex].Cells[2].Value) > 2000 |
                                    Convert.ToUInt32(this.AddressView_grid.Rows[e.RowIndex].Cells[2].Value) < 1)
                                {
                                    if (GlobalClass.Language == "zh")
                                    {
                                        MessageBox.Show("该功能码对应的数据个数范围为1-2000");
                                    }
                                    else
                                    {
                                        MessageBox.Show("The \"number of data\" range is 1-2000");
                                    }
                                }
                                break;
                            case "16 (4x) Write Multiple Register(写多个寄存器)":
                                AddressView_grid.Rows[e.RowIndex].Cells[2].ReadOnly = false;
                                if (Convert.ToUInt32(this.AddressView_grid.Rows[e.RowIndex].Cells[2].Value) > 125 |
                                    Convert.ToUInt32(this.AddressView_grid.Rows[e.RowIndex].Cells[2].Value) < 1)
                                {
                                    if (GlobalClass.Language == "zh")
                                    {
                                        MessageBox.Show("该功能码对应的数据个数范围为1-125");
                                    }
                                    else
                                    {
                                        MessageBox.Show("The \"number of data\" range is 1-125");
                                    }
                                }
                                break;                        
                        }
                }
                catch (Exception ex)
                { 
                    if (GlobalClass.Language == "zh")
                    {
                        MessageBox.Show("数据个数" + ex.Message);
                    }
                    else
                    {
                        MessageBox.Show("The number of data " + ex.Message);
                    }
                 }
            // Reads 01-04 get the data-change checkbox forced unchecked and locked; write
            // functions unlock it and keep its state.
            if (this.AddressView_grid.Rows[e.RowIndex].Cells[0].Value != null)
            {
                switch (this.AddressView_grid.Rows[e.RowIndex].Cells[0].Value.ToString())
                {
                    case "01 (0x) Read Coils(读线圈)":
                    case "02 (1x) Read Discrete Inputs(读离散量输入)":
                    case "03 (4x) Read Holding Registers(读保持寄存器)":
                    case "04 (3x) Read Input Registers(读输入寄存器)":
                        AddressView_grid.Rows[e.RowIndex].Cells[5].Value = false;
                        AddressView_grid.Rows[e.RowIndex].Cells[5].ReadOnly = true;
                        AddressView_grid.Rows[e.RowIndex].Cells[5].Style.BackColor = Color.Gray;
                        break;
                    default:
                        AddressView_grid.Rows[e.RowIndex].Cells[5].ReadOnly = false;
                        AddressView_grid.Rows[e.RowIndex].Cells[5].Style.BackColor = Color.White;
                        break;
                }
            }
            // Same gateway end-address rule as in endcheck, with the 8191 and 2047 limits, but
            // here it only warns; a non-numeric count, gateway address or function prefix throws
            // into the catch below.
            if (AddressView_grid.Rows[e.RowIndex].Cells[0].Value != null)
                try
                {
                    if (AddressView_grid.Rows[e.RowIndex].Cells[3].Value != null && AddressView_grid.Rows[e.RowIndex].Cells[2].Value != null)
                        switch (Convert.ToUInt16(AddressView_grid.Rows[e.RowIndex].Cells[0].Value.ToString().Substring(0, 2)))
                        {
                            case (int)(FUNC_NUM.Read_01):
                                if (Convert.ToUInt32(AddressView_grid.Rows[e.RowIndex].Cells[2].Value) +
                                     Convert.ToUInt32(AddressView_grid.Rows[e.RowIndex].Cells[3].Value) - 1 > 8191)
                                {
                                    if (GlobalClass.Language == "zh")
                                    {
                                        MessageBox.Show("网关离散变量或线圈使用区域地址超出范围（0000-8191）");
                                    }
                                    else
                                    {
                                        MessageBox.Show("The address of the discrete inputs or the coils of the gateway is out of range（0000-8191）");
                                    }
                                    can_save = false;
                                }
                                else
                                    can_save = true;
                                break;
                            case (int)(FUNC_NUM.Read_02):
                                if (Convert.ToUInt32(AddressView_grid.Rows[e.RowIndex].Cells[2].Value) +
                                     Convert.ToUInt32(AddressView_grid.Rows[e.RowIndex].Cells[3].Value) - 1 > 8191)
                                {
                                    if (GlobalClass.Language == "zh")
                                    {
                                        MessageBox.Show("网关离散变量或线圈使用区域地址超出范围（0000-8191）");
                                    }
                                    else
                                    {
                                        MessageBox.Show("The address of the discrete inputs or the coils of the gateway is out of range（0000-8191）");
                                    }
                                    can_save = false;
                                }
                                else
                                    can_save = true;
                                break;
                            case (int)(FUNC_NUM.Read_03):
                                if (Convert.ToUInt32(AddressView_grid.Rows[e.RowIndex].Cells[2].Value) +
                                     Convert.ToUInt32(AddressView_grid.Rows[e.RowIndex].Cells[3].Value) - 1 > 2047)
                                {
                                    if (GlobalClass.Language == "zh")
                                    {
                                        MessageBox.Show("网关离散变量或线圈使用区域地址超出范围（0000-2047）");
                                    }
                                    else
                                    {
                                        MessageBox.Show("The address of the discrete inputs or the coils of the gateway is out of range（0000-2047）");
                                    }
                                    can_save = false;
                                }
                                else
                                    can_save = true;
                                break;
                            case (int)(FUNC_NUM.Read_04):
                                if (Convert.ToUInt32(AddressView_grid.Rows[e.RowIndex].Cells[2].Value) +
                                     Convert.ToUInt32(AddressView_grid.Rows[e.RowIndex].Cells[3].Value) - 1 > 2047)
                                {
                                    if (GlobalClass.Language == "zh")
                                    {
                                        MessageBox.Show("网关离散变量或线圈使用区域地址超出范围（0000-2047）");
                                    }
                                    else
                                    {
                                        MessageBox.Show("The address of the discrete inputs or the coils of the gateway is out of range（0000-2047）");
                                    }
                                    can_save = false;
                                }
                                else
                                    can_save = true;
                                break;
                            case (int)(FUNC_NUM.Write_05):
                                if (Convert.ToUInt32(AddressView_grid.Rows[e.RowIndex].Cells[2].Value) +
                                     Convert.ToUInt32(AddressView_grid.Rows[e.RowIndex].Cells[3].Value) - 1 > 8191)
                                {
                                    if (GlobalClass.Language == "zh")
                                    {
                                        MessageBox.Show("网关离散变量或线圈使用区域地址超出范围（0000-8191）");
                                    }
                                    else
                                    {
                                        MessageBox.Show("The address of the discrete inputs or the coils of the gateway is out of range（0000-8191）");
                                    }
                                    can_save = false;
                                }
                                else
                                    can_save = true;
                                break;
                            case (int)(FUNC_NUM.Write_06):
                                if (Convert.ToUInt32(AddressView_grid.Rows[e.RowIndex].Cells[2].Value) +
                                     Convert.ToUInt32(AddressView_grid.Rows[e.RowIndex].Cells[3].Value) - 1 > 2047)
                                {
                                    if (GlobalClass.Language == "zh")
                                    {
                                        MessageBox.Show("网关离散变量或线圈使用区域地址超出范围（0000-2047）");
                                    }
                                    else
                                    {
                                        MessageBox.Show("The address of the discrete inputs or the coils of the gateway is out of range（0000-2047）");
                                    }
                                    can_save = false;
                                }
                                else
                                    can_save = true;
                                break;
                            case (int)(FUNC_NUM.Write_15):
                                if (Convert.ToUInt32(AddressView_grid.Rows[e.RowIndex].Cells[2].Value) +
                                     Convert.ToUInt32(AddressView_grid.Rows[e.RowIndex].Cells[3].Value) - 1 > 8191)
                                {
                                    if (GlobalClass.Language == "zh")
                                    {
                                        MessageBox.Show("网关离散变量或线圈使用区域地址超出范围（0000-8191）");
                                    }
                                    else
                                    {
                                        MessageBox.Show("The address of the discrete inputs or the coils of the gateway is out of range（0000-8191）");
                                    }
                                    can_save = false;
                                }
                                else
                                    can_save = true;
                                break;
                            case (int)(FUNC_NUM.Write_16):
                                if (Convert.ToUInt32(AddressView_grid.Rows[e.RowIndex].Cells[2].Value) +
                                     Convert.ToUInt32(AddressView_grid.Rows[e.RowIndex].Cells[3].Value) - 1 > 2047)
                                {
                                    if (GlobalClass.Language == "zh")
                                    {
                                        MessageBox.Show("网关离散变量或线圈使用区域地址超出范围（0000-2047）");
                                    }
                                    else
                                    {
                                        MessageBox.Show("The address of the discrete inputs or the coils of the gateway is out of range（0000-2047）");
                                    }
                                    can_save = false;
                                }
                                else
                                    can_save = true;
                                break;
                        }
                }
                catch (Exception ex)
                {
                    if (GlobalClass.Language == "zh")
                    {
                        MessageBox.Show("网关地址" + ex.Message);
                    }
                    else
                    {
                        MessageBox.Show("Slave address" + ex.Message);
                    }
                }
            // Compares the edited row with every other row of the same area tag, before and after
            // it, not only earlier rows as endcheck does; the placeholder row is skipped because
            // its function cell is null.
            if (this.AddressView_grid.Rows[e.RowIndex].Cells[0].Value != null)
                for (int i = 0; i < this.AddressView_grid.RowCount; i++)
                    if (e.RowIndex != i)
                        if (this.AddressView_grid.Rows[i].Cells[0].Value != null)
                        {
                            if (AddressView_grid.Rows[e.RowIndex].Cells[1].Value != null &
                                   AddressView_grid.Rows[e.RowIndex].Cells[2].Value != null & this.AddressView_grid.Rows[i].Cells[1].Value != null &
                                   this.AddressView_grid.Rows[i].Cells[2].Value != null)
                            {
                                if (this.AddressView_grid.Rows[e.RowIndex].Cells[0].Value.ToString().Substring(4, 2) ==
                                    this.AddressView_grid.Rows[i].Cells[0].Value.ToString().Substring(4, 2))
                                {
                                    try
                                    {
                                        // Slave start ranges of same-area rows go through
                                        // check_address; values that fail UInt32 conversion show
                                        // the catch message.
                                        check_address(Convert.ToUInt32(AddressView_grid.Rows[e.RowIndex].Cells[1].Value),
                                                    Convert.ToUInt32(AddressView_grid.Rows[e.RowIndex].Cells[2].Value),
                                                    Convert.ToUInt32(this.AddressView_grid.Rows[i].Cells[1].Value),
                                                    Convert.ToUInt32(this.AddressView_grid.Rows[i].Cells[2].Value));
                                    }
                                    catch (Exception)
                                    {
                                        if (GlobalClass.Language == "zh")
                                        {
                                            MessageBox.Show("请输入正确地址和数字");
                                        }
                                        else
                                        {
                                            MessageBox.Show("Please enter the correct address and number");
                                        }
                                    }
                                }
                            }
                                // Gateway ranges of the two rows are compared with check_address;
                                // an overlap names both rows and the area tag.
                                if (AddressView_grid.Rows[e.RowIndex].Cells[2].Value != null &
                                AddressView_grid.Rows[e.RowIndex].Cells[3].Value != null & this.AddressView_grid.Rows[i].Cells[2].Value != null &
                                this.AddressView_grid.Rows[i].Cells[3].Value != null)
                                {
                                    if (this.AddressView_grid.Rows[e.RowIndex].Cells[0].Value.ToString().Substring(4, 2) ==
                                    this.AddressView_grid.Rows[i].Cells[0].Value.ToString().Substring(4, 2))
                                    {
                                        try
                                        {
                                            if (!check_address(Convert.ToUInt32(AddressView_grid.Rows[e.RowIndex].Cells[3].Value),
                                                        Convert.ToUInt32(AddressView_grid.Rows[e.RowIndex].Cells[2].Value),
                                                        Convert.ToUInt32(this.AddressView_grid.Rows[i].Cells[3].Value),
                                                        Convert.ToUInt32(this.AddressView_grid.Rows[i].Cells[2].Value)))
                                            {
                                                if (GlobalClass.Language == "zh")
                                                {
                                                    MessageBox.Show("检测到第" + (i + 1).ToString() + "行与" + (e.RowIndex + 1).ToString() + "行的 " +
                                                        AddressView_grid.Rows[e.RowIndex].Cells[0].Value.ToString().Substring(4, 2) +
                                                        " 网关映射区起始地址设置重叠");
                                                }
                                                else
                                                {
                                                    MessageBox.Show("Detection of no." + (i + 1).ToString() + " row and no." + (e.RowIndex +
                                                        1).ToString() + " row overlap in the \"" +
                                                        AddressView_grid.Rows[e.RowIndex].Cells[0].Value.ToString().Substring(4, 2) +
                                                        "\" in the mapping address of gateway");
                                                }
                                                can_save_2 = false;
                                            }
                                            else
                                                can_save_2 = true;
                                        }
                                        catch (Exception ex)
                                        {
                                            MessageBox.Show(ex.Message);
                                        }
                                    }
                                }
                        }
            // Compares the edited row with the stored entries of the other slaves on all ports,
            // once the row has a function and its count and gateway address are numbers (one that
            // is not was reported above).
            UInt32 number;
            if (AddressView_grid.Rows[e.RowIndex].Cells[2].Value != null && AddressView_grid.Rows[e.RowIndex].Cells[3].Value != null &&
                AddressView_grid.Rows[e.RowIndex].Cells[0].Value != null && UInt32.TryParse(AddressView_grid.Rows[e.RowIndex].Cells[2].Value.ToString(), out number) &&
                UInt32.TryParse(AddressView_grid.Rows[e.RowIndex].Cells[3].Value.ToString(), out number))
            {
                // Unlike endcheck, only elements with the box's name on this port are left out;
                // every other stored entry on every port is compared.
                foreach (var el in GlobalClass.config.Root.Elements("address").Elements("slaves").Elements("sladdress"))
                {
                    if (el.Parent.Attribute("name").Value != name_textbox.Text.Trim() | el.Parent.Attribute("comport").Value != COMport_name)      //判断不是自己规定的名字的从站
                    {
                        // The stored entry's code is mapped with choose_area and compared with the
                        // edited row's area; a stored code that Convert.ToInt32 cannot parse
                        // throws, and nothing in this handler catches it.
                        FUNC_BACK_AREA = choose_area(el.Element("MODUFC").Value);
                        if (FUNC_BACK_AREA != "错误" & choose_area(AddressView_grid.Rows[e.RowIndex].Cells[0].Value.ToString().Substring(0, 2)) ==
                            FUNC_BACK_AREA)                                        //判断功能码后的区域
                        {
                            // Example: the edited row maps gateway 200 with count 20 (200-219) and
                            // a stored entry in the same area maps 210 with count 5; 200 + 20 >
                            // 210, so the message names that slave, its port and 210.
                            if (!check_address(Convert.ToUInt32(AddressView_grid.Rows[e.RowIndex].Cells[3].Value),
                                    Convert.ToUInt32(AddressView_grid.Rows[e.RowIndex].Cells[2].Value),
                                    Convert.ToUInt32(el.Element("MGaddress").Value),
                                    Convert.ToUInt32(el.Element("datanum").Value)))          //判断地址是否重复
                            {
                                if (GlobalClass.Language == "zh")
                                {
                                    MessageBox.Show("检测到当前第" + (e.RowIndex + 1).ToString() + "行与串口" +
                                    el.Parent.Attribute("comport").Value + "下的从站" + el.Parent.Attribute("name").Value +
                                    "映射到网关" + FUNC_BACK_AREA + "的地址" + el.Element("MGaddress").Value + "有重叠");

                                }
                                else
                                {

                                    MessageBox.Show("Detection The map address in \"" + FUNC_BACK_AREA + "\" of no." + (e.RowIndex +
                                            1).ToString() + " row and the slave " + el.Parent.Attribute("name").Value + " under the" +
                                            el.Parent.Attribute("comport").Value + " overlap at " + el.Element("MGaddress").Value);
                                }

                                can_save = false;
                            }
                            else
                                can_save = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps a two-digit function code to its gateway area label: Read_01, Write_05 and Write_15
        /// give 0区, Read_02 gives 1区, Read_04 gives 3区, and Read_03, Write_06 and Write_16 give 4区.
        /// A number matching no case gives the "错误" sentinel, while text Convert.ToInt32 cannot
        /// parse throws instead. Both cross-slave overlap checks rely on codes of one area sharing
        /// a label.
        /// </summary>
        private string choose_area(string code)
        {
            switch (Convert.ToInt32(code))
            {
                case (int)(FUNC_NUM.Read_01):
                    return "0区";
                case (int)(FUNC_NUM.Read_02):
                    return "1区";
                case (int)(FUNC_NUM.Read_03):
                    return "4区";
                case (int)(FUNC_NUM.Read_04):
                    return "3区";
                case (int)(FUNC_NUM.Write_05):
                    return "0区";
                case (int)(FUNC_NUM.Write_06):
                    return "4区";
                case (int)(FUNC_NUM.Write_15):
                    return "0区";
                case (int)(FUNC_NUM.Write_16):
                    return "4区";
            }
            return "错误";
        }

        /// <summary>
        /// Marks the table changed and stars the title. It also fires for Rows.Add in Load, which
        /// is why Load clears have_change afterwards.
        /// </summary>
        private void AddressView_grid_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            have_change = true;
            if (GlobalClass.Language == "zh")
            {
                this.Text = name_textbox.Text.Trim() + "从站地址映射表*";
            }
            else
            {
                this.Text = "Slave address mapping table of \"" + name_textbox.Text.Trim() + "\"*";
            }
        }

        /// <summary>
        /// Runs the name check when focus leaves the name box; a taken name moves focus to the
        /// number box after name_taken's warning.
        /// </summary>
        private void name_textbox_Leave(object sender, EventArgs e)
        {
            if (name_taken())
                slave_num_textbox.Focus();
        }

        /// <summary>
        /// True, after the warning, when another slave of this port already has the name in the box.
        /// </summary>
        private bool name_taken()
        {
            // The registry key is port + name, e.g. "COM1" + "Pump" gives "COM1Pump". A name equal
            // to GlobalClass.Slavename is this slave's own entry and passes; the test uses the
            // trimmed box text.
            if (name_textbox.Text.Trim() != GlobalClass.Slavename &
                GlobalClass.slavename_group.Keys.Contains(COMport_name + name_textbox.Text.Trim()))
            {
                if (GlobalClass.Language == "zh")
                {
                    MessageBox.Show("该从站名已存在，请重命名！");
                }
                else
                {
                    MessageBox.Show("The slave name already exists. Please rename!");
                }
                return true;
            }
            return false;
        }

        private void AddressView_grid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Deleting rows, through the context menu or the grid itself, marks the table changed and
        /// stars the title.
        /// </summary>
        private void AddressView_grid_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            have_change = true;
            if (GlobalClass.Language == "zh")
            {
                this.Text = name_textbox.Text.Trim() + "从站地址映射表*";
            }
            else
            {
                this.Text = "Slave address mapping table of \"" + name_textbox.Text.Trim() + "\"*";
            }
        }

        private void GridView_RightMenu_Opening(object sender, CancelEventArgs e)
        {

        }

        private void AddressView_grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
        }
    }
}
