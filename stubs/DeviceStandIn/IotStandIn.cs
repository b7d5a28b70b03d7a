// Stand-in for the hardware (not the product): one MG-IOT device answering on UDP (8583) on all
// addresses, in the packet layout written at the top of RalvoDor's Sys/CmdPacket_Down.cs.
// It answers a scan, takes a configure request to its MAC, answers a light request to its MAC,
// stays silent otherwise; answers go back to the sender's address and port.
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DeviceStandIn
{
    public class IotStandIn
    {
        public const int DefaultPort = 8583;
        public static readonly byte[] Mac = { 0x00, 0x1A, 0x2B, 0x3C, 0x4D, 0x5E };
        // IP, subnet, gateway, main DNS, backup DNS (4 bytes each), DHCP (1 byte).
        readonly byte[] settings = { 192, 168, 1, 200, 255, 255, 255, 0, 192, 168, 1, 1, 8, 8, 8, 8, 8, 8, 4, 4, 0 };
        readonly int port;
        UdpClient udp;

        public IotStandIn(int port) { this.port = port; }

        public void Start()
        {
            udp = new UdpClient(new IPEndPoint(IPAddress.Any, port));
            new Thread(Run) { IsBackground = true }.Start();
        }

        public void Stop() { udp.Close(); }

        void Run()
        {
            try
            {
                while (true)
                {
                    IPEndPoint from = null;
                    byte[] answer = Answer(udp.Receive(ref from));
                    if (answer != null)
                        udp.Send(answer, answer.Length, from);
                }
            }
            catch (Exception) { } // closed by Stop
        }

        byte[] Answer(byte[] q)
        {
            int n = q.Length;
            if (n < 6 || q[0] != 0xA5 || q[1] != 0x5A || q[2] != 0x76 || Crc16(q, n - 2) != (q[n - 2] | q[n - 1] << 8))
                return null;
            if (q[3] == 0x1A && n == 6)
                return Seal(0x1A, Mac.Concat(Encoding.ASCII.GetBytes("MG-IOT01".PadRight(32, '\0')))
                    .Concat(new byte[] { 1, 0, 0, 0, 1, 0, 2, 0 }).Concat(settings).ToArray());
            if (n < 12 || !q.Skip(4).Take(6).SequenceEqual(Mac))
                return null;
            if (q[3] == 0x1B && n == 33)
            {
                Array.Copy(q, 10, settings, 0, settings.Length);
                return Seal(0x1B, Mac.Concat(new byte[] { 0 }).ToArray());
            }
            return q[3] == 0x1C && n == 12 ? Seal(0x1C, Mac) : null;
        }

        /// <summary>An answer packet: head, command, body and CRC.</summary>
        public static byte[] Seal(byte cmd, byte[] body)
        {
            byte[] data = new byte[] { 0xA5, 0x5A, 0x67, cmd }.Concat(body).Concat(new byte[2]).ToArray();
            int crc = Crc16(data, data.Length - 2);
            data[data.Length - 2] = (byte)crc;
            data[data.Length - 1] = (byte)(crc >> 8);
            return data;
        }

        static int Crc16(byte[] data, int count) // CRC-16/Modbus
        {
            int crc = 0xFFFF;
            for (int i = 0; i < count; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1;
            }
            return crc;
        }
    }
}
