using System.Collections.Generic;
using System.Management;
using System.Threading;
using System.Threading.Channels;

namespace UC.InfoCollection.InfoCollectionTools
{
    /// <summary>
    /// WMI 搜索器帮助类
    /// </summary>
    internal static class WmiSearcherHelper
    {
        /// <summary>
        /// Starts the query at once and hands back results as they arrive. The unbounded channel
        /// buffers every object if the caller reads slowly.
        /// </summary>
        public static IAsyncEnumerable<WmiObject> QueryAsync(string @namespace, string query, CancellationToken cancellationToken = default)
        {
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(@namespace, query);
            Channel<WmiObject> channel = Channel.CreateUnbounded<WmiObject>();

            ManagementOperationObserver observer = new ManagementOperationObserver();
            observer.ObjectReady += (sender, e) => channel.Writer.TryWrite(new WmiObject(e.NewObject));
            // Completing the writer lets ReadAllAsync end once the buffered objects are read.
            observer.Completed += (sender, e) => channel.Writer.TryComplete();
            // Cancelling stops the WMI operation. The same token also goes to ReadAllAsync, so
            // reading stops without waiting for the operation.
            cancellationToken.Register(() => observer.Cancel());
            // With an observer, Get returns at once and the events are raised on other threads.
            searcher.Get(observer);

            return channel.Reader.ReadAllAsync(cancellationToken);
        }

        /// <summary>
        /// Deferred: nothing runs until the first MoveNext. The searcher and collection are
        /// disposed only when enumeration ends or the enumerator is disposed.
        /// </summary>
        public static IEnumerable<WmiObject> Query(string @namespace, string query)
        {
            using ManagementObjectSearcher searcher = new ManagementObjectSearcher(@namespace, query);
            using ManagementObjectCollection collection = searcher.Get();
            foreach (ManagementBaseObject item in collection)
            {
                yield return new WmiObject(item);
            }
        }

        public static IAsyncEnumerable<WmiObject> GetClassInstancesAsync(string @namespace, string classPath, CancellationToken cancellationToken = default)
        {
            // The prefix adds the local machine to the path, so "root\\cimv2" becomes
            // "\\.\root\cimv2". The namespace must not name a server.
            ManagementClass wmiClass = new ManagementClass("\\\\.\\" + @namespace, classPath, new ObjectGetOptions());
            Channel<WmiObject> channel = Channel.CreateUnbounded<WmiObject>();

            ManagementOperationObserver observer = new ManagementOperationObserver();
            observer.ObjectReady += (sender, e) => channel.Writer.TryWrite(new WmiObject(e.NewObject));
            observer.Completed += (sender, e) =>
            {
                channel.Writer.TryComplete();
                // The class must stay alive until the asynchronous listing ends, so it is disposed
                // here rather than by a using block.
                wmiClass.Dispose();
            };
            cancellationToken.Register(() =>
            {
                observer.Cancel();
                wmiClass.Dispose();
            });
            wmiClass.GetInstances(observer);

            return channel.Reader.ReadAllAsync(cancellationToken);
        }

        public static IEnumerable<WmiObject> GetClassInstances(string @namespace, string classPath)
        {
            using ManagementClass wmiClass = new ManagementClass("\\\\.\\" + @namespace, classPath, new ObjectGetOptions());
            using ManagementObjectCollection collection = wmiClass.GetInstances();
            foreach (ManagementBaseObject item in collection)
            {
                yield return new WmiObject(item);
            }
        }
    }
}
