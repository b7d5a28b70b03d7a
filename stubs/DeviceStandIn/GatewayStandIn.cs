// Stand-in for the gateway hardware (not the product): the TCP configuration port of one
// serial-to-Ethernet gateway, on 127.0.0.1, speaking the protocol as RalvoDor's code speaks it
// (download: MainForm.DownloadAndTreeEvents.cs timer_DownLoadConn_Tick; upload: MainForm.Upload.cs
// data_receive_timer_Tick, MainForm.UploadParse.cs SET_MGDPM, MainForm.Menus.cs getback_address).
//   0x0A 0x0A alone        -> 0x0A 0x0A, hardware version (4 bytes), software version (4 bytes)
//   0x0A 0x0A then a frame -> keeps the frame's configuration, 0xA0 0xA0 (0xEE 0xEE: not its model)
//   0x0B 0x0B              -> 0x0B 0x0B and the versions; the next 0x0B 0x0B -> the stored configuration
// Frame and upload: workmode, model code, Ethernet block (35 bytes), one block per COM port
// (ComType byte, then 15 bytes), 2-byte row count, 12 bytes a row; big-endian numbers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace DeviceStandIn
{
    public class GatewayStandIn
    {
        const int Head = 37;
        static readonly byte[] Version = { 1, 0, 0, 0, 2, 1, 0, 0 };
        readonly byte model;
        readonly int ports;
        TcpListener listener;
        byte[] head;
        byte[][] blocks;
        byte[] rows;

        /// <summary>model: 1 NORVERIO-S2E1, 2 NORVERIO-S4E2 (4 ports), 3 MG-S1EX, 4 NORVERIO-S2E2.</summary>
        public GatewayStandIn(int port, byte model)
        {
            Port = port;
            this.model = model;
            ports = model == 2 ? 4 : 2;
        }

        /// <summary>The port listened on (the real one once started, when 0 was asked).</summary>
        public int Port { get; private set; }

        public void Start()
        {
            listener = new TcpListener(IPAddress.Loopback, Port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Factory();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        // Factory configuration: the program's template values, but its own address 127.0.0.1 and port
        // (the program takes them as its link's endpoint after an upload); no slaves.
        void Factory()
        {
            head = new byte[] { 1, model, 0x00, 0x1A, 0x2B, 0x3C, 0x4D, 0x5E, 127, 0, 0, 1, 255, 255, 255, 0,
                192, 168, 1, 1, 192, 168, 1, 1, 0, 0, 0, 0, 0, 1, 0x01, 0xF6, (byte)(Port >> 8), (byte)Port, 1, 0, 60 };
            blocks = new byte[ports][];
            for (int i = 0; i < ports; i++)
            {
                blocks[i] = new byte[] { 1, 1, 0, 0, 0x25, 0x80, 8, 0, 1, 1, 0x03, 0xE8, 1, 1, 0, 0 };
            }
            rows = new byte[2];
        }

        void Accept()
        {
            while (true)
            {
                Socket socket;
                try
                {
                    socket = listener.AcceptSocket();
                }
                catch (Exception)
                {
                    return;
                }
                new Thread(() => Serve(socket)) { IsBackground = true }.Start();
            }
        }

        void Serve(Socket socket)
        {
            bool shaken = false;
            int uploads = 0;
            byte[] command = new byte[2];
            try
            {
                while (socket.Receive(command, 1, SocketFlags.None) == 1 && socket.Receive(command, 1, 1, SocketFlags.None) == 1)
                {
                    if (command[0] == 0x0A && command[1] == 0x0A)
                    {
                        // The first handshake of a link is answered at once; a later one is the
                        // download command, with the frame following it.
                        List<byte> frame = new List<byte>();
                        byte[] buffer = new byte[4096];
                        while (shaken && socket.Poll(300000, SelectMode.SelectRead))
                        {
                            int count = socket.Receive(buffer);
                            if (count == 0)
                            {
                                return;
                            }
                            frame.AddRange(new ArraySegment<byte>(buffer, 0, count));
                        }
                        shaken = true;
                        socket.Send(frame.Count == 0 ? command.Concat(Version).ToArray() : Keep(frame.ToArray()));
                    }
                    else if (command[0] == 0x0B && command[1] == 0x0B)
                    {
                        socket.Send(++uploads % 2 == 1 ? command.Concat(Version).ToArray() : Stored());
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                socket.Close();
            }
        }

        // Ports carry the ComType byte when the frame's length says so (16 bytes a port, the row
        // count then matching the bytes left), else 15 bytes and the stored ComType stays.
        byte[] Keep(byte[] frame)
        {
            if (frame.Length < 2 || frame[1] != model)
            {
                return new byte[] { 0xEE, 0xEE };
            }
            int end16 = Head + 16 * ports;
            bool comType = frame.Length >= end16 + 2 && frame.Length == end16 + 2 + 12 * (frame[end16] * 256 + frame[end16 + 1]);
            int size = comType ? 16 : 15;
            byte[] mac = new byte[6];
            Array.Copy(head, 2, mac, 0, 6);
            head = new byte[Head];
            Array.Copy(frame, head, Head);
            // An all-zero MAC leaves the gateway's MAC as it is.
            if (Array.TrueForAll(new ArraySegment<byte>(frame, 2, 6).ToArray(), b => b == 0))
            {
                Array.Copy(mac, 0, head, 2, 6);
            }
            for (int i = 0; i < ports; i++)
            {
                Array.Copy(frame, Head + size * i, blocks[i], 16 - size, size);
            }
            rows = new ArraySegment<byte>(frame, Head + size * ports, frame.Length - Head - size * ports).ToArray();
            return new byte[] { 0xA0, 0xA0 };
        }

        // The upload carries ComType only as model 2 (NORVERIO-S4E2), as the upload expects.
        byte[] Stored()
        {
            List<byte> data = new List<byte>(head);
            foreach (byte[] block in blocks)
            {
                data.AddRange(new ArraySegment<byte>(block, model == 2 ? 0 : 1, model == 2 ? 16 : 15));
            }
            data.AddRange(rows);
            return data.ToArray();
        }
    }
}
