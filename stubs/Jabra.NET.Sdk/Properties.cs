// Stand-in for Jabra.NET.Sdk.Properties (see Sdk.cs): device properties kept in memory per device id and key. A
// property that was never written has no value and Get throws.
using System.Collections.Concurrent;
using Jabra.NET.Sdk.Core;
using Jabra.NET.Sdk.Core.Types;

namespace Jabra.NET.Sdk.Properties
{
    public sealed class PropertyModule(IManualApi api)
    {
        public Task<IPropertyFactory> CreatePropertyFactory() => Task.FromResult<IPropertyFactory>(new PropertyFactory(api));
    }

    public interface IPropertyFactory
    {
        Task<IPropertyMap> CreateProperties(IDevice device, string[] keys);
    }

    public interface IPropertyMap
    {
        IProperty this[string key] { get; }

        IPropertyTransaction StartTransaction();
    }

    public interface IProperty
    {
        Task<IPropertyValue> Get();
    }

    public interface IPropertyTransaction
    {
        void Set(string key, IPropertyValue value);

        Task Commit();
    }

    public interface IPropertyValue
    {
        string AsString();

        int AsInteger();
    }

    public sealed class StringPropertyValue(string value) : IPropertyValue
    {
        public string AsString() => value;

        public int AsInteger() => int.Parse(value);
    }

    public sealed class IntegerPropertyValue(int value) : IPropertyValue
    {
        public string AsString() => value.ToString();

        public int AsInteger() => value;
    }

    internal sealed class PropertyFactory(IManualApi api) : IPropertyFactory
    {
        private readonly ConcurrentDictionary<(string Device, string Key), IPropertyValue> m_values = new();

        public Task<IPropertyMap> CreateProperties(IDevice device, string[] keys)
        {
            if (!api.CurrentDevices.Any(a => a.Id.Id == device.Id.Id))
            {
                throw new KeyNotFoundException($"Device `{device.Id}` is not connected");
            }

            return Task.FromResult<IPropertyMap>(new PropertyMap(this, device.Id.Id, keys));
        }

        private sealed class PropertyMap(PropertyFactory factory, string deviceId, string[] keys) : IPropertyMap
        {
            public IProperty this[string key] => keys.Contains(key)
                ? new Property(factory, deviceId, key)
                : throw new KeyNotFoundException($"Property `{key}` was not requested");

            public IPropertyTransaction StartTransaction() => new Transaction(factory, deviceId, keys);
        }

        private sealed class Property(PropertyFactory factory, string deviceId, string key) : IProperty
        {
            public Task<IPropertyValue> Get() => factory.m_values.TryGetValue((deviceId, key), out var value)
                ? Task.FromResult(value)
                : throw new InvalidOperationException($"Property `{key}` has no value");
        }

        private sealed class Transaction(PropertyFactory factory, string deviceId, string[] keys) : IPropertyTransaction
        {
            private readonly Dictionary<string, IPropertyValue> m_changes = [];

            public void Set(string key, IPropertyValue value)
            {
                if (!keys.Contains(key))
                {
                    throw new KeyNotFoundException($"Property `{key}` was not requested");
                }

                m_changes[key] = value;
            }

            public Task Commit()
            {
                foreach (var (key, value) in m_changes)
                {
                    factory.m_values[(deviceId, key)] = value;
                }

                return Task.CompletedTask;
            }
        }
    }
}
