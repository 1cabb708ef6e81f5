using System.Windows.Threading;
using Byod.Services;
using Byod.Utils;
using UC.Byod;
using UC.Common.Logging;
using UC.Model.Byod;

namespace Byod.ViewModels;

/// <summary>
/// BYOD ViewModel - Window State Management
/// </summary>
internal partial class ByodViewModel
{
    #region Window State Properties

    /// <summary>
    /// Should show BYOD control - true if Stream, USB, or Wireless Dongle ingested, false otherwise
    /// </summary>
    public bool ShouldShowByodControl
    {
        get
        {
            // Any one of the three channels being active is enough to show the controls.
            bool shouldShow = StreamIngested || UsbIngested || WirelessDongleIngested;
            // Logs at Info level on every read, and bindings re-read this each time an ingest flag
            // changes.
            Logger.Info($"ShouldShowByodControl - Stream: {StreamIngested}, USB: {UsbIngested}, WirelessDongle: {WirelessDongleIngested}, Result: {shouldShow}");
            return shouldShow;
        }
    }

    /// <summary>
    /// Should show guide content - false if Stream or USB ingested, true otherwise
    /// </summary>
    public bool ShouldShowByodGuideContent
    {
        get
        {
            Logger.Info($"ShouldShowByodGuideContent - {StreamIngested} - {UsbIngested}");
            // The wireless dongle alone does not hide the guide, so the guide can show together
            // with the PC card.
            if (StreamIngested || UsbIngested)
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Should show BYOD PC card - true if Wireless Dongle is ingested AND Stream is NOT, false otherwise
    /// </summary>
    public bool ShouldShowByodPcCard
    {
        get
        {
            Logger.Info($"ShouldShowByodPcCard - StreamIngested: {StreamIngested}, WirelessDongle: {WirelessDongleIngested}");
            // Stream ingest takes priority over the dongle card.
            return WirelessDongleIngested && !StreamIngested;
        }
    }

    /// <summary>
    /// Should show IFP guide cards - true if IFP device and all ingests are false
    /// </summary>
    public bool ShouldShowIfpGuideCards
    {
        get 
        {
            // Shown only when nothing at all is ingested; which device type applies is decided by
            // the helper on each read.
            bool allInputsClosed = !UsbIngested && !WirelessDongleIngested && !StreamIngested;
            bool isIfpDevice = SystemHelper.IsIfpDevice;
            bool result = isIfpDevice && allInputsClosed;
            
            Logger.Info($"ShouldShowIfpGuideCards - IsIfp: {isIfpDevice}, USB: {UsbIngested}, WirelessDongle: {WirelessDongleIngested}, Stream: {StreamIngested}, Result: {result}");
            return result;
        }
    }

    /// <summary>
    /// Should show Bar guide cards - true if Bar device and all ingests are false
    /// </summary>
    public bool ShouldShowBarGuideCards
    {
        get 
        {
            bool allInputsClosed = !UsbIngested && !WirelessDongleIngested && !StreamIngested;
            bool isBarDevice = SystemHelper.IsBarDevice;
            bool result = isBarDevice && allInputsClosed;
            
            Logger.Info($"ShouldShowBarGuideCards - IsBar: {isBarDevice}, USB: {UsbIngested}, WirelessDongle: {WirelessDongleIngested}, Stream: {StreamIngested}, Result: {result}");
            return result;
        }
    }

    /// <summary>
    /// Should enable microphone control - true for Bar devices OR when supported microphone list contains current microphone, false otherwise
    /// </summary>
    public bool ShouldEnableMicrophoneControl
    {
        get 
        {
            // Bar device always enables microphone
            if (SystemHelper.IsBarDevice)
            {
                return true;
            }
            
            // For non-Bar: original logic
            if (ByodCurrentMicrophone == null)
                return false;
                
            if (ByodSupportedMicrophoneList == null || !ByodSupportedMicrophoneList.Any())
                return false;
                
            // EndpointId is compared without regard to case. An empty or null list disables the
            // control.
            return ByodSupportedMicrophoneList.Any(mic => 
                string.Equals(mic.EndpointId, ByodCurrentMicrophone.EndpointId, StringComparison.OrdinalIgnoreCase));
        }
    }

    /// <summary>
    /// Should enable camera mode control - true for Bar devices OR when supported camera list contains current camera AND current camera IsBuiltInCamera is true, false otherwise
    /// </summary>
    public bool ShouldEnableCameraModeControl
    {
        get 
        {
            // Bar device always enables camera mode control
            if (SystemHelper.IsBarDevice)
            {
                return true;
            }
            
            // For non-Bar: original logic
            if (ByodCurrentCamera == null)
                return false;
                
            // A camera that is not built in never enables mode control on non-Bar devices, even
            // when it is in the supported list.
            if (!ByodCurrentCamera.IsBuiltInCamera)
                return false;
                
            if (ByodSupportedCameraList == null || !ByodSupportedCameraList.Any())
                return false;
                
            // DeviceId is compared without regard to case.
            return ByodSupportedCameraList.Any(cam => 
                string.Equals(cam.DeviceId, ByodCurrentCamera.DeviceId, StringComparison.OrdinalIgnoreCase));
        }
    }

    #endregion
}
