/*
 * Builds and shows a borderless splash form. The constructor reads the language from Config.xml on
 * disk, or from the embedded copy if there is none, and sets the UI culture from it. It then
 * paints a localized message and the logo onto a copy of the Sky image, which becomes the form's
 * background. ShowStartform creates the static instance and pumps messages once so the splash
 * appears, and Program later disposes it through Instance.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;

namespace RalvoDor
{
    public partial class startform : Form
    {
        /// <summary>
        /// Holds the splash currently shown; Program resets it to null after queuing its disposal.
        /// </summary>
        private static startform instance;
        private Bitmap bitmap;
        private Bitmap logoicon;
        private XDocument docTemp;

        public static startform Instance
        {
            get { return instance; }
            set { instance = value; }
        }

        public startform()
        {
            // A Config.xml in the working directory takes precedence over the embedded resource;
            // either one must have a language element under its root, or reading Value throws.
            if (File.Exists("Config.xml"))
            {
                docTemp = XDocument.Load("Config.xml");
                GlobalClass.Language = docTemp.Root.Element("language").Value;
            }
            else
            {
                System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("RalvoDor.Config.xml");
                docTemp = XDocument.Load(stream);
                stream.Dispose();
                GlobalClass.Language = docTemp.Root.Element("language").Value;
            }
            this.Controls.Clear();
            // Language must be a valid culture name such as zh, or CultureInfo throws.
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(GlobalClass.Language);
            InitializeComponent();

            String startingMsg = "";
            if (GlobalClass.Language == "zh")
            {
                startingMsg = "启动画面：我们正在努力的加载程序，请稍后...";
            }
            else
            {
                startingMsg = "We are trying to load the program, please wait a moment...";
            }

            ShowInTaskbar = false;
            bitmap = new Bitmap(Properties.Resources.Sky);
            logoicon = new Bitmap(Properties.Resources.logo);

            // Both branches clear the canvas to gray, draw the message at (40, 210) and draw the
            // logo scaled to 450x210 at (-10, -20); only the font size differs, 12 for zh and 8
            // otherwise.
            if (GlobalClass.Language == "zh")
            {
                using (System.Drawing.Font ft = new System.Drawing.Font("微软雅黑", 12))
                {
                    using (Graphics g = Graphics.FromImage(bitmap))
                    {
                        g.Clear(Color.FromArgb(192, 192, 192));
                        g.DrawString(startingMsg, ft, Brushes.Black, 40, 210);
                        g.DrawImage(logoicon, -10, -20, 450, 210);
                    }
                }
            }
            else
            {
                using (System.Drawing.Font ft = new System.Drawing.Font("微软雅黑", 8))
                {
                    using (Graphics g = Graphics.FromImage(bitmap))
                    {
                        g.Clear(Color.FromArgb(192, 192, 192));
                        g.DrawString(startingMsg, ft, Brushes.Black, 40, 210);
                        g.DrawImage(logoicon, -10, -20, 450, 210);
                    }
                }
            }
            // The painted bitmap stays owned by this form and is released in Dispose.
            this.BackgroundImage = bitmap;
        }

        public static void ShowStartform()
        {
            instance = new startform();
            instance.Show();
            // Lets the splash paint before Main sleeps.
            Application.DoEvents();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // bitmap and logoicon are released here; docTemp is left to the garbage
                // collector.
                if (bitmap != null)
                {
                    bitmap.Dispose();
                    bitmap = null;
                }
                if (logoicon != null)
                {
                    logoicon.Dispose();
                    logoicon = null;
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
