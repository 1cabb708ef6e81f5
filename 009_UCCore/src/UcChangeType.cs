/*
 * Lists the two kinds of device change: arrival and removal.
 */
namespace UC.Core;

public enum UcChangeType
{
    Arrival,
    Removal
}
