using System.IO.Compression;
using UC.Common.Logging;

namespace UC.InfoCollection;

/// <summary>
/// Provides asynchronous methods for building zip archives from files, directories, text, or streams.
/// All operations are serialized through an internal <see cref="TaskDispatcher"/> to ensure ZIP archive consistency.
/// </summary>
public class AsyncZipBuilder : IDisposable, IAsyncDisposable, IAsyncZipWriter
{
    private readonly Stream _archiveStream; // The output stream of the zip archive
    private readonly ZipArchive _zipArchive; // Underlying zip archive instance

    private readonly TaskDispatcher _taskDispatcher = new(); // Serializes all archive operations
    private bool _disposed; // Tracks disposal state

    /// <summary>
    /// Initializes a new instance of the <see cref="AsyncZipBuilder"/> class, targeting a file at the specified path.
    /// </summary>
    /// <param name="destinationPath">The path of the zip file to create.</param>
    public AsyncZipBuilder(string destinationPath)
    {
        ArgumentException.ThrowIfNullOrEmpty(destinationPath);

        var directory = Path.GetDirectoryName(destinationPath);
        if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
        {
            Directory.CreateDirectory(directory);
        }

        // File.Create truncates an existing file at this path; the stream is owned by this builder
        // and closed on dispose.
        _archiveStream = File.Create(destinationPath);
        // leaveOpen is true so the archive never closes the stream itself; disposal closes it
        // explicitly after the archive has flushed its central directory.
        _zipArchive = new ZipArchive(_archiveStream, ZipArchiveMode.Create, true);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AsyncZipBuilder"/> class, writing to the provided stream.
    /// </summary>
    /// <param name="destinationStream">The writable stream to output the zip archive.</param>
    public AsyncZipBuilder(Stream destinationStream)
    {
        ArgumentNullException.ThrowIfNull(destinationStream);

        _archiveStream = destinationStream;
        // The caller's stream is disposed by this builder too, because dispose closes
        // _archiveStream whichever constructor set it.
        _zipArchive = new ZipArchive(destinationStream, ZipArchiveMode.Create, true);
    }

    /// <summary>
    /// Asynchronously disposes managed resources and underlying archive/output stream.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (!_disposed)
        {
            // Order matters: the archive writes its central directory on dispose, so closing the
            // stream first would leave a truncated, unreadable zip.
            _zipArchive.Dispose(); // Dispose zip first - it needs to flush to the stream
            await _archiveStream.DisposeAsync();
            // The dispatcher is disposed last; any work still queued then hits ThrowIfDisposed or
            // a closed stream, so call CompleteAsync rather than disposing while adds are pending.
            await _taskDispatcher.DisposeAsync();
            _disposed = true;
        }
    }

