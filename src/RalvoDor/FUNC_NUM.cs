namespace RalvoDor
{
    /// <summary>
    /// Modbus function codes, compared with the two-digit code at the start of AddressGrid's
    /// function combo labels.
    /// </summary>
    public enum FUNC_NUM
    {
        Read_01 = 1,
        Read_02 = 2,
        Read_03 = 3,
        Read_04 = 4,
        Write_05 = 5,
        Write_06 = 6,
        Write_15 = 15,
        Write_16 = 16
    }
}
