/*
 * Drives pan, tilt and zoom of one camera, identified by a device instance id that contains VID_
 * and PID_ tokens. The constructor starts a background task that resolves the camera's capture
 * interface path from that id and then calls InitCameraControl. Until that task assigns the path,
 * it reads as empty. PtzZoom and PtzMove map their modes to a CameraPtzControl value, and
 * PtzControl turns that value into a property, a direction and a new value, applied through the
 * IAMCameraControl pointer held in m_cameraControl.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Windows.Devices.Enumeration;
using Windows.Win32;
using Windows.Win32.Media.DirectShow;
using UC.Common;
using UC.Common.Logging;
using UC.Model.Sytazo;

namespace UC.Camera;

public partial class CameraController : IDisposable
{
    private enum CameraPtzControl
    {
        TiltUp,
        TiltDown,
        TiltReset,
        PanLeft,
        PanRight,
        PanReset,
        ZoomOut,
        ZoomIn,
        ZoomReset,
    }

    private string m_deviceId = string.Empty;
    private string m_cameraDevicePath = string.Empty;
    /// <summary>
    /// Holds an IAMCameraControl interface pointer as a raw handle. PtzControl casts it back, and
    /// throws while it is still zero.
    /// </summary>
    private nint m_cameraControl = IntPtr.Zero;

    public CameraController(string deviceId)
    {
        m_deviceId = deviceId;

        // Initialize camera control
        Logger.Info($"Initializing camera controller for device ID: {m_deviceId}");
        _ = Task.Run(async () =>
        {
            m_cameraDevicePath = await GetCameraDevicePathAsync();
            Logger.Info($"Camera device path: {m_cameraDevicePath}");

            InitCameraControl();
        });
    }

    /// <summary>
    /// Returns the empty string until the background task in the constructor has assigned the path.
    /// </summary>
    public string GetCameraDevicePath() => m_cameraDevicePath;

    public bool PtzZoom(ZoomMode mode, int step)
    {
        return mode switch
        {
            ZoomMode.Reset => PtzControl(CameraPtzControl.ZoomReset, step),
            ZoomMode.In => PtzControl(CameraPtzControl.ZoomIn, step),
            ZoomMode.Out => PtzControl(CameraPtzControl.ZoomOut, step),
            _ => throw new ArgumentOutOfRangeException(nameof(mode), mode, "Invalid zoom mode"),
        };
    }

    public bool PtzMove(MoveMode mode, int step)
    {
        switch (mode)
        {
            // Reset issues a tilt reset and then a pan reset, and returns false whatever those
            // calls reported. The other modes pass PtzControl's result through.
            case MoveMode.Reset:
                PtzControl(CameraPtzControl.TiltReset, step);
                PtzControl(CameraPtzControl.PanReset, step);
                return false;
            case MoveMode.Up:
                return PtzControl(CameraPtzControl.TiltUp, step);
            case MoveMode.Down:
                return PtzControl(CameraPtzControl.TiltDown, step);
            case MoveMode.Left:
                return PtzControl(CameraPtzControl.PanLeft, step);
            case MoveMode.Right:
                return PtzControl(CameraPtzControl.PanRight, step);
            default:
                throw new ArgumentOutOfRangeException(nameof(mode), mode, "Invalid move mode");
        }
    }

    /// <summary>
    /// Returns true when the computed value falls outside the range reported by GetRange, and in
    /// that case nothing is written. Returns false after a value is set. Pan left, tilt up and zoom
    /// in add step, their opposites subtract it, and the resets use the default value reported by
    /// the device.
    /// </summary>
    private unsafe bool PtzControl(CameraPtzControl control, int step)
    {
        if (m_cameraControl == IntPtr.Zero) throw new InvalidOperationException("Camera control not initialized");

        CameraControlProperty controlProperty;
        int direction = 0; ;

        // 根据控制命令设置参数
        switch (control)
        {
            case CameraPtzControl.TiltUp:
                controlProperty = CameraControlProperty.CameraControl_Tilt;
                direction = 1;
                break;
            case CameraPtzControl.TiltDown:
                controlProperty = CameraControlProperty.CameraControl_Tilt;
                direction = -1;
                break;
            case CameraPtzControl.TiltReset:
                controlProperty = CameraControlProperty.CameraControl_Tilt;
                direction = 0;
                break;
            case CameraPtzControl.PanLeft:
                controlProperty = CameraControlProperty.CameraControl_Pan;
                direction = 1;
                break;
            case CameraPtzControl.PanRight:
                controlProperty = CameraControlProperty.CameraControl_Pan;
                direction = -1;
                break;
            case CameraPtzControl.PanReset:
                controlProperty = CameraControlProperty.CameraControl_Pan;
                direction = 0;
                break;
            case CameraPtzControl.ZoomOut:
                controlProperty = CameraControlProperty.CameraControl_Zoom;
                direction = -1;
                break;
            case CameraPtzControl.ZoomIn:
                controlProperty = CameraControlProperty.CameraControl_Zoom;
                direction = 1;
                break;
            case CameraPtzControl.ZoomReset:
                controlProperty = CameraControlProperty.CameraControl_Zoom;
                direction = 0;
                break;
            default:
                throw new ArgumentException("Invalid camera PTZ control");
        }

        // 获取当前控制状态
        int currentValue;
        int min, max, flags;
        var dev = (IAMCameraControl*)m_cameraControl;
        dev->Get((int)controlProperty, out currentValue, out flags);
        // 获取控制范围
        int defaultValue;
        dev->GetRange((int)controlProperty, out min, out max, out _, out defaultValue, out flags);

        int newValue;
        // 计算新的PTZ值
        switch (direction)
        {
            case 1:
                newValue = currentValue + step;
                break;
            case -1:
                newValue = currentValue - step;
                break;
            case 0:                    // Reset
                newValue = defaultValue;
                break;
            default:
                newValue = currentValue;
                break;
        }

        // 确保新值在有效范围内
        if (newValue < min || newValue > max)
        {
            // For example, zoom at 10 with step 5 and a range of 0 to 12 gives 15. That is past
            // max, so the call returns true and leaves the camera unchanged. A value landing
            // exactly on min or max is still applied.
            return true;
        }

        // 设置新的PTZ值
        dev->Set((int)controlProperty, newValue, (int)CameraControlFlags.CameraControl_Flags_Manual);
        return false;
    }

    private async Task<string> GetCameraDevicePathAsync()
    {
        Logger.Info($"Getting camera device path...");
        // Takes the first VID_xxxx&PID_xxxx pair in the id, matched case-insensitively. Parsing
        // and then reformatting with X4 normalizes the hex to four upper-case digits, so vid_1a2b
        // becomes 1A2B in the query.
        var vidPidRegex = new Regex(@"VID_([0-9A-F]{4})&PID_([0-9A-F]{4})", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        var match = vidPidRegex.Match(m_deviceId);
        if (!match.Success)
        {
            throw new ArgumentException("Invalid device ID", nameof(m_deviceId));
        }
        var vid = Convert.ToUInt16(match.Groups[1].Value, 16);
        var pid = Convert.ToUInt16(match.Groups[2].Value, 16);
        
        // Get a matching device information collection based on PID and VID, using the symbolic link.
        string selectorString = $"System.Devices.Present:=System.StructuredQueryType.Boolean#True AND System.Devices.ClassGuid:=\"{PInvoke.GUID_DEVCLASS_CAMERA:B}\" AND System.Devices.DeviceInstanceId:~<\"USB\\VID_{vid:X4}&PID_{pid:X4}\"";
        // Finds present devices of the camera setup class whose instance id starts with
        // USB\VID_xxxx&PID_yyyy, using the AQS ~< operator. If several cameras match, only the
        // first one returned is used.
        var matchedDevices = await DeviceInformation.FindAllAsync(selectorString, null, DeviceInformationKind.Device);
        var firstDevice = matchedDevices.FirstOrDefault();
       if (firstDevice == null)
        {
            throw new Exception($"The device associated with `{m_deviceId}` does not have camera device");
        }
 
        // Lists the enabled capture-category interfaces belonging to that device instance. For a
        // Device-kind result, Id is the instance id.
        selectorString = $"System.Devices.InterfaceEnabled:=System.StructuredQueryType.Boolean#True AND System.Devices.InterfaceClassGuid:=\"{DeviceGuids.KSCATEGORY_CAPTURE:B}\" AND System.Devices.DeviceInstanceId:=\"{firstDevice.Id}\"";
        var interfaceDevices = await DeviceInformation.FindAllAsync(selectorString, null, DeviceInformationKind.DeviceInterface);
        //  获取摄像头的设备接口
        foreach (var device in interfaceDevices)
        {
            // The interface id must also contain the capture category GUID in braces. The first
            // such interface is the path, and finding none throws, as in the missing-device case.
            if (device.Id.Contains(DeviceGuids.KSCATEGORY_CAPTURE.ToString("B"), StringComparison.OrdinalIgnoreCase))
            {
                return device.Id;
            }
        }

        throw new Exception($"The device associated with `{m_deviceId}` does not have camera device");
    }
}
