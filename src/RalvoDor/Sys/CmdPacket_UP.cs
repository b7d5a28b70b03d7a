using System.Net;
using System.Text;
using IDevicePart.Tools;
using ProtocolReaderLib.Model;

namespace Sys
{
    /// <summary>
    /// An answer from an MG-IOT device; the layout is written at the top of CmdPacket_Down.
    /// The fields past the CRC are those of a scan answer.
    /// </summary>
    public class CmdPacket_UP
    {
        public byte[] Datas { get; set; }

        public CRCCheck CrcCheck => CmdPacket_Down.Crc16(Datas, Datas.Length - 2) == (Datas[Datas.Length - 2] | Datas[Datas.Length - 1] << 8)
            ? CRCCheck.CRCisRight : CRCCheck.CRCisError;

        public string MacString => BytesToolsHelper.MyMACToString(Take(4, 6));
        public string DeviceModel => Encoding.ASCII.GetString(Datas, 10, 32).TrimEnd('\0');
        public string HardwareVer => BytesToolsHelper.MyVerToString(Take(42, 4));
        public string SoftVer => BytesToolsHelper.MyVerToString(Take(46, 4));
        public string IPAddressString => Ip(50);
        public string Subnet => Ip(54);
        public string GetwayIP => Ip(58);
        public string DNSMainIP => Ip(62);
        public string DNSBackupIP => Ip(66);
        public string EnableDHCP => (ProtocolReaderLib.Model.EnableDHCP)Datas[70] == ProtocolReaderLib.Model.EnableDHCP.Enable ? "1" : "0";

        byte[] Take(int start, int length) => BytesToolsHelper.MyByteTakeSpecial(Datas, start, length);

        string Ip(int start) => new IPAddress(Take(start, 4)).ToString();
    }
}
