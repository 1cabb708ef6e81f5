using System.Diagnostics;
using System.Windows.Threading;
using System.Windows.Input;
using Byod.Services;
using Byod.Utils;
using Byod.Models;
using UC.Byod;
using UC.Camera;
using UC.Common.Logging;
using UC.Model.Sytazo;
using System.IO;
using System.Text.Json.Nodes;
using System.Text.Json;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Byod.ViewModels;

/// <summary>
/// BYOD ViewModel - Camera Management
/// </summary>
internal partial class ByodViewModel
{
    #region Camera Modes Property

    /// <summary>
    /// Filled by InitCameraAsync; it always contains Manual once initialisation has run.
    /// </summary>
    private List<CameraModeInfo> m_cameraModes = new();

    /// <summary>
    /// Camera modes configuration (similar to CameraViewModel)
    /// </summary>
    public static IReadOnlyList<CameraModeInfo> SupportedCameraModes => CameraModeInfo.GetAvailableModes();

    /// <summary>
    /// Enabled camera modes based on device capabilities
    /// </summary>
    public List<CameraModeInfo> CameraModes
    {
        get => m_cameraModes;
        private set
        {
            if (m_cameraModes != value)
            {
                m_cameraModes = value;
                OnPropertyChanged(nameof(CameraModes));
                Logger.Debug($"CameraModes changed");
            }
        }
    }

    #endregion

    #region Camera Device Property

    private string m_cameraPath = string.Empty;
    private string m_deviceId = string.Empty;
    private bool m_cameraVideoStatus;
    private SytazoCameraMode m_cameraMode;
    private SytazoCameraCapabilities m_cameraCapabilities;
    /// <summary>
    /// Starts as true and stays so until an availability update arrives.
    /// </summary>
    private bool m_cameraAvailable = true;
    /// <summary>
    /// -1 means no preset. Other values are 1-based display numbers, set by InvokePresetAsync as
    /// the wire number plus 1.
    /// </summary>
    private int m_activePreset = -1;
    private List<PresetInfo> m_presetList = new List<PresetInfo>();

    /// <summary>
    /// Camera device ID
    /// </summary>
    public string DeviceId
    {
        get => m_deviceId;
        private set
        {
            if (m_deviceId != value)
            {
                m_deviceId = value;
                OnPropertyChanged(nameof(DeviceId));
                Logger.Debug($"Device ID changed - DeviceId: {value}");
            }
        }
    }


    /// <summary>
    /// Camera output status (enabled/disabled)
    /// </summary>
    public bool CameraVideoStatus
    {
        get => m_cameraVideoStatus;
        private set
        {
            if (m_cameraVideoStatus != value)
            {
                m_cameraVideoStatus = value;
                OnPropertyChanged(nameof(CameraVideoStatus));
                Logger.Info($"Camera video status changed - CameraVideoStatus: {value}");
            }
        }
    }

    /// <summary>
    /// Camera mode
    /// </summary>
    public SytazoCameraMode CameraMode
    {
        get => m_cameraMode;
        set
        {
            if (m_cameraMode != value)
            {
                m_cameraMode = value;
                OnPropertyChanged(nameof(CameraMode));
                Logger.Info($"Camera mode changed - CameraMode: {value}");
            }
        }
    }

    /// <summary>
    /// Camera device path
    /// </summary>
    public string CameraPath
    {
        get => m_cameraPath;
        private set
        {
            if (m_cameraPath != value)
            {
                m_cameraPath = value;
                OnPropertyChanged(nameof(CameraPath));
                Logger.Debug($"Camera path changed - Path: {value}");
            }
        }
    }

    /// <summary>
    /// Camera capabilities
    /// </summary>
    public SytazoCameraCapabilities CameraCapabilities
    {
        get => m_cameraCapabilities;
        private set
        {
            if (m_cameraCapabilities != value)
            {
                m_cameraCapabilities = value;
                OnPropertyChanged(nameof(CameraCapabilities));
                Logger.Info($"Camera capabilities changed - Capabilities: {value}");
            }
        }
    }

    /// <summary>
    /// Camera available status
    /// </summary>
    public bool CameraAvailable
    {
        get => m_cameraAvailable;
        private set
        {
            if (m_cameraAvailable != value)
            {
                m_cameraAvailable = value;
                OnPropertyChanged(nameof(CameraAvailable));
                Logger.Info($"Camera available status changed - CameraAvailable: {value}");
            }
        }
    }

