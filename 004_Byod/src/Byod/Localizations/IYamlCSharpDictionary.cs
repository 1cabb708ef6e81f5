using System.Collections.Generic;

namespace Byod.Localizations;

/// <summary>
/// A language generated from its YAML file into C#: the keys and texts as one dictionary.
/// </summary>
public interface IYamlCSharpDictionary
{
    Dictionary<string, string> AsDictionary();
}
