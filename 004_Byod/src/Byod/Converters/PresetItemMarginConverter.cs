using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Byod.Converters;

/// <summary>
/// 预置位项 Margin 转换器
/// 根据预置位序号计算 Margin，实现 3x2 Grid 布局
/// - 第一行：距离边缘 6px
/// - 第二行：距离边缘 18px
/// - 水平方向：左右各 15px（中间两列之间）
/// - 垂直方向：行之间 18px
/// </summary>
public class PresetItemMarginConverter : IValueConverter
{
    /// <summary>
    /// Preset numbers 1 to 6 map row by row onto a three-column grid: 1–3 form row one and 4–6 form
    /// row two.
    /// </summary>
    public object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is int presetIndex)
        {

            // presetIndex 从 1 开始，转换为 0 基索引
            // 使用 3x2 Grid 布局
            int index = presetIndex - 1;
            // Example: preset 5 gives index 4, which is column 2 and row 2, so the margin is (15,
            // 18, 15, 18).
            int column = index % 3 + 1;  // 1, 2, 3（3列）
            // Presets above 6 get row 3 or more and are given the second-row top margin; zero or
            // negative numbers give column values below 1 and fall to the default case.
            int row = index / 3 + 1;     // 1, 2（2行）

            const int HorizontalSpacing = 15;  // 水平间距（中间仅15px）
            const int VerticalSpacing = 18;    // 垂直间距
            const int FirstRowTopMargin = 6;   // 第一行距离顶部
            const int SecondRowTopMargin = 18; // 第二行距离顶部

            // 计算各个方向的间距
            double topMargin = (row == 1) ? FirstRowTopMargin : SecondRowTopMargin;
            double bottomMargin = VerticalSpacing;

            // 根据列位置计算左右 margin（仅在中间两列之间应用间距）
            switch (column)
            {
                case 1: // 第一列
                    // Outer columns get no outer margin, so only the gaps between columns are
                    // padded, each gap being 15 + 15 = 30 px in total.
                    return new Thickness(0, topMargin, HorizontalSpacing, bottomMargin);
                case 2: // 第二列（中间）
                    return new Thickness(HorizontalSpacing, topMargin, HorizontalSpacing, bottomMargin);
                case 3: // 第三列
                    return new Thickness(HorizontalSpacing, topMargin, 0, bottomMargin);
                default:
                    return new Thickness(0, topMargin, 0, bottomMargin);
            }
        }

        // 默认返回上下 18px 边距
        return new Thickness(0, 18, 0, 18);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
