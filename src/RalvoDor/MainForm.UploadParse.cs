/*
 * Decodes a flat configuration buffer held in GlobalClass.send_data into an XML document loaded
 * from an embedded template, and lets the user edit the stored network endpoint. SET_MGDPM walks
 * the buffer in one fixed order, using GlobalClass.data_length as the shared read cursor. The
 * order is the work mode, then the EHT1 Ethernet settings, then one block for each COM element the
 * template defines, then a row count whose rows are handled by repeated getback_address calls. The
 * decoded values are written into GlobalClass.config and the com1 to com4 master-mode flags, with
 * IP_BACK and back_temp_number used as scratch fields. The buffer must already hold every field
 * the chosen template calls for before the call is made.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;

namespace RalvoDor
{
    public partial class MainForm : Form
    {
        /*返回工作模式对应的数据集*/
        private void SET_MGDPM(int type,string modulename)
        {
            // Picks the embedded template by type and resets the cursor to zero. For a type
            // outside 0 to 3 neither happens, so the previously loaded config and the cursor's old
            // value carry over into the writes below.
            Assembly assembly = Assembly.GetExecutingAssembly();
            if (type == 0)
            {
                // Manifest resource names are the default namespace plus the file name, so each
                // template must be compiled in as an embedded resource under the RalvoDor
                // namespace for GetManifestResourceStream to find it.
                GlobalClass.config = XDocument.Load(assembly.GetManifestResourceStream("RalvoDor.addressmod.xml"));
                GlobalClass.data_length = 0;
            }
            if (type == 1)
            {
                GlobalClass.config = XDocument.Load(assembly.GetManifestResourceStream("RalvoDor.addressmod_1.xml"));
                GlobalClass.data_length = 0;
            }
            if (type == 2)
            {
                GlobalClass.config = XDocument.Load(assembly.GetManifestResourceStream("RalvoDor.addressmod_2.xml"));
                GlobalClass.data_length = 0;
            }
            if (type == 3)
            {
                GlobalClass.config = XDocument.Load(assembly.GetManifestResourceStream("RalvoDor.addressmod_3.xml"));
                GlobalClass.data_length = 0;
            }
            // root is the same element object as GlobalClass.config.Root, so writes made through
            // either one change the loaded document.
            XElement root = GlobalClass.config.Root;
            //设置基本工作模式信息
            GlobalClass.config.Root.Element("workinfo").Element("modelname").Value = modulename;
            // Byte 0 of the buffer is the work mode. The two increments after it leave the cursor
            // at 2, so byte 1 is skipped and not read here.
            GlobalClass.config.Root.Element("workinfo").Element("workmode").Value = GlobalClass.send_data[0].ToString();
            GlobalClass.data_length++;
            GlobalClass.data_length++;

            //设置基本IP到以太网口1的属性中
            var itp_data1 = from el in root.Element("InternetPort").Elements("IntPort")
                            where (string)el.Attribute("name") == "EHT1" select el;


            // Six bytes become the MAC text, each written as two lowercase hex digits and joined
            // by hyphens. For example, 0x00,0x1A,0x2B,0x3C,0x4D,0x5E gives 00-1a-2b-3c-4d-5e, and
            // the Substring call drops the trailing hyphen. With the cursor starting at 2, these
            // are bytes 2 to 7.
            IP_BACK = "";
            for (int i = 0; i < 6; i++)
            {
                IP_BACK = IP_BACK + GlobalClass.send_data[GlobalClass.data_length].ToString("x2") + "-";
                GlobalClass.data_length++;
            }
            itp_data1.First().Element("MAC").Value = IP_BACK.Substring(0, IP_BACK.Length - 1);
            IP_BACK = "";
            // Each of the next five groups takes four bytes as decimal octets joined by dots; for
            // example, 192,168,1,10 gives 192.168.1.10. The groups are read in the order RemotIP,
            // SubNet, GateWayIP, DNSMainIP and DNSBackupIP, which covers bytes 8 to 27.
            for (int i = 0; i < 4; i++)
            {
                IP_BACK = IP_BACK + GlobalClass.send_data[GlobalClass.data_length].ToString() + ".";
                GlobalClass.data_length++;
            }
            itp_data1.First().Element("RemotIP").Value = IP_BACK.Substring(0, IP_BACK.Length - 1);
            IP_BACK = "";
            for (int i = 0; i < 4; i++)
            {
                IP_BACK = IP_BACK + GlobalClass.send_data[GlobalClass.data_length].ToString() + ".";
                GlobalClass.data_length++;
            }
            itp_data1.First().Element("SubNet").Value = IP_BACK.Substring(0, IP_BACK.Length - 1);
            IP_BACK = "";
            for (int i = 0; i < 4; i++)
            {
                IP_BACK = IP_BACK + GlobalClass.send_data[GlobalClass.data_length].ToString() + ".";
                GlobalClass.data_length++;
            }
            itp_data1.First().Element("GateWayIP").Value = IP_BACK.Substring(0, IP_BACK.Length - 1);
            IP_BACK = "";
            for (int i = 0; i < 4; i++)
            {
                IP_BACK = IP_BACK + GlobalClass.send_data[GlobalClass.data_length].ToString() + ".";
                GlobalClass.data_length++;
            }
            itp_data1.First().Element("DNSMainIP").Value = IP_BACK.Substring(0, IP_BACK.Length - 1);
            IP_BACK = "";
            for (int i = 0; i < 4; i++)
            {
                IP_BACK = IP_BACK + GlobalClass.send_data[GlobalClass.data_length].ToString() + ".";
                GlobalClass.data_length++;
            }
            itp_data1.First().Element("DNSBackupIP").Value = IP_BACK.Substring(0, IP_BACK.Length - 1);
            // EnableDHCP and ModBusNo take one byte each, bytes 28 and 29, and are stored as their
            // decimal text.
            itp_data1.First().Element("EnableDHCP").Value = GlobalClass.send_data[GlobalClass.data_length].ToString();
            GlobalClass.data_length++;
            itp_data1.First().Element("ModBusNo").Value = GlobalClass.send_data[GlobalClass.data_length].ToString();
            GlobalClass.data_length++;
            back_temp_number = 0;
            // Two-byte values are big-endian, with the first byte as the high one, so 0x01, 0xF6
            // gives 1*256+246 = 502. Both bytes are read before the cursor moves by 2, so
            // ModTcpPort comes from bytes 30 and 31 and MGConfigPort from bytes 32 and 33.
            back_temp_number = (Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length]) * 256) + Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length + 1]);
            GlobalClass.data_length += 2;
            itp_data1.First().Element("ModTcpPort").Value = back_temp_number.ToString();
            back_temp_number = 0;
            back_temp_number = (Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length]) * 256) + Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length + 1]);
            GlobalClass.data_length += 2;
            itp_data1.First().Element("MGConfigPort").Value = back_temp_number.ToString();
            // EnableWatchDog is byte 34 and the big-endian WatchDogTimeOut is bytes 35 and 36,
            // which leaves the cursor at 37 when the COM section starts.
            itp_data1.First().Element("EnableWatchDog").Value = GlobalClass.send_data[GlobalClass.data_length].ToString();
            GlobalClass.data_length++;
            back_temp_number = 0;
            back_temp_number = (Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length]) * 256) + Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length + 1]);
            GlobalClass.data_length += 2;
            itp_data1.First().Element("WatchDogTimeOut").Value = back_temp_number.ToString();

            // A COM block is read only when the template holds exactly one COM element with that
            // name. Otherwise no bytes are consumed for that port, so the set of ports the loaded
            // template defines decides where every later field sits in the buffer.
            var com1 = from el in root.Element("ComPort").Elements("COM")
                       where (string)el.Attribute("name") == "COM1" select el;

            if (com1.Count() == 1)
            {
                // The non-short-circuit & evaluates both flags. Only when both are true is an
                // extra ComType byte read ahead of ComMode, which makes the block 16 bytes instead
                // of 15. The buffer's layout has to match these flags, or every later offset
                // shifts by one for each port present.
                if (GlobalClass.PortTypeCan_Dev & GlobalClass.PortTypeCan_Ver)
                {
                    com1.First().Element("ComType").Value = GlobalClass.send_data[GlobalClass.data_length].ToString();
                    GlobalClass.data_length++;
                }
                com1.First().Element("ComMode").Value = GlobalClass.send_data[GlobalClass.data_length].ToString();
                // The master-mode flag is the low bit of ComMode, so an odd value gives 1 and an
                // even value gives 0.
                GlobalClass.com1mastermode = GlobalClass.send_data[GlobalClass.data_length] % 2;
                GlobalClass.data_length++;
                back_temp_number = 0;
                // The baud rate is built from four bytes. With the bytes 0x00,0x01,0xC2,0x00 the
                // result is (0+1)*65536 + (194*256+0) = 115200.
                back_temp_number = (((Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length]) * 256 * (65536))) + Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length + 1])) * 65536 + (Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length + 2]) * 256 + Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length + 3]));

                GlobalClass.data_length += 4;
                com1.First().Element("BaudRate").Value = back_temp_number.ToString();
                // DataBit, OddCheck, StopBit and WorkModde follow as single bytes in that order,
                // each stored as decimal text.
                com1.First().Element("DataBit").Value = GlobalClass.send_data[GlobalClass.data_length].ToString();
                GlobalClass.data_length++;
                com1.First().Element("OddCheck").Value = GlobalClass.send_data[GlobalClass.data_length].ToString();
                GlobalClass.data_length++;
                com1.First().Element("StopBit").Value = GlobalClass.send_data[GlobalClass.data_length].ToString();
                GlobalClass.data_length++;
                com1.First().Element("WorkModde").Value = GlobalClass.send_data[GlobalClass.data_length].ToString();
                GlobalClass.data_length++;
                back_temp_number = 0;
                // datatime is a big-endian two-byte value, and it is followed by the single-byte
                // FrameTime and TimeoutMode.
                back_temp_number = (Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length]) * 256) + Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length + 1]);
                GlobalClass.data_length += 2;
                com1.First().Element("datatime").Value = back_temp_number.ToString();
                com1.First().Element("FrameTime").Value = GlobalClass.send_data[GlobalClass.data_length].ToString();
                GlobalClass.data_length++;
                com1.First().Element("TimeoutMode").Value = GlobalClass.send_data[GlobalClass.data_length].ToString();
                GlobalClass.data_length++;
                back_temp_number = 0;
                // SlaveRespondDelay ends the block as a big-endian pair, after which the cursor
                // points at the first byte of the next present port or at the row count.
                back_temp_number = (Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length]) * 256) + Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length + 1]);
                GlobalClass.data_length += 2;
                com1.First().Element("SlaveRespondDelay").Value = back_temp_number.ToString();
            }

            // COM2 uses the same byte layout as COM1 and sets com2mastermode from its own ComMode.
            // Any change to the field order in one port block must be made in all four, or the
            // blocks that follow will be read at the wrong offsets.
            var com2 = from el in root.Element("ComPort").Elements("COM")
                       where (string)el.Attribute("name") == "COM2" select el;
            if (com2.Count() == 1)
            {
                if (GlobalClass.PortTypeCan_Dev & GlobalClass.PortTypeCan_Ver)
                {
                    com2.First().Element("ComType").Value = GlobalClass.send_data[GlobalClass.data_length].ToString();
                    GlobalClass.data_length++;
                }
                com2.First().Element("ComMode").Value = GlobalClass.send_data[GlobalClass.data_length].ToString();
                // com2mastermode takes the low bit of COM2's ComMode, in the same way as COM1.
                GlobalClass.com2mastermode = GlobalClass.send_data[GlobalClass.data_length] % 2;
                GlobalClass.data_length++;
                back_temp_number = 0;
                back_temp_number = (((Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length]) * 256 * (65536))) + Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length + 1])) * 65536 + (Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length + 2]) * 256 + Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length + 3]));

                GlobalClass.data_length += 4;
                com2.First().Element("BaudRate").Value = back_temp_number.ToString();
                com2.First().Element("DataBit").Value = GlobalClass.send_data[GlobalClass.data_length].ToString();
                GlobalClass.data_length++;
                com2.First().Element("OddCheck").Value = GlobalClass.send_data[GlobalClass.data_length].ToString();
                GlobalClass.data_length++;
                com2.First().Element("StopBit").Value = GlobalClass.send_data[GlobalClass.data_length].ToString();
                GlobalClass.data_length++;
                com2.First().Element("WorkModde").Value = GlobalClass.send_data[GlobalClass.data_length].ToString();
                GlobalClass.data_length++;
                back_temp_number = 0;
                back_temp_number = (Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length]) * 256) + Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length + 1]);
                GlobalClass.data_length += 2;
                com2.First().Element("datatime").Value = back_temp_number.ToString();
                com2.First().Element("FrameTime").Value = GlobalClass.send_data[GlobalClass.data_length].ToString();
                GlobalClass.data_length++;
                com2.First().Element("TimeoutMode").Value = GlobalClass.send_data[GlobalClass.data_length].ToString();
                GlobalClass.data_length++;
                back_temp_number = 0;
                back_temp_number = (Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length]) * 256) + Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length + 1]);
                GlobalClass.data_length += 2;
                com2.First().Element("SlaveRespondDelay").Value = back_temp_number.ToString();
            }


            // COM3 follows the same 15-byte or 16-byte layout, starting wherever the last present
            // earlier port ended.
            var com3 = from el in root.Element("ComPort").Elements("COM")
                       where (string)el.Attribute("name") == "COM3" select el;
            if (com3.Count() == 1)
            {
                if (GlobalClass.PortTypeCan_Dev & GlobalClass.PortTypeCan_Ver)
                {
                    com3.First().Element("ComType").Value = GlobalClass.send_data[GlobalClass.data_length].ToString();
                    GlobalClass.data_length++;
                }
                com3.First().Element("ComMode").Value = GlobalClass.send_data[GlobalClass.data_length].ToString();
                GlobalClass.com3mastermode = GlobalClass.send_data[GlobalClass.data_length] % 2;
                GlobalClass.data_length++;
                back_temp_number = 0;
                back_temp_number = (((Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length]) * 256 * (65536))) + Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length + 1])) * 65536 + (Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length + 2]) * 256 + Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length + 3]));

                GlobalClass.data_length += 4;
                com3.First().Element("BaudRate").Value = back_temp_number.ToString();
                com3.First().Element("DataBit").Value = GlobalClass.send_data[GlobalClass.data_length].ToString();
                GlobalClass.data_length++;
                com3.First().Element("OddCheck").Value = GlobalClass.send_data[GlobalClass.data_length].ToString();
                GlobalClass.data_length++;
                com3.First().Element("StopBit").Value = GlobalClass.send_data[GlobalClass.data_length].ToString();
                GlobalClass.data_length++;
                com3.First().Element("WorkModde").Value = GlobalClass.send_data[GlobalClass.data_length].ToString();
                GlobalClass.data_length++;
                back_temp_number = 0;
                back_temp_number = (Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length]) * 256) + Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length + 1]);
                GlobalClass.data_length += 2;
                com3.First().Element("datatime").Value = back_temp_number.ToString();
                com3.First().Element("FrameTime").Value = GlobalClass.send_data[GlobalClass.data_length].ToString();
                GlobalClass.data_length++;
                com3.First().Element("TimeoutMode").Value = GlobalClass.send_data[GlobalClass.data_length].ToString();
                GlobalClass.data_length++;
                back_temp_number = 0;
                back_temp_number = (Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length]) * 256) + Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length + 1]);
                GlobalClass.data_length += 2;
                com3.First().Element("SlaveRespondDelay").Value = back_temp_number.ToString();
            }

            // COM4 is the last port block read before the address rows, and it follows the same
            // layout.
            var com4 = from el in root.Element("ComPort").Elements("COM")
                       where (string)el.Attribute("name") == "COM4" select el;
            if (com4.Count() == 1)
            {
                if (GlobalClass.PortTypeCan_Dev & GlobalClass.PortTypeCan_Ver)
                {
                    com4.First().Element("ComType").Value = GlobalClass.send_data[GlobalClass.data_length].ToString();
                    GlobalClass.data_length++;
                }
                com4.First().Element("ComMode").Value = GlobalClass.send_data[GlobalClass.data_length].ToString();
                GlobalClass.com4mastermode = GlobalClass.send_data[GlobalClass.data_length] % 2;
                GlobalClass.data_length++;
                back_temp_number = 0;
                back_temp_number = (((Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length]) * 256 * (65536))) + Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length + 1])) * 65536 + (Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length + 2]) * 256 + Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length + 3]));

                GlobalClass.data_length += 4;
                com4.First().Element("BaudRate").Value = back_temp_number.ToString();
                com4.First().Element("DataBit").Value = GlobalClass.send_data[GlobalClass.data_length].ToString();
                GlobalClass.data_length++;
                com4.First().Element("OddCheck").Value = GlobalClass.send_data[GlobalClass.data_length].ToString();
                GlobalClass.data_length++;
                com4.First().Element("StopBit").Value = GlobalClass.send_data[GlobalClass.data_length].ToString();
                GlobalClass.data_length++;
                com4.First().Element("WorkModde").Value = GlobalClass.send_data[GlobalClass.data_length].ToString();
                GlobalClass.data_length++;
                back_temp_number = 0;
                back_temp_number = (Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length]) * 256) + Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length + 1]);
                GlobalClass.data_length += 2;
                com4.First().Element("datatime").Value = back_temp_number.ToString();
                com4.First().Element("FrameTime").Value = GlobalClass.send_data[GlobalClass.data_length].ToString();
                GlobalClass.data_length++;
                com4.First().Element("TimeoutMode").Value = GlobalClass.send_data[GlobalClass.data_length].ToString();
                GlobalClass.data_length++;
                back_temp_number = 0;
                back_temp_number = (Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length]) * 256) + Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length + 1]);
                GlobalClass.data_length += 2;
                com4.First().Element("SlaveRespondDelay").Value = back_temp_number.ToString();
            }
            // A big-endian row count follows the last present port. The cursor is moved past the
            // count before the loop, so the first getback_address call begins with the cursor at
            // the byte right after it. A count of 0 makes no calls.
            address_rows_count = (Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length]) * 256) + Convert.ToUInt32(GlobalClass.send_data[GlobalClass.data_length + 1]);
            GlobalClass.data_length += 2;
            for (var i = 0; i < address_rows_count; i++)
            {
                getback_address();
            }
        }





        private void Settings_menu_Click(object sender, EventArgs e)
        {
            // The dialog is given the current endpoint as its starting value. Any result other
            // than Cancel counts as acceptance, and the dialog's ipEndPoint then replaces the
            // stored one.
            Form_IPConfig frm = new Form_IPConfig(ipEndPoint);
            if (frm.ShowDialog() != DialogResult.Cancel)
            {
                ipEndPoint = frm.ipEndPoint;
            }
            // A form shown with ShowDialog is hidden rather than disposed when it closes, so it is
            // disposed here, after its ipEndPoint has been read.
            frm.Dispose();
        }
    }
}
