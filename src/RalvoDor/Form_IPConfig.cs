/*
 * A dialog that edits an IPEndPoint passed in by the caller. The constructor shows the endpoint's
 * address and port and picks Chinese or English texts by GlobalClass.Language. OK checks both
 * boxes before writing them back into that same object. Cancel closes the dialog through the
 * button's DialogResult and leaves the endpoint unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Net;

namespace RalvoDor
{
    /// <summary>
    /// IP和端口号配置窗体类
    /// </summary>
    public  class Form_IPConfig : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds the caller's instance, so accepting the dialog changes the endpoint the caller
        /// passed in.
        /// </summary>
        public IPEndPoint ipEndPoint;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button_Reset;
        /// <summary>
        /// 窗体构造函数
        /// </summary>
        /// <param name="ipEndPoint"></param>
        public Form_IPConfig(IPEndPoint ipEndPoint)
        {
            this.InitializeComponent();
            this.ipEndPoint = ipEndPoint;
            this.textBox1.Text = ipEndPoint.Address.ToString();
            this.textBox2.Text = ipEndPoint.Port.ToString();
            this.AcceptButton = this.button1;//回车自动触发确定
            //根据语言设置初始化

            if (GlobalClass.Language == "zh")//中文
            {
                this.Text = "通讯配置";
                this.label1.Text = "IP地址：";
                this.label2.Text = "端口号：";
                this.button_Reset.Text = "恢复默认";
                this.button1.Text = "确定";
                this.button2.Text = "取消";
            }
            else  //英文
            {
                // The English texts are longer, so the window, labels, buttons and boxes get their
                // sizes and positions here in place of the resource layout.
                this.Text = "Configuration for communication";
                this.Width = 312;
                this.Height = 169;
                this.label1.Text = "IP Address：";
                this.label1.Location = new Point() { X = 17, Y = 24 };
                this.label1.Width = 77;
                this.label2.Text = "Port：";
                this.label2.Location = new Point() { X = 53, Y = 61 };
                this.label2.Width = 41;
                this.button_Reset.Text = "Reset";
                this.button_Reset.Location = new Point() { X = 232, Y = 21 };
                this.button_Reset.Width = 50;
                this.button1.Text = "OK";
                this.button1.Location = new Point() { X = 30, Y = 95 };
                this.button1.Width = 75;
                this.button2.Text = "Cancel";
                this.button2.Location = new Point() { X = 210, Y = 95 };
                this.button2.Width = 75;
                this.textBox1.Location = new Point() { X = 94, Y = 21 };
                this.textBox1.Width = 131;
                this.textBox2.Location = new Point() { X = 94, Y = 58 };
                this.textBox2.Width = 131;
            }
        }
        //确定按钮
        private void button1_Click(object sender, EventArgs e)
        {
            IPAddress address;
            // The single | evaluates both checks. The four-part rule rejects text that TryParse
            // still accepts, such as "192.168.1" or an IPv6 address.
            if (!IPAddress.TryParse(this.textBox1.Text.Trim(), out address) | this.textBox1.Text.Trim().Split('.').Length != 4)//添加对IP地址的验证   
            {
                if (GlobalClass.Language == "zh")
                    MessageBox.Show("IP地址不正确！");
                else
                    MessageBox.Show("IP address is not correct!");
                return;
            }

            int port;
            // Empty text fails TryParse and gets the range message. The key filter blocks typing
            // '-', but a negative number can still be pasted, so it is refused here too.
            if (!int.TryParse(this.textBox2.Text, out port) || port < 0 || port > 65535)
            {
                if (GlobalClass.Language == "zh")
                    MessageBox.Show("端口范围（0-65535）");
                else
                    MessageBox.Show("Port range （0-65535）");
                return;
            }
            // Both fields are written only after both checks pass, so a rejected entry leaves the
            // endpoint as it was.
            ipEndPoint.Address = address;
            ipEndPoint.Port = port;
            this.DialogResult = DialogResult.OK;//设置返回值
        }

        /// <summary>
        /// | binds tighter than &amp;&amp;, so this reads as "not a digit" and "not backspace (code
        /// 8)". Digits and backspace pass, and every other key is dropped.
        /// </summary>
        private void textBox2_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ('0' > e.KeyChar | e.KeyChar > '9' && e.KeyChar != 8) e.Handled = true;
        }

        /// <summary>
        /// Only the boxes change here; the endpoint is updated when OK accepts these values.
        /// </summary>
        private void button_Reset_Click(object sender, EventArgs e)
        {
            this.textBox1.Text = "192.168.1.254";
            this.textBox2.Text = "1024";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// button2 gets DialogResult.Cancel here, which closes the dialog without a click handler.
        /// button1 has no DialogResult set, so button1_Click sets it only after validation passes.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_IPConfig));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button_Reset = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label2.Name = "label2";
            // 
            // textBox1
            // 
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.Name = "textBox1";
            // 
            // textBox2
            // 
            resources.ApplyResources(this.textBox2, "textBox2");
            this.textBox2.Name = "textBox2";
            this.textBox2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox2_KeyPress);
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.BackColor = System.Drawing.Color.Transparent;
            this.button1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.BackColor = System.Drawing.Color.Transparent;
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = false;
            // 
            // button_Reset
            // 
            resources.ApplyResources(this.button_Reset, "button_Reset");
            this.button_Reset.BackColor = System.Drawing.Color.Transparent;
            this.button_Reset.ForeColor = System.Drawing.SystemColors.WindowText;
            this.button_Reset.Name = "button_Reset";
            this.button_Reset.UseVisualStyleBackColor = false;
            this.button_Reset.Click += new System.EventHandler(this.button_Reset_Click);
            // 
            // Form_IPConfig
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.button_Reset);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_IPConfig";
            this.ShowIcon = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
