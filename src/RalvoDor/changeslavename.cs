/*
 * Asks for a new slave name, showing the old one read-only and also prefilling it as the proposal.
 * OK turns away an empty trimmed name, or one whose GlobalClass.Portname + name key is already in
 * slavename_group, and leaves the dialog open. Otherwise it hands the trimmed name to the caller
 * through GlobalClass.change_name_use and closes with OK.
 */
using System;
using System.Windows.Forms;

namespace RalvoDor
{
    /// <summary>
    /// Renames a slave. The caller sets COMportAndName (port + old name), OldName and
    /// GlobalClass.Portname; on OK the new name is in GlobalClass.change_name_use.
    /// </summary>
    public partial class changeslavename : Form
    {
        public string COMportAndName = "";
        public string OldName = "";

        public changeslavename()
        {
            InitializeComponent();
            bool zh = GlobalClass.Language == "zh";
            this.Text = zh ? "从站重命名" : "Rename slave";
            this.label_old.Text = zh ? "原名称：" : "Old name:";
            this.label_new.Text = zh ? "新名称：" : "New name:";
            this.OK_btn.Text = zh ? "确定" : "OK";
            this.cancel_btn.Text = zh ? "取消" : "Cancel";
        }

        private void changeslavename_Load(object sender, EventArgs e)
        {
            oldname_textbox.Text = OldName;
            newname_textbox.Text = OldName;
        }

        private void OK_btn_Click(object sender, EventArgs e)
        {
            string name = newname_textbox.Text.Trim();
            if (name == "")
            {
                MessageBox.Show(GlobalClass.Language == "zh" ? "请输入从站名" : "Please enter the slave name");
                return;
            }
            // The key joins port and name with nothing between, as "COM1" + "Pump" gives
            // "COM1Pump". Pressing OK on the unchanged proposal hits the slave's own key and is
            // refused.
            if (GlobalClass.slavename_group.ContainsKey(GlobalClass.Portname + name))
            {
                MessageBox.Show(GlobalClass.Language == "zh" ? "该从站名已存在，请重命名！" : "The slave name already exists. Please rename!");
                return;
            }
            GlobalClass.change_name_use = name;
            this.DialogResult = DialogResult.OK;
        }

        private void cancel_btn_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
