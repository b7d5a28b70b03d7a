using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace RalvoDor
{
    /// <summary>
    /// Slave of a COM port in transparent mode (workmode 1): name, slave number and timeout, kept
    /// as a slaves element under the configuration's address. GlobalClass.Slavename is empty for a
    /// new slave or holds the name of the slave to edit; on OK it holds the saved name.
    /// </summary>
    public partial class StationNumSet : Form
    {
        /// <summary>Port of the slave; the caller sets it before the dialog shows.</summary>
        public string comportname = "";

        public StationNumSet()
        {
            InitializeComponent();
            bool zh = GlobalClass.Language == "zh";
            this.Text = zh ? "从站设置" : "Slave settings";
            this.label_name.Text = zh ? "从站名：" : "Slave name:";
            this.label_num.Text = zh ? "从站号(1-247)：" : "Slave number (1-247):";
            this.label_timeout.Text = zh ? "超时时间(ms)：" : "Timeout (ms):";
            this.OK_btn.Text = zh ? "确定" : "OK";
            this.cancel_btn.Text = zh ? "取消" : "Cancel";
        }

        /// <summary>The slave being edited, or null for a new one.</summary>
        private XElement Stored()
        {
            return GlobalClass.config.Root.Element("address").Elements("slaves").FirstOrDefault(el =>
                (string)el.Attribute("name") == GlobalClass.Slavename && (string)el.Attribute("comport") == comportname);
        }

        /// <summary>ModBusNo of EHT1, the gateway's own station number.</summary>
        private string GatewayNo()
        {
            return GlobalClass.config.Root.Element("InternetPort").Elements("IntPort")
                .First(el => (string)el.Attribute("name") == "EHT1").Element("ModBusNo").Value;
        }

        private bool NumberUsed(string num, XElement except)
        {
            return GlobalClass.config.Root.Element("address").Elements("slaves").Any(el => el != except &&
                (string)el.Attribute("comport") == comportname && (string)el.Attribute("slavenum") == num);
        }

        private void StationNumSet_Load(object sender, EventArgs e)
        {
            XElement old = Stored();
            if (old != null)
            {
                name_textbox.Text = GlobalClass.Slavename;
                num_textbox.Text = (string)old.Attribute("slavenum");
                timeout_updown.Value = Convert.ToDecimal((string)old.Attribute("timeout"));
                return;
            }
            // The next free number as AddressGrid proposes it: not registered under its default
            // name, not the gateway's number and not used on this port.
            uint n = 1;
            while (GlobalClass.slavename_group.ContainsKey(comportname + comportname + "_" + n + "#")
                || n.ToString() == GatewayNo() || NumberUsed(n.ToString(), null))
            {
                n++;
            }
            name_textbox.Text = comportname + "_" + n + "#";
            num_textbox.Text = n.ToString();
        }

        private void OK_btn_Click(object sender, EventArgs e)
        {
            bool zh = GlobalClass.Language == "zh";
            string name = name_textbox.Text.Trim();
            string num = num_textbox.Text.Trim();
            int value = 0;
            XElement old = Stored();
            string message = null;
            if (name == "")
                message = zh ? "请输入从站名" : "Please enter the slave name";
            else if (GlobalClass.slavename_group.ContainsKey(comportname + name) && (old == null || name != GlobalClass.Slavename))
                message = zh ? "该从站名已存在，请重命名！" : "The slave name already exists. Please rename!";
            else if (!int.TryParse(num, out value) || value < 1 || value > 247)
                message = zh ? "从站号范围只能在1-247" : "Slave address can only be in the range of 1-247";
            else if (value.ToString() == GatewayNo())
                message = zh ? "从站号与网关站号相同，请更改" : "The slave number is the gateway's station number, please change";
            else if (NumberUsed(value.ToString(), old))
                message = zh ? "从站号已被" + comportname + "下的另一从站占用，请更改" : "The slave number is used by another slave of " + comportname + ", please change";
            if (message != null)
            {
                MessageBox.Show(message);
                return;
            }
            num = value.ToString();
            XElement slave = new XElement("slaves", new XAttribute("name", name), new XAttribute("comport", comportname),
                new XAttribute("slavenum", num), new XAttribute("timeout", timeout_updown.Value.ToString()));
            if (old != null)
            {
                old.ReplaceWith(slave);
                GlobalClass.slavename_group.Remove(comportname + GlobalClass.Slavename);
            }
            else
            {
                GlobalClass.config.Root.Element("address").Add(slave);
            }
            // Key port + name, value port + number, as setfrom_config_tree_slave builds them.
            GlobalClass.slavename_group[comportname + name] = comportname + num;
            GlobalClass.Slavename = name;
            this.DialogResult = DialogResult.OK;
        }

        private void cancel_btn_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
