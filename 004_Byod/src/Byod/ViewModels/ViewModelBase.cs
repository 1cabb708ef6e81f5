using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Byod.ViewModels;

/// <summary>
/// ViewModelBase类 - MVVM模式中的视图模型基类，实现INotifyPropertyChanged接口
/// </summary>
public abstract class ViewModelBase : INotifyPropertyChanged
{
    /// <summary>
    /// 当属性值发生变化时引发
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// 触发PropertyChanged事件的方法
    /// </summary>
    /// <param name="propertyName">发生变化的属性名称</param>
    protected virtual void OnPropertyChanged(string propertyName)
    {
        // Property changes are raised by name. A null or empty name tells WPF bindings that all
        // properties changed.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// 触发PropertyChanged事件的方法
    /// </summary>
    /// <param name="e">属性更改事件参数</param>
    protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
    {
        PropertyChanged?.Invoke(this, e);
    }

    /// <summary>
    /// 设置属性值并触发PropertyChanged事件
    /// </summary>
    /// <typeparam name="T">属性类型</typeparam>
    /// <param name="field">属性的backing field</param>
    /// <param name="value">新的属性值</param>
    /// <param name="propertyName">属性名称</param>
    /// <returns>如果属性值发生变化则返回true，否则返回false</returns>
    protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
    {
        // Equal values raise no notification, which stops binding feedback loops and redundant UI
        // refreshes.
        if (EqualityComparer<T>.Default.Equals(field, value))
            return false;
        field = value;
        // The backing field is assigned before notifying, so handlers that read the property see
        // the new value.
        OnPropertyChanged(propertyName);
        return true;
    }
}
