namespace RalvoDor.IOT.UI
{
    using IDevicePart.Tools;
    using ProtocolReaderLib.Model;
    using Sys;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Reflection;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using System.Xml.Linq;

    /// <summary>
    /// Per-dialog state lives in the fields below. The socket, local address, chosen card text and
    /// XML document are static members of GlobalClass, so they are shared with the rest of the
    /// program and keep their values after this form closes.
    /// </summary>
    public class Scan : Form
    {
        /// <summary>
        /// Every read of the grid uses column indexes: 0 device type, 1 hardware version, 2
        /// software version, 3 MAC, 4 IP, 5 subnet, 6 gateway, 7 main DNS, 8 backup DNS, 9 DHCP
        /// flag. Dragging columns only changes their display order, so these indexes stay valid.
        /// Changing the order in InitializeComponent would shift every Cells[n] read.
        /// </summary>
        private DataGridViewTextBoxColumn DeviceType;
        private DataGridViewTextBoxColumn DNSBackupIP;
        private DataGridViewTextBoxColumn DNSMainIP;
        /// <summary>
        /// A check box column whose true and false values are the strings "1" and "0". Scanned and
        /// imported rows store one of these strings, and it is written out again unchanged.
        /// </summary>
        private DataGridViewCheckBoxColumn DHCPEnable;
        /// <summary>
        /// AllowUserToAddRows is false, so rows come only from a scan or an import. Edits typed
        /// into the cells exist only here until UpdateXml copies them into the XML document.
        /// </summary>
        private DataGridView DataGridView_SCAN;
        /// <summary>
        /// This starts true so that rows imported before any scan can be configured or lit. A scan,
        /// a configure or a light sets it false until it ends, as they share GlobalClass.UDPclient.
        /// </summary>
        private bool FinishScan = true;
        private DataGridViewTextBoxColumn GateWayIP;
        private DataGridViewTextBoxColumn HardwareVersion;
        private DataGridViewTextBoxColumn IP;
        private DataGridViewTextBoxColumn MAC;
        /// <summary>
        /// Receives the selected row's network fields through WriteUI when OK or a double click
        /// closes the dialog.
        /// </summary>
        private MainForm _mainForm;
        private IContainer components;
        /// <summary>
        /// This menu is attached to each row as the row is added, not to the grid, so a right click
        /// on empty grid space opens no menu.
        /// </summary>
        private ContextMenuStrip contextMenuStrip_Click;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        /// <summary>
        /// The list is rebuilt on every click. The text after the last space of the selected item
        /// becomes GlobalClass.LocalIP.
        /// </summary>
        private ComboBox comboBox_Portname;
        private DataGridViewTextBoxColumn SoftwareVersion;
        private DataGridViewTextBoxColumn SubNet;
        private ToolStripMenuItem ToolStripMenuItem_ConfigInfo;
        private ToolStripMenuItem ToolStripMenuItem_Light;
        private Button button_Export;
        private Button button_Import;
        private Button button_Ok;
        private Button button_Scan;
        private Label label1;
        private OpenFileDialog openConFigXml;
        private SaveFileDialog saveConFigXml;
        private StatusStrip statusStrip_Statu;
        /// <summary>
        /// This is the only status label that ShowMessage writes.
        /// </summary>
        private ToolStripStatusLabel toolStripStatusLabel_MSG;
        private ToolStripStatusLabel toolStripStatusLabel_Statu;

        /// <summary>
        /// Keeps the calling MainForm so that a chosen row can be written back to it.
        /// </summary>
        public Scan(MainForm mainForm)
        {
            this.InitializeComponent();
            this._mainForm = mainForm;
        }

        private void button_Export_Click(object sender, EventArgs e)
        {
            // Every message here is picked by GlobalClass.Language: "zh" selects the Chinese text,
            // and any other value selects the English text.
            if (GlobalClass.Language == "zh")
            {
                this.ShowMessage("导出", null);
            }
            else
            {
                this.ShowMessage("Export", null);
            }
            if (this.saveConFigXml.ShowDialog() == DialogResult.OK)
            {
                // The document may still hold an older import or the bare template, while the grid
                // may hold edits. UpdateXml must run before Save so the file matches what is on
                // screen.
                this.UpdateXml();
                GlobalClass.IOTGetwayconfig.Save(this.saveConFigXml.FileName);
                if (GlobalClass.Language == "zh")
                {
                    this.ShowMessage("导出完成", null);
                }
                else
                {
                    this.ShowMessage("Export success ", null);
                }
            }
            else
            {
                // ShowMessage skips a null argument, so a single space is passed to blank the
                // status label after a cancel.
                this.ShowMessage(" ", null);
            }
        }

        /// <summary>
        /// Resets GlobalClass.IOTGetwayconfig to the embedded template, then appends one device
        /// element per grid row in row order. An empty grid exports the template with no devices.
        /// Each row must hold a value in all ten cells, because every cell is turned into a string.
        /// </summary>
        public void UpdateXml()
        {
            this.ClearXML_SCAN();
            for (int i = 0; i < this.DataGridView_SCAN.Rows.Count; i++)
            {
                this.xmlAddOne(this.DataGridView_SCAN.Rows[i].Cells[0].Value.ToString(), this.DataGridView_SCAN.Rows[i].Cells[1].Value.ToString(), this.DataGridView_SCAN.Rows[i].Cells[2].Value.ToString(), this.DataGridView_SCAN.Rows[i].Cells[3].Value.ToString(), this.DataGridView_SCAN.Rows[i].Cells[4].Value.ToString(), this.DataGridView_SCAN.Rows[i].Cells[5].Value.ToString(), this.DataGridView_SCAN.Rows[i].Cells[6].Value.ToString(), this.DataGridView_SCAN.Rows[i].Cells[7].Value.ToString(), this.DataGridView_SCAN.Rows[i].Cells[8].Value.ToString(), this.DataGridView_SCAN.Rows[i].Cells[9].Value.ToString());
            }
        }

        /// <summary>
        /// ImportConfig catches only errors raised while reading attributes. This outer catch
        /// handles the rest: a file that is not XML, or one without a devices element under the
        /// root. Both produce the generic mismatch message.
        /// </summary>
        private void button_Import_Click(object sender, EventArgs e)
        {
            if (GlobalClass.Language == "zh")
            {
                this.ShowMessage("导入", null);
            }
            else
            {
                this.ShowMessage("Import", null);
            }
            try
            {
                if (this.openConFigXml.ShowDialog() == DialogResult.OK)
                {
                    this.ImportConfig(this.openConFigXml.FileName);
                }
                else
                {
                    this.ShowMessage(" ", null);
                }
            }
            catch (Exception)
            {
                if (GlobalClass.Language == "zh")
                {
                    this.ShowMessage("导入", "导入XML文件不匹配");
                }
                else
                {
                    this.ShowMessage("Import", "XML file erro");
                }
            }
        }

