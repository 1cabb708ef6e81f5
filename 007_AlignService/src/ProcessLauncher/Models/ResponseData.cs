namespace Align.Service.ProcessLauncher.Models;

/// <summary>
/// The result a Process_* reply carries in its Data, serialized as {"Data": value}.
/// </summary>
public class ResponseData<T>
{
    public ResponseData(T data)
    {
        Data = data;
    }

    public T Data { get; }
}
