/*
 * Adapts a generated string dictionary to the localization library's reader interface.
 */
using System.Globalization;
using Cvte.Windows.Localization;

#pragma warning disable CS8618

namespace Byod.Localizations;

internal class YamlCSharpLangReader : ILanguageReader
{
    internal YamlCSharpLangReader(IYamlCSharpDictionary csharpLang)
    {
        CSharpLang = csharpLang;
    }

    private IYamlCSharpDictionary CSharpLang { get; }

    /// <summary>
    /// The culture argument is ignored; each call returns a freshly built dictionary from the
    /// wrapped instance.
    /// </summary>
    public Dictionary<string, string>? Read(CultureInfo culture)
    {
        return CSharpLang.AsDictionary();
    }
}

#pragma warning restore CS8618
