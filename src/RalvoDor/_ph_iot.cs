// TEMPORARY compile placeholder: replaced by the real IOT code. Never lands.
namespace IDevicePart.Tools
{
    public static class BytesToolsHelper
    {
        public static byte[] MyByteTakeSpecial(byte[] source, int start, int length) { throw new System.NotImplementedException(); }
        public static string MyVerToString(byte[] four) { throw new System.NotImplementedException(); }
        public static string MyMACToString(byte[] six) { throw new System.NotImplementedException(); }
    }
}
namespace Sys
{
    public class Cmdpacket_Down
    {
        public string MACString, IPString, Subnettring, Getwaytring, DNSMainIPtring, DNSBackupIPtring, EnableDHCPtring;
        public byte[] DatasScan, DatasConfig, LightDevice;
    }
    public class CmdPacket_UP
    {
        public byte[] Datas;
        public ProtocolReaderLib.Model.CRCCheck CrcCheck;
        public string DeviceModel, HardwareVer, SoftVer, MacString, IPAddressString, Subnet, GetwayIP, DNSMainIP, DNSBackupIP, EnableDHCP;
    }
}
