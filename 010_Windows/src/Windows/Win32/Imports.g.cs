using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Text;
using Windows.Win32.Foundation;

namespace Windows.Win32
{
    namespace Foundation
    {
        [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
        internal struct DECIMAL
        {
            internal ushort wReserved;

            internal _Anonymous1_e__Union Anonymous1;

            internal uint Hi32;

            internal _Anonymous2_e__Union Anonymous2;

            public unsafe DECIMAL(decimal value)
            {
                this = *(DECIMAL*)&value;
            }



            /// <inheritdoc cref="DECIMAL(decimal)" />
            public static unsafe implicit operator decimal(DECIMAL value) => *(decimal*)&value;

            /// <inheritdoc cref="DECIMAL(decimal)" />
            public static implicit operator DECIMAL(decimal value) => new DECIMAL(value);

            [StructLayout(LayoutKind.Explicit)]
            [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
            internal struct _Anonymous1_e__Union
            {
                [FieldOffset(0)]
                internal _Anonymous1_e__Union._Anonymous_e__Struct Anonymous;

                [FieldOffset(0)]
                internal ushort signscale;

                [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
                internal struct _Anonymous_e__Struct
                {
                    internal byte scale;

                    internal byte sign;
                }
            }

            [StructLayout(LayoutKind.Explicit)]
            [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
            internal struct _Anonymous2_e__Union
            {
                [FieldOffset(0)]
                internal _Anonymous2_e__Union._Anonymous_e__Struct Anonymous;

                [FieldOffset(0)]
                internal ulong Lo64;

                [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
                internal struct _Anonymous_e__Struct
                {
                    internal uint Lo32;

                    internal uint Mid32;
                }
            }
        }

        [DebuggerDisplay("{Value}")]
        [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
        internal readonly struct CHAR : IEquatable<CHAR>
        {
            internal readonly sbyte Value;

            internal CHAR(sbyte value)
            {
                Value = value;
            }

            public static implicit operator sbyte(CHAR value) => value.Value;

            public static explicit operator CHAR(sbyte value) => new CHAR(value);

            public static bool operator ==(CHAR left, CHAR right) => left.Value == right.Value;

            public static bool operator !=(CHAR left, CHAR right) => left.Value != right.Value;

            public bool Equals(CHAR other) => Value == other.Value;

            /// <inheritdoc/>
            public override bool Equals(object? obj) => obj is CHAR other && Equals(other);

            /// <inheritdoc/>
            public override int GetHashCode() => Value.GetHashCode();

            /// <inheritdoc/>
            public override string ToString() => $"0x{Value:x}";
        }

        [DebuggerDisplay("{Value}")]
        [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
        internal readonly struct VARIANT_BOOL : IEquatable<VARIANT_BOOL>
        {
            internal readonly short Value;

            internal VARIANT_BOOL(short value)
            {
                Value = value;
            }

            public static implicit operator short(VARIANT_BOOL value) => value.Value;

            public static explicit operator VARIANT_BOOL(short value) => new VARIANT_BOOL(value);

            public static bool operator ==(VARIANT_BOOL left, VARIANT_BOOL right) => left.Value == right.Value;

            public static bool operator !=(VARIANT_BOOL left, VARIANT_BOOL right) => left.Value != right.Value;

            public bool Equals(VARIANT_BOOL other) => Value == other.Value;

            /// <inheritdoc/>
            public override bool Equals(object? obj) => obj is VARIANT_BOOL other && Equals(other);

            /// <inheritdoc/>
            public override int GetHashCode() => Value.GetHashCode();

            /// <inheritdoc/>
            public override string ToString() => $"0x{Value:x}";

            internal static readonly VARIANT_BOOL VARIANT_TRUE = (VARIANT_BOOL)(short)-1;

            internal static readonly VARIANT_BOOL VARIANT_FALSE = (VARIANT_BOOL)(short)0;

            internal VARIANT_BOOL(bool value)
            {
                Value = (short)(value ? VARIANT_TRUE : VARIANT_FALSE);
            }

            /// <inheritdoc cref="VARIANT_BOOL(short)" />
            public static implicit operator bool(VARIANT_BOOL value) => value != VARIANT_FALSE ;

            /// <inheritdoc cref="VARIANT_BOOL(short)" />
            public static implicit operator VARIANT_BOOL(bool value)
            {
                return value ? VARIANT_TRUE : VARIANT_FALSE;
            }
        }

        [DebuggerDisplay("{Value}")]
        [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
        internal readonly struct BSTR : IEquatable<BSTR>
        {
            internal readonly unsafe char* Value;

            internal unsafe BSTR(char* value)
            {
                Value = value;
            }

            internal unsafe BSTR(nint value)
                : this((char*)value)
            {
            }

            public static unsafe implicit operator char*(BSTR value) => value.Value;

            public static unsafe explicit operator BSTR(char* value) => new BSTR(value);

            public static unsafe bool operator ==(BSTR left, BSTR right) => left.Value == right.Value;

            public static bool operator !=(BSTR left, BSTR right) => !(left == right);

            public unsafe bool Equals(BSTR other) => Value == other.Value;

            /// <inheritdoc/>
            public override bool Equals(object? obj) => obj is BSTR other && Equals(other);

            /// <inheritdoc/>
            public override unsafe int GetHashCode() => (int)Value;

            /// <inheritdoc/>
            public override unsafe string? ToString()
            {
                if (Value is null)
                {
                    return null;
                }

                return Marshal.PtrToStringBSTR((nint)Value);
            }

            public static unsafe implicit operator nint(BSTR value) => (nint)value.Value;

            public static unsafe explicit operator BSTR(nint value) => new BSTR((char*)value.ToPointer());

            public static unsafe explicit operator BSTR(nuint value) => new BSTR((char*)value.ToPointer());

            internal unsafe int Length => Value is null ? 0 : (int)(*(uint*)((byte*)Value - 4) / sizeof(char));

            public static unsafe implicit operator ReadOnlySpan<char>(BSTR bstr) => bstr.Value is null ? default : new ReadOnlySpan<char>(bstr.Value, *((int*)bstr.Value - 1) / sizeof(char));

            internal ReadOnlySpan<char> AsSpan() => (ReadOnlySpan<char>)this;
        }

        [DebuggerDisplay("{DebuggerDisplay,nq}")]
        [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
        internal readonly struct PSTR : IEquatable<PSTR>
        {
            internal readonly unsafe byte* Value;

            internal unsafe PSTR(byte* value)
            {
                Value = value;
            }

            internal unsafe PSTR(nint value)
                : this((byte*)value)
            {
            }

            public static unsafe implicit operator byte*(PSTR value) => value.Value;
            public static unsafe implicit operator PSTR(byte* value) => new PSTR(value);

            public static unsafe bool operator ==(PSTR left, PSTR right) => left.Value == right.Value;

            public static bool operator !=(PSTR left, PSTR right) => !(left == right);

            public unsafe bool Equals(PSTR other) => Value == other.Value;

            /// <inheritdoc/>
            public override bool Equals(object? obj) => obj is PSTR other && Equals(other);

            /// <inheritdoc/>
            public override unsafe int GetHashCode() => (int)Value;

            /// <inheritdoc/>
            public override unsafe string ToString() => new PCSTR(Value).ToString();

            public static unsafe implicit operator PCSTR(PSTR value) => new PCSTR(value.Value);

            internal unsafe int Length => new PCSTR(Value).Length;

            internal unsafe Span<byte> AsSpan() => Value is null ? default : new Span<byte>(Value, Length);

            private string DebuggerDisplay => ToString();
        }

        [DebuggerDisplay("{DebuggerDisplay,nq}")]
        [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
        internal readonly struct PWSTR : IEquatable<PWSTR>
        {
            internal readonly unsafe char* Value;

            internal unsafe PWSTR(char* value)
            {
                Value = value;
            }

            internal unsafe PWSTR(nint value)
                : this((char*)value)
            {
            }

            public static unsafe implicit operator char*(PWSTR value) => value.Value;

            public static unsafe implicit operator PWSTR(char* value) => new PWSTR(value);

            public static unsafe bool operator ==(PWSTR left, PWSTR right) => left.Value == right.Value;

            public static bool operator !=(PWSTR left, PWSTR right) => !(left == right);

            public unsafe bool Equals(PWSTR other) => Value == other.Value;

            /// <inheritdoc/>
            public override bool Equals(object? obj) => obj is PWSTR other && Equals(other);

            /// <inheritdoc/>
            public override unsafe int GetHashCode() => (int)Value;

            /// <inheritdoc/>
            public override unsafe string ToString() => new PCWSTR(Value).ToString();

            public static unsafe implicit operator PCWSTR(PWSTR value) => new PCWSTR(value.Value);

            internal unsafe int Length => new PCWSTR(Value).Length;

            internal unsafe Span<char> AsSpan() => Value is null ? default : new Span<char>(Value, Length);

            private string DebuggerDisplay => ToString();
        }

        [DebuggerDisplay("{Value}")]
        [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
        internal readonly struct BOOL : IEquatable<BOOL>
        {
            internal readonly int Value;

            internal BOOL(int value)
            {
                Value = value;
            }

            public static implicit operator int(BOOL value) => value.Value;

            public static explicit operator BOOL(int value) => new BOOL(value);

            public static bool operator ==(BOOL left, BOOL right) => left.Value == right.Value;

            public static bool operator !=(BOOL left, BOOL right) => left.Value != right.Value;

            public bool Equals(BOOL other) => Value == other.Value;

            /// <inheritdoc/>
            public override bool Equals(object? obj) => obj is BOOL other && Equals(other);

            /// <inheritdoc/>
            public override int GetHashCode() => Value.GetHashCode();

            /// <inheritdoc/>
            public override string ToString() => $"0x{Value:x}";

            internal BOOL(bool value)
            {
                Value = value ? 1 : 0;
            }

            /// <inheritdoc cref="BOOL(int)" />
            public static implicit operator bool(BOOL value) => value.Value != 0;

            /// <inheritdoc cref="BOOL(int)" />
            public static implicit operator BOOL(bool value) => new BOOL(value);
        }

        [DebuggerDisplay("{DebuggerDisplay}")]
        [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
        internal readonly struct PCWSTR : IEquatable<PCWSTR>
        {
            internal readonly unsafe char* Value;

            internal unsafe PCWSTR(char* value)
            {
                Value = value;
            }

            public static unsafe explicit operator char*(PCWSTR value) => value.Value;

            public static unsafe implicit operator PCWSTR(char* value) => new PCWSTR(value);

            public unsafe bool Equals(PCWSTR other) => Value == other.Value;

            /// <inheritdoc/>
            public override bool Equals(object? obj) => obj is PCWSTR other && Equals(other);

            /// <inheritdoc/>
            public override unsafe int GetHashCode() => (int)Value;

            internal unsafe int Length
            {
                get
                {
                    for (var p = Value; ; p++)
                    {
                        if (p is null)
                        {
                            return 0;
                        }
                        if (*p == '\0')
                        {
                            return (int)(p - Value);
                        }
                    }
                }
            }

            /// <inheritdoc/>
            public override unsafe string? ToString() => Value == null ? null : new string(Value);

            internal unsafe ReadOnlySpan<char> AsSpan() => Value is null ? default : new ReadOnlySpan<char>(Value, Length);

            private string DebuggerDisplay => ToString();
        }

        [DebuggerDisplay("{DebuggerDisplay}")]
        [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
        internal readonly struct PCSTR : IEquatable<PCSTR>
        {
            internal readonly unsafe byte* Value;

            internal unsafe PCSTR(byte* value)
            {
                Value = value;
            }

            public static unsafe implicit operator byte*(PCSTR value) => value.Value;
            public static unsafe explicit operator PCSTR(byte* value) => new PCSTR(value);

            public unsafe bool Equals(PCSTR other) => Value == other.Value;

            /// <inheritdoc/>
            public override bool Equals(object? obj) => obj is PCSTR other && Equals(other);

            /// <inheritdoc/>
            public override unsafe int GetHashCode() => (int)Value;

            internal unsafe int Length
            {
                get
                {
                    for (var p = Value; ; p++)
                    {
                        if (p is null)
                        {
                            return 0;
                        }
                        if (*p == '\0')
                        {
                            return (int)(p - Value);
                        }
                    }
                }
            }

            /// <inheritdoc/>
            public override unsafe string? ToString() => Value == null ? null : new string((sbyte*)Value, 0, Length, Encoding.Default);

            internal unsafe ReadOnlySpan<byte> AsSpan() => Value is null ? default : new ReadOnlySpan<byte>(Value, Length);

            private string DebuggerDisplay => ToString();
        }
    }
}

namespace Windows.Win32.Media.Audio
{
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
    [Guid("7991EEC9-7E89-4D85-8390-6C703CEC60C0")]
    [SupportedOSPlatform("windows6.0.6000")]
    internal unsafe partial struct IMMNotificationClient : IVTable<IMMNotificationClient, IMMNotificationClient.Vtbl>, IVTable, IComIID
    {
        private void** lpVtbl;

        [OverloadResolutionPriority(1)]
        internal HRESULT QueryInterface(in global::System.Guid riid, out void* ppvObject)
        {

            fixed (void** pUnsafe_ppvObject = &ppvObject)
            {
                fixed (global::System.Guid* pUnsafe_riid = &riid)
                {
                    return this.QueryInterface(pUnsafe_riid, pUnsafe_ppvObject);
                }
            }

        }

        [OverloadResolutionPriority(1)]
        internal HRESULT OnDeviceStateChanged(string pwstrDeviceId, DEVICE_STATE dwNewState)
        {

            fixed (char* pUnsafe_pwstrDeviceId = pwstrDeviceId)
            {
                return this.OnDeviceStateChanged((PCWSTR)pUnsafe_pwstrDeviceId, dwNewState);
            }

        }

        [UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(CallConvStdcall) })]
        private static HRESULT OnDeviceStateChanged(IMMNotificationClient* pThis, PCWSTR pwstrDeviceId, DEVICE_STATE dwNewState)
        {
            try
            {
                var hr = ComHelpers.UnwrapCCW<IMMNotificationClient, Interface>(pThis, out var iface);
                if (hr.Failed)
                    return hr;
                return iface.OnDeviceStateChanged(
                    pwstrDeviceId,
                    dwNewState);
            }
            catch (Exception ex)
            {
                return (HRESULT)ex.HResult;
            }
        }

        [OverloadResolutionPriority(1)]
        internal HRESULT OnDeviceAdded(string pwstrDeviceId)
        {

            fixed (char* pUnsafe_pwstrDeviceId = pwstrDeviceId)
            {
                return this.OnDeviceAdded((PCWSTR)pUnsafe_pwstrDeviceId);
            }

        }

        [UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(CallConvStdcall) })]
        private static HRESULT OnDeviceAdded(IMMNotificationClient* pThis, PCWSTR pwstrDeviceId)
        {
            try
            {
                var hr = ComHelpers.UnwrapCCW<IMMNotificationClient, Interface>(pThis, out var iface);
                if (hr.Failed)
                    return hr;
                return iface.OnDeviceAdded(
                    pwstrDeviceId);
            }
            catch (Exception ex)
            {
                return (HRESULT)ex.HResult;
            }
        }

        [OverloadResolutionPriority(1)]
        internal HRESULT OnDeviceRemoved(string pwstrDeviceId)
        {

            fixed (char* pUnsafe_pwstrDeviceId = pwstrDeviceId)
            {
                return this.OnDeviceRemoved((PCWSTR)pUnsafe_pwstrDeviceId);
            }

        }

        [UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(CallConvStdcall) })]
        private static HRESULT OnDeviceRemoved(IMMNotificationClient* pThis, PCWSTR pwstrDeviceId)
        {
            try
            {
                var hr = ComHelpers.UnwrapCCW<IMMNotificationClient, Interface>(pThis, out var iface);
                if (hr.Failed)
                    return hr;
                return iface.OnDeviceRemoved(
                    pwstrDeviceId);
            }
            catch (Exception ex)
            {
                return (HRESULT)ex.HResult;
            }
        }

        [OverloadResolutionPriority(1)]
        internal HRESULT OnDefaultDeviceChanged(EDataFlow flow, ERole role, string pwstrDefaultDeviceId)
        {

            fixed (char* pUnsafe_pwstrDefaultDeviceId = pwstrDefaultDeviceId)
            {
                return this.OnDefaultDeviceChanged(flow, role, (PCWSTR)pUnsafe_pwstrDefaultDeviceId);
            }

        }

        [UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(CallConvStdcall) })]
        private static HRESULT OnDefaultDeviceChanged(IMMNotificationClient* pThis, EDataFlow flow, ERole role, PCWSTR pwstrDefaultDeviceId)
        {
            try
            {
                var hr = ComHelpers.UnwrapCCW<IMMNotificationClient, Interface>(pThis, out var iface);
                if (hr.Failed)
                    return hr;
                return iface.OnDefaultDeviceChanged(
                    flow,
                    role,
                    pwstrDefaultDeviceId);
            }
            catch (Exception ex)
            {
                return (HRESULT)ex.HResult;
            }
        }

        [OverloadResolutionPriority(1)]
        internal HRESULT OnPropertyValueChanged(string pwstrDeviceId, PROPERTYKEY key)
        {

            fixed (char* pUnsafe_pwstrDeviceId = pwstrDeviceId)
            {
                return this.OnPropertyValueChanged((PCWSTR)pUnsafe_pwstrDeviceId, key);
            }

        }

        [UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(CallConvStdcall) })]
        private static HRESULT OnPropertyValueChanged(IMMNotificationClient* pThis, PCWSTR pwstrDeviceId, PROPERTYKEY key)
        {
            try
            {
                var hr = ComHelpers.UnwrapCCW<IMMNotificationClient, Interface>(pThis, out var iface);
                if (hr.Failed)
                    return hr;
                return iface.OnPropertyValueChanged(
                    pwstrDeviceId,
                    key);
            }
            catch (Exception ex)
            {
                return (HRESULT)ex.HResult;
            }
        }

        internal HRESULT QueryInterface<T>(out T* ppv)
            where T : unmanaged
        {
            Guid riid = typeof(T).GUID;
            void* pv;

            HRESULT hr = QueryInterface(&riid, &pv);
            if (hr.Succeeded)
            {
                ppv = (T*)pv;
            }
            else
            {
                ppv = null;
            }

            return hr;
        }

        internal static readonly Guid IID_Guid = new Guid(0x7991eec9, 0x7e89, 0x4d85, 0x83, 0x90, 0x6c, 0x70, 0x3c, 0xec, 0x60, 0xc0);

        [ComImport, global::System.Runtime.InteropServices.Guid("7991EEC9-7E89-4D85-8390-6C703CEC60C0"), global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
        [global::System.Runtime.Versioning.SupportedOSPlatform("windows6.0.6000")]
        internal unsafe interface Interface
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            HRESULT OnDeviceStateChanged(PCWSTR pwstrDeviceId, DEVICE_STATE dwNewState);

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            HRESULT OnDeviceAdded(PCWSTR pwstrDeviceId);

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            HRESULT OnDeviceRemoved(PCWSTR pwstrDeviceId);

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            HRESULT OnDefaultDeviceChanged(EDataFlow flow, ERole role, PCWSTR pwstrDefaultDeviceId);

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            HRESULT OnPropertyValueChanged(PCWSTR pwstrDeviceId, PROPERTYKEY key);
        }

        internal struct Vtbl
        {
            internal delegate* unmanaged[Stdcall]<IMMNotificationClient*, global::System.Guid*, void**, HRESULT> QueryInterface_1;

            internal delegate* unmanaged[Stdcall]<IMMNotificationClient*, uint> AddRef_2;

            internal delegate* unmanaged[Stdcall]<IMMNotificationClient*, uint> Release_3;

            internal delegate* unmanaged[Stdcall]<IMMNotificationClient*, PCWSTR, DEVICE_STATE, HRESULT> OnDeviceStateChanged_4;

            internal delegate* unmanaged[Stdcall]<IMMNotificationClient*, PCWSTR, HRESULT> OnDeviceAdded_5;

            internal delegate* unmanaged[Stdcall]<IMMNotificationClient*, PCWSTR, HRESULT> OnDeviceRemoved_6;

            internal delegate* unmanaged[Stdcall]<IMMNotificationClient*, EDataFlow, ERole, PCWSTR, HRESULT> OnDefaultDeviceChanged_7;

            internal delegate* unmanaged[Stdcall]<IMMNotificationClient*, PCWSTR, PROPERTYKEY, HRESULT> OnPropertyValueChanged_8;
        }
    }
}
