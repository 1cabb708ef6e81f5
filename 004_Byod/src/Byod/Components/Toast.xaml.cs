using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Byod.Components;

/// <summary>
/// A short message shown over its window, hidden again after the given time.
/// </summary>
public partial class Toast : UserControl, IDisposable
{
    private readonly DispatcherTimer _hideTimer = new();

    public Toast()
    {
        InitializeComponent();
        _hideTimer.Tick += (_, _) => HideToast();
    }

    /// <summary>
    /// Shows the message; a new message replaces the one shown and restarts the time.
    /// </summary>
    public void ShowToast(string message, int duration = 3000)
    {
        _hideTimer.Stop();
        MessageText.Text = message;
        Visibility = Visibility.Visible;
        _hideTimer.Interval = TimeSpan.FromMilliseconds(duration);
        _hideTimer.Start();
    }

    public void HideToast()
    {
        _hideTimer.Stop();
        Visibility = Visibility.Collapsed;
    }

    public void Dispose()
    {
        _hideTimer.Stop();
    }
}
