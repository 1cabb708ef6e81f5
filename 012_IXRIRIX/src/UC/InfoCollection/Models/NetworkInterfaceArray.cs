using System.Collections.ObjectModel;

namespace UC.InfoCollection.Models;

/// <summary>
/// The values of one list property of a network interface (gateway addresses).
/// </summary>
internal class NetworkInterfaceArray<T>(T[] items) : ReadOnlyCollection<T>(items);
