using Byod.Services;
using Byod.Utils;
using Byod.ViewModels;
using Cvte.IO;
using System;
using System.IO;
using System.ComponentModel;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using Byod.Models;
using Cvte.Windows.Localization;
using UC.Model.Sytazo;

namespace Byod.Components
{
    /// <summary>
    /// BYOD control component
    /// 
    /// Features:
    /// - Speaker control with mute toggle button
    /// - Volume adjustment with increase/decrease buttons and hold-to-repeat functionality
    /// - Speaker volume display with volume bar
    /// - Microphone and camera toggle buttons
    /// - Camera mode selection with PTZ controls
    /// - Camera preset positioning for Bar devices
    /// - Real-time synchronization with ViewModel state
    /// - Device disconnection detection and tip display
    /// 
    /// Device Disconnection Detection:
    /// - Automatically detects when camera/microphone devices are disconnected
    /// - Shows ShareGuideTip with appropriate disconnection message
    /// - Different messages for camera-only, microphone-only, or both disconnected
    /// - Automatically hides tip when devices reconnect
    /// - Only active on IFP devices (not on Bar devices)
    /// 
    /// Preset Management (Bar devices only):
    /// - Preset information is loaded from the local database file
    /// - Preset button is visible only in Manual mode when preset data exists
    /// - Preset panel is hidden when switching to a non-manual mode
    /// </summary>
    public partial class ByodControl : UserControl
    {
        private bool _isPresetPanelVisible;
        private bool _isCameraOperationInProgress;
        private bool _isMicrophoneOperationInProgress;

        /// <summary>
        /// Initialize BYOD control component
        /// </summary>
        public ByodControl()
        {
            InitializeComponent();
            InitializeEvents();
        }

        /// <summary>
        /// Initialize event handlers
        /// </summary>
        private void InitializeEvents()
        {
            // Listen for control loaded event
            Loaded += ByodControl_Loaded;

            // Listen for control unloaded event
            Unloaded += ByodControl_Unloaded;
        }

        /// <summary>
        /// Control loaded event handler
        /// </summary>
        private async void ByodControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only perform device ID initialization on IFP systems
                if (SystemHelper.IsIfpDevice)
                {
                    // On IFP devices, device IDs are set up before any ViewModel query, since the
                    // later calls run after it.
                    await ByodService.Instance.InitializeDeviceIdsAsync();
                }
                
                // First get latest ViewModel data
                await ByodViewModel.Instance.GetAvailableAsync();
                
                // Initialize camera
                await ByodViewModel.Instance.InitCameraAsync();

                // Initialize microphone and speaker
                if (SystemHelper.IsIfpDevice)
                {
                    Log.Info($"InitDeviceSelectedAsync in IFP device");
                    await ByodViewModel.Instance.InitDeviceSelectedAsync();
                    await ByodViewModel.Instance.RefreshByodCurrentMicrophoneAsync();
                }

                // Get microphone volume
                await ByodViewModel.Instance.GetMicrophoneVolumeAsync();
                
                // Get speaker volume
                await ByodViewModel.Instance.GetSpeakerVolumeAsync();

                // Initialize camera status after ViewModel initialization
                await InitializeCameraStatusAsync();

                // Check available preset information by reading from local database file
                // Get camera path and query preset information from local database file
                var cameraPath = await ByodViewModel.Instance.GetCameraPathAsync();
                // Presets are read only on Bar devices and only when a camera path exists.
                // Otherwise PresetList stays as the ViewModel has it.
                if (!string.IsNullOrEmpty(cameraPath) && SystemHelper.IsBarDevice)
                {
                    await LoadPresetInfoFromDbAsync(cameraPath);
                }

                // Initialize preset button visibility
                UpdatePresetButtonVisibility();

                // Register camera mode switch event
                ComboBoxModes.SelectionChanged += ComboBoxModes_SelectionChanged;
                
                // Register ViewModel property change events
                ByodViewModel.Instance.PropertyChanged += ViewModel_PropertyChanged;
                
                // Register speaker volume display request event
                ByodViewModel.Instance.SpeakerVolumeDisplayRequested += OnSpeakerVolumeDisplayRequested;

                // Update button content with initial values
                InitializeButtonContent();

