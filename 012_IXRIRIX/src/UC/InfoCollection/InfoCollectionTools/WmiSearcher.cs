using System.Collections.Generic;
using System.Management;
using System.Threading;
using System.Threading.Channels;

namespace UC.InfoCollection.InfoCollectionTools
{
    /// <summary>
    /// Each enumeration starts a new asynchronous query on the same searcher. The searcher lives
    /// until this object is disposed.
    /// </summary>
    internal class WmiSearcher(string @namespace, string query) : IAsyncDisposable, IDisposable, IAsyncEnumerable<WmiObject>
    {
        ManagementObjectSearcher _searcher = new(@namespace, query);

        public ValueTask DisposeAsync()
        {
            _searcher.Dispose();
            return ValueTask.CompletedTask;
        }

        public IAsyncEnumerator<WmiObject> GetAsyncEnumerator(CancellationToken cancellationToken = default)
        {
            Channel<WmiObject> channel = Channel.CreateUnbounded<WmiObject>();

            ManagementOperationObserver observer = new ManagementOperationObserver();
            observer.ObjectReady += (sender, e) => channel.Writer.TryWrite(new WmiObject(e.NewObject));
            observer.Completed += (sender, e) => channel.Writer.TryComplete();
            // Cancelling the token stops the running query, not just the reader.
            cancellationToken.Register(() => observer.Cancel());
            _searcher.Get(observer);

            // The token is passed to both calls, so cancelling ends MoveNextAsync even while the
            // query is still running.
            return channel.Reader.ReadAllAsync(cancellationToken).GetAsyncEnumerator(cancellationToken);
        }

        public void Dispose()
        {
            _searcher.Dispose();
        }
    }
}
