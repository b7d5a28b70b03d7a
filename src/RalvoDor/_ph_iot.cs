// TEMPORARY compile placeholder: replaced by the real IOT code. Never lands.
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
