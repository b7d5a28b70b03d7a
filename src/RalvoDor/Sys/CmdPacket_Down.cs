using System;
using System.Linq;
using System.Net;
using ProtocolReaderLib.Model;

namespace Sys
{
    /// <summary>
    /// Requests the Scan window broadcasts to MG-IOT devices on UDP 8583.
    /// Packet layout, both ways: [0..1] head 0xA5 0x5A; [2] 0x76 request, 0x67 answer;
    /// [3] CmdType (Scan 0x1A, DownInf 0x1B, Light 0x1C); the body; then CRC-16/Modbus of all the
    /// bytes before it, low byte first. Addresses are 4 bytes each, DHCP one EnableDHCP byte.
    /// Request bodies: scan none (6 bytes); configure MAC (6), IP, subnet, gateway, main DNS,
    /// backup DNS, DHCP (33 bytes); light MAC (12 bytes).
    /// Answer bodies: scan MAC (6), model name (32, ASCII padded with 0), hardware and software
    /// versions (4 each), IP, subnet, gateway, main DNS, backup DNS, DHCP (73 bytes); configure
    /// MAC, a result byte, 0 when taken (13 bytes); light MAC (12 bytes).
    /// </summary>
    public class CmdPacket_Down
    {
        public string MACString { get; set; }
        public string IPString { get; set; }
        public string SubnetString { get; set; }
        public string GetwayString { get; set; }
        public string DNSMainIPString { get; set; }
        public string DNSBackupIPString { get; set; }
        public string EnableDHCPString { get; set; }

        public byte[] DatasScan => Packet(CmdType.Scan);

        public byte[] DatasConfig => Packet(CmdType.DownInf, Mac(), Ip(IPString), Ip(SubnetString), Ip(GetwayString),
            Ip(DNSMainIPString), Ip(DNSBackupIPString), new[] { (byte)(EnableDHCPString == "1" ? EnableDHCP.Enable : EnableDHCP.NoEnable) });

        public byte[] LightDevice => Packet(CmdType.Light, Mac());

        byte[] Mac() => MACString.Split('-').Select(h => Convert.ToByte(h, 16)).ToArray();

        static byte[] Ip(string ip) => IPAddress.Parse(ip).GetAddressBytes();

        static byte[] Packet(CmdType cmd, params byte[][] body)
        {
            byte[] data = new byte[] { 0xA5, 0x5A, 0x76, (byte)cmd }.Concat(body.SelectMany(b => b)).Concat(new byte[2]).ToArray();
            ushort crc = Crc16(data, data.Length - 2);
            data[data.Length - 2] = (byte)crc;
            data[data.Length - 1] = (byte)(crc >> 8);
            return data;
        }

        /// <summary>CRC-16/Modbus of the first count bytes.</summary>
        internal static ushort Crc16(byte[] data, int count)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < count; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
                }
            }
            return crc;
        }
    }
}
