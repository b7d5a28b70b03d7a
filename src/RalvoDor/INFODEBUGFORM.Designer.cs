namespace RalvoDor
{
    partial class INFODEBUGFORM
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox frame_textbox;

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
            this.frame_textbox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // frame_textbox
            // 
            this.frame_textbox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.frame_textbox.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 10F);
            this.frame_textbox.Multiline = true;
            this.frame_textbox.Name = "frame_textbox";
            this.frame_textbox.ReadOnly = true;
            this.frame_textbox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            // 
            // INFODEBUGFORM
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(520, 360);
            this.Controls.Add(this.frame_textbox);
            this.Name = "INFODEBUGFORM";
            this.ShowIcon = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
