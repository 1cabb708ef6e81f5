/*
 * Spaces out a code's characters for one-way display.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Byod.Converters;

/// <summary>
/// 将单个字符串转换为带空格分隔的多个字符显示。
/// 例如："8746L" -> "8 7 4 6 L"
/// 当 value 为 null 或空字符串时，返回 "- - - - - -"。
/// </summary>
public class StringToSpacedStringConverter : IValueConverter
{
    private const string Placeholder = "------";

    public object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        var str = value as string;
        // Non-string, null or empty input shows the placeholder instead.
        var displayStr = string.IsNullOrEmpty(str) ? Placeholder : str;
        // Joining the char array puts one space between characters and none at the ends: "AB"
        // gives "A B" and the placeholder gives "- - - - - -".
        return string.Join(" ", displayStr.ToCharArray());
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
