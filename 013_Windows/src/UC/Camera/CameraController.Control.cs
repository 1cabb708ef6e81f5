using System;
using System.Threading;
using Windows.Win32;
using Windows.Win32.Media.DirectShow;
using Windows.Win32.Media.MediaFoundation;
using UC.Common.Logging;

namespace UC.Camera;

public partial class CameraController
{
    /// <summary>
    /// The capture device bound for <see cref="m_cameraDevicePath"/>; it must live as long as its
    /// camera-control interface.
    /// </summary>
    private nint m_mediaSource = IntPtr.Zero;
    private bool m_mfStarted;

    /// <summary>
    /// Binds the capture device at <see cref="m_cameraDevicePath"/> (a Media Foundation device
    /// source made from its interface path) and keeps its IAMCameraControl in
    /// <see cref="m_cameraControl"/>. A failure is only logged; PTZ calls then keep throwing.
    /// </summary>
    private unsafe void InitCameraControl()
    {
        IMFAttributes* attributes = null;
        IMFMediaSource* mediaSource = null;
        try
        {
            PInvoke.MFStartup(PInvoke.MF_VERSION, PInvoke.MFSTARTUP_FULL).ThrowOnFailure();
            m_mfStarted = true;

            PInvoke.MFCreateAttributes(&attributes, 2).ThrowOnFailure();
            attributes->SetGUID(PInvoke.MF_DEVSOURCE_ATTRIBUTE_SOURCE_TYPE, PInvoke.MF_DEVSOURCE_ATTRIBUTE_SOURCE_TYPE_VIDCAP_GUID).ThrowOnFailure();
            attributes->SetString(PInvoke.MF_DEVSOURCE_ATTRIBUTE_SOURCE_TYPE_VIDCAP_SYMBOLIC_LINK, m_cameraDevicePath).ThrowOnFailure();
            PInvoke.MFCreateDeviceSource(attributes, &mediaSource).ThrowOnFailure();

            mediaSource->QueryInterface(out IAMCameraControl* cameraControl).ThrowOnFailure();
            m_mediaSource = (nint)mediaSource;
            mediaSource = null;
            m_cameraControl = (nint)cameraControl;
            Logger.Info($"Camera control initialized for {m_cameraDevicePath}");
        }
        catch (Exception ex)
        {
            Logger.Error($"InitCameraControl failed for `{m_cameraDevicePath}`: {ex}");
        }
        finally
        {
            if (mediaSource != null)
            {
                mediaSource->Shutdown();
                mediaSource->Release();
            }

            if (attributes != null)
                attributes->Release();
        }
    }

    public unsafe void Dispose()
    {
        var cameraControl = (IAMCameraControl*)Interlocked.Exchange(ref m_cameraControl, IntPtr.Zero);
        if (cameraControl != null)
            cameraControl->Release();

        var mediaSource = (IMFMediaSource*)Interlocked.Exchange(ref m_mediaSource, IntPtr.Zero);
        if (mediaSource != null)
        {
            mediaSource->Shutdown();
            mediaSource->Release();
        }

        if (m_mfStarted)
        {
            m_mfStarted = false;
            PInvoke.MFShutdown();
        }
    }
}
