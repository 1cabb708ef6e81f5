/*
 * Mirrors native structs for discovered devices, device settings and the callback tables. Fields
 * are laid out sequentially in declaration order, so reordering or inserting one changes the
 * native layout; LPStr strings become ANSI char pointers.
 */
using System.Runtime.InteropServices;

namespace Taurus.NET {

    public struct TaurusDevice {

        [MarshalAs(UnmanagedType.LPStr)]
        public string Uuid;

        [MarshalAs(UnmanagedType.LPStr)]
        public string Address;

        [MarshalAs(UnmanagedType.LPStr)]
        public string SecureAddress;

        [MarshalAs(UnmanagedType.LPStr)]
        public string Version;

        /// <summary>
        /// Embedded by value, not by pointer, so the information fields follow Version directly in
        /// memory.
        /// </summary>
        public TaurusDeviceInformation Info;
    }

    public struct TaurusDeviceConfiguration {

        [MarshalAs(UnmanagedType.LPStr)]
        public string Type;

        [MarshalAs(UnmanagedType.LPStr)]
        public string Version;

        [MarshalAs(UnmanagedType.LPStr)]
        public string Mac;

        [MarshalAs(UnmanagedType.LPStr)]
        public string SerialNumber;

    }

    public struct TaurusEngineCallbacks {

        /// <summary>
        /// Pointer-sized value stored beside the callbacks and not interpreted on the managed side.
        /// </summary>
        public nint State;

        /// <summary>
        /// A null delegate marshals as a null function pointer, so unused callbacks can stay unset.
        /// </summary>
        [MarshalAs(UnmanagedType.FunctionPtr)]
        public TaurusOnDeviceEvent OnDeviceAdd;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public TaurusOnDeviceEvent OnDeviceRemove;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public TaurusOnLog OnLog;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public TaurusOnGetCurrentTimeInUs OnGetCurrentTimeInUs;

    }

    public struct TaurusControllerCallbacks {

        public nint State;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public TaurusOnReceiveDeviceUpgradeProgress OnReceiveDeviceUpgradeProgress;

    }

}
