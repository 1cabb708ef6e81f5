using System.Management;
using System.Text.RegularExpressions;

namespace UC.InfoCollection.InfoCollectionTools
{
    /// <summary>
    /// Try methods return null when the value is null or has another CLR type; Get methods throw
    /// instead. Numeric types are never converted, so a uint property read with GetInt32 throws.
    /// </summary>
    internal readonly struct WmiValue
    {
        private readonly PropertyData _property;

        public WmiValue(PropertyData property)
        {
            _property = property;
            // The value is read once, when the struct is made.
            Value = property.Value;
        }

        public object? Value { get; }

        public string? TryGetString() => Value as string;
        public string GetString() => Value as string ?? throw new InvalidOperationException(nameof(Value) + " is null");

        public byte? TryGetUInt8() => Value is byte value ? value : null;
        public byte GetUInt8() => Value is byte value ? value : throw new InvalidOperationException(nameof(Value) + " is null");

        public ushort? TryGetUInt16() => Value is ushort value ? value : null;
        public ushort GetUInt16() => Value is ushort value ? value : throw new InvalidOperationException(nameof(Value) + " is null");

        public int? TryGetInt32() => Value is int value ? value : null;
        public int GetInt32() => Value is int value ? value : throw new InvalidOperationException(nameof(Value) + " is null");

        public uint? TryGetUInt32() => Value is uint value ? value : null;
        public uint GetUInt32() => Value is uint value ? value : throw new InvalidOperationException(nameof(Value) + " is null");

        public ulong? TryGetUInt64() => Value is ulong value ? value : null;
        public ulong GetUInt64() => Value is ulong value ? value : throw new InvalidOperationException(nameof(Value) + " is null");

        public byte[]? TryGetBinary() => Value as byte[];
        public byte[] GetBinary() => Value as byte[] ?? throw new InvalidOperationException(nameof(Value) + " is null");

        /// <summary>
        /// Reads a reference path such as Win32_Processor.DeviceID="CPU0" and returns the quoted
        /// key, here CPU0. Only the first '=' is used.
        /// </summary>
        public string? TryGetReferenceId()
        {
            if (Value is string reference)
            {
                int parameterEqualIndex = reference.IndexOf("=", StringComparison.Ordinal);
                // A value of 0 or less means there is no '=' or nothing before it.
                if (parameterEqualIndex <= 0) return null;
                // An opening quote must follow '=' and a separate closing quote must end the
                // string. A key of "" gives an empty string.
                if (parameterEqualIndex + 2 >= reference.Length || reference[parameterEqualIndex + 1] != '\"' || reference[^1] != '\"')
                {
                    return null;
                }

                // For X="CPU0", the start is 3 and the length is 8 - 1 - 3 = 4.
                ReadOnlySpan<char> referenceId = reference.AsSpan(parameterEqualIndex + 2, reference.Length - 1 - (parameterEqualIndex + 2));
                // Removes backslash escaping, so \\ becomes \.
                return Regex.Unescape(referenceId.ToString());
            }

            return null;
        }

        public string GetReferenceId() => TryGetReferenceId() ?? throw new InvalidOperationException(nameof(Value) + " is null");

        public bool? TryGetBoolean() => Value is bool value ? value : null;
        public bool GetBoolean() => Value is bool value ? value : throw new InvalidOperationException(nameof(Value) + " is null");

        public ushort[]? TryGetUInt16Array() => Value as ushort[];
        public ushort[] GetUInt16Array() => Value as ushort[] ?? throw new InvalidOperationException(nameof(Value) + " is null");

        /// <summary>
        /// Only properties typed as CIM datetime are converted; a plain string property gives null.
        /// </summary>
        public DateTime? TryGetDateTime() => _property.Type == CimType.DateTime && _property.Value is string value ?
                                             ManagementDateTimeConverter.ToDateTime(value) :
                                             null;
        public DateTime GetDateTime() => TryGetDateTime() ?? throw new InvalidOperationException(nameof(Value) + " is null");

        public string[]? TryGetStringArray() => Value as string[];
        public string[] GetStringArray() => Value as string[] ?? throw new InvalidOperationException(nameof(Value) + " is null");
    }
}