    /// <summary>
    /// Active camera preset number (-1 means no active preset)
    /// </summary>
    public int ActivePreset
    {
        get => m_activePreset;
        private set
        {
            if (m_activePreset != value)
            {
                m_activePreset = value;
                OnPropertyChanged(nameof(ActivePreset));
                Logger.Info($"Active preset changed - ActivePreset: {value}");
            }
        }
    }

    /// <summary>
    /// Available camera presets
    /// </summary>
    public List<PresetInfo> PresetList
    {
        get => m_presetList;
        private set
        {
            if (m_presetList != value)
            {
                m_presetList = value;
                OnPropertyChanged(nameof(PresetList));
                Logger.Debug($"Preset list changed - Count: {value?.Count ?? 0}");
            }
        }
    }

    /// <summary>
    /// PTZ command implementation
    /// </summary>
    public ICommand PtzCommand { get; private set; } = null!;

    /// <summary>
    /// Reset command implementation
    /// </summary>
    public ICommand ResetCommand { get; private set; } = null!;

    /// <summary>
    /// Create the PTZ and reset commands
    /// </summary>
    private void InitializeCameraCommands()
    {
        // A null canExecute means both commands are always enabled.
        PtzCommand = new RelayCommand(ExecutePtzCommand, null);
        ResetCommand = new RelayCommand(ExecuteResetCommand, null);
    }

    #endregion

    #region BYOD Camera Device Management

    // Camera device fields
    private UC.Camera.CameraDeviceInfo? m_byodCurrentCamera;
    private IEnumerable<UC.Camera.CameraDeviceInfo>? m_byodSupportedCameraList;

    /// <summary>
    /// BYOD current camera
    /// </summary>
    public UC.Camera.CameraDeviceInfo? ByodCurrentCamera
    {
        get => m_byodCurrentCamera;
        private set
        {
            if (m_byodCurrentCamera != value)
            {
                m_byodCurrentCamera = value;
                OnPropertyChanged(nameof(ByodCurrentCamera));
                OnPropertyChanged(nameof(ShouldEnableCameraModeControl));
                // Logs IsBuiltInCamera rather than the name; the setter fires again whenever a new
                // instance arrives, since the comparison is by reference.
                Logger.Info($"BYOD current camera changed - Camera: {value?.IsBuiltInCamera ?? false}");
            }
        }
    }

    /// <summary>
    /// BYOD supported camera list
    /// </summary>
    public IEnumerable<UC.Camera.CameraDeviceInfo>? ByodSupportedCameraList
    {
        get => m_byodSupportedCameraList;
        private set
        {
            if (m_byodSupportedCameraList != value)
            {
                m_byodSupportedCameraList = value;
                OnPropertyChanged(nameof(ByodSupportedCameraList));
                OnPropertyChanged(nameof(ShouldEnableCameraModeControl));
                Logger.Info($"BYOD supported camera list changed - Count: {value?.Count() ?? 0}");
            }
        }
    }

    /// <summary>
    /// Subscribes to camera device change events during construction
    /// </summary>
    private void SubscribeCameraDeviceEvents()
    {
        Logger.Info("Subscribing to camera device change events");
        // Attached only on IFP devices, because the constructor calls this inside the IFP check.
        ByodService.Instance.CameraDeviceChanged += OnByodCameraDeviceChanged;
    }

    /// <summary>
    /// Set camera mode asynchronously
    /// </summary>
    /// <param name="mode">Camera mode to set</param>
    /// <returns>True if successful, false otherwise</returns>
    public async Task<bool> SetCameraModeAsync(SytazoCameraMode mode)
    {
        Logger.Info($"Setting camera mode - Mode: {mode}");
        
        try
        {
            // Does not update CameraMode; callers have to set that property themselves once this
            // returns true.
            await UC.Byod.ByodApi.SetCameraModeAsync(mode);
            
            Logger.Info($"Successfully set camera mode - Mode: {mode}");
            return true;
        }
        catch (InvalidOperationException ex)
        {
            Logger.Error($"Invalid operation setting camera mode - Mode: {mode}, Error: {ex.Message}");
            return false;
        }
        catch (Exception ex)
        {
            Logger.Error($"Unexpected error setting camera mode - Mode: {mode}, Error: {ex.Message}");
            return false;
        }
    }

