namespace ProtocolReaderLib.Model
{
    /// <summary>
    /// CRC校验码
    /// </summary>
    public enum CRCCheck : byte
    {
        /// <summary>
        /// Values are the single status byte on the wire, so 0x00 means the CRC matched.
        /// </summary>
        CRCisRight = 0x00,  //CRC正确
        CRCisError = 0x01   //CRC错误
    }
}
