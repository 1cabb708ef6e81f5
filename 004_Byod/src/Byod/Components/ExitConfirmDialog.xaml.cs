/*
 * Confirmation overlay shown and hidden by switching its own Visibility. Either button collapses
 * it and then raises Confirmed or Cancelled, which leaves the host to decide what confirming or
 * cancelling means.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Byod.Components;

/// <summary>
/// 退出确认对话框
/// </summary>
public partial class ExitConfirmDialog : UserControl
{
    public event EventHandler? Confirmed;

    public event EventHandler? Cancelled;

    public ExitConfirmDialog()
    {
        InitializeComponent();
    }

    public void Show()
    {
        Visibility = Visibility.Visible;
    }

    public void Hide()
    {
        Visibility = Visibility.Collapsed;
    }

    private void CancelButton_Click(object sender, RoutedEventArgs e)
    {
        // The dialog is hidden before the event is raised, so handlers already see it collapsed.
        // Marking the click handled stops it bubbling to ancestor elements.
        Hide();
        Cancelled?.Invoke(this, EventArgs.Empty);
        e.Handled = true;
    }

    private void ExitButton_Click(object sender, RoutedEventArgs e)
    {
        Hide();
        Confirmed?.Invoke(this, EventArgs.Empty);
        e.Handled = true;
    }

    private void DialogBorder_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        // 阻止点击对话框区域向外传递
        e.Handled = true;
    }
}
