// Stand-in for an MG-IOT device: answers on UDP 8583 (to be written).
namespace DeviceStandIn
{
    public class IotStandIn
    {
        public const int DefaultPort = 8583;
        public IotStandIn(int port) { }
        public void Start() { }
        public void Stop() { }
    }
}
