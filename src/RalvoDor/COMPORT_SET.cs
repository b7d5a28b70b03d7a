/*
 * Edits one COM port's settings in the shared GlobalClass.config XML. The constructor sets the
 * label texts in Chinese or English, and Load copies the COM element whose name attribute matches
 * comportname into the controls. OK writes the controls back through one of two GlobalClass save
 * methods, chosen by the model name, and updates the matching comNmastermode global. Pick turns
 * stored numeric codes into list positions by subtracting each field's base code. comportname must
 * be set before the form loads, because Port() needs a matching element.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace RalvoDor
{
    /// <summary>
    /// Settings of the COM port named comportname in GlobalClass.config. The choices are the
    /// strings GlobalClass.SaveComPortToXML turns into codes, in code order.
    /// </summary>
    public partial class COMPORT_SET : Form
    {
        /// <summary>Port to edit; the caller sets it and the window's Text.</summary>
        public string comportname = "";

        /// <summary>
        /// Any Language other than "zh" gets the English texts. The type items are added here, not
        /// in the designer, so their language follows the setting. Their order matters because Pick
        /// maps code 1 to item 0.
        /// </summary>
        public COMPORT_SET()
        {
            InitializeComponent();
            bool zh = GlobalClass.Language == "zh";
            this.label_type.Text = zh ? "端口类型：" : "Port type:";
            this.label_mode.Text = zh ? "主从模式：" : "Mode:";
            this.label_baud.Text = zh ? "波特率：" : "Baud rate:";
            this.label_databit.Text = zh ? "数据位：" : "Data bits:";
            this.label_parity.Text = zh ? "校验：" : "Parity:";
            this.label_stopbit.Text = zh ? "停止位：" : "Stop bits:";
            this.label_protocol.Text = zh ? "协议：" : "Protocol:";
            this.label_datatime.Text = zh ? "数据时间(0-65535)：" : "Data time (0-65535):";
            this.label_frame.Text = zh ? "帧间隔：" : "Frame gap:";
            this.label_timeoutmode.Text = zh ? "超时处理：" : "On timeout:";
            this.label_delay.Text = zh ? "从站响应延时(0-65535)：" : "Slave respond delay (0-65535):";
            this.type_combo.Items.AddRange(zh ? new object[] { "1 独立串口", "2 与下一串口组合" } : new object[] { "1 Single port", "2 Coupled with the next port" });
            this.OK_btn.Text = zh ? "确定" : "OK";
            this.cancel_btn.Text = zh ? "取消" : "Cancel";
        }

        private XElement Port()
        {
            // First throws InvalidOperationException when no COM element has that name, so both
            // Load and the OK handler fail for an unset or unknown comportname.
            return GlobalClass.config.Root.Element("ComPort").Elements("COM").First(el => (string)el.Attribute("name") == comportname);
        }

        private bool TypeOffered()
        {
            // Only the NORVERIO-S4E2 frames carry ComType, and "2" couples COM1 with COM2 or COM3
            // with COM4.
            return GlobalClass.config.Root.Element("workinfo").Element("modelname").Value == "NORVERIO-S4E2"
                && (comportname == "COM1" || comportname == "COM3");
        }

        /// <summary>Selects the item for a stored code; first is the code of item 0.</summary>
        private static void Pick(ComboBox box, string code, int first)
        {
            int i;
            // Example: code "2" with first 1 gives index 1. A non-numeric code, or one outside the
            // list, leaves the selection as it was.
            if (int.TryParse(code, out i) && i - first >= 0 && i - first < box.Items.Count)
                box.SelectedIndex = i - first;
        }

        private void COMPORT_SET_Load(object sender, EventArgs e)
        {
            XElement com = Port();
            // ComType is read with a string cast, so a missing element gives null and Pick selects
            // nothing. The other fields use Value and would throw on a missing element.
            Pick(type_combo, (string)com.Element("ComType"), 1);
            type_combo.Enabled = TypeOffered();
            // Code "1" selects master (index 0); any other code selects slave.
            mode_combo.SelectedIndex = com.Element("ComMode").Value == "1" ? 0 : 1;
            baud_combo.Text = com.Element("BaudRate").Value;
            databit_combo.Text = com.Element("DataBit").Value;
            Pick(parity_combo, com.Element("OddCheck").Value, 0);
            stopbit_combo.Text = com.Element("StopBit").Value;
            Pick(protocol_combo, com.Element("WorkModde").Value, 1);
            // NumericUpDown.Value throws ArgumentOutOfRangeException for a stored number below 0
            // or above the 65535 maximum.
            datatime_updown.Value = Convert.ToDecimal(com.Element("datatime").Value);
            // FrameTime codes start at 0, so 0 selects "1.5t" and 7 selects "200t".
            Pick(frame_combo, com.Element("FrameTime").Value, 0);
            Pick(timeoutmode_combo, com.Element("TimeoutMode").Value, 1);
            delay_updown.Value = Convert.ToDecimal(com.Element("SlaveRespondDelay").Value);
        }

        private void OK_btn_Click(object sender, EventArgs e)
        {
            // For this model the type is saved too. COM2, COM4 or an empty selection pass the
            // stored ComType back unchanged, while COM1 with item 1 chosen saves "2".
            if (GlobalClass.config.Root.Element("workinfo").Element("modelname").Value == "NORVERIO-S4E2")
            {
                string type = TypeOffered() && type_combo.SelectedIndex >= 0 ? (type_combo.SelectedIndex + 1).ToString() : Port().Element("ComType").Value;
                GlobalClass.SaveComPortToXMLNew(comportname, type, mode_combo.Text, baud_combo.Text, databit_combo.Text, parity_combo.Text,
                    stopbit_combo.Text, protocol_combo.Text, datatime_updown.Value.ToString(), frame_combo.Text, timeoutmode_combo.Text, delay_updown.Value.ToString());
            }
            else
            {
                GlobalClass.SaveComPortToXML(comportname, mode_combo.Text, baud_combo.Text, databit_combo.Text, parity_combo.Text,
                    stopbit_combo.Text, protocol_combo.Text, datatime_updown.Value.ToString(), frame_combo.Text, timeoutmode_combo.Text, delay_updown.Value.ToString());
            }
            // 1 master, 0 slave: the tree menus and ConfigTree_Groupbox_MouseHover read these.
            int master = mode_combo.SelectedIndex == 0 ? 1 : 0;
            // A name other than COM1 to COM4 updates no mastermode global.
            switch (comportname)
            {
                case "COM1": GlobalClass.com1mastermode = master; break;
                case "COM2": GlobalClass.com2mastermode = master; break;
                case "COM3": GlobalClass.com3mastermode = master; break;
                case "COM4": GlobalClass.com4mastermode = master; break;
            }
            // Setting DialogResult closes the form when it is shown with ShowDialog.
            this.DialogResult = DialogResult.OK;
        }

        private void cancel_btn_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
