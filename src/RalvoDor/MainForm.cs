/*
 * Builds the main configuration window for one gateway device, with its UI language taken from a
 * Config.xml file or an embedded copy. Loading the form reads the target endpoint from the
 * application settings and loads the embedded XML templates into the shared GlobalClass fields. It
 * also fills the tree's "add" context menu from the devices array. Picking a model calls
 * add_device, which works only while the tree is empty: it reloads a model-specific template into
 * GlobalClass.config, adds the device node with its COM child nodes, and swaps the tree's context
 * menu to the delete-device menu. Deleting reverses that and strips the slave entries from
 * GlobalClass.config.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq.Expressions;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;
using System.Xml.Linq;
using System.IO;
using System.Configuration;

namespace RalvoDor
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// The UI culture has to be set before InitializeComponent, because the designer code loads
        /// localized resources through the current UI culture; setting it afterwards would leave
        /// the controls in the default language.
        /// </summary>
        public MainForm()
        {
            // A Config.xml in the working directory takes priority over the copy embedded in the
            // assembly. Both sources must have a root child named "language", or reading its Value
            // throws a NullReferenceException.
            if (File.Exists("Config.xml"))
            {
                
                // A relative path is resolved against the process's current working directory, not
                // the executable's folder, and a malformed file makes XDocument.Load throw out of
                // the constructor.
                docTemp = XDocument.Load("Config.xml");
                GlobalClass.Language = docTemp.Root.Element("language").Value;
            }
            else
            {
                // The manifest resource name is the default namespace followed by the file name;
                // GetManifestResourceStream returns null when no resource has that name, and
                // XDocument.Load then fails.
                System.IO.Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("RalvoDor.Config.xml");

                docTemp = XDocument.Load(stream);
                // XDocument.Load has already read the whole stream into memory, so it can be
                // disposed before the document is used.
                stream.Dispose();
                GlobalClass.Language = docTemp.Root.Element("language").Value;
            }
            // Because this runs before InitializeComponent, every control the designer code adds
            // comes after this clear.
            this.Controls.Clear();//清理所有控件
            // The language string becomes a culture name, e.g. "zh" or "en"; a name .NET does not
            // recognise throws CultureNotFoundException here, before any control exists.
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(GlobalClass.Language);
            InitializeComponent();
        }

        #region VS窗体设计器代码
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox ETH_Groupbox;
        private System.Windows.Forms.MenuStrip MainMenutrip;
        private System.Windows.Forms.ToolStripMenuItem File_menu;
        private System.Windows.Forms.ToolStripMenuItem Open_Config_menu;
        private System.Windows.Forms.ToolStripMenuItem Save_Config_menu;
        private System.Windows.Forms.ToolStripMenuItem Prog_exit_menu;
        private System.Windows.Forms.ToolStripMenuItem 通讯ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem Trans_menu;
        private System.Windows.Forms.ToolStripMenuItem ConnectMG_menu;
        private System.Windows.Forms.ToolStripMenuItem DisConnect_menu;
        private System.Windows.Forms.ToolStripStatusLabel ConState_tipbar;
        private System.Windows.Forms.ToolStripMenuItem 上载网关配置信息ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemScan;
        private System.Windows.Forms.ToolStripMenuItem 关于ToolStripMenuItem;
        private System.Windows.Forms.Label MGIP_label;
        private System.Windows.Forms.TextBox MGPORT_CONTROL_TEXTBOX;
        private System.Windows.Forms.Label ControlPort_label;
        private System.Windows.Forms.TextBox MGPORT_DATA_TEXTBOX;
        private System.Windows.Forms.Label DataPort_label;
        private System.Windows.Forms.TextBox MGSUBIP_TEXTBOX;
        private System.Windows.Forms.Label Subnet_label;
        private System.Windows.Forms.TextBox MGIP_TEXTBOX;
        private System.Windows.Forms.Button upload_address_btn;
        private System.Windows.Forms.Button ImportConfig_btn;
        private System.Windows.Forms.Button Output_btn;
        private System.Windows.Forms.TextBox NET_GW_TEXTBOX;
        private System.Windows.Forms.Label NET_GW_LABEL;
        private System.Windows.Forms.ToolStripMenuItem 高级ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DeBugForm_show_menuitem;
        private System.Windows.Forms.OpenFileDialog openConFigXml;
        private System.Windows.Forms.SaveFileDialog saveConFigXml;
        private System.Windows.Forms.ToolStripMenuItem directout_menu_item;
        private System.Windows.Forms.ToolStripMenuItem directoutput_menu_item;
        private System.Windows.Forms.ToolStripMenuItem reflection_menu_item;
        private System.Windows.Forms.Button download_address_btn;
        private System.Windows.Forms.GroupBox ConfigTree_Groupbox;
        private System.Windows.Forms.TreeView ConfigTree;
        private System.Windows.Forms.ContextMenuStrip ConfigTree_context;
        private System.Windows.Forms.ContextMenuStrip ConfigTree_att_contex;
        private System.Windows.Forms.ToolStripMenuItem delmodel_ToolStripMenuItem;
        private System.Windows.Forms.Timer data_send_timer;
        private System.Windows.Forms.ToolStripStatusLabel sending_info_tipbar;
        private System.Windows.Forms.Timer data_receive_timer;
        private System.Windows.Forms.ToolStripMenuItem changeMAC_menuitem;
        private System.Windows.Forms.ImageList configtree_imageList;
        private System.Windows.Forms.ToolStripMenuItem Settings_menu;
        private System.Windows.Forms.ToolStripMenuItem 下载网关配置ToolStripMenuItem;
        private System.Windows.Forms.Timer timer_DownLoadConn;
        private System.Windows.Forms.Label label_DownStatu;
        private System.Windows.Forms.ToolStripMenuItem addslave_ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem delslave_ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem namechange_ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem attri_ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ContextMenuStrip ConfigTree_deldevice;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_deldevice;
        private System.Windows.Forms.ContextMenuStrip ConfigTree_aslave;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_addslave;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_cominfo;
        private System.Windows.Forms.ContextMenuStrip ConfigTree_dslave;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_dlslave;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_rename;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_slaveinf;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_datatable;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox TEXTBOX_WatchDogOutTime;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox CheckBox_WatchDogEnable;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_deviceserialinf;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_changedevice;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_changeto_odots2e1;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_changeto_odots2e2;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_changeto_odots4e2;
        private System.Windows.Forms.Button EXIT_btn;
        private System.Windows.Forms.Button Connect_btn;
        private System.Windows.Forms.Button DisConnect_btn;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_copyslave;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_paste;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_copy;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_changeto_mgs1ex;
        private System.Windows.Forms.ToolStripMenuItem iOTToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mGIOT01ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_Scan;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_Config;
        private System.Windows.Forms.ToolStripStatusLabel workmode_tipbar;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatus_DVVS;
        private System.Windows.Forms.ToolStripMenuItem languageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 中文ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem englishToolStripMenuItem;
        private System.Windows.Forms.CheckBox CheckBox_DHCPEnable;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox DNSBackupIP_TEXTBOX;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox DNSMainIP_TEXTBOX;
        private System.Windows.Forms.Label label3;
        #endregion

        /// <summary>
        /// Holds the parsed language configuration; the constructor reads only its language
        /// element.
        /// </summary>
        XDocument docTemp;
        Socket MG_CONFIG;//控制连接
        bool isconnect;
        /// <summary>
        /// add_device writes this into the template's workmode element. It also chooses the
        /// status-bar text and image: 1 selects the transparent-transmission label and 2 the
        /// address-mapping label, and any other value leaves the status bar unchanged.
        /// </summary>
        int workmode = 1;//工作模式
        int iPort;
        IPEndPoint ipEndPoint;
        String strIP = "";
        /// <summary>
        /// Each entry becomes a submenu item whose Name is the exact string handed to add_device,
        /// so these spellings must match the names add_device compares against. The other model
        /// names in add_device are not offered by this menu.
        /// </summary>
        string[] devices = { "NORVERIO-S2E1", "NORVERIO-S2E2", "NORVERIO-S4E2", "MG-S1EX" };
        /// <summary>
        /// Wraps SetTipBarMessages once the form has loaded, so the status-bar update can be passed
        /// as a delegate, for example to Control.Invoke from a non-UI thread.
        /// </summary>
        SetTipBarMessageDelegate setTipBarMessage;//状态栏的委托
        string savefilename;
        string openfilename = "";
        XElement fill_root;
        byte[] ctrlbyte_A = new byte[2] { 0x0a, 0x0a };//0A0A
        byte[] Ax_byte = new byte[50];//0A0Ax
        byte[] ctrlbyte_B = new byte[2] { 0x0b, 0x0b };
        byte[] Bx_byte = new byte[20];
        int step_B;
        uint back_temp_number = 0;
        uint address_rows_count = 0;
        string IP_BACK = "";
        string temp_com_num = "";
        string temp_slave_num = "";
        string temp_timeout = "";
        string temp_datachangeout = "";
        string temp_MODUFC = "";
        string temp_Modeladdress = "";
        string temp_datanum = "";
        string temp_MGaddress = "";


        /// <summary>
        /// Application.Exit raises FormClosing on the open forms and then ends the message loops,
        /// so this exit path and the menu one behave the same.
        /// </summary>
        private void EXIT_btn_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void Prog_exit_menu_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Sets the control directly without checking InvokeRequired, so it must run on the UI
        /// thread; other threads have to marshal through setTipBarMessage.
        /// </summary>
        private void SetTipBarMessages(String message)
        {
            sending_info_tipbar.Text = message;
        }
        /// <summary>
        /// Can be called from any thread: off the UI thread it re-enters itself through a blocking
        /// Invoke and returns at once, so only the UI thread touches the label.
        /// </summary>
        private void label_DownStatu_Visible(Boolean DownStatu_Visible)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => { label_DownStatu_Visible(DownStatu_Visible); }));
                return;
            }
            label_DownStatu.Visible = DownStatu_Visible;
        }
        /// <summary>
        /// Setting up the tip-bar delegate, the endpoint and the GlobalClass documents happens once
        /// per form, before any menu item can call add_device.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            setTipBarMessage = new SetTipBarMessageDelegate(SetTipBarMessages);
            strIP = ConfigurationManager.AppSettings["IPaddress"];
            // int.Parse throws if the "Port" setting is missing or not numeric, and the IPEndPoint
            // constructor throws if the value is outside 0 to 65535, so the Load handler stops at
            // that point.
            iPort = int.Parse(ConfigurationManager.AppSettings["Port"]);
            // IPAddress.Parse throws on a missing or malformed "IPaddress" setting, e.g. a host
            // name instead of a dotted address.
            ipEndPoint = new IPEndPoint(IPAddress.Parse(strIP), iPort);//IP端口终结点
            Assembly assembly = Assembly.GetExecutingAssembly();
            // This becomes the starting GlobalClass.config; add_device later replaces it with a
            // fresh copy of the selected model's template.
            GlobalClass.config = XDocument.Load(assembly.GetManifestResourceStream("RalvoDor.addressmod.xml"));
            GlobalClass.IOTModbusconfig = XDocument.Load(assembly.GetManifestResourceStream("RalvoDor.IOT.ConfigurationFile.IOT_Modbus.xml"));
            GlobalClass.IOTGetwayconfig = XDocument.Load(assembly.GetManifestResourceStream("RalvoDor.IOT.ConfigurationFile.IOT_Getway.xml"));
            
            ConfigTree.Nodes.Clear();//清空配置树
            ToolStripMenuItem add_menu;
            // The comparison is exact, so any language value other than "zh" (e.g. "zh-CN" or
            // "en") produces the English menu text.
            if (GlobalClass.Language == "zh")
            {
                add_menu = new ToolStripMenuItem("添加设备");
                languageToolStripMenuItem.Text = "语言";
                中文ToolStripMenuItem.Text = "中文";
            }
            else
            {
                add_menu = new ToolStripMenuItem("Add gateway");
                languageToolStripMenuItem.Text = "Language";
                中文ToolStripMenuItem.Text = "Chinese";
            }
            
            foreach (string item in devices)
            {
                // Name is set to the same string as the text so menu_add_click can recover the
                // model name from the sender without relying on the displayed caption.
                ToolStripMenuItem add_model = new ToolStripMenuItem(item);
                add_model.Name = item;
                add_menu.DropDownItems.Add(add_model);
                add_model.Click += new EventHandler(menu_add_click);

            }
            // The add menu is attached to ConfigTree_context, which is the menu the tree uses
            // while no device exists; add_device and menu_del_click swap between it and
            // ConfigTree_deldevice.
            ConfigTree_context.Items.Add(add_menu);
            workmode_tipbar.Text = "";
            workmode_tipbar.Image = null;
            
        }

        /// <summary>
        /// Example: with workmode 1 and Language "en", add_device("NORVERIO-S4E2") loads
        /// addressmod_2.xml. It sets modelname to "NORVERIO-S4E2" and workmode to "1", adds the
        /// root node with COM1 to COM4, and shows the transparent-transmission label with the
        /// directout image. A second call then finds one node and only shows the refusal message.
        /// </summary>
        public void add_device(string devicename)
        {
            //清空GlobalClass.copyslave
            GlobalClass.copyslave = new XElement("root");
            //判断是否已经添加了设备
            if (ConfigTree.Nodes.Count == 0)
            {
                // Every COM master-mode flag is set back to 1 whenever a device is added,
                // including for models that get fewer than four COM nodes.
                GlobalClass.com1mastermode = 1;//COM1 主从模式
                GlobalClass.com2mastermode = 1;//COM2 主从模式
                GlobalClass.com3mastermode = 1;//COM3 主从模式
                GlobalClass.com4mastermode = 1;//COM4 主从模式
                if (devicename == "NORVERIO-MG-S1E1")
                {
                    // Each branch reloads the template from the assembly, so any edits made to the
                    // previous GlobalClass.config are lost when a device is added.
                    GlobalClass.config = XDocument.Load(Assembly.GetExecutingAssembly().GetManifestResourceStream("RalvoDor.addressmod_1.xml"));
                    GlobalClass.modulename = "NORVERIO-MG-S1E1";
                    GlobalClass.config.Root.Element("workinfo").Element("modelname").Value = "NORVERIO-MG-S1E1";
                    // Element("config") only finds the root element when the template's root is
                    // named config; any other root name makes this line throw a
                    // NullReferenceException.
                    GlobalClass.config.Element("config").Element("workinfo").Element("workmode").Value = workmode.ToString();
                    // The two numbers are the normal and selected image indices into the tree's
                    // image list. The device node is stored as its own key so it can be found by
                    // name.
                    ConfigTree.Nodes.Add(devicename, devicename, 2, 2);
                    // Nodes[0] is the node just added, because this branch only runs when the tree
                    // was empty.
                    ConfigTree.Nodes[0].Nodes.Add("COM1", "COM1", 0, 0);
                }
                if (devicename == "NORVERIO-MG-S2E1")
                {
                    GlobalClass.config = XDocument.Load(Assembly.GetExecutingAssembly().GetManifestResourceStream("RalvoDor.addressmod_1.xml"));
                    GlobalClass.modulename = "NORVERIO-MG-S2E1";
                    GlobalClass.config.Root.Element("workinfo").Element("modelname").Value = "NORVERIO-MG-S2E1";
                    GlobalClass.config.Element("config").Element("workinfo").Element("workmode").Value = workmode.ToString();
                    ConfigTree.Nodes.Add(devicename, devicename, 2, 2);
                    ConfigTree.Nodes[0].Nodes.Add("COM1", "COM1", 0, 0);
                }
                if (devicename == "NORVERIO-MG-S3E1")
                {
                    GlobalClass.config = XDocument.Load(Assembly.GetExecutingAssembly().GetManifestResourceStream("RalvoDor.addressmod_1.xml"));
                    GlobalClass.modulename = "NORVERIO-MG-S3E1";
                    GlobalClass.config.Root.Element("workinfo").Element("modelname").Value = "NORVERIO-MG-S3E1";
                    GlobalClass.config.Element("config").Element("workinfo").Element("workmode").Value = workmode.ToString();
                    ConfigTree.Nodes.Add(devicename, devicename, 2, 2);
                    ConfigTree.Nodes[0].Nodes.Add("COM1", "COM1", 0, 0);
                }

                if (devicename == "NORVERIO-MG-S4E1")
                {
                    GlobalClass.config = XDocument.Load(Assembly.GetExecutingAssembly().GetManifestResourceStream("RalvoDor.addressmod_1.xml"));
                    GlobalClass.modulename = "NORVERIO-MG-S4E1";
                    GlobalClass.config.Root.Element("workinfo").Element("modelname").Value = "NORVERIO-MG-S4E1";
                    GlobalClass.config.Element("config").Element("workinfo").Element("workmode").Value = workmode.ToString();
                    ConfigTree.Nodes.Add(devicename, devicename, 2, 2);
                    ConfigTree.Nodes[0].Nodes.Add("COM1", "COM1", 0, 0);
                }

                if (devicename == "NORVERIO-MG-S5E1")
                {
                    GlobalClass.config = XDocument.Load(Assembly.GetExecutingAssembly().GetManifestResourceStream("RalvoDor.addressmod_1.xml"));
                    GlobalClass.modulename = "NORVERIO-MG-S5E1";
                    GlobalClass.config.Root.Element("workinfo").Element("modelname").Value = "NORVERIO-MG-S5E1";
                    GlobalClass.config.Element("config").Element("workinfo").Element("workmode").Value = workmode.ToString();
                    ConfigTree.Nodes.Add(devicename, devicename, 2, 2);
                    ConfigTree.Nodes[0].Nodes.Add("COM1", "COM1", 0, 0);
                }

                if (devicename == "NORVERIO-MG-S6E1")
                {
                    GlobalClass.config = XDocument.Load(Assembly.GetExecutingAssembly().GetManifestResourceStream("RalvoDor.addressmod_1.xml"));
                    GlobalClass.modulename = "NORVERIO-MG-S6E1";
                    GlobalClass.config.Root.Element("workinfo").Element("modelname").Value = "NORVERIO-MG-S6E1";
                    GlobalClass.config.Element("config").Element("workinfo").Element("workmode").Value = workmode.ToString();
                    ConfigTree.Nodes.Add(devicename, devicename, 2, 2);
                    ConfigTree.Nodes[0].Nodes.Add("COM1", "COM1", 0, 0);
                }
                // This model uses the same addressmod.xml template as the two-port NORVERIO and
                // MG-S1EX models and gets the same two COM nodes. Unlike them, it leaves the
                // status bar untouched.
                if (devicename == "NORVERIO-MG-SAE1")
                {
                    GlobalClass.config = XDocument.Load(Assembly.GetExecutingAssembly().GetManifestResourceStream("RalvoDor.addressmod.xml"));
                    GlobalClass.modulename = "NORVERIO-MG-SAE1";
                    GlobalClass.config.Root.Element("workinfo").Element("modelname").Value = "NORVERIO-MG-SAE1";
                    GlobalClass.config.Element("config").Element("workinfo").Element("workmode").Value = workmode.ToString();
                    ConfigTree.Nodes.Add(devicename, devicename, 2, 2);
                    ConfigTree.Nodes[0].Nodes.Add("COM1", "COM1", 0, 0);
                    ConfigTree.Nodes[0].Nodes.Add("COM2", "COM2", 0, 0);
                }
                if (devicename == "NORVERIO-S2E1")
                {
                    GlobalClass.config = XDocument.Load(Assembly.GetExecutingAssembly().GetManifestResourceStream("RalvoDor.addressmod.xml"));
                    GlobalClass.modulename = "NORVERIO-S2E1";
                    GlobalClass.config.Root.Element("workinfo").Element("modelname").Value = "NORVERIO-S2E1";
                    GlobalClass.config.Element("config").Element("workinfo").Element("workmode").Value = workmode.ToString();

                    ConfigTree.Nodes.Add(devicename, devicename, 2, 2);
                    ConfigTree.Nodes[0].Nodes.Add("COM1", "COM1", 0, 0);
                    ConfigTree.Nodes[0].Nodes.Add("COM2", "COM2", 0, 0);
                    // Only the NORVERIO-S2E1, MG-S1EX, NORVERIO-S4E2 and NORVERIO-S2E2 branches
                    // update the work-mode status bar; the other models leave it as it was.
                    if (workmode == 1)
                    {
                        if (GlobalClass.Language == "zh")
                        {
                            workmode_tipbar.Text = "当前工作模式：透传";
                        }
                        else
                        {
                            workmode_tipbar.Text = "Current mode ：Transmission transparent";
                        }

                        workmode_tipbar.Image = RalvoDor.Properties.Resources.directout;
                    }
                    else if (workmode == 2)
                    {
                        if (GlobalClass.Language == "zh")
                        {
                            workmode_tipbar.Text = "当前工作模式：地址映射";
                        }
                        else
                        {
                            workmode_tipbar.Text = "Current mode ：Mapping model";
                        }

                        workmode_tipbar.Image = RalvoDor.Properties.Resources.reflection;
                    }
                }
                if (devicename == "MG-S1EX")
                {
                    GlobalClass.config = XDocument.Load(Assembly.GetExecutingAssembly().GetManifestResourceStream("RalvoDor.addressmod.xml"));
                    GlobalClass.modulename = "MG-S1EX";
                    GlobalClass.config.Root.Element("workinfo").Element("modelname").Value = "MG-S1EX";
                    GlobalClass.config.Element("config").Element("workinfo").Element("workmode").Value = workmode.ToString();
                    ConfigTree.Nodes.Add(devicename, devicename, 2, 2);
                    ConfigTree.Nodes[0].Nodes.Add("COM1", "COM1", 0, 0);
                    ConfigTree.Nodes[0].Nodes.Add("COM2", "COM2", 0, 0);
                    if (workmode == 1)
                    {
                        if (GlobalClass.Language == "zh")
                        {
                            workmode_tipbar.Text = "当前工作模式：透传";
                        }
                        else
                        {
                            workmode_tipbar.Text = "Current mode ：Transmission transparent";
                        }

                        workmode_tipbar.Image = RalvoDor.Properties.Resources.directout;
                    }
                    else if (workmode == 2)
                    {
                        if (GlobalClass.Language == "zh")
                        {
                            workmode_tipbar.Text = "当前工作模式：地址映射";
                        }
                        else
                        {
                            workmode_tipbar.Text = "Current mode ：Mapping model";
                        }
                        
                        workmode_tipbar.Image = RalvoDor.Properties.Resources.reflection;
                    }
                }
                if (devicename == "NORVERIO-S4E2")
                {
                    // This four-port model is the only one given the addressmod_2.xml template,
                    // matching the four COM child nodes added below.
                    GlobalClass.config = XDocument.Load(Assembly.GetExecutingAssembly().GetManifestResourceStream("RalvoDor.addressmod_2.xml"));
                    GlobalClass.modulename = "NORVERIO-S4E2";
                    GlobalClass.config.Root.Element("workinfo").Element("modelname").Value = "NORVERIO-S4E2";
                    GlobalClass.config.Element("config").Element("workinfo").Element("workmode").Value = workmode.ToString();
                    ConfigTree.Nodes.Add(devicename, devicename, 2, 2);
                    ConfigTree.Nodes[0].Nodes.Add("COM1", "COM1", 0, 0);
                    ConfigTree.Nodes[0].Nodes.Add("COM2", "COM2", 0, 0);
                    ConfigTree.Nodes[0].Nodes.Add("COM3", "COM3", 0, 0);
                    ConfigTree.Nodes[0].Nodes.Add("COM4", "COM4", 0, 0);
                    if (workmode == 1)
                    {
                        if (GlobalClass.Language == "zh")
                        {
                            workmode_tipbar.Text = "当前工作模式：透传";
                        }
                        else
                        {
                            workmode_tipbar.Text = "Current mode ：Transmission transparent";
                        }

                        workmode_tipbar.Image = RalvoDor.Properties.Resources.directout;
                    }
                    else if (workmode == 2)
                    {
                        if (GlobalClass.Language == "zh")
                        {
                            workmode_tipbar.Text = "当前工作模式：地址映射";
                        }
                        else
                        {
                            workmode_tipbar.Text = "Current mode ：Mapping model";
                        }
                        workmode_tipbar.Image = RalvoDor.Properties.Resources.reflection;
                    }
                }

                if (devicename == "NORVERIO-S2E2")
                {
                    GlobalClass.config = XDocument.Load(Assembly.GetExecutingAssembly().GetManifestResourceStream("RalvoDor.addressmod.xml"));
                    GlobalClass.modulename = "NORVERIO-S2E2";
                    GlobalClass.config.Root.Element("workinfo").Element("modelname").Value = "NORVERIO-S2E2";
                    GlobalClass.config.Element("config").Element("workinfo").Element("workmode").Value = workmode.ToString();
                    ConfigTree.Nodes.Add(devicename, devicename, 2, 2);
                    ConfigTree.Nodes[0].Nodes.Add("COM1", "COM1", 0, 0);
                    ConfigTree.Nodes[0].Nodes.Add("COM2", "COM2", 0, 0);
                    if (workmode == 1)
                    {
                        if (GlobalClass.Language == "zh")
                        {
                            workmode_tipbar.Text = "当前工作模式：透传";
                        }
                        else
                        {
                            workmode_tipbar.Text = "Current mode ：Transmission transparent";
                        }

                        workmode_tipbar.Image = RalvoDor.Properties.Resources.directout;
                    }
                    else if (workmode == 2)
                    {
                        if (GlobalClass.Language == "zh")
                        {
                            workmode_tipbar.Text = "当前工作模式：地址映射";
                        }
                        else
                        {
                            workmode_tipbar.Text = "Current mode ：Mapping model";
                        }

                        workmode_tipbar.Image = RalvoDor.Properties.Resources.reflection;
                    }
                }
                if (devicename == "NORVERIO-MG-SXE1")
                {
                }
            }
            else
            {
                // Only one device node is allowed in the tree; deleting it through menu_del_click
                // re-enables adding.
                if (GlobalClass.Language == "zh")
                {
                    MessageBox.Show("你已经添加了设备：" + ConfigTree.Nodes[0].Text + "，无法添加新的");
                }
                else
                {
                    MessageBox.Show("You have added the gateway：" + ConfigTree.Nodes[0].Text + "，Could not add one more");
                }
            }
            // This runs on every path, including a refused add, so the tree's right-click menu
            // becomes the delete-device menu.
            ConfigTree.ContextMenuStrip = ConfigTree_deldevice;
        }

        public void menu_add_click(object sender, EventArgs e)
        {
            // Relies on the sender being one of the menu items built in MainForm_Load, whose Name
            // holds the model string; any other sender type throws InvalidCastException.
            add_device(((ToolStripMenuItem)sender).Name);
        }


        /// <summary>
        /// Acts only when the selected node is the device root (Level 0); with a COM node or
        /// nothing selected, the call does nothing and shows no prompt.
        /// </summary>
        public void menu_del_click(object sender, EventArgs e)
        {
            if ((ConfigTree.SelectedNode != null) && (ConfigTree.SelectedNode.Level == 0))
            {
                if (GlobalClass.Language == "zh")
                {
                    if (DialogResult.OK == MessageBox.Show("配置中删除设备后地址信息将清除,您确定是否要删除?",
                        "警告", MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
                    {
                        // After removal the tree is empty again, so add_device will accept a new
                        // device; switching the context menu back restores the add-device menu.
                        ConfigTree.Nodes.Remove(ConfigTree.SelectedNode);
                        ConfigTree.ContextMenuStrip = ConfigTree_context;
                        // Only the slaves elements under config/address are removed. The rest of
                        // GlobalClass.config, such as modelname and workmode, stays until the next
                        // add_device reloads a template.
                        GlobalClass.config.Element("config").Element("address").Elements("slaves").Remove();
                        // Cleared together with the XML slaves so the shared list of slave names
                        // cannot refer to slaves that no longer exist in the configuration.
                        GlobalClass.slavename_group.Clear();
                        workmode_tipbar.Text = " ";
                        workmode_tipbar.Image = null;
                    }
                }
                else
                    if (DialogResult.OK == MessageBox.Show("After removing the device in the configuration, the address information will be cleared. Are you sure you want to delete it?",
                        "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
                    {
                        ConfigTree.Nodes.Remove(ConfigTree.SelectedNode);
                        ConfigTree.ContextMenuStrip = ConfigTree_context;
                        GlobalClass.config.Element("config").Element("address").Elements("slaves").Remove();
                        GlobalClass.slavename_group.Clear();
                        workmode_tipbar.Text = " ";
                        workmode_tipbar.Image = null;
                    }
            }
        }
        /// <summary>
        /// Uses the same Level 0 check, so choosing delete while a COM node is selected has no
        /// effect.
        /// </summary>
        private void toolStripMenuItem_deldevice_Click(object sender, EventArgs e)//在工具栏点击删除设备才启动的删除设备方法
        {
            menu_del_click(sender, e);

        }
        /// <summary>
        /// Level greater than 0 means a COM node or anything below it, so the device root itself is
        /// excluded; the message shows only the node's display text.
        /// </summary>
        public void menu_attri_click(object sender, EventArgs e)
        {
            //判断是否选择了设备
            if ((ConfigTree.SelectedNode != null) && (ConfigTree.SelectedNode.Level > 0))
            {

                MessageBox.Show(ConfigTree.SelectedNode.Text);
            }        

        }
    }
}
