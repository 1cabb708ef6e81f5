/*
 * Turns a pairing-code string into a list of one-character items for an ItemsControl, flagging the
 * first item so it can be styled apart; conversion runs one way only.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace Byod.Converters;

/// <summary>
/// 配对码字符模型，包含字符本身及是否为第一个字符
/// </summary>
public class PinCodeChar
{
    public string Char { get; set; } = string.Empty;
    public bool IsFirst { get; set; }
}

/// <summary>
/// 将配对码字符串转换为字符集合，用于 ItemsControl 渲染。
/// null / 空字符串时回退 "------"。
/// </summary>
public class StringToCharArrayConverter : IValueConverter
{
    private const string Placeholder = "------";

    public object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        var str = value as string;
        // A null, non-string or empty value falls back to the placeholder, which yields six "-"
        // items.
        var displayStr = string.IsNullOrEmpty(str) ? Placeholder : str;
        var result = new List<PinCodeChar>();
        for (int i = 0; i < displayStr.Length; i++)
        {
            // Each UTF-16 char becomes its own item, so "AB1" gives three items with IsFirst true
            // only on "A".
            result.Add(new PinCodeChar { Char = displayStr[i].ToString(), IsFirst = (i == 0) });
        }
        return result;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
