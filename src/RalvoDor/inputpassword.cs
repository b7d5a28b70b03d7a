using System;
using System.Windows.Forms;

namespace RalvoDor
{
    /// <summary>
    /// Access check in front of the debug window and the MAC change. The maker's passwords are not
    /// part of this code, so no entry passes: OK says the password is wrong and keeps the dialog
    /// open; Cancel closes it with DialogResult.Cancel.
    /// </summary>
    public partial class inputpassword : Form
    {
        /// <summary>
        /// Which window asks: 0 the debug window (MainForm.WorkModeAndLink.cs), 1 the MAC change (MainForm.Menus.cs).
        /// </summary>
        public int windowswitch;

        public inputpassword()
        {
            InitializeComponent();
            if (GlobalClass.Language == "zh")
            {
                this.Text = "请输入密码";
                this.label_password.Text = "密码：";
                this.OK_btn.Text = "确定";
                this.cancel_btn.Text = "取消";
            }
            else
            {
                this.Text = "Enter the password";
                this.label_password.Text = "Password:";
                this.OK_btn.Text = "OK";
                this.cancel_btn.Text = "Cancel";
            }
        }

        private void OK_btn_Click(object sender, EventArgs e)
        {
            if (GlobalClass.Language == "zh")
                MessageBox.Show("密码错误！");
            else
                MessageBox.Show("Wrong password!");
            password_textbox.Clear();
            password_textbox.Focus();
        }
    }
}
