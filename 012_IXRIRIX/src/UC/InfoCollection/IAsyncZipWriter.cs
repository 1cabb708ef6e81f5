using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Threading.Tasks;

namespace UC.InfoCollection;

/// <summary>
/// 异步 Zip 写入器接口，用于往文件中添加内容
/// </summary>
public interface IAsyncZipWriter
{
    /// <summary>
    /// 添加文件至压缩包中
    /// </summary>
    /// <param name="file">文件</param>
    /// <param name="entryPath">文件所在压缩包的相对路径</param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task AddFileAsync(FileInfo file, string entryPath, CancellationToken cancellationToken = default);

    /// <summary>
    /// 递归添加文件夹下的所有文件至压缩包中
    /// </summary>
    /// <param name="directory">文件夹</param>
    /// <param name="entryDirectoryPath">文件所在压缩包的相对路径</param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task AddDirectoryAsync(DirectoryInfo directory, string entryDirectoryPath, CancellationToken cancellationToken = default);

    /// <summary>
    /// 添加字符串类型内容至压缩包中
    /// </summary>
    /// <param name="content">内容</param>
    /// <param name="entryPath">文件所在压缩包的相对路径</param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task AddTextAsync(string content, string entryPath, CancellationToken cancellationToken = default);

    /// <summary>
    /// 添加任意流类型内容至压缩包中
    /// </summary>
    /// <param name="stream">流</param>
    /// <param name="entryPath">文件所在压缩包的相对路径</param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task AddStreamAsync(Stream stream, string entryPath, CancellationToken cancellationToken = default);
}
