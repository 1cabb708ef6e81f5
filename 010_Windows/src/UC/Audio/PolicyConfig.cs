using System;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.Media.Audio;
using Windows.Win32.System.Com;

namespace UC.Audio
{
    /// <summary>
    /// Sets the default audio endpoint through the audio service's policy-config COM interface
    /// (IPolicyConfig of CPolicyConfigClient), which Windows uses for this and does not document.
    /// </summary>
    internal static unsafe class PolicyConfig
    {
        private static readonly Guid CLSID_PolicyConfigClient = new Guid("870AF99C-171D-4F9E-AF0D-E63DF40C2BC9");
        private static readonly Guid IID_IPolicyConfig = new Guid("F8679F50-850A-41CF-9C72-430F290290C8");

        /// <summary>
        /// Vtable slot of SetDefaultEndpoint: after IUnknown's three and the ten format, period,
        /// share-mode and property methods.
        /// </summary>
        private const int SetDefaultEndpointSlot = 13;

        /// <summary>Makes the endpoint the default one for the role; throws on a failure code.</summary>
        public static void SetDefaultEndpoint(string endpointId, URole role)
        {
            PInvoke.CoCreateInstance(CLSID_PolicyConfigClient, null, CLSCTX.CLSCTX_ALL, IID_IPolicyConfig, out void* policyConfig).ThrowOnFailure();
            try
            {
                var setDefaultEndpoint = (delegate* unmanaged[Stdcall]<void*, char*, ERole, HRESULT>)(*(void***)policyConfig)[SetDefaultEndpointSlot];
                fixed (char* id = endpointId)
                {
                    setDefaultEndpoint(policyConfig, id, (ERole)role).ThrowOnFailure();
                }
            }
            finally
            {
                ((IUnknown*)policyConfig)->Release();
            }
        }
    }
}
