/*
 * Declares a delegate type that takes a single string message.
 */
using System.Windows.Forms;
using Microsoft.Win32;

namespace RalvoDor
{
    public partial class MainForm : Form
    {
        private delegate void SetTipBarMessageDelegate(string message);
	}
}
