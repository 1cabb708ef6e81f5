/*
 * Integer enums shared with the native SDK, so each member's number must match the native side.
 */
using System;

namespace Taurus.NET {

    public enum TaurusChannelType {
        None = 0,
        Ingest = 1,
        Miracast = 2,
        AirPlay = 3,
        UsbIn = 4,
        WirelessDongle = 5,
    }

    /// <summary>
    /// Bits combine: Display | Speaker is 0b001010, value 10, and HasFlag tests single abilities.
    /// </summary>
    [Flags]
    public enum TaurusDeviceAbilityType {
        Controller = 0b000001,
        Display = 0b000010,
        Screen = 0b000100,
        Speaker = 0b001000,
        Microphone = 0b010000,
        Camera = 0b100000,
    };

    public enum TaurusFileType {
        None = 0,
        Zip = 1,
        GZip = 2,
    }

    public enum TaurusLogLevel {
        Fatal = 1,
        Error = 2,
        Warning = 3,
        Info = 4,
        Debug = 5,
        Trace = 6,
    }

    /// <summary>
    /// Ok is zero and every failure code is negative, so a result below zero marks an error.
    /// </summary>
    public enum TaurusResult {
        Ok = 0,
        Failed = -1,
        InvalidArg = -2,
        BufferTooSmall = -3,
        NotInitialized = -4,
        Exception = -5,
    }

}
