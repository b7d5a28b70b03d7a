namespace RalvoDor
{
    partial class changeMac
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label_mac;
        private System.Windows.Forms.TextBox mac_textbox;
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
            this.label_mac = new System.Windows.Forms.Label();
            this.mac_textbox = new System.Windows.Forms.TextBox();
            this.OK_btn = new System.Windows.Forms.Button();
            this.cancel_btn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_mac
            // 
            this.label_mac.AutoSize = true;
            this.label_mac.Location = new System.Drawing.Point(16, 27);
            this.label_mac.Name = "label_mac";
            // 
            // mac_textbox
            // 
            this.mac_textbox.Location = new System.Drawing.Point(110, 24);
            this.mac_textbox.MaxLength = 17;
            this.mac_textbox.Name = "mac_textbox";
            this.mac_textbox.Size = new System.Drawing.Size(160, 23);
            this.mac_textbox.TabIndex = 0;
            // 
            // OK_btn
            // 
            this.OK_btn.Location = new System.Drawing.Point(45, 66);
            this.OK_btn.Name = "OK_btn";
            this.OK_btn.Size = new System.Drawing.Size(75, 27);
            this.OK_btn.TabIndex = 1;
            this.OK_btn.UseVisualStyleBackColor = true;
            this.OK_btn.Click += new System.EventHandler(this.OK_btn_Click);
            // 
            // cancel_btn
            // 
            this.cancel_btn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancel_btn.Location = new System.Drawing.Point(175, 66);
            this.cancel_btn.Name = "cancel_btn";
            this.cancel_btn.Size = new System.Drawing.Size(75, 27);
            this.cancel_btn.TabIndex = 2;
            this.cancel_btn.UseVisualStyleBackColor = true;
            // 
            // changeMac
            // 
            this.AcceptButton = this.OK_btn;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancel_btn;
            this.ClientSize = new System.Drawing.Size(294, 110);
            this.Controls.Add(this.cancel_btn);
            this.Controls.Add(this.OK_btn);
            this.Controls.Add(this.mac_textbox);
            this.Controls.Add(this.label_mac);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "changeMac";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