        private void button_Ok_Click(object sender, EventArgs e)
        {
            // With no current cell, for example on an empty grid, the dialog closes without
            // writing anything to MainForm.
            if (this.DataGridView_SCAN.CurrentCell != null)
            {
                // Passes cells 4 to 9 of the current row in order: IP, subnet, gateway, main DNS,
                // backup DNS and the DHCP flag. Type, versions and MAC are not passed.
                this._mainForm.WriteUI(this.DataGridView_SCAN.Rows[this.DataGridView_SCAN.CurrentCell.RowIndex].Cells[4].Value.ToString(), this.DataGridView_SCAN.Rows[this.DataGridView_SCAN.CurrentCell.RowIndex].Cells[5].Value.ToString(), this.DataGridView_SCAN.Rows[this.DataGridView_SCAN.CurrentCell.RowIndex].Cells[6].Value.ToString(), this.DataGridView_SCAN.Rows[this.DataGridView_SCAN.CurrentCell.RowIndex].Cells[7].Value.ToString(), this.DataGridView_SCAN.Rows[this.DataGridView_SCAN.CurrentCell.RowIndex].Cells[8].Value.ToString(), this.DataGridView_SCAN.Rows[this.DataGridView_SCAN.CurrentCell.RowIndex].Cells[9].Value.ToString());
            }
            base.Close();
        }

        private void button_Scan_Click(object sender, EventArgs e)
        {
            // The grid and document are cleared before the card check, so a click with no card
            // chosen still empties the list.
            this.ClearDataGridView_SCAN();
            this.ClearXML_SCAN();
            if (GlobalClass.Language == "zh")
            {
                this.ShowMessage("正在搜索...", null);
            }
            else
            {
                this.ShowMessage("Searching...", null);
            }
            if (GlobalClass.LocalIP == null)
            {
                if (GlobalClass.Language == "zh")
                {
                    this.ShowMessage("请选择网卡", "请选择网卡");
                }
                else
                {
                    this.ShowMessage("Please select the network card ", null);
                }
                this.comboBox_Portname.Focus();
            }
            else
            {
                // All three buttons are disabled and the title-bar close box is removed, so the
                // form cannot be closed or a second task started while the worker owns
                // GlobalClass.UDPclient.
                this.ButtonControl(false, false, false, false);
                this.FinishScan = false;
                // StartScan blocks while it polls the socket, so it runs off the UI thread. Every
                // control update it makes goes through an Invoke wrapper.
                Task.Factory.StartNew(delegate {
                    try
                    {
                        this.StartScan();
                    }
                    catch (Exception exception)
                    {
                        // StartScan's own try covers only its read loop. Failures before that loop
                        // land here: IPAddress.Parse on a malformed LocalIP, binding the socket to
                        // that address, or the first Send or Receive.
                        if (GlobalClass.Language == "zh")
                        {
                            MessageBox.Show("初始化UDP资源失败，请检查对应网卡的网络连接是否正常，对应的网线是否已经连接\n\r\n\r " + exception.ToString());
                        }
                        else
                        {
                            MessageBox.Show("Please check whether the network connection of the corresponding network card is normal and whether the corresponding network line has been connected\n\r\n\r " + exception.ToString());
                        }
                        // This resets the same state that StartScan resets on its normal exit, so
                        // the dialog is usable again after the error.
                        this.ButtonControl(true, true, true, true);
                        this.FinishScan = true;
                        GlobalClass.UDPclient.Close();
                    }
                });
            }
        }

        private void ClearDataGridView_SCAN()
        {
            // The counter is read again from RowCount after each removal, so the last row is
            // always the one removed. With 3 rows, i goes 2, 1, 0, then -1 and the loop stops.
            for (int i = this.DataGridView_SCAN.RowCount - 1; i >= 0; i = this.DataGridView_SCAN.RowCount - 1)
            {
                if (i >= 0)
                {
                    this.DataGridView_SCAN.Rows.Remove(this.DataGridView_SCAN.Rows[i]);
                }
            }
        }

        /// <summary>
        /// Replaces the shared document with a fresh copy of the embedded template.
        /// </summary>
        private void ClearXML_SCAN()
        {
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            executingAssembly.GetManifestResourceStream("RalvoDor.addressmod.xml");
            // Loading again from the resource on each call means the devices list always starts
            // from the template's own contents, never from an earlier scan or import.
            GlobalClass.IOTGetwayconfig = XDocument.Load(executingAssembly.GetManifestResourceStream("RalvoDor.IOT.ConfigurationFile.IOT_Getway.xml"));
        }

        private void comboBox_Portname_Click(object sender, EventArgs e)
        {
            // Clearing first prevents the same card from being listed twice when the drop-down is
            // clicked again.
            if ((this.comboBox_Portname.Items != null) && (this.comboBox_Portname.Items.Count > 0))
            {
                this.comboBox_Portname.Items.Clear();
            }
            try
            {
                foreach (GlobalClass.NetcardInfo info in GlobalClass.Netcards)
                {
                    if (!string.IsNullOrEmpty(info.IPandMAC.ToString()))
                    {
                        // Each item reads "Name:Description IPandMAC". The selection handler
                        // depends on the address being the last space-separated token.
                        this.comboBox_Portname.Items.Add(info.Name + ":" + info.Description + " " + info.IPandMAC?.ToString());
                    }
                }
                // A non-null error string is shown both in the status bar and in a message box,
                // after whatever cards could be listed.
                if (GlobalClass.GetNetWorkErrorString != null)
                {
                    this.ShowMessage(GlobalClass.GetNetWorkErrorString, GlobalClass.GetNetWorkErrorString);
                }
            }
            catch (Exception)
            {
                if (GlobalClass.Language == "zh")
                {
                    this.ShowMessage("获取网卡信息异常", "获取网卡信息异常");
                }
                else
                {
                    this.ShowMessage("Exception in obtaining network card information", "Exception in obtaining network card information");
                }
            }
        }

