/*
 * Serialises the configuration held in fill_root into the shared GlobalClass.send_data buffer.
 * Each method appends bytes at GlobalClass.data_length and advances it, so the order of calls
 * fixes the layout of the frame. fill_ip writes a 35-byte block per IntPort element. fill_com
 * writes port blocks chosen by how many COM elements there are. fill_address writes a two-byte
 * record count followed by 12-byte slave records. Multi-byte numbers go high byte first, and
 * Convert.ToByte throws OverflowException for any value that does not fit, leaving data_length at
 * the bytes written so far.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace RalvoDor
{
    partial class MainForm
    {

        /// <summary>
        /// Each IntPort element gives 6 MAC bytes and 20 bytes for five dotted addresses. Then come
        /// DHCP and Modbus number (1 byte each), TCP and config ports (2 each), watchdog enable (1)
        /// and watchdog timeout (2), 35 bytes in all.
        /// </summary>
        void fill_ip()
        {
            string temp = "";
            UInt32 num = 115200;

            foreach (var item in (from el in fill_root.Element("InternetPort").Elements("IntPort") select el))
            {
                temp = item.Element("MAC").Value;
                // The MAC is sent only when its text differs from "00-00-00-00-00-00", DownloadMac
                // is set and the user confirms. Every other path writes six zero bytes, so the
                // block keeps its 35-byte length.
                if (temp != "00-00-00-00-00-00" && GlobalClass.DownloadMac)
                {
                    // Language only chooses the prompt text; both branches write the same bytes.
                    if (GlobalClass.Language == "zh")
                    {
                        // MessageBox.Show is modal, so building the buffer waits on the user's
                        // answer for each IntPort element whose MAC is offered.
                        if (DialogResult.OK == MessageBox.Show("您确定要修改当前设备的MAC地址为：" + temp, "警告", MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
                        {
                            for (int i = 0; i < 6; i++)
                            {
                                // GET_MGIP_MAC is called with index 0 through 5 and the '-'
                                // separator, one byte per call.
                                GlobalClass.send_data[GlobalClass.data_length] = GET_MGIP_MAC(i, temp, '-');
                                GlobalClass.data_length++;
                            }
                        }
                        else
                        {
                            // Cancel still writes six zero bytes, so later fields keep their
                            // offsets.
                            for (int i = 0; i < 6; i++)
                            {
                                GlobalClass.send_data[GlobalClass.data_length] = 0;
                                GlobalClass.data_length++;
                            }
                        }
                    }
                    else
                    {
                        if (DialogResult.OK == MessageBox.Show("Are you sure you want to change the MAC address of the current device to " + temp, "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
                        {
                            for (int i = 0; i < 6; i++)
                            {
                                GlobalClass.send_data[GlobalClass.data_length] = GET_MGIP_MAC(i, temp, '-');
                                GlobalClass.data_length++;
                            }
                        }
                        else
                        {
                            for (int i = 0; i < 6; i++)
                            {
                                GlobalClass.send_data[GlobalClass.data_length] = 0;
                                GlobalClass.data_length++;
                            }
                        }
                    }
                }
                else
                {
                    // Six zero bytes fill the MAC position when no MAC is sent.
                    for (int i = 0; i < 6; i++)
                    {
                        GlobalClass.send_data[GlobalClass.data_length] = 0;
                        GlobalClass.data_length++;
                    }
                }
                // RemotIP, SubNet, GateWayIP, DNSMainIP and DNSBackupIP follow in that order, four
                // GET_MGIP bytes each, using the '.' separator.
                temp = item.Element("RemotIP").Value;
                for (int i = 0; i < 4; i++)
                {
                    GlobalClass.send_data[GlobalClass.data_length] = GET_MGIP(i, temp, '.');
                    GlobalClass.data_length++;
                }
                temp = item.Element("SubNet").Value;
                for (int i = 0; i < 4; i++)
                {
                    GlobalClass.send_data[GlobalClass.data_length] = GET_MGIP(i, temp, '.');
                    GlobalClass.data_length++;
                }
                temp = item.Element("GateWayIP").Value;
                for (int i = 0; i < 4; i++)
                {
                    GlobalClass.send_data[GlobalClass.data_length] = GET_MGIP(i, temp, '.');
                    GlobalClass.data_length++;
                }
                temp = item.Element("DNSMainIP").Value;
                for (int i = 0; i < 4; i++)
                {
                    GlobalClass.send_data[GlobalClass.data_length] = GET_MGIP(i, temp, '.');
                    GlobalClass.data_length++;
                }
                temp = item.Element("DNSBackupIP").Value;
                for (int i = 0; i < 4; i++)
                {
                    GlobalClass.send_data[GlobalClass.data_length] = GET_MGIP(i, temp, '.');
                    GlobalClass.data_length++;
                }                
                // EnableDHCP and ModBusNo are single bytes; values above 255 make Convert.ToByte
                // throw.
                num = Convert.ToUInt32(item.Element("EnableDHCP").Value);
                GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(num);
                GlobalClass.data_length++;
                num = Convert.ToUInt32(item.Element("ModBusNo").Value);
                GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(num);
                GlobalClass.data_length++;
                // Two bytes, high first: port 502 gives 502 / 256 = 1 and 502 % 256 = 246, so 0x01
                // 0xF6. Above 65535 the high byte exceeds 255 and Convert.ToByte throws.
                num = Convert.ToUInt32(item.Element("ModTcpPort").Value);
                GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(num / 0x100);
                GlobalClass.data_length++;
                GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(num % 0x100);
                GlobalClass.data_length++;
                // MGConfigPort uses the same two-byte, high-first split as ModTcpPort.
                num = Convert.ToUInt32(item.Element("MGConfigPort").Value);
                GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(num / 0x100);
                GlobalClass.data_length++;
                GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(num % 0x100);
                GlobalClass.data_length++;
                num = Convert.ToUInt32(item.Element("EnableWatchDog").Value);
                GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(num);
                GlobalClass.data_length++;
                // WatchDogTimeOut uses the same split; for example, 1000 gives 0x03 0xE8.
                num = Convert.ToUInt32(item.Element("WatchDogTimeOut").Value);
                GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(num / 0x100);
                GlobalClass.data_length++;
                GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(num % 0x100);
                GlobalClass.data_length++;
            }
        }

        /// <summary>
        /// Writes one block per COM element. A block has 15 bytes: ComMode, four-byte baud,
        /// DataBit, OddCheck, StopBit, WorkModde, two-byte datatime, FrameTime, TimeoutMode and
        /// two-byte SlaveRespondDelay. A leading ComType byte makes it 16 when both PortTypeCan
        /// flags are true. Only counts of 1 to 4 write anything; zero or more than four COM
        /// elements leave the buffer untouched.
        /// </summary>
        public void fill_com()
        {
            // COM is a deferred query, so each Count() below re-reads fill_root. Nothing here
            // changes the document, so at most one of the four count tests matches.
            IEnumerable<System.Xml.Linq.XElement> COM = from el in fill_root.Element("ComPort").Elements("COM") select el;

            // Two elements give two blocks in document order.
            if (COM.Count() == 2)
            {
                foreach (var item in COM)
                {
                    UInt32 numcom = 9600;

                    // The ComType byte comes before ComMode and is added only when both the device
                    // flag and the version flag are true.
                    if ((GlobalClass.PortTypeCan_Dev) && (GlobalClass.PortTypeCan_Ver))
                    {
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(item.Element("ComType").Value);
                        GlobalClass.data_length++;
                    }
                    GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(item.Element("ComMode").Value);
                    GlobalClass.data_length++;
                    // Baud goes out as four bytes, high first. 115200 = 0x0001C200 gives 0x00 0x01
                    // 0xC2 0x00 (115200 / 65536 = 1, and 115200 % 65536 = 49664 = 0xC200).
                    numcom = Convert.ToUInt32(item.Element("BaudRate").Value);
                    GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(numcom / 65536 / 256);
                    GlobalClass.data_length++;
                    GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(numcom / 65536 % 256);
                    GlobalClass.data_length++;
                    GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(numcom % 65536 / 256);
                    GlobalClass.data_length++;
                    GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(numcom % 65536 % 256);
                    GlobalClass.data_length++;
                    // DataBit, OddCheck, StopBit and WorkModde are each sent as a single stored
                    // code byte.
                    GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(item.Element("DataBit").Value);
                    GlobalClass.data_length++;
                    GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(item.Element("OddCheck").Value);
                    GlobalClass.data_length++;
                    GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(item.Element("StopBit").Value);
                    GlobalClass.data_length++;
                    GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(item.Element("WorkModde").Value);
                    GlobalClass.data_length++;
                    // datatime goes out as two bytes, high first; its 65535 maximum fits exactly
                    // in the pair.
                    numcom = Convert.ToUInt32(item.Element("datatime").Value);
                    GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(numcom / 0x100);
                    GlobalClass.data_length++;
                    GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(numcom % 0x100);
                    GlobalClass.data_length++;
                    // FrameTime and TimeoutMode are sent as their stored one-byte codes.
                    GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(item.Element("FrameTime").Value);
                    GlobalClass.data_length++;
                    GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(item.Element("TimeoutMode").Value);
                    GlobalClass.data_length++;
                    // SlaveRespondDelay uses the same high-first pair as datatime.
                    numcom = Convert.ToUInt32(item.Element("SlaveRespondDelay").Value);
                    GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(numcom / 0x100);
                    GlobalClass.data_length++;
                    GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(numcom % 0x100);
                    GlobalClass.data_length++;
                }
            }


            if (COM.Count() == 1)
            {
                // With one COM element the same block is written twice, so the frame carries two
                // identical port blocks of 30 or 32 bytes in total.
                for (int h = 0; h < 2; h++)
                {
                    foreach (var item in COM)
                    {
                        UInt32 numcom = 9600;

                        if ((GlobalClass.PortTypeCan_Dev) && (GlobalClass.PortTypeCan_Ver))
                        {
                            GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(item.Element("ComType").Value);
                            GlobalClass.data_length++;
                        }
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(item.Element("ComMode").Value);
                        GlobalClass.data_length++;
                        numcom = Convert.ToUInt32(item.Element("BaudRate").Value);
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(numcom / 65536 / 256);
                        GlobalClass.data_length++;
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(numcom / 65536 % 256);
                        GlobalClass.data_length++;
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(numcom % 65536 / 256);
                        GlobalClass.data_length++;
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(numcom % 65536 % 256);
                        GlobalClass.data_length++;
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(item.Element("DataBit").Value);
                        GlobalClass.data_length++;
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(item.Element("OddCheck").Value);
                        GlobalClass.data_length++;
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(item.Element("StopBit").Value);
                        GlobalClass.data_length++;
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(item.Element("WorkModde").Value);
                        GlobalClass.data_length++;
                        numcom = Convert.ToUInt32(item.Element("datatime").Value);
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(numcom / 0x100);
                        GlobalClass.data_length++;
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(numcom % 0x100);
                        GlobalClass.data_length++;
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(item.Element("FrameTime").Value);
                        GlobalClass.data_length++;
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(item.Element("TimeoutMode").Value);
                        GlobalClass.data_length++;
                        numcom = Convert.ToUInt32(item.Element("SlaveRespondDelay").Value);
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(numcom / 0x100);
                        GlobalClass.data_length++;
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(numcom % 0x100);
                        GlobalClass.data_length++;
                    }
                }
            }

             // Four elements give four blocks in document order, 60 bytes, or 64 with ComType.
             if (COM.Count() == 4)
            {
                foreach (var item in COM)
                {
                    if ((GlobalClass.PortTypeCan_Dev) && (GlobalClass.PortTypeCan_Ver))
                    {
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(item.Element("ComType").Value);
                        GlobalClass.data_length++;
                    }

                    UInt32 numcom = 9600;

                    GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(item.Element("ComMode").Value);
                    GlobalClass.data_length++;
                    numcom = Convert.ToUInt32(item.Element("BaudRate").Value);
                    GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(numcom / 65536 / 256);
                    GlobalClass.data_length++;
                    GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(numcom / 65536 % 256);
                    GlobalClass.data_length++;
                    GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(numcom % 65536 / 256);
                    GlobalClass.data_length++;
                    GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(numcom % 65536 % 256);
                    GlobalClass.data_length++;
                    GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(item.Element("DataBit").Value);
                    GlobalClass.data_length++;
                    GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(item.Element("OddCheck").Value);
                    GlobalClass.data_length++;
                    GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(item.Element("StopBit").Value);
                    GlobalClass.data_length++;
                    GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(item.Element("WorkModde").Value);
                    GlobalClass.data_length++;
                    numcom = Convert.ToUInt32(item.Element("datatime").Value);
                    GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(numcom / 0x100);
                    GlobalClass.data_length++;
                    GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(numcom % 0x100);
                    GlobalClass.data_length++;
                    GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(item.Element("FrameTime").Value);
                    GlobalClass.data_length++;
                    GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(item.Element("TimeoutMode").Value);
                    GlobalClass.data_length++;
                    numcom = Convert.ToUInt32(item.Element("SlaveRespondDelay").Value);
                    GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(numcom / 0x100);
                    GlobalClass.data_length++;
                    GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(numcom % 0x100);
                    GlobalClass.data_length++;
                }
            }

             // Three elements give three blocks in document order, written without a ComType byte
             // whatever the flags, so 45 bytes.
             if (COM.Count() == 3)
             {
                  foreach (var item in COM)
                    {
                        UInt32 numcom = 9600;

                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(item.Element("ComMode").Value);
                        GlobalClass.data_length++;
                        numcom = Convert.ToUInt32(item.Element("BaudRate").Value);
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(numcom / 65536 / 256);
                        GlobalClass.data_length++;
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(numcom / 65536 % 256);
                        GlobalClass.data_length++;
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(numcom % 65536 / 256);
                        GlobalClass.data_length++;
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(numcom % 65536 % 256);
                        GlobalClass.data_length++;
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(item.Element("DataBit").Value);
                        GlobalClass.data_length++;
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(item.Element("OddCheck").Value);
                        GlobalClass.data_length++;
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(item.Element("StopBit").Value);
                        GlobalClass.data_length++;
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(item.Element("WorkModde").Value);
                        GlobalClass.data_length++;
                        numcom = Convert.ToUInt32(item.Element("datatime").Value);
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(numcom / 0x100);
                        GlobalClass.data_length++;
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(numcom % 0x100);
                        GlobalClass.data_length++;
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(item.Element("FrameTime").Value);
                        GlobalClass.data_length++;
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(item.Element("TimeoutMode").Value);
                        GlobalClass.data_length++;
                        numcom = Convert.ToUInt32(item.Element("SlaveRespondDelay").Value);
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(numcom / 0x100);
                        GlobalClass.data_length++;
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(numcom % 0x100);
                        GlobalClass.data_length++;
                    } 
             }
        }

        /// <summary>
        /// Reserves two count bytes at the current data_length, then appends one 12-byte record per
        /// entry. Mode 1 writes a record per slaves element, and mode 2 writes one per sladdress
        /// child. For any other mode the two bytes are skipped and nothing is written into them.
        /// </summary>
        public void fill_address(int mode)
        {
            int row_count = 0;
            int count_index = GlobalClass.data_length;
            UInt32 num = 0;

            // Skipping the count bytes first lets the records follow straight after them. The
            // count goes into count_index later: at once in mode 1, where it is known, and after
            // the loop in mode 2.
            GlobalClass.data_length += 2;

            IEnumerable<System.Xml.Linq.XElement> slaves = from el in fill_root.Element("address").Elements("slaves") select el;

            if (mode == 1)
            {
                num = 0;

                row_count = slaves.Count(); // number of master address

                // The count goes high byte first; for example, 3 slaves give 0x00 0x03. More than
                // 65535 records overflow Convert.ToByte.
                GlobalClass.send_data[count_index] = Convert.ToByte(row_count / 0x100);
                GlobalClass.send_data[count_index + 1] = Convert.ToByte(row_count % 0x100);

                foreach (var item in slaves)
                {
                    // COM1 to COM4 become port bytes 1 to 4. Any other comport value writes no
                    // port byte, so that record is 11 bytes and everything after it shifts by one.
                    switch (item.Attribute("comport").Value)
                    {
                        case "COM1":
                            GlobalClass.send_data[GlobalClass.data_length] = 1;
                            GlobalClass.data_length++;
                            break;
                        case "COM2":
                            GlobalClass.send_data[GlobalClass.data_length] = 2;
                            GlobalClass.data_length++;
                            break;
                        case "COM3":
                            GlobalClass.send_data[GlobalClass.data_length] = 3;
                            GlobalClass.data_length++;
                            break;
                        case "COM4":
                            GlobalClass.send_data[GlobalClass.data_length] = 4;
                            GlobalClass.data_length++;
                            break;
                    }
                    // slavenum must fit in a byte; 256 or more throws.
                    GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(item.Attribute("slavenum").Value);
                    GlobalClass.data_length++;
                    // A mode 1 record is port, slavenum, then seven zero bytes where mode 2 puts
                    // MODUFC, Modeladdress, datanum and MGaddress. The two-byte timeout follows,
                    // then a zero where mode 2 puts datachangeout, for 12 bytes like mode 2.
                    GlobalClass.send_data[GlobalClass.data_length] = 0;   // cmd
                    GlobalClass.data_length++;
                    GlobalClass.send_data[GlobalClass.data_length] = 0;
                    GlobalClass.data_length++;
                    GlobalClass.send_data[GlobalClass.data_length] = 0;
                    GlobalClass.data_length++;
                    GlobalClass.send_data[GlobalClass.data_length] = 0;
                    GlobalClass.data_length++;
                    GlobalClass.send_data[GlobalClass.data_length] = 0;
                    GlobalClass.data_length++;
                    GlobalClass.send_data[GlobalClass.data_length] = 0;
                    GlobalClass.data_length++;
                    GlobalClass.send_data[GlobalClass.data_length] = 0;
                    GlobalClass.data_length++;
                    // In mode 1 the timeout comes from the slaves element's attribute; mode 2
                    // reads a timeout element from each sladdress.
                    num = Convert.ToUInt32(item.Attribute("timeout").Value);
                    GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(num / 0x100);
                    GlobalClass.data_length++;
                    GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(num % 0x100);
                    GlobalClass.data_length++;
                    GlobalClass.send_data[GlobalClass.data_length] = 0;
                    GlobalClass.data_length++;
                }
            }
            if (mode == 2)
            {
                num = 0;

                // row_count sums the sladdress children of every slaves element; two slaves with 3
                // and 2 entries give 5.
                foreach (var item in slaves)
                {

                    // Modbus的TCP/RTU主站数量
                    row_count += (from el in item.Elements("sladdress") select el).Count();

                    foreach (var item1 in item.Elements("sladdress"))
                    {
                        // The port byte and slavenum come from the parent slaves element and
                        // repeat in each of its sladdress records.
                        switch (item.Attribute("comport").Value)
                        {
                            case "COM1":
                                GlobalClass.send_data[GlobalClass.data_length] = 1;
                                GlobalClass.data_length++;
                                break;
                            case "COM2":
                                GlobalClass.send_data[GlobalClass.data_length] = 2;
                                GlobalClass.data_length++;
                                break;
                            case "COM3":
                                GlobalClass.send_data[GlobalClass.data_length] = 3;
                                GlobalClass.data_length++;
                                break;
                            case "COM4":
                                GlobalClass.send_data[GlobalClass.data_length] = 4;
                                GlobalClass.data_length++;
                                break;
                        }
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(item.Attribute("slavenum").Value);
                        GlobalClass.data_length++;
                        // MODUFC fills the byte that mode 1 leaves at zero.
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(item1.Element("MODUFC").Value);   // cmd
                        GlobalClass.data_length++;
                        // Modeladdress, datanum, MGaddress and timeout each follow as two bytes,
                        // high byte first.
                        num = Convert.ToUInt32(item1.Element("Modeladdress").Value);
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(num / 0x100);
                        GlobalClass.data_length++;
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(num % 0x100);
                        GlobalClass.data_length++;
                        num = Convert.ToUInt32(item1.Element("datanum").Value);
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(num / 0x100);
                        GlobalClass.data_length++;
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(num % 0x100);
                        GlobalClass.data_length++;
                        num = Convert.ToUInt32(item1.Element("MGaddress").Value);
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(num / 0x100);
                        GlobalClass.data_length++;
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(num % 0x100);
                        GlobalClass.data_length++;
                        num = Convert.ToUInt32(item1.Element("timeout").Value);
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(num / 0x100);
                        GlobalClass.data_length++;
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(num % 0x100);
                        GlobalClass.data_length++;
                        // Convert.ToBoolean accepts "true" or "false" in any case and yields byte
                        // 1 or 0; any other text throws FormatException.
                        GlobalClass.send_data[GlobalClass.data_length] = Convert.ToByte(Convert.ToBoolean(item1.Element("datachangeout").Value));
                        GlobalClass.data_length++;
                    }
                }

                // The count is written only after the loop because the total is summed while
                // iterating; for example, 5 records give 0x00 0x05 at count_index.
                GlobalClass.send_data[count_index] = Convert.ToByte(row_count / 0x100);
                GlobalClass.send_data[count_index + 1] = Convert.ToByte(row_count % 0x100);
            }

        }
        
        

        private void data_send_timer_Tick(object sender, EventArgs e)
        {
            
        }
    }
}
