/*
 * Mirrors the native logging settings embedded as TaurusEngineConfiguration.LogConf; Out is sent
 * as one byte and Level as a four-byte int.
 */
using System.Runtime.InteropServices;

namespace Taurus.NET {

    public struct TaurusLogConfiguration {

        [MarshalAs(UnmanagedType.I1)]
        public bool Out;

        public TaurusLogLevel Level;

        [MarshalAs(UnmanagedType.LPStr)]
        public string Path;

        [MarshalAs(UnmanagedType.LPStr)]
        public string Name;

        [MarshalAs(UnmanagedType.LPStr)]
        public string LogPrefix;

    }

}
