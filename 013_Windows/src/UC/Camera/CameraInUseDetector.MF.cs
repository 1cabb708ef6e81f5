using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.Media.MediaFoundation;

namespace UC.Camera
{
    internal partial class CameraInUseDetector
    {
        /// <summary>
        /// Probes every video capture device that Media Foundation lists and records whether it is
        /// in use, keyed by its symbolic link (the id CameraApi matches). Failures throw to the
        /// polling loop, which logs them.
        /// </summary>
        private unsafe void DetectInUseDevicesViaMF()
        {
            IMFAttributes* attributes = null;
            IMFActivate** devices = null;
            uint count = 0;

            PInvoke.MFStartup(PInvoke.MF_VERSION, PInvoke.MFSTARTUP_FULL).ThrowOnFailure();
            try
            {
                PInvoke.MFCreateAttributes(&attributes, 1).ThrowOnFailure();
                attributes->SetGUID(PInvoke.MF_DEVSOURCE_ATTRIBUTE_SOURCE_TYPE, PInvoke.MF_DEVSOURCE_ATTRIBUTE_SOURCE_TYPE_VIDCAP_GUID).ThrowOnFailure();
                PInvoke.MFEnumDeviceSources(attributes, &devices, &count).ThrowOnFailure();

                for (uint i = 0; i < count; i++)
                {
                    IMFActivate* device = devices[i];
                    try
                    {
                        if (device->GetAllocatedString(PInvoke.MF_DEVSOURCE_ATTRIBUTE_SOURCE_TYPE_VIDCAP_SYMBOLIC_LINK, out PWSTR link, out _).Failed)
                            continue;

                        string symbolicLink = link.ToString();
                        PInvoke.CoTaskMemFree((char*)link);
                        UpdateDeviceStatus(symbolicLink, IsDeviceInUse(device));
                    }
                    finally
                    {
                        device->Release();
                    }
                }
            }
            finally
            {
                if (devices != null)
                    PInvoke.CoTaskMemFree(devices);

                if (attributes != null)
                    attributes->Release();

                PInvoke.MFShutdown();
            }
        }
    }
}
