/*
 * Managed mirrors of the Windows HID parsing structures from hidpi.h, laid out for P/Invoke
 * marshalling. Other structs bundle a report transfer's arguments and one device's open handle,
 * parsed capabilities and unmanaged buffers. Native code reads these structures by position, so
 * field order, types and marshal attributes must match the native layout exactly. Moving, retyping
 * or inserting a field shifts every later offset.
 */
using Microsoft.Win32.SafeHandles;
using System;
using System.Runtime.InteropServices;

#pragma warning disable IDE1006 // 命名样式

namespace UC.Core.Sytazo.Console;

#region Structs ------------------------------------------------------------
/// <summary>
/// Pack = 4 fixes the alignment used when this struct is marshalled. Changing it moves the offsets
/// of the wider fields further down.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
internal struct HIDP_VALUE_CAPS
{
    public UInt16 UsagePage;
    public Byte ReportID;

    /// <summary>
    /// U1 marshals the Boolean as one byte, matching native BOOLEAN. The default four-byte BOOL
    /// would shift every following field.
    /// </summary>
    [MarshalAs(UnmanagedType.U1)]
    public Boolean IsAlias;

    public UInt16 BitField;
    public UInt16 LinkCollection;
    public UInt16 LinkUsage;
    public UInt16 LinkUsagePage;

    [MarshalAs(UnmanagedType.U1)]
    public Boolean IsRange;

    [MarshalAs(UnmanagedType.U1)]
    public Boolean IsStringRange;

    [MarshalAs(UnmanagedType.U1)]
    public Boolean IsDesignatorRange;

    [MarshalAs(UnmanagedType.U1)]
    public Boolean IsAbsolute;

    [MarshalAs(UnmanagedType.U1)]
    public Boolean HasNull;

    [MarshalAs(UnmanagedType.U1)]
    public Byte Reserved;

    public UInt16 BitSize;
    public UInt16 ReportCount;

    /// <summary>
    /// ByValArray embeds five UInt16 values inline, not as a pointer, so the unmanaged struct keeps
    /// its fixed size.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public UInt16[] Reserved2;

    public UInt32 UnitsExp;
    public UInt32 Units;
    public Int32 LogicalMin;
    public Int32 LogicalMax;
    public Int32 PhysicalMin;
    public Int32 PhysicalMax;

    public DataUnion Data;

    /// <summary>
    /// Explicit layout puts Range and NotRange at offset 0, reproducing the native union. IsRange
    /// tells which view holds meaningful data.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct DataUnion
    {
        [FieldOffset(0)]
        public Range Range;

        [FieldOffset(0)]
        public NotRange NotRange;
    }
}


/// <summary>HIDP_VALUE_CAPS.Range (native layout: eight USHORTs).</summary>
[StructLayout(LayoutKind.Sequential)]
internal struct Range
{
    /// <summary>
    /// Eight UInt16 values make 16 bytes, the same size as NotRange, so both union views cover the
    /// same bytes.
    /// </summary>
    public UInt16 UsageMin, UsageMax;
    public UInt16 StringMin, StringMax;
    public UInt16 DesignatorMin, DesignatorMax;
    public UInt16 DataIndexMin, DataIndexMax;
}

/// <summary>HIDP_VALUE_CAPS.NotRange (native layout: eight USHORTs).</summary>
[StructLayout(LayoutKind.Sequential)]
internal struct NotRange
{
    public UInt16 Usage, Reserved1;
    public UInt16 StringIndex, Reserved2;
    public UInt16 DesignatorIndex, Reserved3;
    public UInt16 DataIndex, Reserved4;
}

/// <summary>Mirrors the native HIDP_CAPS layout (hidpi.h).</summary>
[StructLayout(LayoutKind.Sequential)]
internal struct HIDP_CAPS
{
    public UInt16 Usage;
    public UInt16 UsagePage;
    public UInt16 InputReportByteLength;
    public UInt16 OutputReportByteLength;
    public UInt16 FeatureReportByteLength;

    /// <summary>
    /// Seventeen inline reserved UInt16 values keep the capability counts below them at their
    /// native offsets.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 17)]
    public UInt16[] Reserved;

    public UInt16 NumberLinkCollectionNodes;
    public UInt16 NumberInputButtonCaps;
    public UInt16 NumberInputValueCaps;
    public UInt16 NumberInputDataIndices;
    public UInt16 NumberOutputButtonCaps;
    public UInt16 NumberOutputValueCaps;
    public UInt16 NumberOutputDataIndices;
    public UInt16 NumberFeatureButtonCaps;
    public UInt16 NumberFeatureValueCaps;
    public UInt16 NumberFeatureDataIndices;
}

/// <summary>
/// Values 0 and 1 follow the native HidP_Input and HidP_Output numbering, so the enum can pass
/// straight to native calls.
/// </summary>
internal enum HIDP_REPORT_TYPE
{
    HidP_Input,
    HidP_Output
}


/// <summary>
/// Arguments for one report transfer: the device handle, the report type and ID, and an unmanaged
/// buffer pointer with its length.
/// </summary>
internal struct EXTCALL_PARAMS
{
    public SafeFileHandle DeviceHandle;            // 设备句柄
    public HIDP_REPORT_TYPE ReportType;             // 报告类型
    public Byte ReportID;                           // 报告ID
    public IntPtr ReportBuffer;                     // 报告缓存（数据）
    public UInt64 ReportLength;                     // 报告长度
}


/// <summary>
/// IntPtr fields are raw unmanaged pointers. Copying this struct copies the pointers, not the
/// buffers, so freeing memory through one copy invalidates the others.
/// </summary>
internal struct HID_DEVICE
{
    public String DevicePath;
    public SafeFileHandle HidDeviceHandle;
    public IntPtr Ppd;
    public HIDP_CAPS Caps;
    public HIDP_VALUE_CAPS[] InputValueCaps;
    public HIDP_VALUE_CAPS[] OutputValueCaps;
    public IntPtr InputReportBuffer;
    public IntPtr OutputReportBuffer;
    public UInt64 FlashBufferSize;
    public UInt64 RwBufferSize;
    public UInt64 InputFlashBufferSize;
    public IntPtr FlashBuffer;
    public IntPtr RwBuffer;
}
#endregion ------------------------------------------------------------

#pragma warning restore IDE1006 // 命名样式
