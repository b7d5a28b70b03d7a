// TEMPORARY compile placeholder: replaced by the real dialogs (menus work). Never lands.
using System.Windows.Forms;
namespace RalvoDor
{
    public class aboutCK : Form { }
    public class inputpassword : Form { public int windowswitch; }
    public class INFODEBUGFORM : Form { }
    public class changeMac : Form { }
}
