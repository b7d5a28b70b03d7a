namespace RalvoDor
{
    /// <summary>
    /// The address table in use (GlobalClass.Address_now).
    /// </summary>
    public class AddressTable
    {
    }
}
