namespace RalvoDor
{
    partial class changeslavename
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label_old;
        private System.Windows.Forms.Label label_new;
        private System.Windows.Forms.TextBox oldname_textbox;
        private System.Windows.Forms.TextBox newname_textbox;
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
            this.label_old = new System.Windows.Forms.Label();
            this.label_new = new System.Windows.Forms.Label();
            this.oldname_textbox = new System.Windows.Forms.TextBox();
            this.newname_textbox = new System.Windows.Forms.TextBox();
            this.OK_btn = new System.Windows.Forms.Button();
            this.cancel_btn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labels
            // 
            this.label_old.Location = new System.Drawing.Point(12, 18);
            this.label_old.Name = "label_old";
            this.label_old.Size = new System.Drawing.Size(90, 20);
            this.label_new.Location = new System.Drawing.Point(12, 53);
            this.label_new.Name = "label_new";
            this.label_new.Size = new System.Drawing.Size(90, 20);
            // 
            // oldname_textbox
            // 
            this.oldname_textbox.Location = new System.Drawing.Point(105, 15);
            this.oldname_textbox.Name = "oldname_textbox";
            this.oldname_textbox.ReadOnly = true;
            this.oldname_textbox.TabStop = false;
            this.oldname_textbox.Size = new System.Drawing.Size(170, 21);
            // 
            // newname_textbox
            // 
            this.newname_textbox.Location = new System.Drawing.Point(105, 50);
            this.newname_textbox.Name = "newname_textbox";
            this.newname_textbox.Size = new System.Drawing.Size(170, 21);
            // 
            // OK_btn
            // 
            this.OK_btn.Location = new System.Drawing.Point(40, 90);
            this.OK_btn.Name = "OK_btn";
            this.OK_btn.Size = new System.Drawing.Size(90, 28);
            this.OK_btn.Click += new System.EventHandler(this.OK_btn_Click);
            // 
            // cancel_btn
            // 
            this.cancel_btn.Location = new System.Drawing.Point(160, 90);
            this.cancel_btn.Name = "cancel_btn";
            this.cancel_btn.Size = new System.Drawing.Size(90, 28);
            this.cancel_btn.Click += new System.EventHandler(this.cancel_btn_Click);
            // 
            // changeslavename
            // 
            this.AcceptButton = this.OK_btn;
            this.CancelButton = this.cancel_btn;
            this.ClientSize = new System.Drawing.Size(290, 132);
            this.Controls.Add(this.label_old);
            this.Controls.Add(this.label_new);
            this.Controls.Add(this.oldname_textbox);
            this.Controls.Add(this.newname_textbox);
            this.Controls.Add(this.OK_btn);
            this.Controls.Add(this.cancel_btn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "changeslavename";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.changeslavename_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
