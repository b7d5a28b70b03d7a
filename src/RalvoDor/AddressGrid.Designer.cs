namespace RalvoDor
{
    partial class AddressGrid
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddressGrid));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.AddressView_grid = new System.Windows.Forms.DataGridView();
            this.GridView_RightMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.DelSelectRow_grid_rmt = new System.Windows.Forms.ToolStripMenuItem();
            this.Cancel_GridClose_btn = new System.Windows.Forms.Button();
            this.OK_GridClose_btn = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.slave_num_textbox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.name_textbox = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.ModBusNum = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.StartRemoteAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataNums = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BRINERIO_address = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TimeOut = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataChange_chk = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.AddressView_grid)).BeginInit();
            this.GridView_RightMenu.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // AddressView_grid
            // 
            this.AddressView_grid.AllowUserToOrderColumns = true;
            resources.ApplyResources(this.AddressView_grid, "AddressView_grid");
            this.AddressView_grid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.AddressView_grid.BackgroundColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.AddressView_grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.AddressView_grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.AddressView_grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ModBusNum,
            this.StartRemoteAddress,
            this.DataNums,
            this.BRINERIO_address,
            this.TimeOut,
            this.DataChange_chk});
            this.AddressView_grid.ContextMenuStrip = this.GridView_RightMenu;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.AddressView_grid.DefaultCellStyle = dataGridViewCellStyle2;
            this.AddressView_grid.Name = "AddressView_grid";
            this.AddressView_grid.RowTemplate.Height = 23;
            this.AddressView_grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.AddressView_grid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.AddressView_grid_CellContentClick);
            this.AddressView_grid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.AddressView_grid_CellEndEdit);
            this.AddressView_grid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.AddressView_grid_CellValueChanged);
            this.AddressView_grid.DefaultValuesNeeded += new System.Windows.Forms.DataGridViewRowEventHandler(this.AddressView_grid_DefaultValuesNeeded);
            this.AddressView_grid.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.AddressView_grid_RowsAdded);
            this.AddressView_grid.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.AddressView_grid_RowsRemoved);
            // 
            // GridView_RightMenu
            // 
            this.GridView_RightMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.GridView_RightMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DelSelectRow_grid_rmt});
            this.GridView_RightMenu.Name = "GridView_RightMenu";
            resources.ApplyResources(this.GridView_RightMenu, "GridView_RightMenu");
            this.GridView_RightMenu.Opening += new System.ComponentModel.CancelEventHandler(this.GridView_RightMenu_Opening);
            // 
            // DelSelectRow_grid_rmt
            // 
            this.DelSelectRow_grid_rmt.Name = "DelSelectRow_grid_rmt";
            resources.ApplyResources(this.DelSelectRow_grid_rmt, "DelSelectRow_grid_rmt");
            this.DelSelectRow_grid_rmt.Click += new System.EventHandler(this.DelSelectRow_grid_rmt_Click);
            // 
            // Cancel_GridClose_btn
            // 
            resources.ApplyResources(this.Cancel_GridClose_btn, "Cancel_GridClose_btn");
            this.Cancel_GridClose_btn.BackColor = System.Drawing.Color.Transparent;
            this.Cancel_GridClose_btn.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Cancel_GridClose_btn.Name = "Cancel_GridClose_btn";
            this.Cancel_GridClose_btn.UseVisualStyleBackColor = false;
            this.Cancel_GridClose_btn.Click += new System.EventHandler(this.GridClose_btn_Click);
            // 
            // OK_GridClose_btn
            // 
            resources.ApplyResources(this.OK_GridClose_btn, "OK_GridClose_btn");
            this.OK_GridClose_btn.BackColor = System.Drawing.Color.Transparent;
            this.OK_GridClose_btn.ForeColor = System.Drawing.SystemColors.WindowText;
            this.OK_GridClose_btn.Name = "OK_GridClose_btn";
            this.OK_GridClose_btn.UseVisualStyleBackColor = false;
            this.OK_GridClose_btn.Click += new System.EventHandler(this.OK_GridClose_btn_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label1.Name = "label1";
            // 
            // slave_num_textbox
            // 
            resources.ApplyResources(this.slave_num_textbox, "slave_num_textbox");
            this.slave_num_textbox.Name = "slave_num_textbox";
            this.slave_num_textbox.Leave += new System.EventHandler(this.slave_num_textbox_Leave);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label2.Name = "label2";
            // 
            // name_textbox
            // 
            resources.ApplyResources(this.name_textbox, "name_textbox");
            this.name_textbox.Name = "name_textbox";
            this.name_textbox.Leave += new System.EventHandler(this.name_textbox_Leave);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.Controls.Add(this.AddressView_grid, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // ModBusNum
            // 
            resources.ApplyResources(this.ModBusNum, "ModBusNum");
            this.ModBusNum.Items.AddRange(new object[] {
            "01 (0x) Read Coils(读线圈)",
            "02 (1x) Read Discrete Inputs(读离散量输入)",
            "03 (4x) Read Holding Registers(读保持寄存器)",
            "04 (3x) Read Input Registers(读输入寄存器)",
            "05 (0x) Write Single Coil(写单个线圈)",
            "06 (4x) Write Single Register(写单个寄存器)",
            "15 (0x) Write Multiple Coil(写多个线圈)",
            "16 (4x) Write Multiple Register(写多个寄存器)"});
            this.ModBusNum.Name = "ModBusNum";
            // 
            // StartRemoteAddress
            // 
            resources.ApplyResources(this.StartRemoteAddress, "StartRemoteAddress");
            this.StartRemoteAddress.Name = "StartRemoteAddress";
            // 
            // DataNums
            // 
            resources.ApplyResources(this.DataNums, "DataNums");
            this.DataNums.Name = "DataNums";
            // 
            // BRINERIO_address
            // 
            resources.ApplyResources(this.BRINERIO_address, "BRINERIO_address");
            this.BRINERIO_address.Name = "BRINERIO_address";
            // 
            // TimeOut
            // 
            resources.ApplyResources(this.TimeOut, "TimeOut");
            this.TimeOut.Name = "TimeOut";
            // 
            // DataChange_chk
            // 
            this.DataChange_chk.FalseValue = "false";
            resources.ApplyResources(this.DataChange_chk, "DataChange_chk");
            this.DataChange_chk.IndeterminateValue = "";
            this.DataChange_chk.Name = "DataChange_chk";
            this.DataChange_chk.TrueValue = "true";
            // 
            // AddressGrid
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.name_textbox);
            this.Controls.Add(this.slave_num_textbox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.OK_GridClose_btn);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.Cancel_GridClose_btn);
            this.DoubleBuffered = true;
            this.Name = "AddressGrid";
            this.Load += new System.EventHandler(this.AddressGrid_Load);
            ((System.ComponentModel.ISupportInitialize)(this.AddressView_grid)).EndInit();
            this.GridView_RightMenu.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.DataGridView AddressView_grid;
        private System.Windows.Forms.ContextMenuStrip GridView_RightMenu;
        private System.Windows.Forms.Button Cancel_GridClose_btn;
        private System.Windows.Forms.ToolStripMenuItem DelSelectRow_grid_rmt;
        private System.Windows.Forms.Button OK_GridClose_btn;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox slave_num_textbox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox name_textbox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.DataGridViewComboBoxColumn ModBusNum;
        private System.Windows.Forms.DataGridViewTextBoxColumn StartRemoteAddress;
        private System.Windows.Forms.DataGridViewTextBoxColumn DataNums;
        private System.Windows.Forms.DataGridViewTextBoxColumn BRINERIO_address;
        private System.Windows.Forms.DataGridViewTextBoxColumn TimeOut;
        private System.Windows.Forms.DataGridViewCheckBoxColumn DataChange_chk;
    }
}
