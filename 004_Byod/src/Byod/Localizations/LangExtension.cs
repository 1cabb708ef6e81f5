using System;
using System.Windows.Markup;
using Cvte.Windows.Localization;

namespace Byod.Localizations;

/// <summary>
/// Shows a localized text in XAML: <c>Text="{l:Lang Lang.UI.Exit}"</c> looks the key up with Lang.Get.
/// </summary>
[MarkupExtensionReturnType(typeof(string))]
public class LangExtension : MarkupExtension
{
    public LangExtension(string key) => Key = key;

    public string Key { get; set; }

    public override object ProvideValue(IServiceProvider serviceProvider) => Lang.Get(Key);
}
