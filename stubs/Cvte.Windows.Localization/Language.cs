// Stand-in for Cvte.Windows.Localization.Language (the maker's localization library, not served by NuGet).
using System.Globalization;

namespace Cvte.Windows.Localization;

/// <summary>A culture and the reader of its texts.</summary>
public class Language(CultureInfo culture, ILanguageReader reader)
{
    public CultureInfo Culture { get; } = culture;

    public ILanguageReader Reader { get; } = reader;
}
