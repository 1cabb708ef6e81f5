/*
 * Offers English as the single language, with its strings read from the generated en.Main
 * dictionary through the reader adapter.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using Cvte.Windows.Localization;

namespace Byod.Localizations;

internal class YamlCSharpLangSource : ILanguageSource
{
    public IEnumerable<Language> GetLanguages()
    {
        yield return new Language(new CultureInfo("en"), new YamlCSharpLangReader(new en.Main()));
    }
}
