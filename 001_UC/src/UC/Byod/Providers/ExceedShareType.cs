/*
 * Distinguishes whether an exceed share comes from a Dongle or a PC.
 */
namespace UC.Byod.Providers;

internal enum ExceedShareType
{
    Dongle,
    PC,
}
