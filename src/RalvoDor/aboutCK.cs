/*
 * Fills the About dialog's title, labels and button in Chinese when GlobalClass.Language is "zh"
 * and in English otherwise.
 */
using System.Reflection;
using System.Windows.Forms;

namespace RalvoDor
{
    /// <summary>
    /// Help > About: the program's name and its assembly version. OK closes it.
    /// </summary>
    public partial class aboutCK : Form
    {
        public aboutCK()
        {
            InitializeComponent();
            // The name and version come from the assembly executing this code, so they follow its
            // build and are not fixed texts.
            AssemblyName name = Assembly.GetExecutingAssembly().GetName();
            if (GlobalClass.Language == "zh")
            {
                this.Text = "关于";
                this.label_name.Text = "软件名称：" + name.Name;
                this.label_version.Text = "版本：" + name.Version;
                this.OK_btn.Text = "确定";
            }
            else
            {
                this.Text = "About";
                this.label_name.Text = "Name: " + name.Name;
                this.label_version.Text = "Version: " + name.Version;
                this.OK_btn.Text = "OK";
            }
        }
    }
}