        private void comboBox_Portname_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboBox_Portname.SelectedItem != null)
            {
                string[] source = this.comboBox_Portname.SelectedItem.ToString().Split(' ');
                // The full item text is stored so that Scan_Load can select the same entry when
                // the dialog is opened again.
                GlobalClass.Netcard = this.comboBox_Portname.SelectedItem.ToString();
                GlobalClass.LocalIP = source.Last();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void DataGridView_SCAN_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A double click on a column header comes with row -1 and chooses no row; on an empty
            // list there is no current cell to read.
            if (e.RowIndex < 0)
            {
                return;
            }
            // Sends the same six cells as button_Ok_Click and then closes the dialog.
            this._mainForm.WriteUI(this.DataGridView_SCAN.Rows[this.DataGridView_SCAN.CurrentCell.RowIndex].Cells[4].Value.ToString(), this.DataGridView_SCAN.Rows[this.DataGridView_SCAN.CurrentCell.RowIndex].Cells[5].Value.ToString(), this.DataGridView_SCAN.Rows[this.DataGridView_SCAN.CurrentCell.RowIndex].Cells[6].Value.ToString(), this.DataGridView_SCAN.Rows[this.DataGridView_SCAN.CurrentCell.RowIndex].Cells[7].Value.ToString(), this.DataGridView_SCAN.Rows[this.DataGridView_SCAN.CurrentCell.RowIndex].Cells[8].Value.ToString(), this.DataGridView_SCAN.Rows[this.DataGridView_SCAN.CurrentCell.RowIndex].Cells[9].Value.ToString());
            base.Close();
        }

