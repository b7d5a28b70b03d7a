namespace RalvoDor
{
    partial class MainForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.ConState_tipbar = new System.Windows.Forms.ToolStripStatusLabel();
            this.workmode_tipbar = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatus_DVVS = new System.Windows.Forms.ToolStripStatusLabel();
            this.sending_info_tipbar = new System.Windows.Forms.ToolStripStatusLabel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.ETH_Groupbox = new System.Windows.Forms.GroupBox();
            this.CheckBox_DHCPEnable = new System.Windows.Forms.CheckBox();
            this.DNSBackupIP_TEXTBOX = new System.Windows.Forms.TextBox();
            this.DNSMainIP_TEXTBOX = new System.Windows.Forms.TextBox();
            this.CheckBox_WatchDogEnable = new System.Windows.Forms.CheckBox();
            this.TEXTBOX_WatchDogOutTime = new System.Windows.Forms.TextBox();
            this.NET_GW_TEXTBOX = new System.Windows.Forms.TextBox();
            this.MGPORT_CONTROL_TEXTBOX = new System.Windows.Forms.TextBox();
            this.MGPORT_DATA_TEXTBOX = new System.Windows.Forms.TextBox();
            this.MGSUBIP_TEXTBOX = new System.Windows.Forms.TextBox();
            this.MGIP_TEXTBOX = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label_DownStatu = new System.Windows.Forms.Label();
            this.NET_GW_LABEL = new System.Windows.Forms.Label();
            this.ControlPort_label = new System.Windows.Forms.Label();
            this.DataPort_label = new System.Windows.Forms.Label();
            this.Subnet_label = new System.Windows.Forms.Label();
            this.MGIP_label = new System.Windows.Forms.Label();
            this.ImportConfig_btn = new System.Windows.Forms.Button();
            this.Output_btn = new System.Windows.Forms.Button();
            this.ConfigTree_Groupbox = new System.Windows.Forms.GroupBox();
            this.ConfigTree = new System.Windows.Forms.TreeView();
            this.ConfigTree_context = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.configtree_imageList = new System.Windows.Forms.ImageList(this.components);
            this.download_address_btn = new System.Windows.Forms.Button();
            this.upload_address_btn = new System.Windows.Forms.Button();
            this.ConfigTree_att_contex = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addslave_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.delslave_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.namechange_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.attri_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.delmodel_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MainMenutrip = new System.Windows.Forms.MenuStrip();
            this.File_menu = new System.Windows.Forms.ToolStripMenuItem();
            this.Open_Config_menu = new System.Windows.Forms.ToolStripMenuItem();
            this.Save_Config_menu = new System.Windows.Forms.ToolStripMenuItem();
            this.Prog_exit_menu = new System.Windows.Forms.ToolStripMenuItem();
            this.通讯ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Trans_menu = new System.Windows.Forms.ToolStripMenuItem();
            this.ConnectMG_menu = new System.Windows.Forms.ToolStripMenuItem();
            this.DisConnect_menu = new System.Windows.Forms.ToolStripMenuItem();
            this.下载网关配置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.上载网关配置信息ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Settings_menu = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemScan = new System.Windows.Forms.ToolStripMenuItem();
            this.高级ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeBugForm_show_menuitem = new System.Windows.Forms.ToolStripMenuItem();
            this.changeMAC_menuitem = new System.Windows.Forms.ToolStripMenuItem();
            this.directout_menu_item = new System.Windows.Forms.ToolStripMenuItem();
            this.directoutput_menu_item = new System.Windows.Forms.ToolStripMenuItem();
            this.reflection_menu_item = new System.Windows.Forms.ToolStripMenuItem();
            this.languageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.中文ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.englishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.iOTToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mGIOT01ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_Scan = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_Config = new System.Windows.Forms.ToolStripMenuItem();
            this.关于ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openConFigXml = new System.Windows.Forms.OpenFileDialog();
            this.saveConFigXml = new System.Windows.Forms.SaveFileDialog();
            this.data_send_timer = new System.Windows.Forms.Timer(this.components);
            this.data_receive_timer = new System.Windows.Forms.Timer(this.components);
            this.timer_DownLoadConn = new System.Windows.Forms.Timer(this.components);
            this.ConfigTree_deldevice = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem_deldevice = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_deviceserialinf = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_changedevice = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_changeto_odots2e1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_changeto_odots2e2 = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_changeto_odots4e2 = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_changeto_mgs1ex = new System.Windows.Forms.ToolStripMenuItem();
            this.ConfigTree_aslave = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem_addslave = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_cominfo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_copyslave = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_paste = new System.Windows.Forms.ToolStripMenuItem();
            this.ConfigTree_dslave = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem_dlslave = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_rename = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_slaveinf = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_datatable = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_copy = new System.Windows.Forms.ToolStripMenuItem();
            this.EXIT_btn = new System.Windows.Forms.Button();
            this.Connect_btn = new System.Windows.Forms.Button();
            this.DisConnect_btn = new System.Windows.Forms.Button();
            this.statusStrip1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.ETH_Groupbox.SuspendLayout();
            this.ConfigTree_Groupbox.SuspendLayout();
            this.ConfigTree_att_contex.SuspendLayout();
            this.MainMenutrip.SuspendLayout();
            this.ConfigTree_deldevice.SuspendLayout();
            this.ConfigTree_aslave.SuspendLayout();
            this.ConfigTree_dslave.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.BackColor = System.Drawing.Color.Transparent;
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ConState_tipbar,
            this.workmode_tipbar,
            this.toolStripStatus_DVVS,
            this.sending_info_tipbar});
            this.statusStrip1.Name = "statusStrip1";
            // 
            // ConState_tipbar
            // 
            resources.ApplyResources(this.ConState_tipbar, "ConState_tipbar");
            this.ConState_tipbar.ForeColor = System.Drawing.SystemColors.MenuText;
            this.ConState_tipbar.Image = global::RalvoDor.Properties.Resources.red;
            this.ConState_tipbar.Name = "ConState_tipbar";
            // 
            // workmode_tipbar
            // 
            resources.ApplyResources(this.workmode_tipbar, "workmode_tipbar");
            this.workmode_tipbar.ForeColor = System.Drawing.SystemColors.MenuText;
            this.workmode_tipbar.Image = global::RalvoDor.Properties.Resources.directout;
            this.workmode_tipbar.Name = "workmode_tipbar";
            // 
            // toolStripStatus_DVVS
            // 
            resources.ApplyResources(this.toolStripStatus_DVVS, "toolStripStatus_DVVS");
            this.toolStripStatus_DVVS.ForeColor = System.Drawing.SystemColors.MenuText;
            this.toolStripStatus_DVVS.Name = "toolStripStatus_DVVS";
            // 
            // sending_info_tipbar
            // 
            resources.ApplyResources(this.sending_info_tipbar, "sending_info_tipbar");
            this.sending_info_tipbar.ForeColor = System.Drawing.SystemColors.MenuText;
            this.sending_info_tipbar.Name = "sending_info_tipbar";
            this.sending_info_tipbar.Spring = true;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.AllowDrop = true;
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.Controls.Add(this.ETH_Groupbox, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.ImportConfig_btn, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.Output_btn, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.ConfigTree_Groupbox, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.download_address_btn, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.upload_address_btn, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.DragDrop += new System.Windows.Forms.DragEventHandler(this.tableLayoutPanel1_DragDrop);
            this.tableLayoutPanel1.DragEnter += new System.Windows.Forms.DragEventHandler(this.tableLayoutPanel1_DragEnter);
            // 
            // ETH_Groupbox
            // 
            resources.ApplyResources(this.ETH_Groupbox, "ETH_Groupbox");
            this.ETH_Groupbox.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.SetColumnSpan(this.ETH_Groupbox, 2);
            this.ETH_Groupbox.Controls.Add(this.CheckBox_DHCPEnable);
            this.ETH_Groupbox.Controls.Add(this.DNSBackupIP_TEXTBOX);
            this.ETH_Groupbox.Controls.Add(this.DNSMainIP_TEXTBOX);
            this.ETH_Groupbox.Controls.Add(this.CheckBox_WatchDogEnable);
            this.ETH_Groupbox.Controls.Add(this.TEXTBOX_WatchDogOutTime);
            this.ETH_Groupbox.Controls.Add(this.NET_GW_TEXTBOX);
            this.ETH_Groupbox.Controls.Add(this.MGPORT_CONTROL_TEXTBOX);
            this.ETH_Groupbox.Controls.Add(this.MGPORT_DATA_TEXTBOX);
            this.ETH_Groupbox.Controls.Add(this.MGSUBIP_TEXTBOX);
            this.ETH_Groupbox.Controls.Add(this.MGIP_TEXTBOX);
            this.ETH_Groupbox.Controls.Add(this.label5);
            this.ETH_Groupbox.Controls.Add(this.label4);
            this.ETH_Groupbox.Controls.Add(this.label3);
            this.ETH_Groupbox.Controls.Add(this.label2);
            this.ETH_Groupbox.Controls.Add(this.label1);
            this.ETH_Groupbox.Controls.Add(this.label_DownStatu);
            this.ETH_Groupbox.Controls.Add(this.NET_GW_LABEL);
            this.ETH_Groupbox.Controls.Add(this.ControlPort_label);
            this.ETH_Groupbox.Controls.Add(this.DataPort_label);
            this.ETH_Groupbox.Controls.Add(this.Subnet_label);
            this.ETH_Groupbox.Controls.Add(this.MGIP_label);
            this.ETH_Groupbox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ETH_Groupbox.Name = "ETH_Groupbox";
            this.ETH_Groupbox.TabStop = false;
            // 
            // CheckBox_DHCPEnable
            // 
            resources.ApplyResources(this.CheckBox_DHCPEnable, "CheckBox_DHCPEnable");
            this.CheckBox_DHCPEnable.Name = "CheckBox_DHCPEnable";
            this.CheckBox_DHCPEnable.UseVisualStyleBackColor = true;
            // 
            // DNSBackupIP_TEXTBOX
            // 
            resources.ApplyResources(this.DNSBackupIP_TEXTBOX, "DNSBackupIP_TEXTBOX");
            this.DNSBackupIP_TEXTBOX.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.DNSBackupIP_TEXTBOX.Name = "DNSBackupIP_TEXTBOX";
            this.DNSBackupIP_TEXTBOX.Leave += new System.EventHandler(this.DNSBackupIP_TEXTBOX_Leave);
            // 
            // DNSMainIP_TEXTBOX
            // 
            resources.ApplyResources(this.DNSMainIP_TEXTBOX, "DNSMainIP_TEXTBOX");
            this.DNSMainIP_TEXTBOX.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.DNSMainIP_TEXTBOX.Name = "DNSMainIP_TEXTBOX";
            this.DNSMainIP_TEXTBOX.Leave += new System.EventHandler(this.DNSMainIP_TEXTBOX_Leave);
            // 
            // CheckBox_WatchDogEnable
            // 
            resources.ApplyResources(this.CheckBox_WatchDogEnable, "CheckBox_WatchDogEnable");
            this.CheckBox_WatchDogEnable.Checked = true;
            this.CheckBox_WatchDogEnable.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CheckBox_WatchDogEnable.Name = "CheckBox_WatchDogEnable";
            this.CheckBox_WatchDogEnable.UseVisualStyleBackColor = true;
            // 
            // TEXTBOX_WatchDogOutTime
            // 
            resources.ApplyResources(this.TEXTBOX_WatchDogOutTime, "TEXTBOX_WatchDogOutTime");
            this.TEXTBOX_WatchDogOutTime.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.TEXTBOX_WatchDogOutTime.Name = "TEXTBOX_WatchDogOutTime";
            this.TEXTBOX_WatchDogOutTime.TextChanged += new System.EventHandler(this.TEXTBOX_WatchDogOutTime_TextChanged);
            // 
            // NET_GW_TEXTBOX
            // 
            resources.ApplyResources(this.NET_GW_TEXTBOX, "NET_GW_TEXTBOX");
            this.NET_GW_TEXTBOX.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.NET_GW_TEXTBOX.Name = "NET_GW_TEXTBOX";
            this.NET_GW_TEXTBOX.Leave += new System.EventHandler(this.NET_GW_TEXTBOX_Leave);
            // 
            // MGPORT_CONTROL_TEXTBOX
            // 
            resources.ApplyResources(this.MGPORT_CONTROL_TEXTBOX, "MGPORT_CONTROL_TEXTBOX");
            this.MGPORT_CONTROL_TEXTBOX.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.MGPORT_CONTROL_TEXTBOX.Name = "MGPORT_CONTROL_TEXTBOX";
            this.MGPORT_CONTROL_TEXTBOX.TextChanged += new System.EventHandler(this.MGPORT_CONTROL_TEXTBOX_TextChanged);
            // 
            // MGPORT_DATA_TEXTBOX
            // 
            resources.ApplyResources(this.MGPORT_DATA_TEXTBOX, "MGPORT_DATA_TEXTBOX");
            this.MGPORT_DATA_TEXTBOX.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.MGPORT_DATA_TEXTBOX.Name = "MGPORT_DATA_TEXTBOX";
            this.MGPORT_DATA_TEXTBOX.TextChanged += new System.EventHandler(this.MGPORT_DATA_TEXTBOX_TextChanged);
            // 
            // MGSUBIP_TEXTBOX
            // 
            resources.ApplyResources(this.MGSUBIP_TEXTBOX, "MGSUBIP_TEXTBOX");
            this.MGSUBIP_TEXTBOX.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.MGSUBIP_TEXTBOX.Name = "MGSUBIP_TEXTBOX";
            this.MGSUBIP_TEXTBOX.Leave += new System.EventHandler(this.MGSUBIP_TEXTBOX_Leave);
            // 
            // MGIP_TEXTBOX
            // 
            resources.ApplyResources(this.MGIP_TEXTBOX, "MGIP_TEXTBOX");
            this.MGIP_TEXTBOX.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.MGIP_TEXTBOX.Name = "MGIP_TEXTBOX";
            this.MGIP_TEXTBOX.Leave += new System.EventHandler(this.MGIP_TEXTBOX_Leave);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label_DownStatu
            // 
            resources.ApplyResources(this.label_DownStatu, "label_DownStatu");
            this.label_DownStatu.BackColor = System.Drawing.Color.Transparent;
            this.label_DownStatu.Name = "label_DownStatu";
            // 
            // NET_GW_LABEL
            // 
            resources.ApplyResources(this.NET_GW_LABEL, "NET_GW_LABEL");
            this.NET_GW_LABEL.Name = "NET_GW_LABEL";
            // 
            // ControlPort_label
            // 
            resources.ApplyResources(this.ControlPort_label, "ControlPort_label");
            this.ControlPort_label.Name = "ControlPort_label";
            // 
            // DataPort_label
            // 
            resources.ApplyResources(this.DataPort_label, "DataPort_label");
            this.DataPort_label.Name = "DataPort_label";
            // 
            // Subnet_label
            // 
            resources.ApplyResources(this.Subnet_label, "Subnet_label");
            this.Subnet_label.Name = "Subnet_label";
            // 
            // MGIP_label
            // 
            resources.ApplyResources(this.MGIP_label, "MGIP_label");
            this.MGIP_label.ForeColor = System.Drawing.SystemColors.WindowText;
            this.MGIP_label.Name = "MGIP_label";
            // 
            // ImportConfig_btn
            // 
            resources.ApplyResources(this.ImportConfig_btn, "ImportConfig_btn");
            this.ImportConfig_btn.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ImportConfig_btn.Name = "ImportConfig_btn";
            this.ImportConfig_btn.UseVisualStyleBackColor = true;
            this.ImportConfig_btn.Click += new System.EventHandler(this.ImportConfig_btn_Click);
            this.ImportConfig_btn.MouseLeave += new System.EventHandler(this.ImportConfig_btn_MouseLeave);
            this.ImportConfig_btn.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ImportConfig_btn_MouseMove);
            // 
            // Output_btn
            // 
            resources.ApplyResources(this.Output_btn, "Output_btn");
            this.Output_btn.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Output_btn.Name = "Output_btn";
            this.Output_btn.UseVisualStyleBackColor = true;
            this.Output_btn.Click += new System.EventHandler(this.Output_btn_Click);
            this.Output_btn.MouseLeave += new System.EventHandler(this.Output_btn_MouseLeave);
            this.Output_btn.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Output_btn_MouseMove);
            // 
            // ConfigTree_Groupbox
            // 
            resources.ApplyResources(this.ConfigTree_Groupbox, "ConfigTree_Groupbox");
            this.tableLayoutPanel1.SetColumnSpan(this.ConfigTree_Groupbox, 2);
            this.ConfigTree_Groupbox.Controls.Add(this.ConfigTree);
            this.ConfigTree_Groupbox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ConfigTree_Groupbox.Name = "ConfigTree_Groupbox";
            this.ConfigTree_Groupbox.TabStop = false;
            this.ConfigTree_Groupbox.MouseHover += new System.EventHandler(this.ConfigTree_Groupbox_MouseHover);
            // 
            // ConfigTree
            // 
            resources.ApplyResources(this.ConfigTree, "ConfigTree");
            this.ConfigTree.AllowDrop = true;
            this.ConfigTree.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ConfigTree.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ConfigTree.ContextMenuStrip = this.ConfigTree_context;
            this.ConfigTree.ImageList = this.configtree_imageList;
            this.ConfigTree.Name = "ConfigTree";
            this.ConfigTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("ConfigTree.Nodes")))});
            this.ConfigTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.ConfigTree_AfterSelect);
            this.ConfigTree.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.ConfigTree_NodeMouseClick);
            this.ConfigTree.DragDrop += new System.Windows.Forms.DragEventHandler(this.ConfigTree_DragDrop);
            this.ConfigTree.DragEnter += new System.Windows.Forms.DragEventHandler(this.ConfigTree_DragEnter);
            this.ConfigTree.DoubleClick += new System.EventHandler(this.ConfigTree_DoubleClick);
            this.ConfigTree.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ConfigTree_KeyDown);
            this.ConfigTree.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ConfigTree_MouseClick);
            // 
            // ConfigTree_context
            // 
            resources.ApplyResources(this.ConfigTree_context, "ConfigTree_context");
            this.ConfigTree_context.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.ConfigTree_context.Name = "ConfigTree_context";
            this.ConfigTree_context.Opening += new System.ComponentModel.CancelEventHandler(this.ConfigTree_context_Opening);
            // 
            // configtree_imageList
            // 
            this.configtree_imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("configtree_imageList.ImageStream")));
            this.configtree_imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.configtree_imageList.Images.SetKeyName(0, "串口图标.jpg");
            this.configtree_imageList.Images.SetKeyName(1, "IO模块图标.JPG");
            this.configtree_imageList.Images.SetKeyName(2, "RJ45.JPG");
            // 
            // download_address_btn
            // 
            resources.ApplyResources(this.download_address_btn, "download_address_btn");
            this.download_address_btn.ForeColor = System.Drawing.SystemColors.WindowText;
            this.download_address_btn.Name = "download_address_btn";
            this.download_address_btn.UseVisualStyleBackColor = true;
            this.download_address_btn.Click += new System.EventHandler(this.download_address_btn_Click);
            this.download_address_btn.MouseLeave += new System.EventHandler(this.download_address_btn_MouseLeave);
            this.download_address_btn.MouseMove += new System.Windows.Forms.MouseEventHandler(this.download_address_btn_MouseMove);
            // 
            // upload_address_btn
            // 
            resources.ApplyResources(this.upload_address_btn, "upload_address_btn");
            this.upload_address_btn.BackColor = System.Drawing.Color.Transparent;
            this.upload_address_btn.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
            this.upload_address_btn.ForeColor = System.Drawing.SystemColors.WindowText;
            this.upload_address_btn.Name = "upload_address_btn";
            this.upload_address_btn.UseVisualStyleBackColor = false;
            this.upload_address_btn.Click += new System.EventHandler(this.upload_address_btn_Click);
            this.upload_address_btn.MouseLeave += new System.EventHandler(this.upload_address_btn_MouseLeave);
            this.upload_address_btn.MouseMove += new System.Windows.Forms.MouseEventHandler(this.upload_address_btn_MouseMove);
            // 
            // ConfigTree_att_contex
            // 
            resources.ApplyResources(this.ConfigTree_att_contex, "ConfigTree_att_contex");
            this.ConfigTree_att_contex.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.ConfigTree_att_contex.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addslave_ToolStripMenuItem,
            this.delslave_ToolStripMenuItem,
            this.toolStripSeparator1,
            this.namechange_ToolStripMenuItem,
            this.attri_ToolStripMenuItem,
            this.toolStripSeparator2,
            this.delmodel_ToolStripMenuItem});
            this.ConfigTree_att_contex.Name = "contextMenuStrip1";
            // 
            // addslave_ToolStripMenuItem
            // 
            resources.ApplyResources(this.addslave_ToolStripMenuItem, "addslave_ToolStripMenuItem");
            this.addslave_ToolStripMenuItem.Name = "addslave_ToolStripMenuItem";
            this.addslave_ToolStripMenuItem.Click += new System.EventHandler(this.menu_addslave_click);
            // 
            // delslave_ToolStripMenuItem
            // 
            resources.ApplyResources(this.delslave_ToolStripMenuItem, "delslave_ToolStripMenuItem");
            this.delslave_ToolStripMenuItem.Name = "delslave_ToolStripMenuItem";
            this.delslave_ToolStripMenuItem.Click += new System.EventHandler(this.menu_delslave_click);
            // 
            // toolStripSeparator1
            // 
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // namechange_ToolStripMenuItem
            // 
            resources.ApplyResources(this.namechange_ToolStripMenuItem, "namechange_ToolStripMenuItem");
            this.namechange_ToolStripMenuItem.Name = "namechange_ToolStripMenuItem";
            this.namechange_ToolStripMenuItem.Click += new System.EventHandler(this.namechange_ToolStripMenuItem_Click);
            // 
            // attri_ToolStripMenuItem
            // 
            resources.ApplyResources(this.attri_ToolStripMenuItem, "attri_ToolStripMenuItem");
            this.attri_ToolStripMenuItem.Name = "attri_ToolStripMenuItem";
            this.attri_ToolStripMenuItem.Click += new System.EventHandler(this.menu_attri_click);
            // 
            // toolStripSeparator2
            // 
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // delmodel_ToolStripMenuItem
            // 
            resources.ApplyResources(this.delmodel_ToolStripMenuItem, "delmodel_ToolStripMenuItem");
            this.delmodel_ToolStripMenuItem.Name = "delmodel_ToolStripMenuItem";
            this.delmodel_ToolStripMenuItem.Click += new System.EventHandler(this.menu_del_click);
            // 
            // MainMenutrip
            // 
            resources.ApplyResources(this.MainMenutrip, "MainMenutrip");
            this.MainMenutrip.BackColor = System.Drawing.Color.Transparent;
            this.MainMenutrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.MainMenutrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.File_menu,
            this.通讯ToolStripMenuItem,
            this.高级ToolStripMenuItem,
            this.languageToolStripMenuItem,
            this.iOTToolStripMenuItem,
            this.关于ToolStripMenuItem});
            this.MainMenutrip.Name = "MainMenutrip";
            // 
            // File_menu
            // 
            resources.ApplyResources(this.File_menu, "File_menu");
            this.File_menu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Open_Config_menu,
            this.Save_Config_menu,
            this.Prog_exit_menu});
            this.File_menu.ForeColor = System.Drawing.SystemColors.MenuText;
            this.File_menu.Name = "File_menu";
            // 
            // Open_Config_menu
            // 
            resources.ApplyResources(this.Open_Config_menu, "Open_Config_menu");
            this.Open_Config_menu.BackColor = System.Drawing.SystemColors.Control;
            this.Open_Config_menu.Name = "Open_Config_menu";
            this.Open_Config_menu.Click += new System.EventHandler(this.Open_Config_menu_Click);
            // 
            // Save_Config_menu
            // 
            resources.ApplyResources(this.Save_Config_menu, "Save_Config_menu");
            this.Save_Config_menu.BackColor = System.Drawing.SystemColors.Control;
            this.Save_Config_menu.Name = "Save_Config_menu";
            this.Save_Config_menu.Click += new System.EventHandler(this.Save_Config_menu_Click);
            // 
            // Prog_exit_menu
            // 
            resources.ApplyResources(this.Prog_exit_menu, "Prog_exit_menu");
            this.Prog_exit_menu.BackColor = System.Drawing.SystemColors.Control;
            this.Prog_exit_menu.Name = "Prog_exit_menu";
            this.Prog_exit_menu.Click += new System.EventHandler(this.Prog_exit_menu_Click);
            // 
            // 通讯ToolStripMenuItem
            // 
            resources.ApplyResources(this.通讯ToolStripMenuItem, "通讯ToolStripMenuItem");
            this.通讯ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Trans_menu,
            this.下载网关配置ToolStripMenuItem,
            this.上载网关配置信息ToolStripMenuItem,
            this.Settings_menu,
            this.ToolStripMenuItemScan});
            this.通讯ToolStripMenuItem.ForeColor = System.Drawing.SystemColors.MenuText;
            this.通讯ToolStripMenuItem.Name = "通讯ToolStripMenuItem";
            // 
            // Trans_menu
            // 
            resources.ApplyResources(this.Trans_menu, "Trans_menu");
            this.Trans_menu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ConnectMG_menu,
            this.DisConnect_menu});
            this.Trans_menu.Name = "Trans_menu";
            // 
            // ConnectMG_menu
            // 
            resources.ApplyResources(this.ConnectMG_menu, "ConnectMG_menu");
            this.ConnectMG_menu.Name = "ConnectMG_menu";
            this.ConnectMG_menu.Click += new System.EventHandler(this.Connect_btn_Click);
            // 
            // DisConnect_menu
            // 
            resources.ApplyResources(this.DisConnect_menu, "DisConnect_menu");
            this.DisConnect_menu.Name = "DisConnect_menu";
            this.DisConnect_menu.Click += new System.EventHandler(this.DisConnect_btn_Click);
            // 
            // 下载网关配置ToolStripMenuItem
            // 
            resources.ApplyResources(this.下载网关配置ToolStripMenuItem, "下载网关配置ToolStripMenuItem");
            this.下载网关配置ToolStripMenuItem.Name = "下载网关配置ToolStripMenuItem";
            this.下载网关配置ToolStripMenuItem.Click += new System.EventHandler(this.download_address_btn_Click);
            // 
            // 上载网关配置信息ToolStripMenuItem
            // 
            resources.ApplyResources(this.上载网关配置信息ToolStripMenuItem, "上载网关配置信息ToolStripMenuItem");
            this.上载网关配置信息ToolStripMenuItem.Name = "上载网关配置信息ToolStripMenuItem";
            this.上载网关配置信息ToolStripMenuItem.Click += new System.EventHandler(this.upload_address_btn_Click);
            // 
            // Settings_menu
            // 
            resources.ApplyResources(this.Settings_menu, "Settings_menu");
            this.Settings_menu.Name = "Settings_menu";
            this.Settings_menu.Click += new System.EventHandler(this.Settings_menu_Click);
            // 
            // ToolStripMenuItemScan
            // 
            resources.ApplyResources(this.ToolStripMenuItemScan, "ToolStripMenuItemScan");
            this.ToolStripMenuItemScan.Name = "ToolStripMenuItemScan";
            this.ToolStripMenuItemScan.Click += new System.EventHandler(this.ToolStripMenuItem_Scan_Click);
            // 
            // 高级ToolStripMenuItem
            // 
            resources.ApplyResources(this.高级ToolStripMenuItem, "高级ToolStripMenuItem");
            this.高级ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DeBugForm_show_menuitem,
            this.changeMAC_menuitem,
            this.directout_menu_item});
            this.高级ToolStripMenuItem.ForeColor = System.Drawing.SystemColors.MenuText;
            this.高级ToolStripMenuItem.Name = "高级ToolStripMenuItem";
            // 
            // DeBugForm_show_menuitem
            // 
            resources.ApplyResources(this.DeBugForm_show_menuitem, "DeBugForm_show_menuitem");
            this.DeBugForm_show_menuitem.Name = "DeBugForm_show_menuitem";
            this.DeBugForm_show_menuitem.Click += new System.EventHandler(this.DeBugForm_show_menuitem_Click);
            // 
            // changeMAC_menuitem
            // 
            resources.ApplyResources(this.changeMAC_menuitem, "changeMAC_menuitem");
            this.changeMAC_menuitem.Name = "changeMAC_menuitem";
            this.changeMAC_menuitem.Click += new System.EventHandler(this.changeMAC_menuitem_Click);
            // 
            // directout_menu_item
            // 
            resources.ApplyResources(this.directout_menu_item, "directout_menu_item");
            this.directout_menu_item.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.directoutput_menu_item,
            this.reflection_menu_item});
            this.directout_menu_item.Name = "directout_menu_item";
            // 
            // directoutput_menu_item
            // 
            resources.ApplyResources(this.directoutput_menu_item, "directoutput_menu_item");
            this.directoutput_menu_item.Checked = true;
            this.directoutput_menu_item.CheckState = System.Windows.Forms.CheckState.Checked;
            this.directoutput_menu_item.Name = "directoutput_menu_item";
            this.directoutput_menu_item.Click += new System.EventHandler(this.directoutput_menu_item_Click);
            // 
            // reflection_menu_item
            // 
            resources.ApplyResources(this.reflection_menu_item, "reflection_menu_item");
            this.reflection_menu_item.Name = "reflection_menu_item";
            this.reflection_menu_item.Click += new System.EventHandler(this.reflection_menu_item_Click);
            // 
            // languageToolStripMenuItem
            // 
            resources.ApplyResources(this.languageToolStripMenuItem, "languageToolStripMenuItem");
            this.languageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.中文ToolStripMenuItem,
            this.englishToolStripMenuItem});
            this.languageToolStripMenuItem.Name = "languageToolStripMenuItem";
            // 
            // 中文ToolStripMenuItem
            // 
            resources.ApplyResources(this.中文ToolStripMenuItem, "中文ToolStripMenuItem");
            this.中文ToolStripMenuItem.Name = "中文ToolStripMenuItem";
            this.中文ToolStripMenuItem.Click += new System.EventHandler(this.中文ToolStripMenuItem_Click);
            // 
            // englishToolStripMenuItem
            // 
            resources.ApplyResources(this.englishToolStripMenuItem, "englishToolStripMenuItem");
            this.englishToolStripMenuItem.Name = "englishToolStripMenuItem";
            this.englishToolStripMenuItem.Click += new System.EventHandler(this.englishToolStripMenuItem_Click);
            // 
            // iOTToolStripMenuItem
            // 
            resources.ApplyResources(this.iOTToolStripMenuItem, "iOTToolStripMenuItem");
            this.iOTToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mGIOT01ToolStripMenuItem});
            this.iOTToolStripMenuItem.Name = "iOTToolStripMenuItem";
            // 
            // mGIOT01ToolStripMenuItem
            // 
            resources.ApplyResources(this.mGIOT01ToolStripMenuItem, "mGIOT01ToolStripMenuItem");
            this.mGIOT01ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_Scan,
            this.ToolStripMenuItem_Config});
            this.mGIOT01ToolStripMenuItem.Name = "mGIOT01ToolStripMenuItem";
            // 
            // ToolStripMenuItem_Scan
            // 
            resources.ApplyResources(this.ToolStripMenuItem_Scan, "ToolStripMenuItem_Scan");
            this.ToolStripMenuItem_Scan.Name = "ToolStripMenuItem_Scan";
            this.ToolStripMenuItem_Scan.Click += new System.EventHandler(this.ToolStripMenuItem_Scan_Click);
            // 
            // ToolStripMenuItem_Config
            // 
            resources.ApplyResources(this.ToolStripMenuItem_Config, "ToolStripMenuItem_Config");
            this.ToolStripMenuItem_Config.Name = "ToolStripMenuItem_Config";
            this.ToolStripMenuItem_Config.Click += new System.EventHandler(this.ToolStripMenuItem_Config_Click);
            // 
            // 关于ToolStripMenuItem
            // 
            resources.ApplyResources(this.关于ToolStripMenuItem, "关于ToolStripMenuItem");
            this.关于ToolStripMenuItem.ForeColor = System.Drawing.SystemColors.MenuText;
            this.关于ToolStripMenuItem.Name = "关于ToolStripMenuItem";
            this.关于ToolStripMenuItem.Click += new System.EventHandler(this.关于ToolStripMenuItem_Click);
            // 
            // openConFigXml
            // 
            this.openConFigXml.FileName = "openFileDialog1";
            resources.ApplyResources(this.openConFigXml, "openConFigXml");
            // 
            // saveConFigXml
            // 
            resources.ApplyResources(this.saveConFigXml, "saveConFigXml");
            // 
            // data_send_timer
            // 
            this.data_send_timer.Interval = 300;
            this.data_send_timer.Tick += new System.EventHandler(this.data_send_timer_Tick);
            // 
            // data_receive_timer
            // 
            this.data_receive_timer.Interval = 500;
            this.data_receive_timer.Tick += new System.EventHandler(this.data_receive_timer_Tick);
            // 
            // timer_DownLoadConn
            // 
            this.timer_DownLoadConn.Interval = 500;
            this.timer_DownLoadConn.Tick += new System.EventHandler(this.timer_DownLoadConn_Tick);
            // 
            // ConfigTree_deldevice
            // 
            resources.ApplyResources(this.ConfigTree_deldevice, "ConfigTree_deldevice");
            this.ConfigTree_deldevice.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.ConfigTree_deldevice.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_deldevice,
            this.toolStripMenuItem_deviceserialinf,
            this.toolStripMenuItem_changedevice});
            this.ConfigTree_deldevice.Name = "contextMenuStrip1";
            // 
            // toolStripMenuItem_deldevice
            // 
            resources.ApplyResources(this.toolStripMenuItem_deldevice, "toolStripMenuItem_deldevice");
            this.toolStripMenuItem_deldevice.Name = "toolStripMenuItem_deldevice";
            this.toolStripMenuItem_deldevice.Click += new System.EventHandler(this.toolStripMenuItem_deldevice_Click);
            // 
            // toolStripMenuItem_deviceserialinf
            // 
            resources.ApplyResources(this.toolStripMenuItem_deviceserialinf, "toolStripMenuItem_deviceserialinf");
            this.toolStripMenuItem_deviceserialinf.Name = "toolStripMenuItem_deviceserialinf";
            this.toolStripMenuItem_deviceserialinf.Click += new System.EventHandler(this.toolStripMenuItem_deviceserialinf_Click);
            // 
            // toolStripMenuItem_changedevice
            // 
            resources.ApplyResources(this.toolStripMenuItem_changedevice, "toolStripMenuItem_changedevice");
            this.toolStripMenuItem_changedevice.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_changeto_odots2e1,
            this.ToolStripMenuItem_changeto_odots2e2,
            this.ToolStripMenuItem_changeto_odots4e2,
            this.ToolStripMenuItem_changeto_mgs1ex});
            this.toolStripMenuItem_changedevice.Name = "toolStripMenuItem_changedevice";
            // 
            // ToolStripMenuItem_changeto_odots2e1
            // 
            resources.ApplyResources(this.ToolStripMenuItem_changeto_odots2e1, "ToolStripMenuItem_changeto_odots2e1");
            this.ToolStripMenuItem_changeto_odots2e1.Name = "ToolStripMenuItem_changeto_odots2e1";
            this.ToolStripMenuItem_changeto_odots2e1.Click += new System.EventHandler(this.ToolStripMenuItem_changeto_odots2e1_Click);
            // 
            // ToolStripMenuItem_changeto_odots2e2
            // 
            resources.ApplyResources(this.ToolStripMenuItem_changeto_odots2e2, "ToolStripMenuItem_changeto_odots2e2");
            this.ToolStripMenuItem_changeto_odots2e2.Name = "ToolStripMenuItem_changeto_odots2e2";
            this.ToolStripMenuItem_changeto_odots2e2.Click += new System.EventHandler(this.ToolStripMenuItem_changeto_odots2e2_Click);
            // 
            // ToolStripMenuItem_changeto_odots4e2
            // 
            resources.ApplyResources(this.ToolStripMenuItem_changeto_odots4e2, "ToolStripMenuItem_changeto_odots4e2");
            this.ToolStripMenuItem_changeto_odots4e2.Name = "ToolStripMenuItem_changeto_odots4e2";
            this.ToolStripMenuItem_changeto_odots4e2.Click += new System.EventHandler(this.ToolStripMenuItem_changeto_odots4e2_Click);
            // 
            // ToolStripMenuItem_changeto_mgs1ex
            // 
            resources.ApplyResources(this.ToolStripMenuItem_changeto_mgs1ex, "ToolStripMenuItem_changeto_mgs1ex");
            this.ToolStripMenuItem_changeto_mgs1ex.Name = "ToolStripMenuItem_changeto_mgs1ex";
            this.ToolStripMenuItem_changeto_mgs1ex.Click += new System.EventHandler(this.ToolStripMenuItem_changeto_mgs1ex_Click);
            // 
            // ConfigTree_aslave
            // 
            resources.ApplyResources(this.ConfigTree_aslave, "ConfigTree_aslave");
            this.ConfigTree_aslave.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.ConfigTree_aslave.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_addslave,
            this.toolStripMenuItem_cominfo,
            this.toolStripMenuItem_copyslave,
            this.toolStripMenuItem_paste});
            this.ConfigTree_aslave.Name = "contextMenuStrip1";
            // 
            // toolStripMenuItem_addslave
            // 
            resources.ApplyResources(this.toolStripMenuItem_addslave, "toolStripMenuItem_addslave");
            this.toolStripMenuItem_addslave.Name = "toolStripMenuItem_addslave";
            this.toolStripMenuItem_addslave.Click += new System.EventHandler(this.toolStripMenuItem_addslave_Click);
            // 
            // toolStripMenuItem_cominfo
            // 
            resources.ApplyResources(this.toolStripMenuItem_cominfo, "toolStripMenuItem_cominfo");
            this.toolStripMenuItem_cominfo.Name = "toolStripMenuItem_cominfo";
            this.toolStripMenuItem_cominfo.Click += new System.EventHandler(this.toolStripMenuItem_cominfo_Click);
            // 
            // toolStripMenuItem_copyslave
            // 
            resources.ApplyResources(this.toolStripMenuItem_copyslave, "toolStripMenuItem_copyslave");
            this.toolStripMenuItem_copyslave.Name = "toolStripMenuItem_copyslave";
            this.toolStripMenuItem_copyslave.Click += new System.EventHandler(this.toolStripMenuItem_copyslave_Click);
            // 
            // toolStripMenuItem_paste
            // 
            resources.ApplyResources(this.toolStripMenuItem_paste, "toolStripMenuItem_paste");
            this.toolStripMenuItem_paste.Name = "toolStripMenuItem_paste";
            this.toolStripMenuItem_paste.Click += new System.EventHandler(this.toolStripMenuItem_paste_Click);
            // 
            // ConfigTree_dslave
            // 
            resources.ApplyResources(this.ConfigTree_dslave, "ConfigTree_dslave");
            this.ConfigTree_dslave.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.ConfigTree_dslave.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_dlslave,
            this.toolStripMenuItem_rename,
            this.ToolStripMenuItem_slaveinf,
            this.ToolStripMenuItem_datatable,
            this.ToolStripMenuItem_copy});
            this.ConfigTree_dslave.Name = "contextMenuStrip1";
            // 
            // toolStripMenuItem_dlslave
            // 
            resources.ApplyResources(this.toolStripMenuItem_dlslave, "toolStripMenuItem_dlslave");
            this.toolStripMenuItem_dlslave.Name = "toolStripMenuItem_dlslave";
            this.toolStripMenuItem_dlslave.Click += new System.EventHandler(this.toolStripMenuItem_dlslave_Click);
            // 
            // toolStripMenuItem_rename
            // 
            resources.ApplyResources(this.toolStripMenuItem_rename, "toolStripMenuItem_rename");
            this.toolStripMenuItem_rename.Name = "toolStripMenuItem_rename";
            this.toolStripMenuItem_rename.Click += new System.EventHandler(this.toolStripMenuItem_rename_Click);
            // 
            // ToolStripMenuItem_slaveinf
            // 
            resources.ApplyResources(this.ToolStripMenuItem_slaveinf, "ToolStripMenuItem_slaveinf");
            this.ToolStripMenuItem_slaveinf.Name = "ToolStripMenuItem_slaveinf";
            this.ToolStripMenuItem_slaveinf.Click += new System.EventHandler(this.从站属性ToolStripMenuItem_Click);
            // 
            // ToolStripMenuItem_datatable
            // 
            resources.ApplyResources(this.ToolStripMenuItem_datatable, "ToolStripMenuItem_datatable");
            this.ToolStripMenuItem_datatable.Name = "ToolStripMenuItem_datatable";
            this.ToolStripMenuItem_datatable.Click += new System.EventHandler(this.数据地址映射表ToolStripMenuItem_Click);
            // 
            // ToolStripMenuItem_copy
            // 
            resources.ApplyResources(this.ToolStripMenuItem_copy, "ToolStripMenuItem_copy");
            this.ToolStripMenuItem_copy.Name = "ToolStripMenuItem_copy";
            this.ToolStripMenuItem_copy.Click += new System.EventHandler(this.ToolStripMenuItem_copy_Click);
            // 
            // EXIT_btn
            // 
            resources.ApplyResources(this.EXIT_btn, "EXIT_btn");
            this.EXIT_btn.BackColor = System.Drawing.Color.Transparent;
            this.EXIT_btn.Name = "EXIT_btn";
            this.EXIT_btn.UseVisualStyleBackColor = false;
            this.EXIT_btn.Click += new System.EventHandler(this.EXIT_btn_Click);
            // 
            // Connect_btn
            // 
            resources.ApplyResources(this.Connect_btn, "Connect_btn");
            this.Connect_btn.BackColor = System.Drawing.Color.Transparent;
            this.Connect_btn.Name = "Connect_btn";
            this.Connect_btn.UseVisualStyleBackColor = false;
            this.Connect_btn.Click += new System.EventHandler(this.Connect_btn_Click);
            // 
            // DisConnect_btn
            // 
            resources.ApplyResources(this.DisConnect_btn, "DisConnect_btn");
            this.DisConnect_btn.BackColor = System.Drawing.Color.Transparent;
            this.DisConnect_btn.Name = "DisConnect_btn";
            this.DisConnect_btn.UseVisualStyleBackColor = false;
            this.DisConnect_btn.Click += new System.EventHandler(this.DisConnect_btn_Click);
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AllowDrop = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.MainMenutrip);
            this.Controls.Add(this.EXIT_btn);
            this.Controls.Add(this.DisConnect_btn);
            this.Controls.Add(this.Connect_btn);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MainMenuStrip = this.MainMenutrip;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ETH_Groupbox.ResumeLayout(false);
            this.ETH_Groupbox.PerformLayout();
            this.ConfigTree_Groupbox.ResumeLayout(false);
            this.ConfigTree_att_contex.ResumeLayout(false);
            this.MainMenutrip.ResumeLayout(false);
            this.MainMenutrip.PerformLayout();
            this.ConfigTree_deldevice.ResumeLayout(false);
            this.ConfigTree_aslave.ResumeLayout(false);
            this.ConfigTree_dslave.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }

}
