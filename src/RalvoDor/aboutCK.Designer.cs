namespace RalvoDor
{
    partial class aboutCK
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label_name;
        private System.Windows.Forms.Label label_version;
        private System.Windows.Forms.Button OK_btn;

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
            this.label_version = new System.Windows.Forms.Label();
            this.OK_btn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_name
            // 
            this.label_name.AutoSize = true;
            this.label_name.Location = new System.Drawing.Point(24, 24);
            this.label_name.Name = "label_name";
            // 
            // label_version
            // 
            this.label_version.AutoSize = true;
            this.label_version.Location = new System.Drawing.Point(24, 54);
            this.label_version.Name = "label_version";
            // 
            // OK_btn
            // 
            this.OK_btn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OK_btn.Location = new System.Drawing.Point(102, 90);
            this.OK_btn.Name = "OK_btn";
            this.OK_btn.Size = new System.Drawing.Size(75, 27);
            this.OK_btn.UseVisualStyleBackColor = true;
            // 
            // aboutCK
            // 
            this.AcceptButton = this.OK_btn;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(280, 132);
            this.Controls.Add(this.OK_btn);
            this.Controls.Add(this.label_version);
            this.Controls.Add(this.label_name);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "aboutCK";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
