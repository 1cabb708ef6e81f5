// Stand-in for the property-store part of the Vanara.PInvoke.Ole and Vanara.PInvoke.FunDisc packages,
// which NuGet does not serve here: PROPERTYKEY, IPropertyStore with its GetValue extension, and the
// device property keys that UC.CoreAudio reads, written from their callers.
using System;
using System.Runtime.InteropServices;
using static Vanara.PInvoke.Ole32;

namespace Vanara.PInvoke;

public static partial class Ole32
{
    /// <summary>Names a property: a format GUID and a property id within it.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PROPERTYKEY
    {
        public Guid fmtid;

        public uint pid;

        public PROPERTYKEY(Guid key, uint id)
        {
            fmtid = key;
            pid = id;
        }
    }

    [DllImport("ole32.dll", ExactSpelling = true)]
    internal static extern HRESULT PropVariantClear(IntPtr pvar);
}

public static partial class PropSys
{
    [ComImport, Guid("886D8EEB-8CF2-4446-8D02-CDBA1DBDCF99"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPropertyStore
    {
        uint GetCount();

        PROPERTYKEY GetAt(uint iProp);

        /// <summary><paramref name="pv"/> receives a native PROPVARIANT (24 bytes).</summary>
        void GetValue(in PROPERTYKEY key, IntPtr pv);
    }

    /// <summary>
    /// Reads a property as a managed value: a string (VT_LPWSTR, VT_BSTR), a Guid (VT_CLSID), an
    /// integer (VT_I4, VT_UI4) or a bool (VT_BOOL); null when it is empty or of another type.
    /// </summary>
    public static object? GetValue(this IPropertyStore store, in PROPERTYKEY key)
    {
        IntPtr pv = Marshal.AllocCoTaskMem(24);
        try
        {
            for (int i = 0; i < 24; i++)
                Marshal.WriteByte(pv, i, 0);
            store.GetValue(key, pv);
            IntPtr data = pv + 8;
            object? value = (VarEnum)Marshal.ReadInt16(pv) switch
            {
                VarEnum.VT_LPWSTR => Marshal.PtrToStringUni(Marshal.ReadIntPtr(data)),
                VarEnum.VT_BSTR => Marshal.PtrToStringBSTR(Marshal.ReadIntPtr(data)),
                VarEnum.VT_CLSID => Marshal.PtrToStructure<Guid>(Marshal.ReadIntPtr(data)),
                VarEnum.VT_I4 => Marshal.ReadInt32(data),
                VarEnum.VT_UI4 => (uint)Marshal.ReadInt32(data),
                VarEnum.VT_BOOL => Marshal.ReadInt16(data) != 0,
                _ => null,
            };
            PropVariantClear(pv);
            return value;
        }
        finally
        {
            Marshal.FreeCoTaskMem(pv);
        }
    }
}

public static partial class FunDisc
{
    /// <summary>The device's friendly name (a string).</summary>
    public static readonly PROPERTYKEY PKEY_Device_FriendlyName = new(new Guid(0xA45C254E, 0xDF1C, 0x4EFD, 0x80, 0x20, 0x67, 0xD1, 0x46, 0xA8, 0x50, 0xE0), 14);

    /// <summary>The id of the physical device (container) the endpoint belongs to (a Guid).</summary>
    public static readonly PROPERTYKEY PKEY_Device_ContainerId = new(new Guid(0x8C7ED206, 0x3F8A, 0x4827, 0xB3, 0xAB, 0xAE, 0x9E, 0x1F, 0xAE, 0xFC, 0x6C), 2);
}
