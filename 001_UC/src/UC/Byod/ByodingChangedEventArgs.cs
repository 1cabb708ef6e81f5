/*
 * Event payload carrying the new IsByoding flag for ByodingChanged.
 */
namespace UC.Byod;

public record ByodingChangedEventArgs ( bool IsByoding);
