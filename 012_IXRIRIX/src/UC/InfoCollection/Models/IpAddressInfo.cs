/*
 * Pairs an address with its subnet mask; both start as empty strings rather than null.
 */
namespace UC.InfoCollection.Models;

public record IpAddressInfo
{
    public string Address { get; init; }
    public string SubnetMask { get; init; }

    public IpAddressInfo()
    {
        Address = string.Empty;
        SubnetMask = string.Empty;
    }
}