    /// <summary>
    /// Asynchronously adds a file to the archive at the specified relative path.
    /// </summary>
    /// <param name="file">The file to add.</param>
    /// <param name="entryPath">The relative path/name of the entry inside the zip archive.</param>
    /// <param name="cancellationToken">A token to cancel the operation.</param>
    public Task AddFileAsync(FileInfo file, string entryPath, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(file);
        ArgumentException.ThrowIfNullOrEmpty(entryPath);

        // Only one entry may be open at a time in Create mode, so each add runs on the dispatcher
        // one after another instead of concurrently.
        return _taskDispatcher.InvokeAsync(async() =>
                                           {
                                               ThrowIfDisposed();
                                               cancellationToken.ThrowIfCancellationRequested();

                                               // Check again if 'file' exists directly before reading the file
                                               file.Refresh();
                                               if (!file.Exists)
                                               {
                                                   throw new FileNotFoundException($"Source file '{file.FullName}' does not exist.");
                                               }

                                               try
                                               {
                                                   // CreateEntry does not reject duplicate names;
                                                   // adding the same entryPath twice yields two entries
                                                   // with that name.
                                                   var entry = _zipArchive.CreateEntry(entryPath, CompressionLevel.Optimal);
                                                   await using var entryStream = entry.Open();
                                                   // FileShare.ReadWrite lets a log file that another
                                                   // process still has open for writing be read anyway.
                                                   await using var fileStream = file.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite); // Allow other exporter while reading

                                                   await fileStream.CopyToAsync(entryStream, cancellationToken);
                                               }
                                               catch (OperationCanceledException)
                                               {
                                                   Logger.Info($"Operation was canceled while adding file '{file.FullName}' to '{entryPath}' in zip archive.");
                                                   // Unlike the directory case, a single failing file
                                                   // is logged and rethrown, so the caller's task
                                                   // faults.
                                                   throw;
                                               }
                                               catch (Exception ex)
                                               {
                                                   Logger.Warn($"Failed to add file '{file.FullName}' to '{entryPath}' in zip archive: {ex.Message}");
                                                   throw;
                                               }
                                           });
    }

    /// <summary>
    /// Asynchronously adds the contents of a directory (recursively) to the archive, preserving relative structure.
    /// </summary>
    /// <param name="directory">The directory to add.</param>
    /// <param name="entryDirectoryPath">The relative path within the zip to preserve as root.</param>
    /// <param name="cancellationToken">A token to cancel the operation.</param>
    public Task AddDirectoryAsync(DirectoryInfo directory, string entryDirectoryPath, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(directory);
        ArgumentException.ThrowIfNullOrEmpty(entryDirectoryPath);

        // Check directory existence immediately before reading the directory, throw exception if it doesn't exist
        directory.Refresh();
        if (!directory.Exists)
        {
            throw new DirectoryNotFoundException($"Source directory '{directory.FullName}' does not exist.");
        }

        return _taskDispatcher.InvokeAsync(async() =>
                                           {
                                               ThrowIfDisposed();
                                               cancellationToken.ThrowIfCancellationRequested();

                                               // Trailing separators are stripped so the combined
                                               // path has no empty segment, e.g. "logs/" + "a.txt"
                                               // gives "logs/a.txt".
                                               entryDirectoryPath = entryDirectoryPath.TrimEnd(['/', '\\']);

                                               // The enumeration is lazy and runs inside the queued
                                               // work, so it reflects the directory's contents when
                                               // the work runs, not when it was queued.
                                               var files = directory.EnumerateFiles("*", SearchOption.AllDirectories);

                                               foreach (var file in files)
                                               {
                                                   // Relative path of the file, e.g., "subdir/file.txt"
                                                   var relativePath = Path.GetRelativePath(directory.FullName, file.FullName);

                                                   // Full path of the entry combined with the parent directory, e.g. "mydir/subdir/file.txt"
                                                   var fullEntryPath = string.IsNullOrEmpty(entryDirectoryPath) ? relativePath : Path.Combine(entryDirectoryPath, relativePath).Replace('\\', '/');

                                                   try
                                                   {
                                                       var entry = _zipArchive.CreateEntry(fullEntryPath, CompressionLevel.Optimal);
                                                       await using var entryStream = entry.Open();
                                                       await using var fileStream = file.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite); // Allow other exporter while reading
                                                       await fileStream.CopyToAsync(entryStream, cancellationToken);
                                                   }
                                                   catch (OperationCanceledException)
                                                   {
                                                       Logger.Info($"Operation was canceled while adding file '{file}' to '{fullEntryPath}' in zip archive.");
                                                       throw;
                                                   }
                                                   catch (Exception ex)
                                                   {
                                                       // A failing file is logged and skipped so one locked
                                                       // or vanished file does not abort the whole
                                                       // directory; if the failure happens after
                                                       // CreateEntry, an empty or partial entry remains.
                                                       Logger.Warn($"Failed to add file '{file}' to '{fullEntryPath}' in zip archive: {ex.Message}");
                                                   }
                                               }
                                           });
    }

    /// <summary>
    /// Asynchronously adds the specified text content as a file in the archive.
    /// </summary>
    /// <param name="content">The text content to write.</param>
    /// <param name="entryPath">The relative path/name of the entry inside the zip archive.</param>
    /// <param name="cancellationToken">A token to cancel the operation.</param>
    public Task AddTextAsync(string content, string entryPath, CancellationToken cancellationToken = default)
    {
        // Empty text is rejected here, so an empty entry cannot be written through this method.
        ArgumentException.ThrowIfNullOrEmpty(content);
        ArgumentException.ThrowIfNullOrEmpty(entryPath);

        return _taskDispatcher.InvokeAsync(async() =>
                                           {
                                               ThrowIfDisposed();
                                               cancellationToken.ThrowIfCancellationRequested();

                                               try
                                               {
                                                   var entry = _zipArchive.CreateEntry(entryPath, CompressionLevel.Optimal);
                                                   await using var entryStream = entry.Open();
                                                   // StreamWriter defaults to UTF-8 without a BOM;
                                                   // disposing it flushes the content before the entry
                                                   // stream closes.
                                                   await using var writer = new StreamWriter(entryStream);

                                                   // The token is only checked before writing; a write
                                                   // that has started is not cancelled.
                                                   await writer.WriteAsync(content);
                                               }
                                               catch (OperationCanceledException)
                                               {
                                                   Logger.Info($"Operation was canceled while adding text file to '{entryPath}' in zip archive.");
                                                   throw;
                                               }
                                               catch (Exception ex)
                                               {
                                                   Logger.Warn($"Failed to add text file to '{entryPath}' in zip archive: {ex.Message}");
                                                   throw;
                                               }
                                           });
    }

    /// <summary>
    /// Asynchronously copies the content of the provided stream into the archive at the specified relative path.
    /// </summary>
    /// <param name="stream">Source stream to copy.</param>
    /// <param name="entryPath">Entry path/filename in the archive.</param>
    /// <param name="cancellationToken">A token to cancel the operation.</param>
    public Task AddStreamAsync(Stream stream, string entryPath, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(stream);
        ArgumentException.ThrowIfNullOrEmpty(entryPath);

        return _taskDispatcher.InvokeAsync(async() =>
                                           {
                                               ThrowIfDisposed();
                                               cancellationToken.ThrowIfCancellationRequested();

                                               try
                                               {
                                                   var entry = _zipArchive.CreateEntry(entryPath, CompressionLevel.Optimal);
                                                   await using var entryStream = entry.Open();

                                                   // The copy starts at the stream's current position
                                                   // and leaves the source stream open; the caller
                                                   // keeps ownership of it and must keep it alive until
                                                   // this queued work has run.
                                                   await stream.CopyToAsync(entryStream, cancellationToken);
                                               }
                                               catch (OperationCanceledException)
                                               {
                                                   Logger.Info($"Operation was canceled while adding stream to '{entryPath}' in zip archive.");
                                                   throw;
                                               }
                                               catch (Exception ex)
                                               {
                                                   Logger.Warn($"Failed to add stream to '{entryPath}' in zip archive: {ex.Message}");
                                                   throw;
                                               }
                                           });
    }

    // Synchronous Dispose for compatibility
    public void Dispose()
    {
        if (!_disposed)
        {
            _zipArchive.Dispose();
            _archiveStream.Dispose();
            _taskDispatcher.Dispose();
            _disposed = true;
        }
    }

    /// <summary>
    /// Completes the zip archive operation, ensuring all pending tasks are awaited before disposing of the builder.
    /// </summary>
    /// <returns>A task that represents the asynchronous operation.</returns>
    public async Task CompleteAsync()
    {
        ThrowIfDisposed();

        // Wait for all pending tasks to complete
        await _taskDispatcher.InvokeAsync(() => { }); // Completes as soon as all existing tasks are done

        // Dispose the zip archive and output stream
        await DisposeAsync();
    }

    // Helper to check disposed state
    private void ThrowIfDisposed()
    {
        if (_disposed)
        {
            throw new ObjectDisposedException(nameof(AsyncZipBuilder));
        }
    }
}
