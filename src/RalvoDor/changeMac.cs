using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;

namespace RalvoDor
{
    /// <summary>
    /// Changes the MAC kept in EHT1's MAC element of GlobalClass.config. OK sets
    /// GlobalClass.DownloadMac, which nothing resets, so every later download asks to confirm
    /// the MAC and sends it (fill_ip); Cancel changes nothing.
    /// </summary>
    public partial class changeMac : Form
    {
        // First() throws if the configuration has no IntPort named EHT1.
        XElement eht1 = GlobalClass.config.Root.Element("InternetPort").Elements("IntPort").First(el => (string)el.Attribute("name") == "EHT1");

        public changeMac()
        {
            InitializeComponent();
            this.mac_textbox.Text = eht1.Element("MAC").Value;
            if (GlobalClass.Language == "zh")
            {
                this.Text = "修改MAC地址";
                this.label_mac.Text = "MAC地址：";
                this.OK_btn.Text = "确定";
                this.cancel_btn.Text = "取消";
            }
            else
            {
                this.Text = "Change MAC";
                this.label_mac.Text = "MAC address:";
                this.OK_btn.Text = "OK";
                this.cancel_btn.Text = "Cancel";
            }
        }

        private void OK_btn_Click(object sender, EventArgs e)
        {
            // Six hex pairs joined by '-', the form GET_MGIP_MAC reads back byte by byte.
            string mac = mac_textbox.Text.Trim();
            if (!Regex.IsMatch(mac, "^[0-9A-Fa-f]{2}(-[0-9A-Fa-f]{2}){5}$"))
            {
                if (GlobalClass.Language == "zh")
                    MessageBox.Show("MAC地址格式不正确，例如：00-1A-2B-3C-4D-5E");
                else
                    MessageBox.Show("The MAC address is malformed, for example: 00-1A-2B-3C-4D-5E");
                mac_textbox.Focus();
                return;
            }
            eht1.Element("MAC").Value = mac;
            GlobalClass.DownloadMac = true;
            this.DialogResult = DialogResult.OK;
        }
    }
}
