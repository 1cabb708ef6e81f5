/*
 * Carries which display parameter changed and the value passed with it, typed as object.
 */
using System;

namespace UC.Core.Sytazo.XBoard;

public class DisplayParameterChangedEventArgs : EventArgs
{
    public DisplayParameterChangedEventArgs(DisplayParameterType parameter, object value)
    {
        this.Parameter = parameter;
        this.Value = value;
    }
    public DisplayParameterType Parameter { get; }
    public object Value { get; }
}
