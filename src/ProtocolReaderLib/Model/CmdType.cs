/*
 * Byte command codes, with Error set apart at zero.
 */
namespace ProtocolReaderLib.Model
{
    public enum CmdType : byte
    {
        Scan = 0x1A,    // 开始扫描指令
        DownInf = 0x1B, // 下载参数
        Light = 0x1C,   // 开启氛围灯
        Error = 0x00
    }
}
