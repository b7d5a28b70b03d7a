/*
 * Shows a splash screen, keeps it up briefly, queues its disposal, and then runs MainForm as the
 * application's message loop.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace RalvoDor
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            startform.ShowStartform();
            Thread.Sleep(1500);
            if (startform.Instance != null)
            {
                // Dispose is queued rather than called, so it runs once Application.Run starts
                // pumping messages.
                startform.Instance.BeginInvoke(new MethodInvoker(startform.Instance.Dispose));
                startform.Instance = null;
            }
            Application.Run(new MainForm());
        }
    }
}
