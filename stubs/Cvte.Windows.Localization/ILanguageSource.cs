// Stand-in for Cvte.Windows.Localization.ILanguageSource (the maker's localization library, not served by NuGet).
namespace Cvte.Windows.Localization;

/// <summary>Offers the languages that Lang can look texts up in.</summary>
public interface ILanguageSource
{
    IEnumerable<Language> GetLanguages();
}