    /// <summary>
    /// Get camera path asynchronously
    /// </summary>
    /// <returns>Camera path if available, null if camera not available or error occurred</returns>
    public async Task<string?> GetCameraPathAsync()
    {
        // On failure returns null and leaves CameraPath as it was.
        Logger.Debug("Getting camera path");
        
        try
        {
            var path = await UC.Byod.ByodApi.GetCameraPathAsync();
            
            CameraPath = path;
            
            Logger.Debug($"Camera path retrieved - Path: {path}");
            return path;
        }
        catch (FileNotFoundException ex)
        {
            Logger.Error($"Camera device not found - Error: {ex.Message}");
            return null;
        }
        catch (Exception ex)
        {
            Logger.Error($"Unexpected error getting camera path - Error: {ex.Message}");
            return null;
        }
    }

    /// <summary>
    /// Get camera mode asynchronously
    /// </summary>
    /// <returns>Camera mode if available, null if camera not available or error occurred</returns>
    public async Task<SytazoCameraMode?> GetCameraModeAsync()
    {
        Logger.Debug("Getting current camera mode");
        
        try
        {
            var mode = await UC.Byod.ByodApi.GetCameraModeAsync();
            Logger.Info($"Camera mode retrieved successfully - Mode: {mode}");
            
            return mode;
        }
        catch (Exception ex)
        {
            Logger.Error($"Unexpected error getting camera mode - Error: {ex.Message}");
            // Unlike the other getters, failure here returns Manual rather than null, so callers
            // cannot tell an error apart from a real Manual mode.
            return SytazoCameraMode.Manual;
        }
    }

    /// <summary>
    /// Set camera status (enabled/disabled) asynchronously
    /// </summary>
    /// <param name="isEnabled">True to enable camera output, false to disable</param>
    /// <returns>True if successful, false otherwise</returns>
    public async Task<bool> SetCameraStatusAsync(bool isEnabled)
    {
        Logger.Info($"Setting camera status - Enabled: {isEnabled}");
        
        try
        {
            // isEnabled = true means camera output black status should be false (show camera)
            // isEnabled = false means camera output black status should be true (show black screen)
            var blackStatus = !isEnabled;
            // The backend flag is the inverse of "enabled"; CameraVideoStatus is only set after
            // the call succeeds.
            await UC.Byod.ByodApi.SetCameraOutputBlackStatusAsync(blackStatus);
            
            CameraVideoStatus = isEnabled;
            
            Logger.Info($"Successfully set camera status - Enabled: {isEnabled}, BlackStatus: {blackStatus}");
            return true;
        }
        catch (InvalidOperationException ex)
        {
            Logger.Error($"Invalid operation setting camera status - Enabled: {isEnabled}, Error: {ex.Message}");
            return false;
        }
        catch (Exception ex)
        {
            Logger.Error($"Unexpected error setting camera status - Enabled: {isEnabled}, Error: {ex.Message}");
            return false;
        }
    }

    /// <summary>
    /// Get camera output status (enabled/disabled) asynchronously
    /// </summary>
    /// <returns>True if camera output is enabled, false if disabled, null if error occurred</returns>
    public async Task<bool?> GetCameraStatusAsync()
    {
        Logger.Debug("Getting camera status");
        
        try
        {
            var blackStatus = await UC.Byod.ByodApi.GetCameraOutputBlackStatusAsync();
            // blackStatus = true means camera is showing black screen (status = false)
            // blackStatus = false means camera is showing live video (status = true)
            var isEnabled = !blackStatus;
            
            CameraVideoStatus = isEnabled;
            
            Logger.Info($"Camera status retrieved - Enabled: {isEnabled}, BlackStatus: {blackStatus}");
            return isEnabled;
        }
        catch (InvalidOperationException ex)
        {
            Logger.Error($"Invalid operation getting camera status - Error: {ex.Message}");
            return null;
        }
        catch (Exception ex)
        {
            Logger.Error($"Unexpected error getting camera status - Error: {ex.Message}");
            return null;
        }
    }

    /// <summary>
    /// Refresh BYOD current camera
    /// </summary>
    public async Task RefreshByodCurrentCameraAsync()
    {
        Logger.Info("Refreshing BYOD current camera");
        
        try
        {
            // If the list call throws after this point, the catch also nulls the current camera
            // that was just set.
            var currentCamera = await ByodService.Instance.GetByodCurrentCameraAsync();
            ByodCurrentCamera = currentCamera;

            var supportedList = await ByodService.Instance.GetByodSupportedCameraListAsync();
            ByodSupportedCameraList = supportedList;

            if (currentCamera != null)
            {
                Logger.Info($"BYOD current camera refreshed - Camera: {currentCamera.Name}");
            }
            else
            {
                Logger.Warn("Failed to get BYOD current camera, result is null");
            }
            
            Logger.Info($"BYOD camera refresh completed - Current: {currentCamera?.Name ?? "null"}, Supported count: {supportedList?.Count() ?? 0}");
        }
        catch (Exception ex)
        {
            Logger.Error($"Error refreshing BYOD current camera: {ex.Message}");
            ByodCurrentCamera = null;
            ByodSupportedCameraList = null;
        }
    }

