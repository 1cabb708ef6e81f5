/*
 * Dismissable hint whose text, icon path and visibility are dependency properties, each with a
 * change callback that updates the matching element. Empty text hides the text block, the icon
 * path is loaded into an image, and IsVisible maps onto the control's Visibility. The close button
 * does not just hide this instance: it walks the visual tree of every application window and sets
 * IsVisible to false on each ShareGuideTip found.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Byod.Components;

/// <summary>
/// 快捷开启共享引导文案组件
/// </summary>
public partial class ShareGuideTip : UserControl
{
    public static readonly DependencyProperty TipTextProperty =
        DependencyProperty.Register(
            nameof(TipText),
            typeof(string),
            typeof(ShareGuideTip),
            new PropertyMetadata(string.Empty, OnTipTextChanged));

    public static readonly DependencyProperty TipIconProperty =
        DependencyProperty.Register(
            nameof(TipIcon),
            typeof(string),
            typeof(ShareGuideTip),
            new PropertyMetadata("/Assets/Images/ic_warning.png", OnTipIconChanged));

    public static readonly DependencyProperty IsVisibleProperty =
        DependencyProperty.Register(
            nameof(IsVisible),
            typeof(bool),
            typeof(ShareGuideTip),
            new PropertyMetadata(false, OnIsVisibleChanged));

    public ShareGuideTip()
    {
        InitializeComponent();

        // 初始化显示状态
        UpdateIcon();
        // Change callbacks do not run for default values, so the constructor applies them once.
        // The default icon is loaded, the control collapses because IsVisible defaults to false,
        // and the text block hides for the empty default text.
        UpdateVisibility();
        UpdateTextBlockVisibility();
    }

    /// <summary>
    /// 引导文案文本
    /// </summary>
    public string TipText
    {
        get => (string)GetValue(TipTextProperty);
        set => SetValue(TipTextProperty, value);
    }

    /// <summary>
    /// 引导图标路径
    /// </summary>
    public string TipIcon
    {
        get => (string)GetValue(TipIconProperty);
        set => SetValue(TipIconProperty, value);
    }

    /// <summary>
    /// 组件是否显示
    /// </summary>
    public bool IsVisible
    {
        get => (bool)GetValue(IsVisibleProperty);
        set => SetValue(IsVisibleProperty, value);
    }

    private static void OnTipTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var tip = (ShareGuideTip)d;
        tip.UpdateTextBlockVisibility();
    }

    private static void OnTipIconChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var tip = (ShareGuideTip)d;
        tip.UpdateIcon();
    }

    private static void OnIsVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var tip = (ShareGuideTip)d;
        tip.UpdateVisibility();
    }

    private void UpdateVisibility()
    {
        Visibility = IsVisible ? Visibility.Visible : Visibility.Collapsed;
    }

    private void UpdateTextBlockVisibility()
    {
        if (TipTextBlock != null)
        {
            TipTextBlock.Visibility = !string.IsNullOrEmpty(TipText) ? Visibility.Visible : Visibility.Collapsed;
        }
    }

    /// <summary>
    /// An empty icon path leaves the current image untouched. A path that throws while the URI or
    /// image is built falls back to the toast icon.
    /// </summary>
    private void UpdateIcon()
    {
        if (TipIconImage != null && !string.IsNullOrEmpty(TipIcon))
        {
            try
            {
                var bitmapImage = new BitmapImage(new Uri(TipIcon, UriKind.RelativeOrAbsolute));
                TipIconImage.Source = bitmapImage;
            }
            catch
            {
                // 加载失败，使用默认图标
                var defaultIcon = new BitmapImage(new Uri("/Assets/Images/ic_toast.png", UriKind.RelativeOrAbsolute));
                TipIconImage.Source = defaultIcon;
            }
        }
    }

    private void CloseButton_Click(object sender, RoutedEventArgs e)
    {
        // 关闭所有ShareGuideTip实例
        CloseAllShareGuideTips();
    }

    /// <summary>
    /// 关闭所有ShareGuideTip实例
    /// </summary>
    private static void CloseAllShareGuideTips()
    {
        // Setting IsVisible collapses each tip through OnIsVisibleChanged. Any exception during
        // the walk is swallowed, so tips not yet reached stay as they are.
        try
        {
            // 遍历所有窗口查找ShareGuideTip实例
            foreach (Window window in Application.Current.Windows)
            {
                var tips = FindVisualChildren<ShareGuideTip>(window);
                foreach (var tip in tips)
                {
                    tip.IsVisible = false;
                }
            }
        }
        catch (Exception)
        {
            // 关闭所有引导文案失败
        }
    }

    /// <summary>
    /// 查找视觉树中的子元素
    /// </summary>
    private static IEnumerable<T> FindVisualChildren<T>(DependencyObject? parent) where T : DependencyObject
    {
        // The walk is depth-first, pre-order and lazy: a match is yielded before its own
        // descendants, and matches nested inside a match are yielded as well. Only the visual tree
        // under the given parent is searched.
        if (parent == null) yield break;

        var count = VisualTreeHelper.GetChildrenCount(parent);

        for (var i = 0; i < count; i++)
        {
            var child = VisualTreeHelper.GetChild(parent, i);

            if (child is T t)
                yield return t;

            foreach (var childOfChild in FindVisualChildren<T>(child))
                yield return childOfChild;
        }
    }
}
