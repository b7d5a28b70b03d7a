namespace RalvoDor
{
    partial class StationNumSet
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label_name;
        private System.Windows.Forms.Label label_num;
        private System.Windows.Forms.Label label_timeout;
        private System.Windows.Forms.TextBox name_textbox;
        private System.Windows.Forms.TextBox num_textbox;
        private System.Windows.Forms.NumericUpDown timeout_updown;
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
            this.label_name = new System.Windows.Forms.Label();
            this.label_num = new System.Windows.Forms.Label();
            this.label_timeout = new System.Windows.Forms.Label();
            this.name_textbox = new System.Windows.Forms.TextBox();
            this.num_textbox = new System.Windows.Forms.TextBox();
            this.timeout_updown = new System.Windows.Forms.NumericUpDown();
            this.OK_btn = new System.Windows.Forms.Button();
            this.cancel_btn = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.timeout_updown)).BeginInit();
            this.SuspendLayout();
            // 
            // labels
            // 
            this.label_name.Location = new System.Drawing.Point(12, 18);
            this.label_name.Name = "label_name";
            this.label_name.Size = new System.Drawing.Size(140, 20);
            this.label_num.Location = new System.Drawing.Point(12, 53);
            this.label_num.Name = "label_num";
            this.label_num.Size = new System.Drawing.Size(140, 20);
            this.label_timeout.Location = new System.Drawing.Point(12, 88);
            this.label_timeout.Name = "label_timeout";
            this.label_timeout.Size = new System.Drawing.Size(140, 20);
            // 
            // name_textbox
            // 
            this.name_textbox.Location = new System.Drawing.Point(155, 15);
            this.name_textbox.Name = "name_textbox";
            this.name_textbox.Size = new System.Drawing.Size(150, 21);
            // 
            // num_textbox
            // 
            this.num_textbox.Location = new System.Drawing.Point(155, 50);
            this.num_textbox.Name = "num_textbox";
            this.num_textbox.Size = new System.Drawing.Size(150, 21);
            // 
            // timeout_updown
            // 
            this.timeout_updown.Location = new System.Drawing.Point(155, 85);
            this.timeout_updown.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.timeout_updown.Name = "timeout_updown";
            this.timeout_updown.Size = new System.Drawing.Size(150, 21);
            this.timeout_updown.Value = new decimal(new int[] { 500, 0, 0, 0 });
            // 
            // OK_btn
            // 
            this.OK_btn.Location = new System.Drawing.Point(50, 125);
            this.OK_btn.Name = "OK_btn";
            this.OK_btn.Size = new System.Drawing.Size(90, 28);
            this.OK_btn.Click += new System.EventHandler(this.OK_btn_Click);
            // 
            // cancel_btn
            // 
            this.cancel_btn.Location = new System.Drawing.Point(180, 125);
            this.cancel_btn.Name = "cancel_btn";
            this.cancel_btn.Size = new System.Drawing.Size(90, 28);
            this.cancel_btn.Click += new System.EventHandler(this.cancel_btn_Click);
            // 
            // StationNumSet
            // 
            this.AcceptButton = this.OK_btn;
            this.CancelButton = this.cancel_btn;
            this.ClientSize = new System.Drawing.Size(320, 168);
            this.Controls.Add(this.label_name);
            this.Controls.Add(this.label_num);
            this.Controls.Add(this.label_timeout);
            this.Controls.Add(this.name_textbox);
            this.Controls.Add(this.num_textbox);
            this.Controls.Add(this.timeout_updown);
            this.Controls.Add(this.OK_btn);
            this.Controls.Add(this.cancel_btn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StationNumSet";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.StationNumSet_Load);
            ((System.ComponentModel.ISupportInitialize)(this.timeout_updown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
