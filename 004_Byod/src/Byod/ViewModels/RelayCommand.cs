using System.Windows.Input;

namespace Byod.ViewModels;

/// <summary>
/// RelayCommand 类 - 实现ICommand接口，用于MVVM模式中处理UI命令
/// </summary>
public class RelayCommand : ICommand
{
    private readonly Action<object> _execute;
    private readonly Func<object, bool> _canExecute;

    /// <summary>
    /// 初始化RelayCommand实例
    /// </summary>
    /// <param name="execute">要执行的操作</param>
    /// <param name="canExecute">判断命令是否可执行的函数</param>
    public RelayCommand(Action<object> execute, Func<object, bool> canExecute = null)
    {
        // Execute is required, so a missing delegate fails at construction rather than on first
        // invocation.
        _execute = execute ?? throw new ArgumentNullException(nameof(execute));
        _canExecute = canExecute;
    }

    /// <summary>
    /// 当命令的可执行性发生变化时发生
    /// </summary>
    public event EventHandler CanExecuteChanged
    {
        // Subscribers are forwarded to the WPF requery event, so CanExecute is reevaluated
        // whenever WPF requerys input state, with no manual raise needed.
        add => CommandManager.RequerySuggested += value;
        remove => CommandManager.RequerySuggested -= value;
    }

    /// <summary>
    /// 确定此命令是否可以在其当前状态下执行
    /// </summary>
    /// <param name="parameter">命令参数</param>
    /// <returns>如果此命令可以执行则为true；否则为false</returns>
    public bool CanExecute(object parameter) => _canExecute?.Invoke(parameter) ?? true;

    /// <summary>
    /// 定义当此命令被调用时调用的方法
    /// </summary>
    /// <param name="parameter">命令参数</param>
    public void Execute(object parameter) => _execute(parameter);
}