        private void DataGridView_SCAN_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A right click does not move the current cell by itself, and configure and light act on
            // the current row, so the clicked row is made current before its menu opens.
            if ((e.Button == MouseButtons.Right) && (e.RowIndex >= 0))
            {
                // Any cell of the row would do, because configure and light read only
                // CurrentCell.RowIndex.
                this.DataGridView_SCAN.CurrentCell = this.DataGridView_SCAN.Rows[e.RowIndex].Cells[0];
            }
        }

        /// <summary>
        /// Parameters follow the column order, and the row is added in that same order. The method
        /// is called both from the scan worker and from ImportConfig on the UI thread.
        /// </summary>
        private void DataGridViewAddOne(string DeviceType, string HardwareVersion, string SoftwareNumber, string MAC, string IP, string SubNet, string GateWayIP, string DNSMainIP, string DNSBackupIP, string EnableDHCP)
        {
            // Invoke is synchronous, so the worker waits until the row exists. Rows therefore
            // appear in the order the replies were read.
            if (base.InvokeRequired)
            {
                base.Invoke(new Action(() => this.DataGridViewAddOne(DeviceType, HardwareVersion, SoftwareNumber, MAC, IP, SubNet, GateWayIP, DNSMainIP, DNSBackupIP, EnableDHCP)));
            }
            else
            {
                this.DataGridView_SCAN.Rows.Add(new object[] { DeviceType, HardwareVersion, SoftwareNumber, MAC, IP, SubNet, GateWayIP, DNSMainIP, DNSBackupIP, EnableDHCP });
                // The newly added row is always the last one, because rows are only ever appended.
                this.DataGridView_SCAN.Rows[this.DataGridView_SCAN.RowCount - 1].ContextMenuStrip = this.contextMenuStrip_Click;
            }
        }

        /// <summary>
        /// The loaded file replaces the shared document. A later export still rebuilds from the
        /// grid through UpdateXml.
        /// </summary>
        private void ImportConfig(string filePath)
        {
            // The grid is emptied first, so an import replaces the current list rather than adding
            // to it.
            this.ClearDataGridView_SCAN();
            GlobalClass.IOTGetwayconfig = XDocument.Load(filePath);
            // If the root has no devices element, the next line throws a NullReferenceException,
            // and button_Import_Click's catch reports it.
            XElement devices = GlobalClass.IOTGetwayconfig.Root.Element("devices");
            // The count is taken before any row is added. If a device element lacks an attribute,
            // .Value throws on null. Rows added before that element stay in the grid, the catch
            // shows the error, and the count message is skipped.
            int count = devices.Elements("device").Count();
            try
            {
                foreach (XElement device in devices.Elements("device"))
                {
                    this.DataGridViewAddOne(device.Attribute("DeviceType").Value, device.Attribute("HardwareVersion").Value, device.Attribute("SoftwareVersion").Value, device.Attribute("MAC").Value, device.Attribute("IP").Value, device.Attribute("SubNet").Value, device.Attribute("GateWayIP").Value, device.Attribute("DNSMainIP").Value, device.Attribute("DNSBackupIP").Value, device.Attribute("EnableDHCP").Value);
                }
                if (GlobalClass.Language == "zh")
                {
                    this.ShowMessage("已导入" + count + "条设备信息", null);
                }
                else
                {
                    this.ShowMessage(count + " informations has been imported", null);
                }
            }
            catch (Exception exception)
            {
                if (GlobalClass.Language == "zh")
                {
                    MessageBox.Show("XML文件不匹配" + exception.ToString());
                }
                else
                {
                    MessageBox.Show("XML error" + exception.ToString());
                }
            }
        }

        /// <summary>
        /// Builds the split layout, grid, buttons, status bar and row context menu. It fixes the
        /// column order that every Cells[n] read depends on. The first four columns are read-only
        /// with a silver background, so only the network fields can be edited. It also wires the
        /// event handlers, including Load to Scan_Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager manager = new ComponentResourceManager(typeof(Scan));
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            DataGridViewCellStyle style2 = new DataGridViewCellStyle();
            DataGridViewCellStyle style3 = new DataGridViewCellStyle();
            DataGridViewCellStyle style4 = new DataGridViewCellStyle();
            DataGridViewCellStyle style5 = new DataGridViewCellStyle();
            DataGridViewCellStyle style6 = new DataGridViewCellStyle();
            DataGridViewCellStyle style7 = new DataGridViewCellStyle();
            this.splitContainer1 = new SplitContainer();
            this.splitContainer2 = new SplitContainer();
            this.comboBox_Portname = new ComboBox();
            this.label1 = new Label();
            this.DataGridView_SCAN = new DataGridView();
            this.DeviceType = new DataGridViewTextBoxColumn();
            this.HardwareVersion = new DataGridViewTextBoxColumn();
            this.SoftwareVersion = new DataGridViewTextBoxColumn();
            this.MAC = new DataGridViewTextBoxColumn();
            this.IP = new DataGridViewTextBoxColumn();
            this.SubNet = new DataGridViewTextBoxColumn();
            this.GateWayIP = new DataGridViewTextBoxColumn();
            this.DNSMainIP = new DataGridViewTextBoxColumn();
            this.DNSBackupIP = new DataGridViewTextBoxColumn();
            this.DHCPEnable = new DataGridViewCheckBoxColumn();
            this.button_Ok = new Button();
            this.button_Import = new Button();
            this.button_Scan = new Button();
            this.button_Export = new Button();
            this.statusStrip_Statu = new StatusStrip();
            this.toolStripStatusLabel_Statu = new ToolStripStatusLabel();
            this.toolStripStatusLabel_MSG = new ToolStripStatusLabel();
            this.saveConFigXml = new SaveFileDialog();
            this.openConFigXml = new OpenFileDialog();
            this.contextMenuStrip_Click = new ContextMenuStrip(this.components);
            this.ToolStripMenuItem_ConfigInfo = new ToolStripMenuItem();
            this.ToolStripMenuItem_Light = new ToolStripMenuItem();
            ((ISupportInitialize) this.splitContainer1).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((ISupportInitialize) this.splitContainer2).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((ISupportInitialize) this.DataGridView_SCAN).BeginInit();
            this.statusStrip_Statu.SuspendLayout();
            this.contextMenuStrip_Click.SuspendLayout();
            base.SuspendLayout();
            manager.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            this.splitContainer1.Panel2.Controls.Add(this.button_Ok);
            this.splitContainer1.Panel2.Controls.Add(this.button_Import);
            this.splitContainer1.Panel2.Controls.Add(this.button_Scan);
            this.splitContainer1.Panel2.Controls.Add(this.button_Export);
            manager.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel1.Controls.Add(this.comboBox_Portname);
            this.splitContainer2.Panel1.Controls.Add(this.label1);
            this.splitContainer2.Panel2.Controls.Add(this.DataGridView_SCAN);
            this.comboBox_Portname.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_Portname.FormattingEnabled = true;
            manager.ApplyResources(this.comboBox_Portname, "comboBox_Portname");
            this.comboBox_Portname.Name = "comboBox_Portname";
            this.comboBox_Portname.SelectedIndexChanged += new EventHandler(this.comboBox_Portname_SelectedIndexChanged);
            this.comboBox_Portname.Click += new EventHandler(this.comboBox_Portname_Click);
            manager.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.DataGridView_SCAN.AllowUserToAddRows = false;
            this.DataGridView_SCAN.AllowUserToOrderColumns = true;
            style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.DataGridView_SCAN.AlternatingRowsDefaultCellStyle = style;
            this.DataGridView_SCAN.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.DataGridView_SCAN.BackgroundColor = SystemColors.Window;
            style2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            style2.BackColor = SystemColors.Control;
            style2.Font = new Font("宋体", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            style2.ForeColor = SystemColors.WindowText;
            style2.SelectionBackColor = SystemColors.Highlight;
            style2.SelectionForeColor = SystemColors.HighlightText;
            style2.WrapMode = DataGridViewTriState.True;
            this.DataGridView_SCAN.ColumnHeadersDefaultCellStyle = style2;
            this.DataGridView_SCAN.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DataGridView_SCAN.Columns.AddRange(new DataGridViewColumn[] { this.DeviceType, this.HardwareVersion, this.SoftwareVersion, this.MAC, this.IP, this.SubNet, this.GateWayIP, this.DNSMainIP, this.DNSBackupIP, this.DHCPEnable });
            style3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            style3.BackColor = SystemColors.Window;
            style3.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            style3.ForeColor = SystemColors.ControlText;
            style3.SelectionBackColor = SystemColors.Highlight;
            style3.SelectionForeColor = SystemColors.HighlightText;
            style3.WrapMode = DataGridViewTriState.False;
            this.DataGridView_SCAN.DefaultCellStyle = style3;
            manager.ApplyResources(this.DataGridView_SCAN, "DataGridView_SCAN");
            this.DataGridView_SCAN.Name = "DataGridView_SCAN";
            this.DataGridView_SCAN.RowTemplate.Height = 0x17;
            this.DataGridView_SCAN.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.DataGridView_SCAN.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(this.DataGridView_SCAN_CellMouseDoubleClick);
            this.DataGridView_SCAN.CellMouseDown += new DataGridViewCellMouseEventHandler(this.DataGridView_SCAN_CellMouseDown);
            style4.Alignment = DataGridViewContentAlignment.BottomCenter;
            style4.BackColor = Color.Silver;
            this.DeviceType.DefaultCellStyle = style4;
            manager.ApplyResources(this.DeviceType, "DeviceType");
            this.DeviceType.Name = "DeviceType";
            this.DeviceType.ReadOnly = true;
            style5.BackColor = Color.Silver;
            this.HardwareVersion.DefaultCellStyle = style5;
            manager.ApplyResources(this.HardwareVersion, "HardwareVersion");
            this.HardwareVersion.Name = "HardwareVersion";
            this.HardwareVersion.ReadOnly = true;
            style6.BackColor = Color.Silver;
            this.SoftwareVersion.DefaultCellStyle = style6;
            manager.ApplyResources(this.SoftwareVersion, "SoftwareVersion");
            this.SoftwareVersion.Name = "SoftwareVersion";
            this.SoftwareVersion.ReadOnly = true;
            style7.BackColor = Color.Silver;
            this.MAC.DefaultCellStyle = style7;
            manager.ApplyResources(this.MAC, "MAC");
            this.MAC.Name = "MAC";
            this.MAC.ReadOnly = true;
            manager.ApplyResources(this.IP, "IP");
            this.IP.Name = "IP";
            manager.ApplyResources(this.SubNet, "SubNet");
            this.SubNet.Name = "SubNet";
            manager.ApplyResources(this.GateWayIP, "GateWayIP");
            this.GateWayIP.Name = "GateWayIP";
            manager.ApplyResources(this.DNSMainIP, "DNSMainIP");
            this.DNSMainIP.Name = "DNSMainIP";
            manager.ApplyResources(this.DNSBackupIP, "DNSBackupIP");
            this.DNSBackupIP.Name = "DNSBackupIP";
            this.DHCPEnable.FalseValue = "0";
            manager.ApplyResources(this.DHCPEnable, "DHCPEnable");
            this.DHCPEnable.Name = "DHCPEnable";
            this.DHCPEnable.TrueValue = "1";
            manager.ApplyResources(this.button_Ok, "button_Ok");
            this.button_Ok.Name = "button_Ok";
            this.button_Ok.UseVisualStyleBackColor = true;
            this.button_Ok.Click += new EventHandler(this.button_Ok_Click);
            manager.ApplyResources(this.button_Import, "button_Import");
            this.button_Import.Name = "button_Import";
            this.button_Import.UseVisualStyleBackColor = true;
            this.button_Import.Click += new EventHandler(this.button_Import_Click);
            manager.ApplyResources(this.button_Scan, "button_Scan");
            this.button_Scan.Name = "button_Scan";
            this.button_Scan.UseVisualStyleBackColor = true;
            this.button_Scan.Click += new EventHandler(this.button_Scan_Click);
            manager.ApplyResources(this.button_Export, "button_Export");
            this.button_Export.Name = "button_Export";
            this.button_Export.UseVisualStyleBackColor = true;
            this.button_Export.Click += new EventHandler(this.button_Export_Click);
            this.statusStrip_Statu.ImageScalingSize = new Size(20, 20);
            this.statusStrip_Statu.Items.AddRange(new ToolStripItem[] { this.toolStripStatusLabel_Statu, this.toolStripStatusLabel_MSG });
            manager.ApplyResources(this.statusStrip_Statu, "statusStrip_Statu");
            this.statusStrip_Statu.Name = "statusStrip_Statu";
            this.toolStripStatusLabel_Statu.Name = "toolStripStatusLabel_Statu";
            manager.ApplyResources(this.toolStripStatusLabel_Statu, "toolStripStatusLabel_Statu");
            this.toolStripStatusLabel_MSG.Name = "toolStripStatusLabel_MSG";
            manager.ApplyResources(this.toolStripStatusLabel_MSG, "toolStripStatusLabel_MSG");
            manager.ApplyResources(this.saveConFigXml, "saveConFigXml");
            this.openConFigXml.FileName = "openFileDialog1";
            manager.ApplyResources(this.openConFigXml, "openConFigXml");
            this.contextMenuStrip_Click.ImageScalingSize = new Size(20, 20);
            this.contextMenuStrip_Click.Items.AddRange(new ToolStripItem[] { this.ToolStripMenuItem_ConfigInfo, this.ToolStripMenuItem_Light });
            this.contextMenuStrip_Click.Name = "contextMenuStrip_Click";
            manager.ApplyResources(this.contextMenuStrip_Click, "contextMenuStrip_Click");
            this.ToolStripMenuItem_ConfigInfo.Name = "ToolStripMenuItem_ConfigInfo";
            manager.ApplyResources(this.ToolStripMenuItem_ConfigInfo, "ToolStripMenuItem_ConfigInfo");
            this.ToolStripMenuItem_ConfigInfo.Click += new EventHandler(this.ToolStripMenuItem_info_Click);
            this.ToolStripMenuItem_Light.Name = "ToolStripMenuItem_Light";
            manager.ApplyResources(this.ToolStripMenuItem_Light, "ToolStripMenuItem_Light");
            this.ToolStripMenuItem_Light.Click += new EventHandler(this.ToolStripMenuItem_Light_Click);
            manager.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.statusStrip_Statu);
            base.Controls.Add(this.splitContainer1);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.Name = "Scan";
            base.Load += new EventHandler(this.Scan_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize) this.splitContainer1).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((ISupportInitialize) this.splitContainer2).EndInit();
            this.splitContainer2.ResumeLayout(false);
            ((ISupportInitialize) this.DataGridView_SCAN).EndInit();
            this.statusStrip_Statu.ResumeLayout(false);
            this.statusStrip_Statu.PerformLayout();
            this.contextMenuStrip_Click.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Lights the device whose MAC is in the current row. It sends one broadcast, waits up to
        /// 1500 ms, and judges a single reply. Whatever happens, the socket is closed, the buttons
        /// are re-enabled and FinishScan is set true at the end, which the callers rely on.
        /// </summary>
        private void Light()
        {
            // Port 0 lets the operating system pick a free local port on the chosen card. Replies
            // come back to that port.
            GlobalClass.UDPclient = new UdpClient(new IPEndPoint(IPAddress.Parse(GlobalClass.LocalIP), 0));
            IPEndPoint remoteEP = new IPEndPoint(IPAddress.Parse("255.255.255.255"), 8583);
            // The 1500 ms timeout matches the polling window below. It limits only the blocking
            // Receive calls.
            GlobalClass.UDPclient.Client.ReceiveTimeout = 1500;
            CmdPacket_Down down = new CmdPacket_Down();
            // Only the MAC is sent. Cell 3 is read-only, so no pending edit can change it.
            down.MACString = this.DataGridView_SCAN.Rows[this.DataGridView_SCAN.CurrentCell.RowIndex].Cells[3].Value.ToString();
            GlobalClass.UDPclient.Send(down.LightDevice, down.LightDevice.Length, remoteEP);
            DateTime now = DateTime.Now;
            TimeSpan span = DateTime.Now - now;
            // This loop busy-waits, re-reading the clock without sleeping. It stops as soon as a
            // datagram is queued or 1500 ms have passed.
            while ((span.TotalMilliseconds < 1500.0) && (GlobalClass.UDPclient.Available == 0))
            {
                span = DateTime.Now - now;
            }
            byte[] buffer = null;
            // Receive is called only when data is already queued, so here it does not wait on the
            // socket timeout.
            if (GlobalClass.UDPclient.Available > 0)
            {
                buffer = GlobalClass.UDPclient.Receive(ref remoteEP);
            }
            if (buffer != null)
            {
                try
                {
                    // The light reply must be exactly 12 bytes. The config reply in StartConfig
                    // must be 13 bytes, and the two checks differ in the value expected in byte 3.
                    if (buffer.Length == 12)
                    {
                        CmdPacket_UP reply = new CmdPacket_UP {
                            Datas = buffer
                        };
                        // The reply must pass CmdPacket_UP's CRC check before any of its bytes are
                        // trusted.
                        if (reply.CrcCheck == CRCCheck.CRCisRight)
                        {
                            // Byte 2 must be the fixed value 0x67 and byte 3 the light command
                            // type. Otherwise the reply is reported as a command error.
                            if ((buffer[2] == 0x67) && (buffer[3] == (byte)CmdType.Light))
                            {
                                byte[] bytes = BytesToolsHelper.MyByteTakeSpecial(buffer, 4, 6);
                                // Bytes from offset 4 of the reply are turned into MAC text and
                                // compared with the row's MAC, ignoring case. Only a match from
                                // the targeted device counts as success.
                                if (down.MACString.ToUpper() == BytesToolsHelper.MyMACToString(bytes).ToUpper())
                                {
                                    if (GlobalClass.Language == "zh")
                                    {
                                        this.ShowMessage("点灯完成", null);
                                    }
                                    else
                                    {
                                        this.ShowMessage("Successful lighting", null);
                                    }
                                }
                                else if (GlobalClass.Language == "zh")
                                {
                                    this.ShowMessage("点灯完成响应的MAC地址错误", "点灯完成的MAC地址错误，请重新操作");
                                }
                                else
                                {
                                    this.ShowMessage("MAC address error in response message ", "MAC address error in response message ");
                                }
                            }
                            else if (GlobalClass.Language == "zh")
                            {
                                this.ShowMessage("返回数据命令错误", "返回数据命令错误，请重新操作");
                            }
                            else
                            {
                                this.ShowMessage("Command data error in response messag", "Command data error in response messag");
                            }
                        }
                        else if (GlobalClass.Language == "zh")
                        {
                            this.ShowMessage("返回数据CRC错误", "返回数据CRC错误，请重新操作");
                        }
                        else
                        {
                            this.ShowMessage("CRC data error in response messag", "CRC data error in response messag");
                        }
                    }
                    else if (GlobalClass.Language == "zh")
                    {
                        this.ShowMessage("返回数据包长度错误", "返回数据长度错误，请重新操作");
                    }
                    else
                    {
                        this.ShowMessage("Return packet length error", "Return packet length error");
                    }
                }
                catch (Exception)
                {
                    // After this catch, execution continues to the shared ending below, which
                    // closes the socket and resets FinishScan.
                    GlobalClass.UDPclient.Close();
                    this.ButtonControl(true, true, true, true);
                }
            }
            else if (GlobalClass.Language == "zh")
            {
                this.ShowMessage("设备无响应", "设备无响应，请重新操作");
            }
            else
            {
                this.ShowMessage("No equipment response", "No equipment response");
            }
            GlobalClass.UDPclient.Close();
            this.ButtonControl(true, true, true, true);
            this.FinishScan = true;
        }

        private void Scan_Load(object sender, EventArgs e)
        {
            // Fills the card list, then tries to select the card chosen last time. If that text is
            // in the list, SelectedIndexChanged fires and sets LocalIP again.
            this.comboBox_Portname_Click(sender, e);
            this.comboBox_Portname.SelectedItem = GlobalClass.Netcard;
        }

        /// <summary>
        /// Sends the current row's network settings to the device with the row's MAC, then judges
        /// the single reply the same way Light does. The differences are that the reply must be 13
        /// bytes and byte 3 must be the DownInf command type.
        /// </summary>
        private void StartConfig()
        {
            GlobalClass.UDPclient = new UdpClient(new IPEndPoint(IPAddress.Parse(GlobalClass.LocalIP), 0));
            IPEndPoint remoteEP = new IPEndPoint(IPAddress.Parse("255.255.255.255"), 8583);
            GlobalClass.UDPclient.Client.ReceiveTimeout = 1500;
            CmdPacket_Down down = new CmdPacket_Down();
            // Cells 3 to 9 are read when the task starts. ToolStripMenuItem_info_Click has already
            // committed any open edit, so these are the values the user typed.
            down.MACString = this.DataGridView_SCAN.Rows[this.DataGridView_SCAN.CurrentCell.RowIndex].Cells[3].Value.ToString();
            down.IPString = this.DataGridView_SCAN.Rows[this.DataGridView_SCAN.CurrentCell.RowIndex].Cells[4].Value.ToString();
            down.SubnetString = this.DataGridView_SCAN.Rows[this.DataGridView_SCAN.CurrentCell.RowIndex].Cells[5].Value.ToString();
            down.GetwayString = this.DataGridView_SCAN.Rows[this.DataGridView_SCAN.CurrentCell.RowIndex].Cells[6].Value.ToString();
            down.DNSMainIPString = this.DataGridView_SCAN.Rows[this.DataGridView_SCAN.CurrentCell.RowIndex].Cells[7].Value.ToString();
            down.DNSBackupIPString = this.DataGridView_SCAN.Rows[this.DataGridView_SCAN.CurrentCell.RowIndex].Cells[8].Value.ToString();
            down.EnableDHCPString = this.DataGridView_SCAN.Rows[this.DataGridView_SCAN.CurrentCell.RowIndex].Cells[9].Value.ToString();
            // The packet goes out by broadcast rather than to the row's IP, and the device is
            // chosen by the MAC packed into it.
            GlobalClass.UDPclient.Send(down.DatasConfig, down.DatasConfig.Length, remoteEP);
            DateTime now = DateTime.Now;
            TimeSpan span = DateTime.Now - now;
            while ((span.TotalMilliseconds < 1500.0) && (GlobalClass.UDPclient.Available == 0))
            {
                span = DateTime.Now - now;
            }
            byte[] buffer = null;
            if (GlobalClass.UDPclient.Available > 0)
            {
                buffer = GlobalClass.UDPclient.Receive(ref remoteEP);
            }
            if (buffer != null)
            {
                try
                {
                    if (buffer.Length == 13)
                    {
                        CmdPacket_UP reply = new CmdPacket_UP {
                            Datas = buffer
                        };
                        if (reply.CrcCheck == CRCCheck.CRCisRight)
                        {
                            if ((buffer[2] == 0x67) && (buffer[3] == (byte)CmdType.DownInf))
                            {
                                byte[] bytes = BytesToolsHelper.MyByteTakeSpecial(buffer, 4, 6);
                                if (down.MACString.ToUpper() == BytesToolsHelper.MyMACToString(bytes).ToUpper())
                                {
                                    if (GlobalClass.Language == "zh")
                                    {
                                        this.ShowMessage("配置完成", null);
                                    }
                                    else
                                    {
                                        this.ShowMessage("Configuration completed", null);
                                    }
                                }
                                else if (GlobalClass.Language == "zh")
                                {
                                    this.ShowMessage("配置完成响应的MAC地址错误", "配置完成的MAC地址错误，请重新操作");
                                }
                                else
                                {
                                    this.ShowMessage("MAC address error in response message ", "MAC address error in response message ");
                                }
                            }
                            else if (GlobalClass.Language == "zh")
                            {
                                this.ShowMessage("返回数据命令错误", "返回数据命令错误，请重新操作");
                            }
                            else
                            {
                                this.ShowMessage("Command data error in response messag", "Command data error in response messag");
                            }
                        }
                        else if (GlobalClass.Language == "zh")
                        {
                            this.ShowMessage("返回数据CRC错误", "返回数据CRC错误，请重新操作");
                        }
                        else
                        {
                            this.ShowMessage("CRC data error in response messag", "CRC data error in response messag");
                        }
                    }
                    else if (GlobalClass.Language == "zh")
                    {
                        this.ShowMessage("返回数据包长度错误", "返回数据长度错误，请重新操作");
                    }
                    else
                    {
                        this.ShowMessage("Return packet length error", "Return packet length error");
                    }
                }
                catch (Exception)
                {
                    GlobalClass.UDPclient.Close();
                    this.ButtonControl(true, true, true, true);
                }
            }
            else if (GlobalClass.Language == "zh")
            {
                this.ShowMessage("设备无响应", "设备无响应，请重新下载");
            }
            else
            {
                this.ShowMessage("No equipment response", "No equipment response");
            }
            // This runs on both success and failure paths and releases the shared socket, so a
            // later scan, configure or light can create its own.
            GlobalClass.UDPclient.Close();
            this.ButtonControl(true, true, true, true);
            this.FinishScan = true;
        }

        /// <summary>
        /// Broadcasts one scan request and adds a row for every 73-byte reply that passes its CRC
        /// check. The search ends when no datagram arrives: after a 500 ms poll, the blocking
        /// Receive waits up to the 1500 ms timeout and then throws. The catch clears the state, and
        /// the null buffer ends the loop, so a search ends about two seconds after the last reply.
        /// </summary>
        private void StartScan()
        {
            GlobalClass.UDPclient = new UdpClient(new IPEndPoint(IPAddress.Parse(GlobalClass.LocalIP), 0));
            IPEndPoint remoteEP = new IPEndPoint(IPAddress.Parse("255.255.255.255"), 8583);
            GlobalClass.UDPclient.Client.ReceiveTimeout = 1500;
            CmdPacket_Down down = new CmdPacket_Down();
            // The scan packet carries no MAC, so every device that hears the broadcast can answer.
            GlobalClass.UDPclient.Send(down.DatasScan, down.DatasScan.Length, remoteEP);
            DateTime now = DateTime.Now;
            TimeSpan span = DateTime.Now - now;
            while ((span.TotalMilliseconds < 1500.0) && (GlobalClass.UDPclient.Available == 0))
            {
                span = DateTime.Now - now;
            }
            byte[] buffer = null;
            int found = 0;
            if (GlobalClass.UDPclient.Available > 0)
            {
                buffer = GlobalClass.UDPclient.Receive(ref remoteEP);
            }
            // The loop runs only while a datagram was read. If nothing arrived in the first 1500
            // ms, found stays 0 and the "no device" message is shown.
            while (buffer != null)
            {
                try
                {
                    // A device reply must be exactly 73 bytes. Any other length pops a
                    // message box, but the loop still goes on to read the next datagram.
                    if (buffer.Length == 73)
                    {
                        // found counts every reply of the right length, including ones that then
                        // fail the CRC check. Three 73-byte replies with one bad CRC give found =
                        // 3 but only 2 rows.
                        found++;
                        CmdPacket_UP reply = new CmdPacket_UP {
                            Datas = buffer
                        };
                        if (reply.CrcCheck == CRCCheck.CRCisRight)
                        {
                            // Each row is built from the fields CmdPacket_UP parses out of the
                            // reply, in column order.
                            this.DataGridViewAddOne(reply.DeviceModel, reply.HardwareVer, reply.SoftVer, reply.MacString, reply.IPAddressString, reply.Subnet, reply.GetwayIP, reply.DNSMainIP, reply.DNSBackupIP, reply.EnableDHCP);
                            if (GlobalClass.Language == "zh")
                            {
                                this.ShowMessage("正在搜索中，已搜索到" + found + "台设备,请勿关闭窗口", null);
                            }
                            else
                            {
                                this.ShowMessage("In search, " + found + " devices have been found ", null);
                            }
                        }
                        else if (GlobalClass.Language == "zh")
                        {
                            this.ShowMessage("返回数据CRC错误", "返回数据CRC错误，请重新搜索");
                        }
                        else
                        {
                            this.ShowMessage("CRC error ", "CRC error,please search again");
                        }
                    }
                    else if (GlobalClass.Language == "zh")
                    {
                        // This box is shown directly from the worker thread. Reading stops until
                        // it is closed, and datagrams that arrive meanwhile wait in the socket's
                        // receive buffer.
                        MessageBox.Show("返回数据包长度错误");
                    }
                    else
                    {
                        MessageBox.Show("Length error of returned data");
                    }
                    // Clearing the buffer first matters: if the Receive below throws, buffer stays
                    // null and the loop ends instead of handling the old datagram again.
                    buffer = null;
                    now = DateTime.Now;
                    span = DateTime.Now - now;
                    // This shorter 500 ms window is used between replies. The first reply was
                    // given the full 1500 ms.
                    while ((span.TotalMilliseconds < 500.0) && (GlobalClass.UDPclient.Available == 0))
                    {
                        span = DateTime.Now - now;
                    }
                    // Receive is called even when the poll saw nothing. It then blocks for up to
                    // the 1500 ms receive timeout before throwing.
                    buffer = GlobalClass.UDPclient.Receive(ref remoteEP);
                    continue;
                }
                catch (Exception)
                {
                    // This catch is the normal way a search with replies ends. After it, the code
                    // below still runs, reports found and closes the socket again.
                    GlobalClass.UDPclient.Close();
                    this.ButtonControl(true, true, true, true);
                    this.FinishScan = true;
                }
            }
            // found is 0 only when no reply of the right length arrived, either because nothing
            // came in the first 1500 ms or because every reply had the wrong length.
            if (found != 0)
            {
                if (GlobalClass.Language == "zh")
                {
                    this.ShowMessage("搜索完成，共搜索到" + found + "台设备", null);
                }
                else
                {
                    this.ShowMessage("Search complete ，" + found + "devices were searched ", null);
                }
            }
            else if (GlobalClass.Language == "zh")
            {
                this.ShowMessage("未搜索到设备，请检查网络连接", null);
            }
            else
            {
                this.ShowMessage("No device was found. Please check the network connection ", null);
            }
            GlobalClass.UDPclient.Close();
            this.ButtonControl(true, true, true, true);
            this.FinishScan = true;
        }

        private void ToolStripMenuItem_info_Click(object sender, EventArgs e)
        {
            // A running scan, configure or light blocks this.
            if (!this.FinishScan)
            {
                if (GlobalClass.Language == "zh")
                {
                    MessageBox.Show("请等待搜索完成");
                }
                else
                {
                    MessageBox.Show("Please wait for the search ");
                }
            }
            else
            {
                if (GlobalClass.Language == "zh")
                {
                    this.ShowMessage("正在下载配置...", null);
                }
                else
                {
                    this.ShowMessage("Downloading configuration data ...", null);
                }
                // LocalIP stays null until a card is selected. StartConfig would need it to bind
                // the socket.
                if (GlobalClass.LocalIP == null)
                {
                    if (GlobalClass.Language == "zh")
                    {
                        this.ShowMessage("请选择网卡", "请选择网卡");
                    }
                    else
                    {
                        this.ShowMessage("Please select the network card", "Please select the network card");
                    }
                    this.comboBox_Portname.Focus();
                }
                else
                {
                    // Moving the current cell commits any edit still open in the IP, SubNet,
                    // gateway, DNS or DHCP cells, so StartConfig reads the values the user typed
                    // rather than the old ones.
                    this.DataGridView_SCAN.ClearSelection();
                    this.DataGridView_SCAN.CurrentCell = this.DataGridView_SCAN.Rows[this.DataGridView_SCAN.CurrentCell.RowIndex].Cells[0];
                    this.DataGridView_SCAN.EndEdit();
                    // The same guard as a scan. The buttons are locked and FinishScan is cleared
                    // before the task starts, so a second menu click is refused.
                    this.ButtonControl(false, false, false, false);
                    this.FinishScan = false;
                    // StartConfig blocks while it polls, so it runs on a pool thread. Any failure
                    // before its own try, such as binding or Send, is reported here.
                    Task.Factory.StartNew(delegate {
                        try
                        {
                            this.StartConfig();
                        }
                        catch (Exception exception)
                        {
                            if (GlobalClass.Language == "zh")
                            {
                                MessageBox.Show("初始化UDP资源失败，请检查对应网卡的网络连接是否正常，对应的网线是否已经连接\n\r\n\r " + exception.ToString());
                            }
                            else
                            {
                                MessageBox.Show("Please check whether the network connection of the corresponding network card is normal and whether the corresponding network line has been connected\n\r\n\r " + exception.ToString());
                            }
                            this.ButtonControl(true, true, true, true);
                            this.FinishScan = true;
                            GlobalClass.UDPclient.Close();
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Mirrors ToolStripMenuItem_info_Click but needs no commit step, because Light reads only
        /// the MAC cell and that column is read-only.
        /// </summary>
        private void ToolStripMenuItem_Light_Click(object sender, EventArgs e)
        {
            if (!this.FinishScan)
            {
                if (GlobalClass.Language == "zh")
                {
                    MessageBox.Show("请等待搜索完成");
                }
                else
                {
                    MessageBox.Show("Please wait for the search");
                }
            }
            else
            {
                if (GlobalClass.Language == "zh")
                {
                    this.ShowMessage("正在点灯...", null);
                }
                else
                {
                    this.ShowMessage("Lighting...", null);
                }
                if (GlobalClass.LocalIP == null)
                {
                    if (GlobalClass.Language == "zh")
                    {
                        this.ShowMessage("请选择网卡", "请选择网卡");
                    }
                    else
                    {
                        this.ShowMessage("Please select the network card ", "Please select the network card ");
                    }
                    this.comboBox_Portname.Focus();
                }
                else
                {
                    this.ButtonControl(false, false, false, false);
                    this.FinishScan = false;
                    // Light runs on a pool thread for the same reason as StartConfig. Its controls
                    // are updated through Invoke.
                    Task.Factory.StartNew(delegate {
                        try
                        {
                            this.Light();
                        }
                        catch (Exception exception)
                        {
                            // Unlike scan and configure, a startup failure here shows only the raw
                            // exception text.
                            MessageBox.Show(exception.ToString());
                            this.ButtonControl(true, true, true, true);
                            this.FinishScan = true;
                            GlobalClass.UDPclient.Close();
                        }
                    });
                }
            }
        }

        /// <summary>
        /// The parameter SoftwareNumber is written as the SoftwareVersion attribute. Every
        /// attribute name matches what ImportConfig reads, so an exported file can be imported
        /// again.
        /// </summary>
        private void xmlAddOne(string DeviceType, string HardwareVersion, string SoftwareNumber, string MAC, string IP, string SubNet, string GateWayIP, string DNSMainIP, string DNSBackupIP, string EnableDHCP)
        {
            // The document root must contain a devices element, or Add below is called on null and
            // throws.
            XElement content = GlobalClass.IOTGetwayconfig.Root.Element("devices");
            XElement element = new XElement("device", new object[] { new XAttribute("DeviceType", DeviceType), new XAttribute("HardwareVersion", HardwareVersion), new XAttribute("SoftwareVersion", SoftwareNumber), new XAttribute("MAC", MAC), new XAttribute("IP", IP), new XAttribute("SubNet", SubNet), new XAttribute("GateWayIP", GateWayIP), new XAttribute("DNSMainIP", DNSMainIP), new XAttribute("DNSBackupIP", DNSBackupIP), new XAttribute("EnableDHCP", EnableDHCP) });
            content.Add(element);
        }

        /// <summary>
        /// The OK button is never toggled. Only export, import, scan and the title-bar close box
        /// follow the running state.
        /// </summary>
        private void ButtonControl(bool Export, bool Import, bool Scan, bool Close)
        {
            // Called from worker tasks. Invoke runs the same call on the UI thread and waits for
            // it to finish.
            if (base.InvokeRequired)
            {
                base.Invoke(new Action(() => this.ButtonControl(Export, Import, Scan, Close)));
            }
            else
            {
                this.button_Export.Enabled = Export;
                this.button_Import.Enabled = Import;
                this.button_Scan.Enabled = Scan;
                // Clearing ControlBox removes the close button, so the form cannot be closed while
                // a worker is using the socket.
                base.ControlBox = Close;
            }
        }

        /// <summary>
        /// Either argument may be null to skip that output, so a caller can update only the status
        /// bar, only show a box, or do both.
        /// </summary>
        private void ShowMessage(string toolStripStatusLabel_Message, string MessageBox_Message)
        {
            if (base.InvokeRequired)
            {
                // Invoke waits for the message box to be dismissed. A worker that reports through
                // here stays paused, with its socket still open, until the user closes the box.
                base.Invoke(new Action(() => this.ShowMessage(toolStripStatusLabel_Message, MessageBox_Message)));
            }
            else
            {
                // The status text is set before the box opens, so the status bar already shows the
                // message while the box is up.
                if (toolStripStatusLabel_Message != null)
                {
                    this.toolStripStatusLabel_MSG.Text = toolStripStatusLabel_Message;
                }
                if (MessageBox_Message != null)
                {
                    MessageBox.Show(MessageBox_Message);
                }
            }
        }
    }
}