    #endregion

    #region Camera Initialization

    /// <summary>
    /// Initialize camera by populating camera modes and current mode
    /// </summary>
    /// <returns>Task representing the asynchronous operation</returns>
    public async Task InitCameraAsync()
    {
        // Defaults that stay in place when the capability query throws, so the method still ends
        // with Manual only.
        var modeList = new List<CameraModeInfo>();
        SytazoCameraMode? currentMode = SytazoCameraMode.Manual;
        
        try
        {
            Logger.Info("InitCameraAsync");
            var capabilities = await ByodApi.GetCameraCapabilitiesAsync();
            Logger.Info($"Camera capabilities retrieved: {capabilities}");

            // Populate available camera modes based on device capabilities and available modes
            var availableModes = CameraModeInfo.GetAvailableModes();
            
            // Modes are added in the order GetAvailableModes returns them; Manual bypasses the
            // capability flag check.
            foreach (var mode in availableModes)
            {
                // Add mode if it's Manual mode (always available) or if device capabilities support it
                if (mode.IsManual || capabilities.HasFlag(mode.RequiredCapability))
                {
                    modeList.Add(mode);
                }
            }

            // Get current camera mode and set initial value
            try
            {
                // GetCameraModeAsync catches its own errors and returns Manual, so in practice the
                // null and catch branches here rarely run.
                currentMode = await GetCameraModeAsync();
                if (currentMode != null)
                {
                    Logger.Info($"Successfully synchronized current camera mode: {currentMode}");
                    // CameraMode property will be set at the end of method
                }
                else
                {
                    currentMode = SytazoCameraMode.Manual; // Default to Manual mode
                    Logger.Warn("Failed to get current camera mode, using default mode");
                    // CameraMode property will be set with default value at the end of method
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Exception getting current camera mode during initialization: {ex.Message}");
                currentMode = SytazoCameraMode.Manual; // Use default mode on exception
            }
        }
        catch (Exception ex)
        {
            // Swallowed so the fallback below still publishes a usable mode list.
            Logger.Error($"Failed to initialize camera: {ex.Message}");
        }

        // Additional check: if modeList is empty, add Manual mode as fallback
        if (modeList.Count == 0 || !modeList.Any(m => m.ModeValue == SytazoCameraMode.Manual))
        {
            // Manual is put at index 0 only when it was missing, so a list that already contains
            // Manual keeps its order.
            var manualMode = CameraModeInfo.GetAvailableModes()
                .FirstOrDefault(m => m.ModeValue == SytazoCameraMode.Manual);

            if (manualMode != null)
            {
                modeList.Insert(0, manualMode);
                Logger.Info("Added Manual mode to empty or incomplete camera mode list");
            }
        }

        // Important: Set properties AFTER CameraMode is properly synchronized
        // This ensures UI subscribers get correct initial values
        CameraModes = modeList;
        // CameraModes is assigned before CameraMode, so a selector bound to both already has the
        // list when the selected value arrives.
        CameraMode = currentMode ?? SytazoCameraMode.Manual; // Ensure CameraMode is always set
        
        Logger.Info($"Camera mode initialized - CameraModes count: {modeList.Count}, CameraMode: {CameraMode}");
    }
    
    /// <summary>
    /// Initialize device selected when camera infra service is available
    /// </summary>
    public async Task InitDeviceSelectedAsync()
    {
        // On a device change this runs before InitCameraAsync, so the camera identity is refreshed
        // before its modes.
        await RefreshByodCurrentCameraAsync();
    }

    #endregion

    #region Remote Control

    /// <summary>
    /// PTZ Zoom control implementation
    /// </summary>
    /// <param name="mode">Zoom mode</param>
    /// <param name="step">Zoom step</param>
    /// <returns>True if successful, false otherwise</returns>
    public async Task<bool> PtzZoomAsync(ZoomMode mode, int step)
    {
        Logger.Info($"PTZ zoom operation - Mode: {mode}, Step: {step}");
        
        try
        {
            // Passes through the backend's result, which the code names isBoundary. A caller that
            // treats the return as success gets false both on error and whenever the result is
            // false.
            var isBoundary = await UC.Byod.ByodApi.PtzZoomAsync(mode, step);
            
            Logger.Info($"PTZ zoom completed - Mode: {mode}, Step: {step}, IsBoundary: {isBoundary}");
            return isBoundary;
        }
        catch (Exception ex)
        {
            Logger.Error($"Unexpected error for PTZ zoom - Mode: {mode}, Step: {step}, Error: {ex.Message}");
            return false;
        }
    }

    /// <summary>
    /// PTZ Move control implementation
    /// </summary>
    /// <param name="mode">Move mode</param>
    /// <param name="step">Move step</param>
    /// <returns>True if successful, false otherwise</returns>
    public async Task<bool> PtzMoveAsync(MoveMode mode, int step)
    {
        Logger.Info($"PTZ move operation - Mode: {mode}, Step: {step}");
        
        try
        {
            var isBoundary = await UC.Byod.ByodApi.PtzMoveAsync(mode, step);
            
            Logger.Info($"PTZ move completed - Mode: {mode}, Step: {step}, IsBoundary: {isBoundary}");
            return isBoundary;
        }
        catch (Exception ex)
        {
            Logger.Error($"Unexpected error for PTZ move - Mode: {mode}, Step: {step}, Error: {ex.Message}");
            return false;
        }
    }

    /// <summary>
    /// PTZ Reset control implementation - Resets both camera position and zoom
    /// </summary>
    /// <returns>True if reset was successful, false otherwise</returns>
    public async Task<bool> PtzResetAsync()
    {
        Logger.Info("PTZ reset operation - Resetting camera position and zoom");
        
        try
        {
            // Execute both reset operations concurrently for better responsiveness
            var resetTasks = new[]
            {
                PtzMoveAsync((MoveMode)(-1), 0),
                PtzZoomAsync((ZoomMode)(-1), 255)
            };
            
            // Both requests are started before either is awaited, so move and zoom reset run at
            // the same time. Each already turns its own errors into false.
            bool[] results = await Task.WhenAll(resetTasks);
            // Results line up with the array order: index 0 is move, index 1 is zoom.
            bool moveResult = results[0];
            bool zoomResult = results[1];
            
            // PTZ Reset is successful only if both operations succeed
            bool resetSuccess = moveResult && zoomResult;
            
            if (resetSuccess)
            {
                Logger.Info("PTZ reset completed successfully - Both move and zoom reset succeeded");
            }
            else
            {
                Logger.Error($"PTZ reset partially failed - Move reset: {moveResult}, Zoom reset: {zoomResult}");
            }
            
            return resetSuccess;
        }
        catch (Exception ex)
        {
            Logger.Error($"Unexpected error during PTZ reset - Error: {ex.Message}");
            return false;
        }
    }

    /// <summary>
    /// Invoke camera preset asynchronously
    /// </summary>
    /// <param name="preset">Preset number (0-255)</param>
    /// <returns>True if successful, false otherwise</returns>
    public async Task<bool> InvokePresetAsync(byte preset)
    {
        Logger.Info($"Invoking preset - Preset: {preset}");
        
        try
        {
            // The backend takes the 0-based number. ActivePreset is only set after the call
            // succeeds.
            await UC.Byod.ByodApi.InvokePresetAsync(preset);
            
            // Update ActivePreset property (convert from 0-based to 1-based)
            var presetDisplayNumber = preset + 1;
            // Display numbering starts at 1. For example, wire preset 0 shows as 1 and preset 255
            // as 256.
            SetActivePreset(presetDisplayNumber);
            
            Logger.Info($"Successfully invoked preset - Preset: {preset}");
            return true;
        }
        catch (InvalidOperationException ex)
        {
            Logger.Error($"Invalid operation invoking preset - Preset: {preset}, Error: {ex.Message}");
            return false;
        }
        catch (Exception ex)
        {
            Logger.Error($"Unexpected error invoking preset - Preset: {preset}, Error: {ex.Message}");
            return false;
        }
    }

    /// <summary>
    /// Invoke camera preset asynchronously (overload for int preset)
    /// </summary>
    /// <param name="preset">Preset number (0-255)</param>
    /// <returns>True if successful, false otherwise</returns>
    public async Task<bool> InvokePresetAsync(int preset)
    {
        // Rejects anything a byte cannot hold, instead of letting the cast wrap it. For example,
        // 256 would otherwise become 0.
        if (preset < 0 || preset > 255)
        {
            Logger.Error($"Invalid preset number - Preset: {preset} (must be 0-255)");
            return false;
        }
        
        return await InvokePresetAsync((byte)preset);
    }

    /// <summary>
    /// Invoke camera preset asynchronously (overload for PresetInfo)
    /// </summary>
    /// <param name="presetInfo">Preset information object</param>
    /// <returns>True if successful, false otherwise</returns>
    public async Task<bool> InvokePresetAsync(PresetInfo presetInfo)
    {
        if (presetInfo == null)
        {
            Logger.Error("PresetInfo cannot be null");
            return false;
        }
        
        // Num is passed on as the 0-based preset number; its type chooses which overload runs.
        return await InvokePresetAsync(presetInfo.Num);
    }

    /// <summary>
    /// Set the active camera preset
    /// </summary>
    /// <param name="presetNumber">The preset number to set as active (-1 to clear active preset)</param>
    public void SetActivePreset(int presetNumber)
    {
        Logger.Info($"Setting active preset - Preset: {presetNumber}");
        ActivePreset = presetNumber;
    }

    /// <summary>
    /// Reset the active preset (clear active preset)
    /// </summary>
    public void ResetActivePreset()
    {
        Logger.Info("Resetting active preset");
        ActivePreset = -1;
    }

    /// <summary>
    /// Set the available preset list
    /// </summary>
    /// <param name="presetList">The preset list to set</param>
    public void SetPresetList(List<PresetInfo> presetList)
    {
        Logger.Debug($"Setting preset list - Count: {presetList?.Count ?? 0}");
        // A null argument becomes an empty list, so PresetList is never null.
        PresetList = presetList ?? new List<PresetInfo>();
    }

    /// <summary>
    /// Handle BYOD camera device changed event
    /// </summary>
    private void OnByodCameraDeviceChanged(object? sender, CameraDeviceChangedEventArgs e)
    {
        // An async lambda passed as an Action: BeginInvoke returns at the first await, and
        // exceptions are caught inside because nothing awaits this callback.
        m_dispatcher.BeginInvoke(async () => {
            try
            {
                // Throws into the catch below if CameraDevice is null.
                Logger.Info($"BYOD camera device changed - Camera: {e.CameraDevice.Name}");
                await InitDeviceSelectedAsync();
                await InitCameraAsync();
            }
            catch (Exception ex)
            {
                Logger.Error($"Error handling BYOD camera device changed event - Error: {ex.Message}");
            }
        });
    }

    /// <summary>
    /// Execute PTZ command with specified control info
    /// </summary>
    /// <param name="parameter">Move or Zoom control info parameter</param>
    private void ExecutePtzCommand(object? parameter)
    {
        try
        {
            switch (parameter)
            {
                case MoveCameraControlInfo moveControl:
                    Logger.Debug($"PTZ Move Control: {moveControl.MoveMode}");
                    // Fire-and-forget with a fixed step of 1. The result is discarded; the async
                    // method logs its own errors.
                    _ = PtzMoveAsync(moveControl.MoveMode, 1);
                    break;
                
                case ZoomCameraControlInfo zoomControl:
                    Logger.Debug($"PTZ Zoom Control: {zoomControl.ZoomMode}");
                    _ = PtzZoomAsync(zoomControl.ZoomMode, 1);
                    break;
                
                default:
                    // Unknown parameters are logged and ignored instead of throwing out of the
                    // command.
                    Logger.Error($"Unknown PTZ command parameter type: {parameter?.GetType().Name}");
                    break;
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"Failed to execute PTZ command: {ex.Message}");
        }
    }

    /// <summary>
    /// Execute camera reset command
    /// </summary>
    /// <param name="parameter">Command parameter (unused)</param>
    private void ExecuteResetCommand(object? parameter)
    {
        try
        {
            Logger.Info("Executing camera reset command.");
            // Runs on the thread pool; the reset path only calls the backend and logs, and changes
            // no bound properties.
            _ = Task.Run(async () => {
                try
                {
                    var resetSuccess = await PtzResetAsync();
                    if (resetSuccess)
                    {
                        Logger.Info("Camera reset command executed successfully.");
                    }
                    else
                    {
                        Logger.Error("Camera reset command failed.");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error($"Error during camera reset execution: {ex.Message}");
                }
            });
        }
        catch (Exception ex)
        {
            Logger.Error($"Failed to execute camera reset command: {ex.Message}");
        }
    }

    #endregion
}
