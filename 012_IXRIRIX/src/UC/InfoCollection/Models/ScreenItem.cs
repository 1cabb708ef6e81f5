namespace UC.InfoCollection.Models;

/// <summary>
/// <see cref="DisplayDeviceScreenDefinition"/>
/// </summary>
public record ScreenItem
{
    /// <summary>
    /// Index
    /// </summary>
    public int? Index { get; init; }
    /// <summary>
    /// Pixel width
    /// </summary>
    public int? PixelWidth { get; init; }
    /// <summary>
    /// Pixel height
    /// </summary>
    public int? PixelHeight { get; init; }
    /// <summary>
    /// Frequency
    /// </summary>
    public int? Frequency { get; init; }
    /// <summary>
    /// DPI scale
    /// </summary>
    public double? DpiScale { get; init; } 
}
