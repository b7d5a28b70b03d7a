/*
 * Starts the program the way it starts itself, splash window then main window, inside a fresh
 * temporary working directory. It checks the first screen, the exit button and the language
 * choice. The constructor switches the current directory and Dispose restores and deletes it. The
 * Config.xml that the language menu writes there therefore never outlives one test, and each test
 * begins without one.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace RalvoDor.Tests
{
    public class StartTests : IDisposable
    {
        readonly string oldDirectory = Environment.CurrentDirectory;
        readonly string directory = Path.Combine(Path.GetTempPath(), "ralvodor-start-" + Guid.NewGuid().ToString("N"));

        public StartTests()
        {
            Directory.CreateDirectory(directory);
            Environment.CurrentDirectory = directory;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = oldDirectory;
            Directory.Delete(directory, true);
        }

        static MainForm Start()
        {
            // The splash window is shown and disposed, and Instance is cleared so the next Start
            // in the same test builds a new one.
            startform.ShowStartform();
            startform.Instance.Dispose();
            startform.Instance = null;
            MainForm form = new MainForm();
            Ui.Click(form, "MainForm_Load");
            return form;
        }

        [Fact]
        public void Start_shows_an_empty_tree_and_the_add_gateway_menu_in_the_embedded_language()
        {
            using (MainForm form = Start())
            {
                // With no Config.xml in the fresh directory, the language falls back to zh.
                Assert.Equal("zh", GlobalClass.Language);
                Assert.Empty(Ui.Get<TreeView>(form, "ConfigTree").Nodes);
                ToolStripMenuItem add = (ToolStripMenuItem)Ui.Get<ContextMenuStrip>(form, "ConfigTree_context").Items[0];
                Assert.Equal("添加设备", add.Text);
                Assert.Equal(4, add.DropDownItems.Count);
                Assert.Equal("文件", Ui.Get<ToolStripMenuItem>(form, "File_menu").Text);
                Assert.Equal("127.0.0.1:1024", Ui.Get<System.Net.IPEndPoint>(form, "ipEndPoint").ToString());
                Assert.NotNull(GlobalClass.config.Root.Element("InternetPort"));
            }
        }

        [Fact]
        public void Exit_button_ends_the_program()
        {
            MainForm form = Start();
            // Clicked from Shown so the button runs inside the message loop that Application.Run
            // starts. Run returns only once the form has closed.
            form.Shown += delegate { Ui.Click(form, "EXIT_btn_Click"); };
            Application.Run(form);
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void Language_menu_writes_Config_xml_and_the_next_start_follows_it()
        {
            using (MainForm form = Start())
            {
                // The switch asks one question. Answering No dismisses it, and the choice is still
                // written to Config.xml.
                var asked = Ui.Answering(() => Ui.Click(form, "englishToolStripMenuItem_Click"), f => DialogResult.No);
                Assert.Single(asked);
            }
            Assert.Equal("en", XDocument.Load("Config.xml").Root.Element("language").Value);
            using (MainForm form = Start())
            {
                Assert.Equal("en", GlobalClass.Language);
                Assert.Equal("File", Ui.Get<ToolStripMenuItem>(form, "File_menu").Text);
                Assert.Equal("Add gateway", Ui.Get<ContextMenuStrip>(form, "ConfigTree_context").Items[0].Text);
                // Switching back writes zh, which the next assert reads from the file.
                Ui.Answering(() => Ui.Click(form, "中文ToolStripMenuItem_Click"), f => DialogResult.No);
            }
            Assert.Equal("zh", XDocument.Load("Config.xml").Root.Element("language").Value);
        }
    }
}
