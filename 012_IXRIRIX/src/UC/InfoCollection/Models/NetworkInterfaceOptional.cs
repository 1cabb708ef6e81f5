using System.Collections.ObjectModel;

namespace UC.InfoCollection.Models;

/// <summary>
/// The values of one list property of a network interface that may hold none (DNS and IP
/// addresses).
/// </summary>
internal class NetworkInterfaceOptional<T>(T[] items) : ReadOnlyCollection<T>(items);
