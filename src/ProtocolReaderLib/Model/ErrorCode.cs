/*
 * Int-backed status codes; NoError is zero, any other value flags an error.
 */
namespace ProtocolReaderLib.Model
{
    public enum ErrorCode : int
    {
        NoError = 0x00,
        DataLongError = 0x01,
        CRCError = 0x02
    }
}
