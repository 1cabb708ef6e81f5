using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Byod.Components;

/// <summary>
/// Shows the speaker volume and mute state for a moment after it changes.
/// </summary>
public partial class VolumeBar : UserControl
{
    private readonly DispatcherTimer _hideTimer = new() { Interval = TimeSpan.FromSeconds(2) };

    public VolumeBar()
    {
        InitializeComponent();
        _hideTimer.Tick += (_, _) =>
        {
            _hideTimer.Stop();
            Visibility = Visibility.Collapsed;
        };
    }

    /// <summary>
    /// Shows the bar at the volume (0-100); with autoHide it hides itself two seconds later.
    /// </summary>
    public void ShowVolumeBar(int volume, bool isMuted, bool autoHide)
    {
        _hideTimer.Stop();
        VolumeProgress.Value = volume;
        VolumeText.Text = volume.ToString();
        MuteText.Visibility = isMuted ? Visibility.Visible : Visibility.Collapsed;
        Visibility = Visibility.Visible;
        if (autoHide)
        {
            _hideTimer.Start();
        }
    }
}
