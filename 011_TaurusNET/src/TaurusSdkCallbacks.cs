/*
 * Defines the managed signatures that native code calls back through: device add and remove
 * reports, log lines, a clock query and upgrade progress. Each uses StdCall to match the imports,
 * and each LPStr parameter arrives as an ANSI char pointer that is copied into a managed string
 * for the callback.
 */
using System;
using System.Runtime.InteropServices;

namespace Taurus.NET {

    /// <summary>
    /// The device fields arrive as separate flattened arguments rather than as a TaurusDevice
    /// struct.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate void TaurusOnDeviceEvent(nint state
        , [MarshalAs(UnmanagedType.LPStr)] string uuid
        , [MarshalAs(UnmanagedType.LPStr)] string address
        , [MarshalAs(UnmanagedType.LPStr)] string secureAddress
        , [MarshalAs(UnmanagedType.LPStr)] string version
        , TaurusDeviceAbilityType abilityType
        , [MarshalAs(UnmanagedType.LPStr)] string name
        , [MarshalAs(UnmanagedType.LPStr)] string os
        , [MarshalAs(UnmanagedType.LPStr)] string cpu
        , [MarshalAs(UnmanagedType.LPStr)] string describe
    );

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate void TaurusOnLog(nint state
        , [MarshalAs(UnmanagedType.LPStr)] string msg
    );

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate UInt64 TaurusOnGetCurrentTimeInUs(nint state);

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate int TaurusOnReceiveDeviceUpgradeProgress(nint state
        , [MarshalAs(UnmanagedType.LPStr)] string address
        , int progress
    );
}
