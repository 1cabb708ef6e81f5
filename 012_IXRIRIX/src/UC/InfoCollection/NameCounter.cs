namespace UC.InfoCollection;

public class NameCounter
{
    private readonly Dictionary<string, int> _nameCounts = new();

    /// <summary>
    /// Repeated calls with "a" yield "a", "a (1)", "a (2)"; each suffixed name is also recorded, so
    /// it is never handed out twice.
    /// </summary>
    public string GetUniqueName(string baseName)
    {
        // Null or empty names are rejected rather than counted.
        if (string.IsNullOrEmpty(baseName))
        {
            throw new ArgumentException("Base name cannot be null or empty.", nameof(baseName));
        }

        while (true)
        {
            if (_nameCounts.TryAdd(baseName, 0))
            {
                return baseName;
            }
            else
            {
                _nameCounts[baseName]++;
                baseName = $"{baseName} ({_nameCounts[baseName]})";
            }
        }
    }
}
