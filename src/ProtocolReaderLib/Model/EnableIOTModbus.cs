/*
 * One-byte on/off flag for IOTModbus; 0xFF is the Error value.
 */
namespace ProtocolReaderLib.Model
{
    public enum EnableIOTModbus : byte
    {
        NoEnable = 0x00,     //不允许
        Enable = 0x01,    //允许
        Error = 0xFF
    }
}
