namespace UC.InfoCollection.Models;

public record MonitorItem
{
    /// <summary>
    /// Gets or sets the name of the device.
    /// </summary>
    public string DeviceName { get; init; }

    /// <summary>
    /// Gets or sets the current width of the display.
    /// </summary>
    public double Width { get; init; }

    /// <summary>
    /// Gets or sets the height of the view.
    /// </summary>
    public double Height { get; init; }

    public string? InterfaceName { get; set; }

    /// <summary>
    /// Record equality compares this array by reference, so two items with identical EDID bytes in
    /// separate arrays are unequal.
    /// </summary>
    public byte[]? Edid { get; set; }

    public MonitorItem()
    {
        // Keeps DeviceName non-null when an initializer omits it.
        this.DeviceName = string.Empty;
    }
}
