// Stand-in for the Win.Communication namespace of the maker's panel-link library (not served by NuGet).
// Callers import it but use nothing from it; everything they call is in Win.Communication.UDI.
namespace Win.Communication;

internal static class Communication
{
}
