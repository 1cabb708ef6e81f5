/*
 * Wraps another IAsyncZipWriter so that every entry lands under a fixed base path. Each Add method
 * checks its own arguments, joins the base path to the given entry path and turns backslashes into
 * forward slashes. It then forwards the call unchanged to the wrapped writer, and wrappers can be
 * nested so that their prefixes stack.
 */
namespace UC.InfoCollection;

internal class AsyncZipWriter : IAsyncZipWriter
{
    IAsyncZipWriter _zipWriter;
    string          _basePath;

    public AsyncZipWriter(IAsyncZipWriter zipWriter, string basePath)
    {
        _zipWriter = zipWriter;
        _basePath = basePath;
    }

    public Task AddFileAsync(FileInfo file, string entryPath, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(file);
        ArgumentException.ThrowIfNullOrWhiteSpace(entryPath);

        // Path.Join keeps a leading separator instead of discarding the base as Path.Combine
        // would; e.g. base "logs" and "pc\a.txt" give "logs\pc\a.txt" on Windows, stored as
        // "logs/pc/a.txt".
        var entryPathWithBasePath = Path.Join(_basePath, entryPath).Replace('\\', '/');
        return _zipWriter.AddFileAsync(file, entryPathWithBasePath, cancellationToken);
    }

    public Task AddDirectoryAsync(DirectoryInfo directory, string entryDirectoryPath, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(directory);
        // Only null is rejected here, so an empty path maps the directory onto the base path
        // itself.
        ArgumentNullException.ThrowIfNull(entryDirectoryPath);

        var entryDirectoryPathWithBasePath = Path.Join(_basePath, entryDirectoryPath).Replace('\\', '/');
        return _zipWriter.AddDirectoryAsync(directory, entryDirectoryPathWithBasePath, cancellationToken);
    }

    public Task AddTextAsync(string content, string entryPath, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(content);
        ArgumentException.ThrowIfNullOrWhiteSpace(entryPath);

        var entryPathWithBasePath = Path.Join(_basePath, entryPath).Replace('\\', '/');
        return _zipWriter.AddTextAsync(content, entryPathWithBasePath, cancellationToken);
    }

    public Task AddStreamAsync(Stream stream, string entryPath, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(stream);
        ArgumentException.ThrowIfNullOrWhiteSpace(entryPath);

        var entryPathWithBasePath = Path.Join(_basePath, entryPath).Replace('\\', '/');
        return _zipWriter.AddStreamAsync(stream, entryPathWithBasePath, cancellationToken);
    }
}
