// Stand-in for the hardware (not the product): plays one serial-to-Ethernet gateway on TCP and
// one MG-IOT device on UDP 8583, on this machine, so that RalvoDor can be run and tested here.
// Usage: DeviceStandIn.exe [tcp port, default 1024] [model code, default 1]
//   model codes: 1 NORVERIO-S2E1, 2 NORVERIO-S4E2, 3 MG-S1EX, 4 NORVERIO-S2E2
using System;
using System.Threading;

namespace DeviceStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 1024;
            byte model = args.Length > 1 ? byte.Parse(args[1]) : (byte)1;
            GatewayStandIn gateway = new GatewayStandIn(port, model);
            gateway.Start();
            IotStandIn iot = new IotStandIn(IotStandIn.DefaultPort);
            iot.Start();
            Console.WriteLine("Gateway stand-in (model " + model + ") on 127.0.0.1:" + gateway.Port
                + ", IOT stand-in on UDP " + IotStandIn.DefaultPort + ". Ctrl+C ends it.");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
