// Stand-in for Cvte.Windows.Localization.ILanguageReader (the maker's localization library, not served by NuGet).
using System.Globalization;

namespace Cvte.Windows.Localization;

/// <summary>Reads the texts of one culture as key/value pairs.</summary>
public interface ILanguageReader
{
    Dictionary<string, string>? Read(CultureInfo culture);
}
