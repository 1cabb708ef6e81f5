// Stand-in for Cvte.Windows.Localization.Lang (the maker's localization library, not served by NuGet).
// Get looks a key up in the current culture's texts, then in the default culture's, else returns the key.
using System.Globalization;

namespace Cvte.Windows.Localization;

public static class Lang
{
    public static ICollection<ILanguageSource> Sources { get; } = new List<ILanguageSource>();

    public static CultureInfo Default { get; set; } = CultureInfo.InvariantCulture;

    public static CultureInfo Current { get; set; } = CultureInfo.CurrentUICulture;

    public static string Get(string key)
    {
        return Find(Current, key) ?? Find(Default, key) ?? key;
    }

    private static string? Find(CultureInfo culture, string key)
    {
        foreach (var language in Sources.SelectMany(x => x.GetLanguages()))
        {
            if (language.Culture.Name == culture.Name
                && language.Reader.Read(culture) is { } texts
                && texts.TryGetValue(key, out var text))
            {
                return text;
            }
        }

        return null;
    }
}
