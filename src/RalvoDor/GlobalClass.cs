/*
 * Shared static state and helpers for the configuration windows: XML configuration documents, a
 * UDP client, a language setting and scratch values used by individual pages. The three Save
 * methods write form values into elements of the shared config document. Each one finds the
 * element by its name attribute and turns display labels into numeric codes. They only change the
 * in-memory document, so config must be loaded before they are called. GetNetworkCardList lists
 * Ethernet and Wi-Fi adapters, picks one IPv4 address for each and merges adapters that share a
 * MAC. It reports adapter failures through GetNetWorkErrorString instead of throwing, using
 * Language to choose the message text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;


namespace RalvoDor
{
    internal class GlobalClass
    {
        #region 这里的项目被两个Window窗口使用,窗口打开时使用,保证这两个窗口数据的共同性
        

        /// <summary>
        /// Each Save method reads config.Root without a null check, so a NullReferenceException is
        /// thrown if this has not been loaded first.
        /// </summary>
        public static XDocument config ;
        public static XDocument IOTModbusconfig ;
        public static XDocument IOTGetwayconfig;

        public static UdpClient UDPclient;



        #region IP LocalIP
        public static string LocalIP = null;




        /// <summary>
        /// GetNetworkCardList sets this to null at the start of each call. Each failing adapter
        /// overwrites it, so it holds only the message for the last adapter that failed.
        /// </summary>
        public static string GetNetWorkErrorString = null;
        public static string Netcard = null;
        /// <summary>
        /// There is no caching: every read enumerates the adapters again and resets
        /// GetNetWorkErrorString. Two reads can therefore return different lists.
        /// </summary>
        public static List<NetcardInfo> Netcards
        {
            get
            {
                try
                {
                    return GetNetworkCardList();
                }
                catch(Exception e)
                {
                    throw e;
                }
            }
        }

        /// <summary>
        /// Every value except mac is stored as the string passed in, without validation. First()
        /// throws InvalidOperationException when no IntPort has the given name. When several match,
        /// only the first one is edited.
        /// </summary>
        public static void SaveIpPortToXML(string ETHname, string mac, string mgip, string mgsubip, string net_gw_ip, string DNS_Main_ip, string DNS_Backup_ip, string enableDHCP, string mgdataport, string mgcontrolport, string enabledog, string watchdogtime)
        {                        
            // The query is deferred, so each First() below runs the search from the root again.
            // This works only because none of the writes change the name attribute.
            var iportconfig = from el in config.Root.Elements("InternetPort").Elements("IntPort")
                           where (string)el.Attribute("name") == ETHname
                           select el;
            // The MAC element is left unchanged when mac is the literal 00-00-00-00-00-00 or
            // already equals the stored value. Because & does not short-circuit, the MAC element
            // is read in both cases.
            if(mac != "00-00-00-00-00-00"&iportconfig.First().Element("MAC").Value !=mac)
            {
                iportconfig.First().Element("MAC").Value = mac;
            }            
            iportconfig.First().Element("RemotIP").Value = mgip;
            iportconfig.First().Element("SubNet").Value = mgsubip;
            iportconfig.First().Element("GateWayIP").Value = net_gw_ip;
            iportconfig.First().Element("DNSMainIP").Value = DNS_Main_ip;
            iportconfig.First().Element("DNSBackupIP").Value = DNS_Backup_ip;
            iportconfig.First().Element("EnableDHCP").Value = enableDHCP;   
            iportconfig.First().Element("ModTcpPort").Value = mgdataport;
            iportconfig.First().Element("MGConfigPort").Value = mgcontrolport;
            iportconfig.First().Element("EnableWatchDog").Value = enabledog;
            iportconfig.First().Element("WatchDogTimeOut").Value = watchdogtime; 
        }        

        /// <summary>
        /// The labels must match exactly, including the bracketed Chinese text. Each switch has no
        /// default, so an unknown label leaves that element's previous value in place. BaudRate,
        /// DataBit, StopBit, datatime and SlaveRespondDelay are stored exactly as passed.
        /// </summary>
        public static void SaveComPortToXML(string COMPORTname, string COMmode , string COMRATE ,
            string DATABit, string oddcheck, string stopBit , string WorkMode, string datatime,
            string frametime, string TimeoutMode, string SlaveResDelay)
        {
            var comconfig = from el in config.Root.Elements("ComPort").Elements("COM")
                           where (string)el.Attribute("name") == COMPORTname
                           select el;
            // Master maps to 1 and Slave maps to 2. Any other text keeps the old ComMode.
            switch (COMmode)
            {
                case "Master mode(主站模式)":
                    comconfig.First().Element("ComMode").Value = "1";
                    break;
                case "Slave mode(从站模式)":
                    comconfig.First().Element("ComMode").Value = "2";
                    break;                
            }
            comconfig.First().Element("BaudRate").Value = COMRATE;
            comconfig.First().Element("DataBit").Value = DATABit;
            
            // For example, "Even(偶校验)" is stored as "2" and "None(无)" as "0".
            switch (oddcheck)
            {
                case "None(无)":
                    comconfig.First().Element("OddCheck").Value = "0"; 
                    break;
                case "Odd(奇校验)":
                    comconfig.First().Element("OddCheck").Value = "1";
                    break;
                case "Even(偶校验)":
                    comconfig.First().Element("OddCheck").Value = "2";
                    break;   
            }

            comconfig.First().Element("StopBit").Value = stopBit;
            // RTU is written as 1 and ASCII as 2, in the element spelled WorkModde, which must
            // exist under the COM element.
            switch (WorkMode)
            {
                case "ModBus RTU":
                    comconfig.First().Element("WorkModde").Value = "1";
                    break;
                case "ModBus ASCII":
                    comconfig.First().Element("WorkModde").Value = "2";
                    break;
            }
            comconfig.First().Element("datatime").Value = datatime;
            // The code is the label's position in the list, counting from 0. For example, "1.5t"
            // gives "0", "10t" gives "3" and "200t" gives "7".
            switch (frametime)
            {
                case "1.5t":
                    comconfig.First().Element("FrameTime").Value = "0";
                    break;
                case "3.5t":                
                    comconfig.First().Element("FrameTime").Value = "1";
                    break ;
                case "5t":
                    comconfig.First().Element("FrameTime").Value = "2";
                    break ;
                case "10t":         
                    comconfig.First().Element("FrameTime").Value = "3";
                    break ;
                case "20t":
                    comconfig.First().Element("FrameTime").Value = "4";
                    break ;
                case "50t":
                    comconfig.First().Element("FrameTime").Value = "5";
                    break ;
                case "100t":
                    comconfig.First().Element("FrameTime").Value = "6";
                    break ;
                case "200t":
                    comconfig.First().Element("FrameTime").Value = "7";
                    break ;
            }
            // Holding maps to 1 and Cleaning maps to 2. Any other label keeps the existing
            // TimeoutMode.
            switch (TimeoutMode)
            {
                case "Holding(数据保持)":
                    comconfig.First().Element("TimeoutMode").Value = "1";
                    break;
                case "Cleaning(数据清零)":
                    comconfig.First().Element("TimeoutMode").Value = "2";
                    break;
            }

            comconfig.First().Element("SlaveRespondDelay").Value = SlaveResDelay;

        }

        /// <summary>
        /// Does the same as SaveComPortToXML and also writes COMType verbatim into a ComType
        /// element. That element must exist under the matching COM, or a NullReferenceException is
        /// thrown before any other field is written.
        /// </summary>
        public static void SaveComPortToXMLNew(string COMPORTname, string COMType, string COMmode, string COMRATE,
           string DATABit, string oddcheck, string stopBit, string WorkMode, string datatime,
           string frametime, string TimeoutMode, string SlaveResDelay)
        {
            var comconfig = from el in config.Root.Elements("ComPort").Elements("COM")
                            where (string)el.Attribute("name") == COMPORTname
                            select el;
            comconfig.First().Element("ComType").Value = COMType;
            switch (COMmode)
            {
                case "Master mode(主站模式)":
                    comconfig.First().Element("ComMode").Value = "1";
                    break;
                case "Slave mode(从站模式)":
                    comconfig.First().Element("ComMode").Value = "2";
                    break;
            }
            comconfig.First().Element("BaudRate").Value = COMRATE;
            comconfig.First().Element("DataBit").Value = DATABit;

            switch (oddcheck)
            {
                case "None(无)":
                    comconfig.First().Element("OddCheck").Value = "0";
                    break;
                case "Odd(奇校验)":
                    comconfig.First().Element("OddCheck").Value = "1";
                    break;
                case "Even(偶校验)":
                    comconfig.First().Element("OddCheck").Value = "2";
                    break;
            }

            comconfig.First().Element("StopBit").Value = stopBit;
            switch (WorkMode)
            {
                case "ModBus RTU":
                    comconfig.First().Element("WorkModde").Value = "1";
                    break;
                case "ModBus ASCII":
                    comconfig.First().Element("WorkModde").Value = "2";
                    break;
            }
            comconfig.First().Element("datatime").Value = datatime;
            switch (frametime)
            {
                case "1.5t":
                    comconfig.First().Element("FrameTime").Value = "0";
                    break;
                case "3.5t":
                    comconfig.First().Element("FrameTime").Value = "1";
                    break;
                case "5t":
                    comconfig.First().Element("FrameTime").Value = "2";
                    break;
                case "10t":
                    comconfig.First().Element("FrameTime").Value = "3";
                    break;
                case "20t":
                    comconfig.First().Element("FrameTime").Value = "4";
                    break;
                case "50t":
                    comconfig.First().Element("FrameTime").Value = "5";
                    break;
                case "100t":
                    comconfig.First().Element("FrameTime").Value = "6";
                    break;
                case "200t":
                    comconfig.First().Element("FrameTime").Value = "7";
                    break;
            }
            switch (TimeoutMode)
            {
                case "Holding(数据保持)":
                    comconfig.First().Element("TimeoutMode").Value = "1";
                    break;
                case "Cleaning(数据清零)":
                    comconfig.First().Element("TimeoutMode").Value = "2";
                    break;
            }

            comconfig.First().Element("SlaveRespondDelay").Value = SlaveResDelay;

        }

        /// <summary>
        /// Compares the arrays element by element. Arrays of different lengths are unequal, and two
        /// empty arrays are equal. A null argument throws on .Length.
        /// </summary>
        private static bool ByteEquals(byte[] source, byte[] destBytes)
        {
            if (source.Length != destBytes.Length)
            {
                return false;
            }
            else
            {
                for (int index = 0; index < source.Length; index++)
                {
                    if (source[index] != destBytes[index])
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 获取本机IP地址和Mac地址
        /// </summary>
        /// <returns></returns>
        public static List<NetcardInfo> GetNetworkCardList()
        {
            // Clearing this first keeps a message from an earlier call from being read as a
            // failure of this one.
            GetNetWorkErrorString = null;
            List<NetcardInfo> result = new List<NetcardInfo>();

            NetworkInterface[] networks = NetworkInterface.GetAllNetworkInterfaces();
            if (networks != null)
            {

                foreach (NetworkInterface network in networks)
                {
                    if (network != null)
                    {
                        try
                        {
                            NetworkInterfaceType type = network.NetworkInterfaceType;
                            // Loopback, tunnel and all other adapter types are skipped silently,
                            // with no entry and no error message.
                            if (type == NetworkInterfaceType.Wireless80211 || type == NetworkInterfaceType.Ethernet)
                            {
                                try
                                {
                                        // The constructor creates IPandMAC, so its properties can
                                        // be assigned straight away.
                                        NetcardInfo info = new NetcardInfo();
                                        UnicastIPAddressInformationCollection addresses = network.GetIPProperties().UnicastAddresses;
                                        for (int i = 0; i < addresses.Count; i++)
                                        {
                                            if (addresses[i].Address.AddressFamily == AddressFamily.InterNetwork)
                                            {
                                                info.IPandMAC.IPAddress = addresses[i].Address;
                                                if (info.IPandMAC.IPAddress.ToString().Contains("192.168.1."))
                                                    break;
                                            }
                                        }
                                        
                                        info.IPandMAC.Name = network.Name;
                                        info.Name = network.Name;
                                        // Some adapters report an empty address. Since ByteEquals
                                        // treats two empty arrays as equal, such adapters merge
                                        // into one entry.
                                        info.IPandMAC.MAC = network.GetPhysicalAddress().GetAddressBytes();
                                        info.Description = network.Description;

                                        // Adapters sharing a MAC collapse into the first entry.
                                        // That entry keeps its first Name and Description, and
                                        // only its IP is replaced with the later adapter's
                                        // address, when that adapter has an IPv4 address.
                                        var sameMac = result
                                                             .Where(m => GlobalClass.ByteEquals(m.IPandMAC.MAC, info.IPandMAC.MAC));

                                        // sameMac is evaluated lazily, once by Any and again by
                                        // FirstOrDefault. The result is the same both times
                                        // because result does not change in between.
                                        if (sameMac.Any())
                                        {
                                            var existing = sameMac.FirstOrDefault();
                                            // If an exception is raised here, the inner catch
                                            // handles it and this adapter only sets the error string.
                                            if (info.IPandMAC.IPAddress != null && !info.IPandMAC.IPAddress.Equals(existing.IPandMAC.IPAddress))
                                            {
                                                existing.IPandMAC.IPAddress = info.IPandMAC.IPAddress;
                                            }
                                        }
                                        else
                                        {
                                            result.Add(info);
                                        }
                                }
                                catch (Exception)
                                {
                                    // Only the exact value "zh" gives the Chinese message; any
                                    // other Language value gives English. The adapter is left out
                                    // of result, and the loop moves on to the next adapter.
                                    if (Language == "zh")
                                        GetNetWorkErrorString = "获取" + "网卡" + network.Name + "信息异常" + "，如果需要使用该网卡，请检查该网卡的配置以及网络连接状况";
                                    else
                                        GetNetWorkErrorString = "Exception in obtaining network card " + network.Name + " information" + ".If you need to use the network card, please check the network card configuration and network connection status";
                                    continue;
                                }

                            }

                        }
                        catch (Exception)
                        {
                            // This catch handles failures from reading the adapter type itself. It
                            // also overwrites any earlier message.
                            if (Language == "zh")
                                GetNetWorkErrorString = "获取" + network.Name + "设备信息异常" + "，如果需要使用该设备作为网卡，请检查该网卡配置以及网络连接状况";
                            else
                                GetNetWorkErrorString = "Exception in obtaining " + network.Name + " information" + ".If you need to use it as network card, please check the network card configuration and network connection status";
                        }
                    }
                }
            }

            // The list is never null, but it can be empty when no adapter qualifies. Callers
            // should check GetNetWorkErrorString to find adapters that were skipped because of
            // errors.
            return result;
        }
        #endregion

        #region 串口所需资料
        /// <summary>
        /// The starting value 1 is the same code the Save methods write for Master mode.
        /// </summary>
        public static int com1mastermode = 1;
        public static int com2mastermode = 1;
        public static int com3mastermode = 1;
        public static int com4mastermode = 1;
        #endregion
        #endregion

        #region 这里的项目被EditAddress页面使用

        public static string modulename = "";
        /// <summary>
        /// Allocated once when the class is first used: 1024 * 10 = 10240 bytes, shared by every
        /// caller. data_length and data_address_pos beside it are plain integers starting at 0.
        /// </summary>
        public static byte[] send_data = new byte[1024 * 10];
        public static int data_length = 0;
        public static int data_address_pos = 0;

        public static AddressTable Address_now = new AddressTable();

        /// <summary>
        /// Starts as an empty element named root.
        /// </summary>
        public static XElement copyslave = new XElement("root");



        #region  对应地址页面初始化变量
        public static string Slavename = "";
        public static string Portname = "";
        public static string Copyport = "";
        #endregion

        #region 计算设备使用协议预留变量
        public static bool PortTypeCan_Ver = true;
        public static bool PortTypeCan_Dev = true;

        #endregion

        #region 设备别名

        /// <summary>
        /// Uses the default string comparer, so keys are case-sensitive. Adding a key that is
        /// already present throws.
        /// </summary>
        public static Dictionary<string, string> slavename_group = new Dictionary<string, string>();

        #endregion

        #region DevNet模块
        public static string change_name_use = "";
        #endregion
        #endregion

        #region 下键下加载模式

        public static bool DownloadMac = false;       
        #endregion

        #region 语言
        /// <summary>
        /// Read by GetNetworkCardList to choose the language of its error messages. "zh" is the
        /// default.
        /// </summary>
        public static string Language = "zh";
        #endregion

        #region 获取ip mac
        #region

        /// <summary>
        /// Holds one adapter's chosen IPv4 address, its physical address bytes and its name.
        /// </summary>
        public class IPAndMAC
        {
            public IPAddress IPAddress { get; set; }

            public byte[] MAC { get; set; }

            public string Name { get; set; }
            /// <summary>
            /// Gives the IPv4 text, or an empty string when no IPv4 address was found. Display code
            /// therefore never sees a null string from this method.
            /// </summary>
            public override string ToString()
            {
                if (IPAddress != null)
                    return IPAddress.ToString();
                return string.Empty;
            }
        }
        #endregion


        /// <summary>
        /// Name is the adapter name, and the same name is also copied into IPandMAC.Name.
        /// Description is the adapter's description text.
        /// </summary>
        public class NetcardInfo
        {
            /// <summary>
            /// Creating IPAndMAC here means IPandMAC is non-null after construction, which
            /// GetNetworkCardList depends on. The setter can still replace it, even with null.
            /// </summary>
            public NetcardInfo()
            {
                _ipAndMAC = new IPAndMAC();
            }

            public string Name { get; set; }

            public string Description { get; set; }
            private IPAndMAC _ipAndMAC;
            public IPAndMAC IPandMAC
            {
                get { return _ipAndMAC; }
                set { _ipAndMAC = value; }
            }
        }
        #endregion
    }
}
