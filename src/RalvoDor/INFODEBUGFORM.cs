using System;
using System.Windows.Forms;

namespace RalvoDor
{
    /// <summary>
    /// Debug window: the last frame, the first GlobalClass.data_length bytes of
    /// GlobalClass.send_data in hex, as set_data built it for a download or the upload filled it.
    /// </summary>
    public partial class INFODEBUGFORM : Form
    {
        public INFODEBUGFORM()
        {
            InitializeComponent();
            this.Text = GlobalClass.Language == "zh" ? "调试信息" : "Debug";
            this.frame_textbox.Text = BitConverter.ToString(GlobalClass.send_data, 0, GlobalClass.data_length).Replace('-', ' ');
        }
    }
}
