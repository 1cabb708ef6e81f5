/*
 * Declares the native entry points of the Taurus SDK library and makes sure that library is found
 * before any of them runs. The static constructor builds a path under an x64 or x86 folder next to
 * this assembly, chosen by process bitness, and loads the library from there with LoadLibrary.
 * Later DllImport calls that name the same file then bind to the module already in the process.
 * Engine calls pass configuration and callback structs, controller calls take the handle from
 * Taurus_Controller_Create, and native strings and arrays come back as raw pointers, the same type
 * the Free imports accept.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Reflection;

namespace Taurus.NET {

    public static class PInvoke {

        #region Constants

        /// <summary>
        /// Bare file name shared by every SDK import and by the path builder, so the preloaded
        /// module and the DllImport lookups name the same file.
        /// </summary>
        private const string TaurusSdkDll = "TaurusSdk.dll";

        #endregion

        #region Library Import

        /// <summary>
        /// With CharSet.Unicode and the short entry name, the runtime binds the wide-character
        /// LoadLibraryW export; SetLastError lets a zero return be followed by
        /// Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("Kernel32.dll"
            , EntryPoint = "LoadLibrary"
            , CharSet = CharSet.Unicode
            , BestFitMapping = false
            , ThrowOnUnmappableChar = true
            , SetLastError = true
        )]
        private static extern nint LoadLibrary([MarshalAs(UnmanagedType.LPWStr), In] string lpFileName);

        #endregion

        #region Taurus SDK Import

        /// <summary>
        /// A marshaled native copy of the struct is passed; its nested LPStr fields become ANSI
        /// buffers that are freed when the call returns, so those pointers are valid only during
        /// the call.
        /// </summary>
        [DllImport(TaurusSdkDll
            , EntryPoint = nameof(Taurus_Initialize)
            , CallingConvention = CallingConvention.StdCall
            , SetLastError = true
        )]
        public static extern TaurusResult Taurus_Initialize(ref TaurusEngineConfiguration pConfig);

        [DllImport(TaurusSdkDll
            , EntryPoint = nameof(Taurus_Release)
            , CallingConvention = CallingConvention.StdCall
            , SetLastError = true
        )]
        public static extern TaurusResult Taurus_Release();

        /// <summary>
        /// Delegate fields are marshaled as function pointers, but the marshaler does not keep the
        /// delegates alive, so the caller must hold references to them for as long as native code
        /// may call back, or the garbage collector can reclaim them.
        /// </summary>
        [DllImport(TaurusSdkDll
            , EntryPoint = nameof(Taurus_SetEngineCallbacks)
            , CallingConvention = CallingConvention.StdCall
            , SetLastError = true
        )]
        public static extern TaurusResult Taurus_SetEngineCallbacks(ref TaurusEngineCallbacks pCallbacks);

        [DllImport(TaurusSdkDll
            , EntryPoint = nameof(Taurus_SetControllerCallbacks)
            , CallingConvention = CallingConvention.StdCall
            , SetLastError = true
        )]
        public static extern TaurusResult Taurus_SetControllerCallbacks(ref TaurusControllerCallbacks pCallbacks);

        /// <summary>
        /// Declared as a raw pointer instead of string so the marshaler neither converts nor frees
        /// the native memory; the caller decodes it.
        /// </summary>
        [DllImport(TaurusSdkDll
            , EntryPoint = nameof(Taurus_GetVersion)
            , CallingConvention = CallingConvention.StdCall
            , SetLastError = true
        )]
        public static extern nint Taurus_GetVersion();

        [DllImport(TaurusSdkDll
            , EntryPoint = nameof(Taurus_FreeString)
            , CallingConvention = CallingConvention.StdCall
            , SetLastError = true
        )]
        public static extern void Taurus_FreeString(nint szBuffer);

        /// <summary>
        /// Both values are outputs; the pointer stays raw so no managed copy is made and it can be
        /// handed back unchanged to Taurus_FreeDevices.
        /// </summary>
        [DllImport(TaurusSdkDll
            , EntryPoint = nameof(Taurus_GetDevices)
            , CallingConvention = CallingConvention.StdCall
            , SetLastError = true
        )]
        public static extern TaurusResult Taurus_GetDevices(out nint ppDevices, out int pCount);

        [DllImport(TaurusSdkDll
            , EntryPoint = nameof(Taurus_FreeDevices)
            , CallingConvention = CallingConvention.StdCall
            , SetLastError = true
        )]
        public static extern void Taurus_FreeDevices(nint pDevices);

        [DllImport(TaurusSdkDll
            , EntryPoint = nameof(Taurus_GetDeviceFrom)
            , CallingConvention = CallingConvention.StdCall
            , SetLastError = true
        )]
        public static extern TaurusResult Taurus_GetDeviceFrom(ref TaurusDevice pDevice, out nint ppOutInterfaceName);

        [DllImport(TaurusSdkDll
            , EntryPoint = nameof(Taurus_GetCurrentTimeInUs)
            , CallingConvention = CallingConvention.StdCall
            , SetLastError = true
        )]
        public static extern ulong Taurus_GetCurrentTimeInUs();

        [DllImport(TaurusSdkDll
            , EntryPoint = nameof(Taurus_SetLogLevel)
            , CallingConvention = CallingConvention.StdCall
            , SetLastError = true
        )]
        public static extern TaurusResult Taurus_SetLogLevel(int iLevel);

        /// <summary>
        /// Tag and server are marshaled as ANSI strings; the port is an unsigned 16-bit value, so
        /// only 0 to 65535 fit.
        /// </summary>
        [DllImport(TaurusSdkDll
            , EntryPoint = nameof(Taurus_SetLogUdpSink)
            , CallingConvention = CallingConvention.StdCall
            , SetLastError = true
        )]
        public static extern TaurusResult Taurus_SetLogUdpSink([MarshalAs(UnmanagedType.LPStr)] string szSyslogTag
            , [MarshalAs(UnmanagedType.LPStr)] string szServer
            , UInt16 iPort
        );

        /// <summary>
        /// The handle written here is the hController argument taken by the other
        /// Taurus_Controller_ imports, including Taurus_Controller_Destroy.
        /// </summary>
        [DllImport(TaurusSdkDll
            , EntryPoint = nameof(Taurus_Controller_Create)
            , CallingConvention = CallingConvention.StdCall
            , SetLastError = true
        )]
        public static extern TaurusResult Taurus_Controller_Create(out nint ppController);

        [DllImport(TaurusSdkDll
            , EntryPoint = nameof(Taurus_Controller_Destroy)
            , CallingConvention = CallingConvention.StdCall
            , SetLastError = true
        )]
        public static extern TaurusResult Taurus_Controller_Destroy(nint hController);

        /// <summary>
        /// The four request strings go in as ANSI; the name comes back as a raw pointer for the
        /// caller to decode.
        /// </summary>
        [DllImport(TaurusSdkDll
            , EntryPoint = nameof(Taurus_Controller_GetDeviceFile)
            , CallingConvention = CallingConvention.StdCall
            , SetLastError = true
        )]
        public static extern TaurusResult Taurus_Controller_GetDeviceFile(nint hController
            , [MarshalAs(UnmanagedType.LPStr)] string szAddress
            , [MarshalAs(UnmanagedType.LPStr)] string szKey
            , [MarshalAs(UnmanagedType.LPStr)] string szValue
            , [MarshalAs(UnmanagedType.LPStr)] string szPath
            , out nint pszName
        );

        [DllImport(TaurusSdkDll
            , EntryPoint = nameof(Taurus_Controller_SendDeviceFile)
            , CallingConvention = CallingConvention.StdCall
            , SetLastError = true
        )]
        public static extern TaurusResult Taurus_Controller_SendDeviceFile(nint hController
            , [MarshalAs(UnmanagedType.LPStr)] string szAddress
            , [MarshalAs(UnmanagedType.LPStr)] string szKey
            , [MarshalAs(UnmanagedType.LPStr)] string szValue
            , [MarshalAs(UnmanagedType.LPStr)] string szFilePath
            , Int32 iType
        );

        [DllImport(TaurusSdkDll
            , EntryPoint = nameof(Taurus_Controller_SendCustomerString)
            , CallingConvention = CallingConvention.StdCall
            , SetLastError = true
        )]
        public static extern TaurusResult Taurus_Controller_SendCustomerString(nint hController
            , [MarshalAs(UnmanagedType.LPStr)] string szAddress
            , [MarshalAs(UnmanagedType.LPStr)] string szRequest
            , out nint pszResponse
        );

        /// <summary>
        /// UnmanagedType.I1 sends bStart as one byte instead of the default four-byte Win32 BOOL.
        /// </summary>
        [DllImport(TaurusSdkDll
            , EntryPoint = nameof(Taurus_Controller_SetDeviceUpgrade)
            , CallingConvention = CallingConvention.StdCall
            , SetLastError = true
        )]
        public static extern TaurusResult Taurus_Controller_SetDeviceUpgrade(nint hController
            , [MarshalAs(UnmanagedType.LPStr)] string szAddress
            , [MarshalAs(UnmanagedType.I1)] bool bStart
        );

        #endregion

        #region Constructor

        /// <summary>
        /// NoInlining keeps this method in its own stack frame, so GetCallingAssembly reports the
        /// assembly of the static constructor that calls it, this library, rather than whatever
        /// code first touched PInvoke.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetTaurusSdkDllPath() {
            var strCurrentDirectory = string.Empty;
            // Location can be empty, for example for an assembly loaded from bytes or bundled into
            // a single-file app, so the directory falls back to AppContext.BaseDirectory.
            var strAssemblyDirectory = Assembly.GetCallingAssembly()?.Location;
            if (!string.IsNullOrWhiteSpace(strAssemblyDirectory))
                strCurrentDirectory = Path.GetDirectoryName(strAssemblyDirectory);
            if (string.IsNullOrEmpty(strCurrentDirectory))
                strCurrentDirectory = AppContext.BaseDirectory;

            // Example: with the assembly in dir and a 64-bit process, the first candidate is
            // dir\x64\TaurusSdk.dll; if that file is absent, dir\Taurus\x64\TaurusSdk.dll is
            // returned without checking that it exists.
            var strAssemblyDllPath = Path.Combine(strCurrentDirectory
                    , Environment.Is64BitProcess ? "x64" : "x86"
                    , TaurusSdkDll
            );

            if (File.Exists(strAssemblyDllPath))
                return strAssemblyDllPath;

            return Path.Combine(strCurrentDirectory
                    , "Taurus"
                    , Environment.Is64BitProcess ? "x64" : "x86"
                    , TaurusSdkDll
            );
        }

        /// <summary>
        /// The static constructor runs before the first call to any member, extern ones included,
        /// so the library is already loaded when DllImport resolves TaurusSdk.dll; if this load
        /// does not succeed, resolution uses the normal search for the bare file name.
        /// </summary>
        static PInvoke() {
            LoadLibrary(GetTaurusSdkDllPath());
        }
        #endregion

    }

}
