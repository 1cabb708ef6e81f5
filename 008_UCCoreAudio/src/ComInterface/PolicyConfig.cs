using System;
using System.Runtime.InteropServices;
using Vanara.PInvoke;
using static Vanara.PInvoke.CoreAudio;

namespace UC.CoreAudio.ComInterface
{
    /// <summary>
    /// Sets the default audio endpoint through the audio service's policy-config COM interface
    /// (IPolicyConfig of CPolicyConfigClient), which Windows uses for this and does not document.
    /// </summary>
    public static class PolicyConfig
    {
        /// <summary>Makes the endpoint the default one for the role; throws on a failure code.</summary>
        public static void SetDefaultEndpoint(string endpointId, ERole role)
        {
            var policyConfig = (IPolicyConfig)new CPolicyConfigClient();
            try
            {
                Marshal.ThrowExceptionForHR((int)policyConfig.SetDefaultEndpoint(endpointId, role));
            }
            finally
            {
                Marshal.ReleaseComObject(policyConfig);
            }
        }

        [ComImport, Guid("870AF99C-171D-4F9E-AF0D-E63DF40C2BC9"), ClassInterface(ClassInterfaceType.None)]
        private class CPolicyConfigClient
        {
        }

        /// <summary>The slots before SetDefaultEndpoint are declared only to keep the vtable order.</summary>
        [ComImport, Guid("F8679F50-850A-41CF-9C72-430F290290C8"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IPolicyConfig
        {
            void GetMixFormat();

            void GetDeviceFormat();

            void ResetDeviceFormat();

            void SetDeviceFormat();

            void GetProcessingPeriod();

            void SetProcessingPeriod();

            void GetShareMode();

            void SetShareMode();

            void GetPropertyValue();

            void SetPropertyValue();

            [PreserveSig]
            HRESULT SetDefaultEndpoint([MarshalAs(UnmanagedType.LPWStr)] string wszDeviceId, ERole eRole);
        }
    }
}
