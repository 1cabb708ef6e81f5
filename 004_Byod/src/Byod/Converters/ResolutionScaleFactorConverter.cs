using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Byod.Converters;

/// <summary>
/// 用当前宽高除以设计稿宽高(默认 1920×1080)得到缩放因子。
///
/// 通过 MultiBinding 绑定 ActualWidth + ActualHeight，使用方式通过 parameter 区分：
/// 1. parameter 为 null 或 "Uniform"：返回 min(宽比, 高比) 的统一缩放因子（类似 CSS contain）
/// 2. parameter 为 "X" 或 "Y"：分别返回宽比或高比
/// 结果限制在 MinScale 与 MaxScale 之间。
/// </summary>
public class ResolutionScaleFactorConverter : IMultiValueConverter
{
    /// <summary>
    /// 设计稿基准宽度，由 XAML 中的 DesignWidth 属性设置，默认 1920
    /// </summary>
    public double DesignWidth { get; set; } = 1920;
    /// <summary>
    /// 设计稿基准高度，由 XAML 中的 DesignHeight 属性设置，默认 1080
    /// </summary>
    public double DesignHeight { get; set; } = 1080;
    /// <summary>
    /// 最小缩放比下限，由 XAML 中的 MinScale 属性设置，默认 1（不缩放）
    /// </summary>
    public double MinScale { get; set; } = 1.0;
    /// <summary>
    /// 最大缩放比上限，由 XAML 中的 MaxScale 属性设置，默认无上限
    /// </summary>
    public double MaxScale { get; set; } = double.MaxValue;

    /// <summary>
    /// values[0] is expected to be the width and values[1] the height, in that MultiBinding order.
    /// </summary>
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        if (values.Length < 2) return 1.0;

        if (!TryGetDouble(values[0], out double width) || !TryGetDouble(values[1], out double height))
            return 1.0;

        // A zero or negative size, for example before layout has run, yields 1.0 instead of a zero
        // or negative scale.
        if (width <= 0 || height <= 0)
            return 1.0;

        double scaleX = width / DesignWidth;
        double scaleY = height / DesignHeight;

        string direction = parameter as string;
        double scaleFactor;
        if (string.Equals(direction, "X", StringComparison.OrdinalIgnoreCase))
        {
            scaleFactor = scaleX;
        }
        else if (string.Equals(direction, "Y", StringComparison.OrdinalIgnoreCase))
        {
            scaleFactor = scaleY;
        }
        else
        {
            // Uniform mode takes the smaller ratio so the design fits on both axes; for example,
            // 3840×1600 gives min(2.0, 1.48) = 1.48.
            scaleFactor = Math.Min(scaleX, scaleY);
        }

        // The clamp applies to every mode; with the default MinScale of 1, screens smaller than
        // the design are never scaled down.
        return Math.Max(MinScale, Math.Min(MaxScale, scaleFactor));
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        => throw new NotSupportedException();

    private static bool TryGetDouble(object value, out double result)
    {
        result = 0;
        if (value == null || value == DependencyProperty.UnsetValue)
            return false;

        if (value is double doubleValue)
        {
            result = doubleValue;
            return true;
        }

        if (value is int intValue)
        {
            result = intValue;
            return true;
        }

        // ActualWidth/ActualHeight 有时可能会以其他可转换类型出现，兜底一次
        return double.TryParse(value.ToString(), out result);
    }
}
