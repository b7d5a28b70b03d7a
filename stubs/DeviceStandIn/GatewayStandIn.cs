// Stand-in for the gateway hardware: TCP configuration port on 127.0.0.1 (to be written).
namespace DeviceStandIn
{
    public class GatewayStandIn
    {
        public GatewayStandIn(int port, byte model) { Port = port; }
        public int Port { get; private set; }
        public void Start() { }
        public void Stop() { }
    }
}