                // Update device disconnection tip on initial load
                UpdateDeviceDisconnectedTip();
            }
            catch (Exception ex)
            {
                // Any failure stops the remaining steps, so handlers registered after the failing
                // step stay unattached.
                Log.Error($"Error occurred while loading BYOD control component: {ex.Message}");
            }
        }

        /// <summary>
        /// Control unloaded event handler
        /// </summary>
        private void ByodControl_Unloaded(object? _, RoutedEventArgs __)
        {
            try
            {
                // Unsubscribe from camera mode selection events
                if (ComboBoxModes != null)
                {
                    // These detach the same handlers attached in Loaded. Loaded can fire again
                    // after Unloaded, and that would otherwise add a second subscription to the
                    // shared singleton.
                    ComboBoxModes.SelectionChanged -= ComboBoxModes_SelectionChanged;
                }

                // Unsubscribe from ViewModel property change events
                if (ByodViewModel.Instance != null)
                {
                    ByodViewModel.Instance.PropertyChanged -= ViewModel_PropertyChanged;
                    ByodViewModel.Instance.SpeakerVolumeDisplayRequested -= OnSpeakerVolumeDisplayRequested;
                }

                Log.Info("BYOD control component events unsubscribed successfully");
            }
            catch (Exception ex)
            {
                Log.Error($"Error occurred while unsubscribing BYOD control component events: {ex.Message}");
            }
        }

        /// <summary>
        /// Load preset information from local database file based on camera path
        /// </summary>
        /// <param name="cameraPath">Camera device path</param>
        private async Task LoadPresetInfoFromDbAsync(string cameraPath)
        {
            try
            {
                // Build database file path
                string dbPath = @"C:\ProgramData\SOLLEVO\ELNEBEX\db.json";
                
                if (!File.Exists(dbPath))
                {
                    Log.Warn($"Database file not found at: {dbPath}");
                    return;
                }

                Log.Info($"Loading preset information from database: {dbPath}");
                
                // Read and parse database file
                string jsonContent = await File.ReadAllTextAsync(dbPath);
                // Parse errors land in the JsonException catch, and nothing is handed to the
                // ViewModel.
                JsonNode jsonDoc = JsonNode.Parse(jsonContent);
                
                if (jsonDoc?["presetInfo"] != null)
                {
                    // Presets are keyed by the exact camera path string, so a path that differs in
                    // any character finds no entry.
                    var presetInfoNode = jsonDoc["presetInfo"]?[cameraPath];
                    if (presetInfoNode != null)
                    {
                        // Parse preset information - new format
                        var presetArray = presetInfoNode.AsArray();
                        var presetList = new System.Collections.Generic.List<PresetInfo>();
                        
                        foreach (var presetNode in presetArray)
                        {
                            // Null array entries are skipped and do not produce placeholder
                            // presets.
                            if (presetNode != null)
                            {
                                // A missing "num" becomes 0 and a missing "pic" becomes empty. A
                                // value of the wrong JSON type throws, and the whole list is
                                // dropped.
                                var presetInfo = new PresetInfo
                                {
                                    Num = presetNode["num"]?.GetValue<int>() ?? 0,
                                    Pic = presetNode["pic"]?.GetValue<string>() ?? string.Empty
                                };
                                presetList.Add(presetInfo);
                            }
                        }
                        
                        // Set preset list to ViewModel
                        ByodViewModel.Instance.SetPresetList(presetList);
                        Log.Info($"Successfully loaded {presetList.Count} preset items for camera path: {cameraPath}");
                    }
                    else
                    {
                        Log.Warn($"No preset information found for camera path: {cameraPath}");
                    }
                }
                else
                {
                    Log.Warn("No presetInfo section found in database file");
                }
            }
            catch (FileNotFoundException ex)
            {
                Log.Error($"Database file not found: {ex.Message}");
            }
            catch (System.Text.Json.JsonException ex)
            {
                Log.Error($"Failed to parse database JSON: {ex.Message}");
            }
            catch (Exception ex)
            {
                Log.Error($"Error loading preset information from database: {ex.Message}");
            }
        }

        /// <summary>
        /// Camera mode selection changed event handler
        /// </summary>
        private async void ComboBoxModes_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedItem = ComboBoxModes.SelectedItem;
            // The mode is applied only for CameraModeInfo items. A cleared selection (null) does
            // nothing.
            if (selectedItem is CameraModeInfo modeInfo)
            {
                Log.Info($"Camera mode selection changed to: {modeInfo.ModeName}");
                
                try
                {
                    // Call ViewModel's camera mode setting method
                    await ByodViewModel.Instance.SetCameraModeAsync(modeInfo.ModeValue);
                }
                catch (Exception ex)
                {
                    Log.Error($"Exception setting camera mode to {modeInfo.ModeName}: {ex.Message}");
                }
                
                // Update preset button visibility when mode changes
                UpdatePresetButtonVisibility();
                
                // Hide preset panel when switching to non-manual mode
                if (!modeInfo.IsManual && _isPresetPanelVisible)
                {
                    Log.Info($"Switched to non-manual mode ({modeInfo.ModeName}), automatically hiding preset panel");
                    HidePresetPanel();
                }
            }
        }

        /// <summary>
        /// Camera mode selection area click event handler
        /// </summary>
        private void CameraModeArea_Click(object sender, RoutedEventArgs e)
        {
            Log.Info($"Camera mode selection area clicked, opening dropdown");
            ComboBoxModes.IsDropDownOpen = true;
        }
        
        /// <summary>
        /// Camera preset button click event handler
        /// </summary>
        private void CameraPresetButton_Click(object sender, RoutedEventArgs e)
        {
            Log.Info("Camera preset button clicked");
            
            // Check if preset panel is currently visible
            if (_isPresetPanelVisible)
            {
                // If the panel is visible, hide it
                HidePresetPanel();
            }
            else
            {
                // If the panel is hidden, show it
                ShowPresetPanel();
            }
        }
        
        /// <summary>
        /// Preset item click event handler
        /// </summary>
        private async void PresetItem_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Tag is bound to PresetInfo.Num, which is an int, so the pattern match only fails
                // for senders that are not preset items.
                if (sender is Border border && border.Tag is int presetNum)
                {
                    Log.Info($"Preset item {presetNum} clicked");
                    
                    // Call the preset functionality from ViewModel
                    if (await ByodViewModel.Instance.InvokePresetAsync(presetNum - 1))
                    {
                        Log.Info($"Preset {presetNum - 1} invoked successfully");
                    }
                    else
                    {
                        Log.Error($"Failed to invoke preset {presetNum - 1}");
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error($"Exception in preset item click event: {ex.Message}");
            }
        }

        /// <summary>
        /// Get current camera mode
        /// </summary>
        /// <returns>Current camera mode</returns>
        public SytazoCameraMode GetCurrentCameraMode()
        {
            return ByodViewModel.Instance.CameraMode;
        }

        /// <summary>
        /// Set camera mode
        /// </summary>
        /// <param name="mode">Target mode</param>
        public void SetCameraMode(SytazoCameraMode mode)
        {
            ByodViewModel.Instance.CameraMode = mode;
        }

        /// <summary>
        /// Mute button click event handler
        /// </summary>
        private async void MuteButton_Click(object sender, RoutedEventArgs e)
        {
            Log.Info("Mute button clicked");

            try
            {
                // Get current mute status and toggle it
                var currentMuteStatus = ByodViewModel.Instance.SpeakerMute;
                // The toggle is based on the ViewModel's cached SpeakerMute, not on a fresh read
                // from the device.
                var newMuteStatus = !currentMuteStatus;

                // Set new mute status via ViewModel
                bool success = await ByodViewModel.Instance.SetSpeakerMuteAsync(newMuteStatus);

                if (success)
                {
                    Log.Info($"Speaker mute status set to: {(newMuteStatus ? "Muted" : "Unmuted")}");
                }
                else
                {
                    Log.Warn("Failed to set speaker mute status");
                }
            }
            catch (Exception ex)
            {
                Log.Error($"Error occurred while setting speaker mute status: {ex.Message}");
            }
        }

        /// <summary>
        /// Volume down button click event handler
        /// Decreases speaker volume by 2 points with hold-to-repeat support
        /// </summary>
        private async void VolumeDownButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A RepeatButton raises Click repeatedly while held, so each repeat lowers the
                // volume by another 2. For example, five repeats lower it by 10.
                await ByodViewModel.Instance.DecreaseSpeakerVolumeAsync(2);
            }
            catch (Exception ex)
            {
                Log.Error($"Error occurred while decreasing volume: {ex.Message}");
            }
        }

        /// <summary>
        /// Volume up button click event handler
        /// Increases speaker volume by 2 points with hold-to-repeat support
        /// </summary>
        private async void VolumeUpButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Each Click from the held RepeatButton raises the volume by 2.
                await ByodViewModel.Instance.IncreaseSpeakerVolumeAsync(2);
            }
            catch (Exception ex)
            {
                Log.Error($"Error occurred while increasing volume: {ex.Message}");
            }
        }

        /// <summary>
        /// Microphone toggle click event handler
        /// </summary>
        private async void MicrophoneToggle_Click(object sender, RoutedEventArgs e)
        {
            if (sender is ToggleButton toggle)
            {
                // Prevent concurrent operations
                if (_isMicrophoneOperationInProgress)
                {
                    Log.Debug("Microphone operation already in progress, ignoring click");
                    // WPF flips IsChecked before Click runs, so this undoes the flip caused by the
                    // ignored click and leaves the shown state matching the device.
                    toggle.IsChecked = !toggle.IsChecked.GetValueOrDefault(); // Revert visual state
                    return;
                }
                
                // Current button state indicates desired action
                // If currently unchecked (Off), user wants to turn On
                // If currently checked (On), user wants to turn Off
                bool currentState = !toggle.IsChecked.GetValueOrDefault(); // Current device state
                bool targetState = !currentState; // What the user wants (opposite of current button state)
                // Device on means not muted, so targetState true sends mute false.
                bool muteValue = !targetState; // Mute = true when device should be off
                
                string status = targetState ? "enabled" : "disabled";
                
                // Restore the visual state until the operation completes
                toggle.IsChecked = currentState; // Keep the visual state for now
                
                Log.Info($"Microphone toggle clicked - attempting to {status} microphone");
                
                try
                {
                    // Acquire lock and disable button interaction
                    _isMicrophoneOperationInProgress = true;
                    toggle.IsEnabled = false;
                    
                    // Set new microphone mute status via ViewModel
                    var success = await ByodViewModel.Instance.SetMicrophoneMuteAsync(muteValue);
                    
                    if (success)
                    {
                        // Update UI to reflect the successful operation
                        toggle.IsChecked = targetState;
                        // Only a successful call moves the check state to the requested value.
                        UpdateButtonContent(toggle, targetState);
                        Log.Info($"Microphone mute status set to: {(muteValue ? "Muted" : "Unmuted")}");
                    }
                    else
                    {
                        // Keep UI unchanged on failure - revert to current device state without notification
                        UpdateButtonContent(toggle, currentState);
                        Log.Warn($"Failed to set microphone status to {status}, button state unchanged");
                    }
                }
                catch (Exception ex)
                {
                    // Keep UI unchanged on exception - revert to current device state without notification
                    UpdateButtonContent(toggle, currentState);
                    Log.Error($"Error occurred while setting microphone status to {status}: {ex.Message}, button state unchanged");
                }
                finally
                {
                    // Release lock and restore button interaction
                    _isMicrophoneOperationInProgress = false;
                    toggle.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Camera toggle click event handler
        /// </summary>
        private async void CameraToggle_Click(object sender, RoutedEventArgs e)
        {
            if (sender is ToggleButton toggle)
            {
                // Prevent concurrent operations
                if (_isCameraOperationInProgress)
                {
                    Log.Debug("Camera operation already in progress, ignoring click");
                    // Same as the microphone toggle: this undoes the flip WPF made before Click,
                    // so the ignored click changes nothing on screen.
                    toggle.IsChecked = !toggle.IsChecked.GetValueOrDefault(); // Revert visual state
                    return;
                }
                
                // Current button state indicates desired action
                // If currently unchecked (Off), user wants to turn On
                // If currently checked (On), user wants to turn Off
                bool currentState = !toggle.IsChecked.GetValueOrDefault(); // Current device state
                bool targetState = !currentState; // What the user wants (opposite of current button state)
                string status = targetState ? "enabled" : "disabled";
                
                // Restore the visual state until the operation completes
                toggle.IsChecked = currentState; // Keep the visual state for now
                
                Log.Info($"Camera toggle clicked - attempting to {status} camera");
                
                try
                {
                    // Acquire lock and disable button interaction
                    _isCameraOperationInProgress = true;
                    toggle.IsEnabled = false;
                    
                    // Set new camera status via ViewModel
                    var success = await ByodViewModel.Instance.SetCameraStatusAsync(targetState);
                    
                    if (success)
                    {
                        // Update UI to reflect the successful operation
                        toggle.IsChecked = targetState;
                        UpdateButtonContent(toggle, targetState);
                        Log.Info($"Camera status successfully set to: {status}");
                    }
                    else
                    {
                        // Keep UI unchanged on failure - revert to current device state without notification
                        UpdateButtonContent(toggle, currentState);
                        Log.Warn($"Failed to set camera status to: {status}, button state unchanged");
                    }
                }
                catch (Exception ex)
                {
                    // Keep UI unchanged on exception - revert to current device state without notification
                    UpdateButtonContent(toggle, currentState);
                    Log.Error($"Error occurred while setting camera status to {status}: {ex.Message}, button state unchanged");
                }
                finally
                {
                    // Release lock and restore button interaction
                    _isCameraOperationInProgress = false;
                    toggle.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Initialize camera toggle state based on current device status
        /// </summary>
        private async Task InitializeCameraStatusAsync()
        {
            try
            {
                // Get camera status from ViewModel
                var cameraStatus = await ByodViewModel.Instance.GetCameraStatusAsync();
                
                // A null status means it could not be read, and the toggle then falls back to on.
                if (cameraStatus.HasValue)
                {
                    // Update camera toggle button to reflect actual device status
                    if (CameraToggle != null)
                    {
                        CameraToggle.IsChecked = cameraStatus.Value;
                    }
                    
                    Log.Info($"Camera status initialized - Enabled: {cameraStatus.Value}");
                }
                else
                {
                    Log.Warn("Failed to get camera status from ViewModel, using default enabled state");
                    
                    // Set default to enabled if we can't get the actual status
                    if (CameraToggle != null)
                    {
                        CameraToggle.IsChecked = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error($"Error occurred while initializing camera status: {ex.Message}");
                
                // Set default to enabled on error
                if (CameraToggle != null)
                {
                    CameraToggle.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// Get camera output black status (true means black screen)
        /// </summary>
        /// <returns>True if camera output is black/disabled, false if enabled</returns>
        public async Task<bool> GetCameraOutputBlackStatusAsync()
        {
            try
            {
                var isEnabled = await ByodViewModel.Instance.GetCameraStatusAsync();
                if (isEnabled.HasValue)
                {
                    // Black output is the inverse of enabled. An unreadable status reports false,
                    // meaning not black.
                    var blackStatus = !isEnabled.Value; // Black status is opposite of enabled
                    Log.Info($"Camera black status retrieved via ViewModel - BlackStatus: {blackStatus}, CameraEnabled: {isEnabled.Value}");
                    return blackStatus;
                }

                Log.Error("Failed to get camera status from ViewModel");
                return false; // Default to not black (enabled) on error
            }
            catch (Exception ex)
            {
                Log.Error($"Error occurred while getting camera black status: {ex.Message}");
                return false; // Default to not black (enabled) on error
            }
        }

        /// <summary>
        /// Get camera enabled status (public method)
        /// </summary>
        /// <returns>True if camera is enabled, false if disabled</returns>
        public bool GetCameraStatus()
        {
            // This reads the toggle's shown state, not the device. An indeterminate (null) state
            // counts as off.
            return CameraToggle?.IsChecked ?? false;
        }

        /// <summary>
        /// Get current microphone status (public method)
        /// </summary>
        /// <returns>True if microphone is enabled, false if disabled</returns>
        public bool GetMicrophoneStatus()
        {
            return MicrophoneToggle.IsChecked ?? false;
        }

        /// <summary>
        /// Set microphone status (public method)
        /// </summary>
        /// <param name="isEnabled">True to enable microphone, false to disable</param>
        public void SetMicrophoneStatus(bool isEnabled)
        {
            // Setting IsChecked in code does not raise Click, so this changes the view only and
            // sends nothing to the device.
            MicrophoneToggle.IsChecked = isEnabled;
        }

        /// <summary>
        /// Set camera status (public method for external synchronization)
        /// </summary>
        /// <param name="isEnabled">True to enable camera, false to disable</param>
        public void SetCameraStatus(bool isEnabled)
        {
            // Like SetMicrophoneStatus, this updates only the toggle and does not call
            // SetCameraStatusAsync. The button text is not refreshed here either.
            CameraToggle.IsChecked = isEnabled;
        }

        /// <summary>
        /// ViewModel property change event handler
        /// </summary>
        private void ViewModel_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // Handle PresetList property changes to update preset button visibility
            if (e.PropertyName == nameof(ByodViewModel.PresetList))
            {
                // PropertyChanged may be raised off the UI thread. Invoke runs the update on the
                // UI thread and blocks the raiser until it finishes.
                Dispatcher.Invoke(() =>
                {
                    UpdatePresetButtonVisibility();
                    // Load preset images when preset list changes
                    LoadPresetImages();
                });
            }
            
            // Handle device availability changes to update disconnection tip
            else if (e.PropertyName == nameof(ByodViewModel.ByodCurrentCamera) ||
                     e.PropertyName == nameof(ByodViewModel.ByodSupportedCameraList))
            {
                Dispatcher.Invoke(() =>
                {
                    UpdateDeviceDisconnectedTip();
                });
            }
            else if (e.PropertyName == nameof(ByodViewModel.ByodCurrentMicrophone) ||
                     e.PropertyName == nameof(ByodViewModel.ByodSupportedMicrophoneList))
            {
                Dispatcher.Invoke(() =>
                {
                    UpdateDeviceDisconnectedTip();
                });
            }
        }

        /// <summary>
        /// Update device disconnection tip visibility and content
        /// </summary>
        private void UpdateDeviceDisconnectedTip()
        {
            try
            {
                // Bar devices never show the disconnection tip.
                if (DeviceDisconnectedTip == null || SystemHelper.IsBarDevice)
                {
                    return;
                }

                var viewModel = ByodViewModel.Instance;
                // The camera counts as disconnected when no current camera is selected. The
                // microphone counts as disconnected whenever its control should not be enabled.
                bool cameraDisconnected = viewModel.ByodCurrentCamera == null;
                bool microphoneDisconnected = !viewModel.ShouldEnableMicrophoneControl;

                // The combined case is checked first so that both losses show one message rather
                // than only the camera one.
                if (cameraDisconnected && microphoneDisconnected)
                {
                    DeviceDisconnectedTip.TipText = Lang.Get("Lang.Tip.BothDisconnected");
                    DeviceDisconnectedTip.TipIcon = "/Assets/Images/ic_warning.png";
                    DeviceDisconnectedTip.IsVisible = true;
                }
                else if (cameraDisconnected)
                {
                    DeviceDisconnectedTip.TipText = Lang.Get("Lang.Tip.CameraDisconnected");
                    DeviceDisconnectedTip.TipIcon = "/Assets/Images/ic_warning.png";
                    DeviceDisconnectedTip.IsVisible = true;
                }
                else if (microphoneDisconnected)
                {
                    DeviceDisconnectedTip.TipText = Lang.Get("Lang.Tip.MicrophoneDisconnected");
                    DeviceDisconnectedTip.TipIcon = "/Assets/Images/ic_warning.png";
                    DeviceDisconnectedTip.IsVisible = true;
                }
                else
                {
                    DeviceDisconnectedTip.IsVisible = false;
                    DeviceDisconnectedTip.TipText = string.Empty;
                }
            }
            catch (Exception ex)
            {
                Log.Error($"Error updating device disconnected tip: {ex.Message}");
            }
        }

        /// <summary>
        /// Speaker volume display request event handler
        /// Shows VolumeBar with current speaker volume and muted status
        /// </summary>
        private void OnSpeakerVolumeDisplayRequested(object? sender, EventArgs e)
        {
            try
            {
                Dispatcher.Invoke(() =>
                {
                    // Missing "Volume" or "IsMuted" values are shown as 0 and unmuted.
                    // SpeakerVolume being null shows no bar at all.
                    var speakerVolume = ByodViewModel.Instance.SpeakerVolume;
                    if (speakerVolume != null)
                    {
                        // Extract volume and muted status from the JsonNode
                        var volume = speakerVolume["Volume"]?.GetValue<int>() ?? 0;
                        var isMuted = speakerVolume["IsMuted"]?.GetValue<bool>() ?? false;
                        
                        // Show the VolumeBar
                        VolumeBarControl?.ShowVolumeBar(volume, isMuted, true);
                        
                        Log.Info($"[ByodControl] Speaker volume bar displayed: Volume={volume}, IsMuted={isMuted}");
                    }
                });
            }
            catch (Exception ex)
            {
                Log.Error($"[ByodControl] Error displaying speaker volume bar: {ex.Message}");
            }
        }
        
        /// <summary>
        /// PTZ move button click event handler
        /// </summary>
        private async void PtzMoveButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender is RepeatButton button && button.CommandParameter is MoveCameraControlInfo moveInfo)
            {
                try
                {
                    // Each repeat of a held button moves one step. A true result means the camera
                    // is at its limit, and the toast appears on each repeat that reports it.
                    var boundaryReached = await ByodViewModel.Instance.PtzMoveAsync(moveInfo.MoveMode, 1);
                    if (boundaryReached)
                    {
                        ToastMessage.ShowToast(Lang.Get("Lang.UI.PTZ.BoundaryReached"), 3000);
                        Log.Info($"[ByodControl] PTZ move reached boundary - Mode: {moveInfo.MoveMode}");
                    }
                }
                catch (Exception ex)
                {
                    Log.Error($"[ByodControl] Error during PTZ move execution: {ex.Message}");
                }
            }
        }
        
        /// <summary>
        /// PTZ zoom button click event handler
        /// </summary>
        private async void PtzZoomButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender is RepeatButton button && button.CommandParameter is ZoomCameraControlInfo zoomInfo)
            {
                try
                {
                    // Zoom works like move: one step per repeat, with the toast shown whenever a
                    // boundary is reported.
                    var boundaryReached = await ByodViewModel.Instance.PtzZoomAsync(zoomInfo.ZoomMode, 1);
                    if (boundaryReached)
                    {
                        ToastMessage.ShowToast(Lang.Get("Lang.UI.PTZ.BoundaryReached"), 3000);
                        Log.Info($"[ByodControl] PTZ zoom reached boundary - Mode: {zoomInfo.ZoomMode}");
                    }
                }
                catch (Exception ex)
                {
                    Log.Error($"[ByodControl] Error during PTZ zoom execution: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// Fades the preset panel in; OnPresetPanelShowCompleted makes it visible for good.
        /// </summary>
        private void ShowPresetPanel()
        {
            _isPresetPanelVisible = true;
            var fadeIn = new DoubleAnimation(0, 1, TimeSpan.FromMilliseconds(200));
            fadeIn.Completed += OnPresetPanelShowCompleted;
            PresetPanel.Visibility = Visibility.Visible;
            PresetPanel.BeginAnimation(OpacityProperty, fadeIn);
            LoadPresetImages();
        }

        /// <summary>
        /// Hides the preset panel at once.
        /// </summary>
        private void HidePresetPanel()
        {
            _isPresetPanelVisible = false;
            PresetPanel.BeginAnimation(OpacityProperty, null);
            PresetPanel.Visibility = Visibility.Collapsed;
            Log.Info("Preset panel is now hidden");
        }

        /// <summary>
        /// Preset panel show completed handler
        /// </summary>
        private void OnPresetPanelShowCompleted(object? sender, EventArgs e)
        {
            PresetPanel.Visibility = Visibility.Visible;
            Log.Info("Preset panel is now visible");
        }

        #region Preset Panel Images Loading

        /// <summary>
        /// Load preset images from base64 encoded strings
        /// </summary>
        private void LoadPresetImages()
        {
            try
            {
                if (FindName("PresetPanel") is not Border presetPanel)
                    return;
                    
                // Find the ItemsControl
                var itemsControl = FindVisualChild<ItemsControl>(presetPanel);
                if (itemsControl == null)
                    return;
                    
                // Iterate through each item in the ItemsControl
                for (int i = 0; i < itemsControl.Items.Count; i++)
                {
                    // Get the container for this item
                    if (itemsControl.ItemContainerGenerator.ContainerFromIndex(i) is not FrameworkElement container)
                        continue;
                        
                    var presetInfo = itemsControl.Items[i] as PresetInfo;
                    if (presetInfo == null) continue;
                    
                    // Find the image within this container
                    var image = FindVisualChild<Image>(container, "PresetImage");
                    var placeholder = FindVisualChild<TextBlock>(container, "PlaceholderText");
                    
                    // Without an image or a "pic" string, the item falls back to the numbered
                    // placeholder.
                    if (image != null && !string.IsNullOrEmpty(presetInfo.Pic))
                    {
                        try
                        {
                            // Parse base64 string
                            string base64String = presetInfo.Pic;
                            // Only data URIs are decoded, for example
                            // "data:image/png;base64,AAAA", where the bytes after the first comma
                            // are used. Other strings leave the item as it was.
                            if (base64String.StartsWith("data:image"))
                            {
                                // Extract base64 data part
                                var base64Index = base64String.IndexOf(",") + 1;
                                // The check needs a comma (index above 0) and at least one
                                // character after it. Otherwise nothing is decoded.
                                if (base64Index > 0 && base64Index < base64String.Length)
                                {
                                    byte[] imageBytes = Convert.FromBase64String(base64String.Substring(base64Index));
                                    
                                    var bitmap = new BitmapImage();
                                    using (var ms = new MemoryStream(imageBytes))
                                    {
                                        bitmap.BeginInit();
                                        // OnLoad reads the whole image during EndInit, which is
                                        // required because the stream is disposed right after.
                                        bitmap.CacheOption = BitmapCacheOption.OnLoad;
                                        bitmap.StreamSource = ms;
                                        bitmap.EndInit();
                                    }
                                    
                                    image.Source = bitmap;
                                    image.Visibility = Visibility.Visible;
                                    if (placeholder != null)
                                    {
                                        placeholder.Visibility = Visibility.Collapsed;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Error($"Error loading preset image for preset {presetInfo.Num}: {ex.Message}");
                            image.Visibility = Visibility.Collapsed;
                            if (placeholder != null)
                            {
                                placeholder.Visibility = Visibility.Visible;
                            }
                        }
                    }
                    else
                    {
                        if (image != null)
                        {
                            image.Visibility = Visibility.Collapsed;
                        }
                        if (placeholder != null)
                        {
                            placeholder.Visibility = Visibility.Visible;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error($"Error loading preset images: {ex.Message}");
            }
        }
        
        /// <summary>
        /// Find visual child by type and optional name
        /// </summary>
        private T? FindVisualChild<T>(DependencyObject parent, string? name = null) where T : DependencyObject
        {
            // Traverse visual tree to find child of specified type and name
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                
                // Check if current child matches criteria
                if (child is T typedChild)
                {
                    // A child of the right type but the wrong name is still searched below, so
                    // nested matches are found.
                    if (name == null || (child as FrameworkElement)?.Name == name)
                    {
                        return typedChild;
                    }
                }
                
                // Recursively search in child elements
                var result = FindVisualChild<T>(child, name);
                if (result != null)
                {
                    return result;
                }
            }
            
            return null;
        }

        #endregion

        /// <summary>
        /// Update preset button visibility based on current camera mode and preset data availability
        /// </summary>
        private void UpdatePresetButtonVisibility()
        {
            try
            {
                // Check if current mode is Manual
                bool isManualMode = false;
                // With no CameraModeInfo selected, the mode counts as not manual and the button is
                // hidden.
                if (ComboBoxModes.SelectedItem is CameraModeInfo modeInfo)
                {
                    isManualMode = modeInfo.IsManual;
                }
                
                // Show preset button only in Manual mode with preset data
                bool hasPresetData = ByodViewModel.Instance.PresetList?.Count > 0;
                CameraPresetButton.Visibility = isManualMode && hasPresetData ? Visibility.Visible : Visibility.Collapsed;
                
                Log.Debug($"Updated preset button visibility - Manual mode: {isManualMode}, Has presets: {hasPresetData}, Visibility: {CameraPresetButton.Visibility}");
            }
            catch (Exception ex)
            {
                Log.Error($"Error updating preset button visibility: {ex.Message}");
            }
        }

        /// <summary>
        /// Initialize button content based on current toggle states
        /// </summary>
        private void InitializeButtonContent()
        {
            try
            {
                // Update microphone button content
                if (MicrophoneToggle != null)
                {
                    UpdateButtonContent(MicrophoneToggle, MicrophoneToggle.IsChecked.GetValueOrDefault());
                }

                // Update camera button content
                if (CameraToggle != null)
                {
                    UpdateButtonContent(CameraToggle, CameraToggle.IsChecked.GetValueOrDefault());
                }
            }
            catch (Exception ex)
            {
                Log.Error($"Error initializing button content: {ex.Message}");
            }
        }

        /// <summary>
        /// Update toggle button content based on enabled state
        /// </summary>
        /// <param name="button">Toggle button to update</param>
        /// <param name="isEnabled">Whether the feature is enabled</param>
        private void UpdateButtonContent(ToggleButton button, bool isEnabled)
        {
            try
            {
                if (button != null)
                {
                    // Microphone button uses dedicated text keys on IFP devices
                    string content;
                    // Only the microphone toggle on IFP devices uses microphone-specific text.
                    // Every other case uses the generic On/Off keys.
                    if (SystemHelper.IsIfpDevice && button == MicrophoneToggle)
                    {
                        content = isEnabled 
                            ? Lang.Get("Lang.Microphone.On")
                            : Lang.Get("Lang.Microphone.Off");
                    }
                    else
                    {
                        content = isEnabled 
                            ? Lang.Get("Lang.UI.On")
                            : Lang.Get("Lang.UI.Off");
                    }
                    button.Content = content;
                    Log.Debug($"Updated button content to: {content}");
                }
            }
            catch (Exception ex)
            {
                Log.Error($"Error updating button content: {ex.Message}");
            }
        }
    }
}
