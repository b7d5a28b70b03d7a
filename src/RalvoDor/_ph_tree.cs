// TEMPORARY compile placeholder: replaced by the real dialogs (device tree work). Never lands.
using System.Windows.Forms;
namespace RalvoDor
{
    public class StationNumSet : Form { public string comportname; }
    public class COMPORT_SET : Form { public string comportname; }
    public class changeslavename : Form { public string COMportAndName; public string OldName; }
}
