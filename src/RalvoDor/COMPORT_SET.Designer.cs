namespace RalvoDor
{
    partial class COMPORT_SET
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label_type;
        private System.Windows.Forms.ComboBox type_combo;
        private System.Windows.Forms.Label label_mode;
        private System.Windows.Forms.ComboBox mode_combo;
        private System.Windows.Forms.Label label_baud;
        private System.Windows.Forms.ComboBox baud_combo;
        private System.Windows.Forms.Label label_databit;
        private System.Windows.Forms.ComboBox databit_combo;
        private System.Windows.Forms.Label label_parity;
        private System.Windows.Forms.ComboBox parity_combo;
        private System.Windows.Forms.Label label_stopbit;
        private System.Windows.Forms.ComboBox stopbit_combo;
        private System.Windows.Forms.Label label_protocol;
        private System.Windows.Forms.ComboBox protocol_combo;
        private System.Windows.Forms.Label label_datatime;
        private System.Windows.Forms.NumericUpDown datatime_updown;
        private System.Windows.Forms.Label label_frame;
        private System.Windows.Forms.ComboBox frame_combo;
        private System.Windows.Forms.Label label_timeoutmode;
        private System.Windows.Forms.ComboBox timeoutmode_combo;
        private System.Windows.Forms.Label label_delay;
        private System.Windows.Forms.NumericUpDown delay_updown;
        private System.Windows.Forms.Button OK_btn;
        private System.Windows.Forms.Button cancel_btn;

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
            this.label_type = new System.Windows.Forms.Label();
            this.type_combo = new System.Windows.Forms.ComboBox();
            this.label_mode = new System.Windows.Forms.Label();
            this.mode_combo = new System.Windows.Forms.ComboBox();
            this.label_baud = new System.Windows.Forms.Label();
            this.baud_combo = new System.Windows.Forms.ComboBox();
            this.label_databit = new System.Windows.Forms.Label();
            this.databit_combo = new System.Windows.Forms.ComboBox();
            this.label_parity = new System.Windows.Forms.Label();
            this.parity_combo = new System.Windows.Forms.ComboBox();
            this.label_stopbit = new System.Windows.Forms.Label();
            this.stopbit_combo = new System.Windows.Forms.ComboBox();
            this.label_protocol = new System.Windows.Forms.Label();
            this.protocol_combo = new System.Windows.Forms.ComboBox();
            this.label_datatime = new System.Windows.Forms.Label();
            this.datatime_updown = new System.Windows.Forms.NumericUpDown();
            this.label_frame = new System.Windows.Forms.Label();
            this.frame_combo = new System.Windows.Forms.ComboBox();
            this.label_timeoutmode = new System.Windows.Forms.Label();
            this.timeoutmode_combo = new System.Windows.Forms.ComboBox();
            this.label_delay = new System.Windows.Forms.Label();
            this.delay_updown = new System.Windows.Forms.NumericUpDown();
            this.OK_btn = new System.Windows.Forms.Button();
            this.cancel_btn = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.datatime_updown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.delay_updown)).BeginInit();
            this.SuspendLayout();
            // 
            // label_type, type_combo
            // 
            this.label_type.Location = new System.Drawing.Point(12, 18);
            this.label_type.Name = "label_type";
            this.label_type.Size = new System.Drawing.Size(200, 20);
            this.type_combo.Location = new System.Drawing.Point(215, 15);
            this.type_combo.Name = "type_combo";
            this.type_combo.Size = new System.Drawing.Size(180, 21);
            this.type_combo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // label_mode, mode_combo
            // 
            this.label_mode.Location = new System.Drawing.Point(12, 50);
            this.label_mode.Name = "label_mode";
            this.label_mode.Size = new System.Drawing.Size(200, 20);
            this.mode_combo.Location = new System.Drawing.Point(215, 47);
            this.mode_combo.Name = "mode_combo";
            this.mode_combo.Size = new System.Drawing.Size(180, 21);
            this.mode_combo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mode_combo.Items.AddRange(new object[] {
            "Master mode(主站模式)",
            "Slave mode(从站模式)"});
            // 
            // label_baud, baud_combo
            // 
            this.label_baud.Location = new System.Drawing.Point(12, 82);
            this.label_baud.Name = "label_baud";
            this.label_baud.Size = new System.Drawing.Size(200, 20);
            this.baud_combo.Location = new System.Drawing.Point(215, 79);
            this.baud_combo.Name = "baud_combo";
            this.baud_combo.Size = new System.Drawing.Size(180, 21);
            this.baud_combo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.baud_combo.Items.AddRange(new object[] {
            "1200",
            "2400",
            "4800",
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            // 
            // label_databit, databit_combo
            // 
            this.label_databit.Location = new System.Drawing.Point(12, 114);
            this.label_databit.Name = "label_databit";
            this.label_databit.Size = new System.Drawing.Size(200, 20);
            this.databit_combo.Location = new System.Drawing.Point(215, 111);
            this.databit_combo.Name = "databit_combo";
            this.databit_combo.Size = new System.Drawing.Size(180, 21);
            this.databit_combo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.databit_combo.Items.AddRange(new object[] {
            "7",
            "8"});
            // 
            // label_parity, parity_combo
            // 
            this.label_parity.Location = new System.Drawing.Point(12, 146);
            this.label_parity.Name = "label_parity";
            this.label_parity.Size = new System.Drawing.Size(200, 20);
            this.parity_combo.Location = new System.Drawing.Point(215, 143);
            this.parity_combo.Name = "parity_combo";
            this.parity_combo.Size = new System.Drawing.Size(180, 21);
            this.parity_combo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.parity_combo.Items.AddRange(new object[] {
            "None(无)",
            "Odd(奇校验)",
            "Even(偶校验)"});
            // 
            // label_stopbit, stopbit_combo
            // 
            this.label_stopbit.Location = new System.Drawing.Point(12, 178);
            this.label_stopbit.Name = "label_stopbit";
            this.label_stopbit.Size = new System.Drawing.Size(200, 20);
            this.stopbit_combo.Location = new System.Drawing.Point(215, 175);
            this.stopbit_combo.Name = "stopbit_combo";
            this.stopbit_combo.Size = new System.Drawing.Size(180, 21);
            this.stopbit_combo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.stopbit_combo.Items.AddRange(new object[] {
            "1",
            "2"});
            // 
            // label_protocol, protocol_combo
            // 
            this.label_protocol.Location = new System.Drawing.Point(12, 210);
            this.label_protocol.Name = "label_protocol";
            this.label_protocol.Size = new System.Drawing.Size(200, 20);
            this.protocol_combo.Location = new System.Drawing.Point(215, 207);
            this.protocol_combo.Name = "protocol_combo";
            this.protocol_combo.Size = new System.Drawing.Size(180, 21);
            this.protocol_combo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.protocol_combo.Items.AddRange(new object[] {
            "ModBus RTU",
            "ModBus ASCII"});
            // 
            // label_datatime, datatime_updown
            // 
            this.label_datatime.Location = new System.Drawing.Point(12, 242);
            this.label_datatime.Name = "label_datatime";
            this.label_datatime.Size = new System.Drawing.Size(200, 20);
            this.datatime_updown.Location = new System.Drawing.Point(215, 239);
            this.datatime_updown.Name = "datatime_updown";
            this.datatime_updown.Size = new System.Drawing.Size(180, 21);
            this.datatime_updown.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            // 
            // label_frame, frame_combo
            // 
            this.label_frame.Location = new System.Drawing.Point(12, 274);
            this.label_frame.Name = "label_frame";
            this.label_frame.Size = new System.Drawing.Size(200, 20);
            this.frame_combo.Location = new System.Drawing.Point(215, 271);
            this.frame_combo.Name = "frame_combo";
            this.frame_combo.Size = new System.Drawing.Size(180, 21);
            this.frame_combo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.frame_combo.Items.AddRange(new object[] {
            "1.5t",
            "3.5t",
            "5t",
            "10t",
            "20t",
            "50t",
            "100t",
            "200t"});
            // 
            // label_timeoutmode, timeoutmode_combo
            // 
            this.label_timeoutmode.Location = new System.Drawing.Point(12, 306);
            this.label_timeoutmode.Name = "label_timeoutmode";
            this.label_timeoutmode.Size = new System.Drawing.Size(200, 20);
            this.timeoutmode_combo.Location = new System.Drawing.Point(215, 303);
            this.timeoutmode_combo.Name = "timeoutmode_combo";
            this.timeoutmode_combo.Size = new System.Drawing.Size(180, 21);
            this.timeoutmode_combo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.timeoutmode_combo.Items.AddRange(new object[] {
            "Holding(数据保持)",
            "Cleaning(数据清零)"});
            // 
            // label_delay, delay_updown
            // 
            this.label_delay.Location = new System.Drawing.Point(12, 338);
            this.label_delay.Name = "label_delay";
            this.label_delay.Size = new System.Drawing.Size(200, 20);
            this.delay_updown.Location = new System.Drawing.Point(215, 335);
            this.delay_updown.Name = "delay_updown";
            this.delay_updown.Size = new System.Drawing.Size(180, 21);
            this.delay_updown.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            // 
            // OK_btn
            // 
            this.OK_btn.Location = new System.Drawing.Point(90, 375);
            this.OK_btn.Name = "OK_btn";
            this.OK_btn.Size = new System.Drawing.Size(90, 28);
            this.OK_btn.Click += new System.EventHandler(this.OK_btn_Click);
            // 
            // cancel_btn
            // 
            this.cancel_btn.Location = new System.Drawing.Point(230, 375);
            this.cancel_btn.Name = "cancel_btn";
            this.cancel_btn.Size = new System.Drawing.Size(90, 28);
            this.cancel_btn.Click += new System.EventHandler(this.cancel_btn_Click);
            // 
            // COMPORT_SET
            // 
            this.AcceptButton = this.OK_btn;
            this.CancelButton = this.cancel_btn;
            this.ClientSize = new System.Drawing.Size(410, 417);
            this.Controls.Add(this.label_type);
            this.Controls.Add(this.type_combo);
            this.Controls.Add(this.label_mode);
            this.Controls.Add(this.mode_combo);
            this.Controls.Add(this.label_baud);
            this.Controls.Add(this.baud_combo);
            this.Controls.Add(this.label_databit);
            this.Controls.Add(this.databit_combo);
            this.Controls.Add(this.label_parity);
            this.Controls.Add(this.parity_combo);
            this.Controls.Add(this.label_stopbit);
            this.Controls.Add(this.stopbit_combo);
            this.Controls.Add(this.label_protocol);
            this.Controls.Add(this.protocol_combo);
            this.Controls.Add(this.label_datatime);
            this.Controls.Add(this.datatime_updown);
            this.Controls.Add(this.label_frame);
            this.Controls.Add(this.frame_combo);
            this.Controls.Add(this.label_timeoutmode);
            this.Controls.Add(this.timeoutmode_combo);
            this.Controls.Add(this.label_delay);
            this.Controls.Add(this.delay_updown);
            this.Controls.Add(this.OK_btn);
            this.Controls.Add(this.cancel_btn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "COMPORT_SET";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "COM";
            this.Load += new System.EventHandler(this.COMPORT_SET_Load);
            ((System.ComponentModel.ISupportInitialize)(this.datatime_updown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.delay_updown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
