namespace ProtocolReaderLib.Model
{
    /// <summary>
    /// CRC校验码
    /// </summary>
    public enum CRCCheck : byte
    {
        /// <summary>
        /// The CRC of a device answer matched, as CmdPacket_UP.CrcCheck works it out.
        /// </summary>
        CRCisRight = 0x00,  //CRC正确
        CRCisError = 0x01   //CRC错误
    }
}
