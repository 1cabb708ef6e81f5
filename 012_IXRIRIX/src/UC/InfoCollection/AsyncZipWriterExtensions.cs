/*
 * Gives any zip writer a fluent way to place its entries under a non-empty base path.
 */
namespace UC.InfoCollection;

public static class AsyncZipWriterExtensions
{
    public static IAsyncZipWriter WithBasePath(this IAsyncZipWriter zipWriter, string basePath)
    {
        ArgumentException.ThrowIfNullOrEmpty(basePath);

        return new AsyncZipWriter(zipWriter, basePath);
    }
}
