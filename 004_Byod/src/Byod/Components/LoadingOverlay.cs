/*
 * Spinner overlay that rotates LoadingIcon with a storyboard built in code at construction,
 * turning 0 to 360 degrees every 2 seconds and repeating forever. ShowLoading and HideLoading
 * switch the overlay's Visibility together with starting and stopping that storyboard, and
 * _isLoading turns repeated calls into no-ops. StartAnimation and StopAnimation drive the spin
 * without touching the visibility or the flag. Dispose stops the storyboard and drops it, after
 * which every animation call becomes a no-op.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Windows.Win32;

namespace Byod.Components;

public partial class LoadingOverlay : UserControl
{
    private Storyboard? _loadingAnimation;

    private bool _isLoading;

    public LoadingOverlay()
    {
        InitializeComponent();
        InitializeLoadingAnimation();
    }

    private void InitializeLoadingAnimation()
    {
        _loadingAnimation = new Storyboard();

        // 旋转动画（顺时针 360度）
        var rotateAnimation = new DoubleAnimation
        {
            From = 0,
            To = 360,
            Duration = TimeSpan.FromSeconds(2), // 2秒循环
            RepeatBehavior = RepeatBehavior.Forever
        };

        // 设置目标元素和属性
        Storyboard.SetTarget(rotateAnimation, LoadingIcon);
        // The path resolves only if LoadingIcon's RenderTransform is a RotateTransform, whose
        // Angle is then animated in place.
        Storyboard.SetTargetProperty(rotateAnimation,
            new PropertyPath("(UIElement.RenderTransform).(RotateTransform.Angle)"));

        // 添加到动画故事板
        _loadingAnimation.Children.Add(rotateAnimation);
    }

    /// <summary>
    /// 显示加载状态
    /// </summary>
    /// <param name="loadingText">加载文本（可选）</param>
    public void ShowLoading(string loadingText = "")
    {
        // A second ShowLoading before HideLoading returns here, so the storyboard is not restarted
        // from angle 0.
        if (_isLoading)
        {
            return;
        }

        _isLoading = true;
        // The storyboard is begun with isControllable set to true, which lets the later Stop(this)
        // calls halt this same storyboard on this element.
        Visibility = Visibility.Visible;

        // 开始播放旋转动画
        _loadingAnimation?.Begin(this, true);
    }

    public void HideLoading()
    {
        if (!_isLoading)
        {
            return;
        }

        _isLoading = false;
        Visibility = Visibility.Collapsed;

        // 停止动画
        _loadingAnimation?.Stop(this);
    }

    /// <summary>
    /// 设置加载区域背景透明度
    /// </summary>
    /// <param name="opacity">透明度（0.0-1.0）</param>
    public void SetBackgroundOpacity(double opacity)
    {
        LoadingOverlayBorder.Opacity = opacity;
    }

    /// <summary>
    /// 获取当前加载状态
    /// </summary>
    public bool IsLoading => _isLoading;

    /// <summary>
    /// 设置动画速度
    /// </summary>
    /// <param name="durationSeconds">动画周期（秒）</param>
    public void SetAnimationSpeed(double durationSeconds)
    {
        // Only the first child is changed, because InitializeLoadingAnimation adds a single
        // rotation. After Dispose the storyboard is null and this call does nothing.
        if (_loadingAnimation != null && _loadingAnimation.Children.Count > 0)
        {
            if (_loadingAnimation.Children[0] is DoubleAnimation animation)
            {
                animation.Duration = TimeSpan.FromSeconds(durationSeconds);
            }
        }
    }

    /// <summary>
    /// 手动启动动画
    /// </summary>
    public void StartAnimation()
    {
        _loadingAnimation?.Begin(this, true);
    }

    /// <summary>
    /// 手动停止动画
    /// </summary>
    public void StopAnimation()
    {
        _loadingAnimation?.Stop(this);
    }

    /// <summary>
    /// 释放资源
    /// </summary>
    public void Dispose()
    {
        _loadingAnimation?.Stop(this);
        _loadingAnimation = null;
    }
}
