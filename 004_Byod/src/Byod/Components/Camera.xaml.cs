/*
 * Shows a live feed from one USB camera, picked by its VID/PID in the DirectShow device path,
 * inside a WPF control that starts only when told to. StartCameraFullscreen claims a process-wide
 * slot, so at most one Camera instance starts at a time. It then finds the device on a worker
 * thread, with retries and a timeout, and starts capture on the UI thread. Each start request
 * carries a version number, and StopCamera bumps that number so any start still in flight sees
 * itself as expired at its next check. Frames arrive on the capture thread in OnNewFrame, are
 * cloned and posted to the UI thread, and are copied into a WriteableBitmap shown by
 * CameraImageView.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using AForge.Video;
using AForge.Video.DirectShow;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using UC.Common.Logging;

namespace Byod.Components
{
    /// <summary>
    /// Camera.xaml UserControl for fullscreen camera display
    /// </summary>
    public partial class Camera : UserControl
    {
        #region Static Singleton Lock
        /// <summary>
        /// Guards _activeCameraInstance across all Camera instances. StartCameraFullscreen and
        /// CompleteStartRequest take it while already holding _lockObject, so any code needing both
        /// locks must take them in that order.
        /// </summary>
        private static readonly object _globalCameraLock = new object();
        /// <summary>
        /// The instance that currently owns the camera, or null. It is set when a start request is
        /// accepted, and cleared by StopCamera or by CompleteStartRequest when a start ends without
        /// capturing.
        /// </summary>
        private static Camera _activeCameraInstance = null;
        #endregion

        #region Private ConstMembers
        /// <summary>
        /// USB camera Product ID for Lens 210W F2.0 (1ff7:0513)
        /// </summary>
        private const string TARGET_USB_DEVICE = "1ff7:0513";
        #endregion

        #region Private Members
        /// <summary>
        /// Created by InitializeCameraDevices on a worker thread and started on the UI thread.
        /// StopCamera and CompleteStartRequest release it under _lockObject by unhooking OnNewFrame
        /// and setting it to null.
        /// </summary>
        private VideoCaptureDevice _videoCaptureDevice;
        private FilterInfoCollection _videoDevices;
        /// <summary>
        /// True from the moment StartCameraCapture calls Start until StopCamera runs; OnNewFrame
        /// drops frames whenever it is false.
        /// </summary>
        private bool _isCapturing;
        /// <summary>
        /// True from the moment StartCameraFullscreen accepts a start request until
        /// CompleteStartRequest or StopCamera clears it. IsStartRequestCurrent treats a request as
        /// live only while this is set.
        /// </summary>
        private bool _isStarting;
        /// <summary>
        /// Incremented for each accepted start and by each StopCamera. A start request compares the
        /// value it received with this field to learn whether it was stopped. Example: a start gets
        /// version 3, StopCamera raises the field to 4, and the start's next check throws
        /// OperationCanceledException.
        /// </summary>
        private long _startRequestVersion;
        /// <summary>
        /// Null until the first frame of a capture is drawn, and set back to null before each start
        /// and in ResetUIState. The ten-second check in StartCameraCapture and
        /// CurrentStreamResolution both read null as no frame yet.
        /// </summary>
        private WriteableBitmap writeableBitmap;

        /// <summary>
        /// Gets the actual resolution of the current camera stream
        /// </summary>
        public System.Drawing.Size? CurrentStreamResolution
        {
            get
            {
                // The size comes from the displayed bitmap, not the selected capability, so it
                // reflects what the device actually delivers. It stays null until the first frame
                // arrives.
                if (_isCapturing && writeableBitmap != null)
                {
                    return new System.Drawing.Size(writeableBitmap.PixelWidth, writeableBitmap.PixelHeight);
                }
                return null;
            }
        }
        #endregion
        #region UI Event Handlers
        /// <summary>
        /// Serializes reads and updates of the start and capture flags, the request version and the
        /// device release in the start, stop and completion paths.
        /// </summary>
        private readonly object _lockObject = new object();
        #endregion

        #region Constructor
        /// <summary>
        /// Camera constructor
        /// </summary>
        public Camera()
        {
            InitializeComponent();

            // Loading does not start capture, but unloading always stops it, which releases the
            // device and the global slot.
            this.Loaded += Camera_Loaded;
            this.Unloaded += Camera_Unloaded;
        }
        #endregion
        #region Event Handlers
        /// <summary>
        /// Capture is left to an explicit StartCameraFullscreen call, so a freshly loaded control
        /// shows nothing yet.
        /// </summary>
        private void Camera_Loaded(object sender, RoutedEventArgs e){

            // Do not automatically start the camera when loaded,
            // Wait for external calls to StartCameraFullscreen method
            Logger.Info("Camera loaded, waiting for external control to start");
        }
        /// <summary>
        /// Read under _lockObject so both flags come from one consistent moment. True once a start
        /// request is accepted, through device detection, until the start ends without capturing or
        /// StopCamera runs.
        /// </summary>
        public bool IsStartingOrCapturing
        {
            get
            {
                lock (_lockObject)
                {
                    return _isStarting || _isCapturing;
                }
            }
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Select preferred resolution from available resolutions
        /// </summary>
        /// <param name="capabilities">Available video capabilities</param>
        /// <returns>Preferred video capability</returns>
        private VideoCapabilities SelectPreferredResolution(VideoCapabilities[] capabilities)
        {
            // Default to 1920x1080
            VideoCapabilities preferred1080p30 = null;

            VideoCapabilities preferred1080p = null;

            VideoCapabilities preferredHighRes = null;

            VideoCapabilities selectedCapability;
            string selectionReason;

            // Log all available resolutions
            Logger.Info("Analyzing available resolutions to find the best match:");
            // Scans in array order and keeps the first match in each of three tiers; an exact
            // 1920x1080 at about 30 fps ends the scan at once. Example: for [640x480@30,
            // 1280x720@30, 1920x1080@15, 1920x1080@30], 1280x720 fills the high-resolution tier,
            // 1920x1080@15 fills the 1080p tier, and 1920x1080@30 matches exactly and is returned.
            foreach (var cap in capabilities)
            {
                // Check if exists 1920x1080@30fps
                var width = cap.FrameSize.Width;
                var height = cap.FrameSize.Height;
                var fps = cap.AverageFrameRate;

                // Frame rates within one frame per second of 30 count as 30, so 29.97 fps matches
                // and 25 fps does not.
                if (width == 1920 && height == 1080 && Math.Abs(fps - 30) < 1)
                {
                    preferred1080p30 = cap;
                    Logger.Info($"Found exact match: {width}x{height} @ {fps} fps");
                    break;
                }

                // Check if exists 1920x1080 (any frame rate)
                if (width == 1920 && height == 1080 && preferred1080p == null)
                {
                    preferred1080p = cap;
                    Logger.Info($"Found resolution match: {width}x{height} @ {fps} fps");
                }

                // Check if exists high resolution
                if (width >= 1280 && height >= 720 && preferredHighRes == null)
                {
                    preferredHighRes = cap;
                    Logger.Info($"Found high resolution: {width}x{height} @ {fps} fps");
                }
            }

            // Tiers are tried from most to least specific; a later tier is used only when every
            // earlier one found nothing.
            if (preferred1080p30 != null)
            {
                selectedCapability = preferred1080p30;
                selectionReason = "Exact match for 1920x1080 @ 30fps";
            }
            else if (preferred1080p != null)
            {
                selectedCapability = preferred1080p;
                selectionReason = $"Resolution match for 1920x1080 @ {preferred1080p.AverageFrameRate}fps";
            }
            else if (preferredHighRes != null)
            {
                selectedCapability = preferredHighRes;
                selectionReason = $"High resolution fallback: {preferredHighRes.FrameSize.Width}x{preferredHighRes.FrameSize.Height}";
            }
            else
            {
                // Assumes at least one capability; StartCameraCapture calls this only when the
                // array is non-empty.
                selectedCapability = capabilities[0];
                selectionReason = "Default first available resolution";
            }

            Logger.Info($"Resolution selection result: {selectedCapability.FrameSize.Width}x{selectedCapability.FrameSize.Height} @ {selectedCapability.AverageFrameRate}fps");
            Logger.Info($"Selection reason: {selectionReason}");


            return selectedCapability;
        }
        #region Public Methods
        /// <summary>
        /// Start camera display in fullscreen mode
        /// </summary>
        public async void StartCameraFullscreen()
        {
            // Stays 0 when the request is rejected inside the lock. The finally block then calls
            // CompleteStartRequest with 0, which returns at once and leaves the running request's
            // state alone.
            var startRequestVersion = 0L;

            try
            {
                // All duplicate checks and the claim of the start slot happen inside one lock, so
                // two overlapping calls cannot both pass and both begin device detection.
                lock (_lockObject)
                {
                    if (_isCapturing)
                    {
                        Logger.Info("Camera already capturing, skipping duplicate start request");
                        return;
                    }

                    if (_isStarting)
                    {
                        Logger.Info("Camera is still starting, skipping duplicate start request");
                        return;
                    }

                    if (_videoCaptureDevice != null && _videoCaptureDevice.IsRunning)
                    {
                        Logger.Info("Camera device already running, skipping duplicate start request");
                        return;
                    }
                    // Global singleton check
                    lock (_globalCameraLock)
                    {
                        // Another control already owns the camera, so this one returns without
                        // touching the shared slot or its own flags.
                        if (_activeCameraInstance != null && _activeCameraInstance != this)
                        {
                            Logger.Info($"Another Camera instance is already active, skipping start. Active: {_activeCameraInstance.GetHashCode()}, This: {this.GetHashCode()}");
                            return;
                        }
                        _activeCameraInstance = this;
                    }

                    _isStarting = true;
                    // Each accepted start gets a new, non-zero version. Later checks compare it
                    // with the field to detect a StopCamera in between.
                    startRequestVersion = Interlocked.Increment(ref _startRequestVersion);
                }

                Logger.Info($"Starting camera initialization, request version: {startRequestVersion}");

                // Must set writeableBitmap to null, otherwise OnNewFrame thinks it's not the first frame
                writeableBitmap = null;

                // If camera is not started, initialize the device and then start capture on the UI thread
                if (!_isCapturing)
                {
                    // Initialize camera device
                    await InitializeCameraDevices(startRequestVersion);

                    // Device detection can outlive a StopCamera call; this check keeps an expired
                    // request from starting the device it just created.
                    if (!IsStartRequestCurrent(startRequestVersion))
                    {
                        Logger.Info($"Camera start request expired before capture start, request version: {startRequestVersion}");
                        return;
                    }


                    // Execute camera start on UI thread
                    await this.Dispatcher.InvokeAsync(() =>
                    {
                        // Checked again on the UI thread, because StopCamera may run between
                        // queuing this delegate and its execution.
                        if (!IsStartRequestCurrent(startRequestVersion))
                        {
                            Logger.Info($"Camera start request expired on UI thread, request version: {startRequestVersion}");
                            return;
                        }

                        // StartCameraCapture rethrows any exception, which is carried back through
                        // the awaited dispatcher operation and handled by the catch blocks below.
                        StartCameraCapture();
                    });
                }
                else
                {
                    Logger.Info("Camera startup cancelled during delay period");
                }
            }
            catch (OperationCanceledException)
            {
                // Reached when ThrowIfStartRequestExpired fires during detection or after the
                // timeout. This is the expected result of a StopCamera call, so it is logged as
                // info and the control is left as it is.
                Logger.Info($"Camera start request cancelled, request version: {startRequestVersion}");
            }
            catch (Exception ex)
            {
                // Only a still-current request hides the control, so a failure in an expired
                // request cannot hide a control that a later start has shown.
                Logger.Error("Camera startup failed: " + ex.Message);
                // Hide Camera component
                if (IsStartRequestCurrent(startRequestVersion))
                {
                    this.Visibility = Visibility.Hidden;
                }
            }
            finally
            {
                // Runs for every outcome, including the early returns. A start that did not reach
                // capture thus clears _isStarting and releases its unused device and the global
                // slot.
                CompleteStartRequest(startRequestVersion);
            }
        }

        /// <summary>
        /// Stop camera display
        /// </summary>
        public void StopCamera()
        {
            try
            {
                // The version is bumped inside the same lock that clears _isStarting, so every
                // in-flight start request fails IsStartRequestCurrent from here on.
                lock (_lockObject)
                {
                    Interlocked.Increment(ref _startRequestVersion);
                    _isStarting = false;
                    _isCapturing = false;

                    if (_videoCaptureDevice != null)
                    {
                        // The handler is removed before stopping, so no new frames reach
                        // OnNewFrame. Frames already queued to the UI thread are dropped there
                        // because _isCapturing is now false.
                        _videoCaptureDevice.NewFrame -= OnNewFrame;

                        if (_videoCaptureDevice.IsRunning)
                        {
                            _videoCaptureDevice.SignalToStop();
                            // WaitForStop blocks until the capture thread ends, and does so while
                            // _lockObject is held, so other users of that lock wait as well.
                            _videoCaptureDevice.WaitForStop();
                        }

                        _videoCaptureDevice = null;
                    }
                }

                // Clear global singleton instance
                lock (_globalCameraLock)
                {
                    // Only clears the slot this instance owns, so stopping one control never frees
                    // the camera claimed by another.
                    if (_activeCameraInstance == this)
                    {
                        _activeCameraInstance = null;
                    }
                }

                // Ensure UI elements are thread-safe and properly reset
                if (this.Dispatcher.CheckAccess()) // Check if currently on the UI thread
                {
                    // UI objects may only be touched on the dispatcher's thread. StopCamera can be
                    // called from the timer, the close button, Unloaded or any other thread, so
                    // the off-thread case uses a blocking Invoke.
                    ResetUIState();
                }
                else
                {
                    // If not on the UI thread, switch to it
                    this.Dispatcher.Invoke(ResetUIState);
                }

                Logger.Info("Camera stopped and UI state reset");
            }
            catch (Exception ex)
            {
                Logger.Error("Camera stop failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Reset the UI state of the camera control
        /// </summary>
        private void ResetUIState()
        {
            try
            {
                // Hide camera component
                this.Visibility = Visibility.Hidden;

                // Clear image resources
                if (CameraImageView != null)
                {
                    // CameraImageView holds the last WriteableBitmap as its source; clearing it,
                    // together with the field below, drops every reference this control keeps to
                    // the frame buffer.
                    CameraImageView.Source = null;
                }

                // Clear cached image
                writeableBitmap = null;

                // Force garbage collection to release image resources
                GC.Collect();
                // Forces a collection and waits for finalizers, so memory held by the dropped
                // frame bitmaps is reclaimed during the stop.
                GC.WaitForPendingFinalizers();

                Logger.Info("UI state reset completed");
            }
            catch (Exception ex)
            {
                Logger.Error("UI state reset failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Initialize camera device
        /// </summary>
        private async Task InitializeCameraDevices(long startRequestVersion)
        {
            // Add timeout mechanism
            var timeoutTask = Task.Delay(13000);
            // Detection runs on a thread-pool thread so the UI stays responsive. It makes up to
            // three attempts with a three-second pause before attempts 2 and 3, so its own pauses
            // use 6 of the 13 seconds allowed above.
            var initTask = Task.Run(async () =>
            {
                Exception lastException = null;

                // Retry 3 times
                for (int attempt = 1; attempt <= 3; attempt++)
                {
                    try
                    {
                        // Each of these checkpoints throws OperationCanceledException once
                        // StopCamera has run. The catch below rethrows it, so no further attempts
                        // are made.
                        ThrowIfStartRequestExpired(startRequestVersion);

                        if (attempt > 1)
                        {
                            Logger.Info($"Retrying camera device detection... (Attempt {attempt}/3)");
                            await Task.Delay(3000); // Wait 3 seconds before retry
                        }

                        ThrowIfStartRequestExpired(startRequestVersion);
                        // Re-enumerates DirectShow video input devices on each attempt, so a
                        // camera plugged in during a pause can be found on a later try.
                        _videoDevices = new FilterInfoCollection(FilterCategory.VideoInputDevice);

                        if (_videoDevices.Count == 0)
                        {
                            Logger.Warn($"No camera devices detected on attempt {attempt}/3");
                            // Before the last attempt, a missing device only records the reason
                            // and loops. On attempt 3 the throw is caught by the general handler
                            // below and wrapped with the attempt count.
                            if (attempt < 3)
                            {
                                lastException = new Exception("No camera devices detected, please check if the camera is properly connected");
                                continue;
                            }
                            else
                            {
                                throw new Exception($"No camera devices detected after 3 attempts, please check if the camera is properly connected and restart the application");
                            }
                        }

                        Logger.Info($"Detected {_videoDevices.Count} camera devices on attempt {attempt}:");
                        for (int i = 0; i < _videoDevices.Count; i++)
                        {
                            var device = _videoDevices[i];
                            Logger.Info($"Device {i}: {device.Name}");
                            Logger.Info($"Path: {device.MonikerString}");
                            Logger.Info(string.Empty);
                        }

                        // Find camera device matching specific USB 1ff7:0513
                        FilterInfo targetDevice = null;
                        for (int i = 0; i < _videoDevices.Count; i++)
                        {
                            var device = _videoDevices[i];
                            // The device path and the target are both upper-cased, so the matching
                            // below ignores case.
                            var monikerString = device.MonikerString.ToUpperInvariant();
                            var targetPath = TARGET_USB_DEVICE.ToUpperInvariant();

                            // Support two match formats:
                            // 1. vid_1ff7&pid_0513
                            // 2. 1ff7:0513 (directly contained)
                            var vidPidParts = targetPath.Split(':');
                            if (vidPidParts.Length == 2)
                            {
                                // Example: the target splits into 1FF7 and 0513, so the path is
                                // searched for VID_1FF7&PID_0513 or for 1FF7_0513.
                                var vidPid = "VID_" + vidPidParts[0] + "&PID_" + vidPidParts[1];
                                // The first device whose path contains either form is taken; later
                                // matches are ignored.
                                if (monikerString.Contains(vidPid) || monikerString.Contains(targetPath.Replace(':', '_')))
                                {
                                    targetDevice = device;
                                    Logger.Info($"Found target USB device: {device.Name} - {TARGET_USB_DEVICE} (Attempt {attempt})");
                                    break;
                                }
                            }
                            else if (monikerString.Contains(targetPath))
                            {
                                targetDevice = device;
                                Logger.Info($"Found target USB device: {device.Name} - {TARGET_USB_DEVICE} (Attempt {attempt})");
                                break;
                            }
                        }

                        // Same pattern as the empty-list case: record the reason and retry before
                        // the last attempt, throw on attempt 3.
                        if (targetDevice == null)
                        {
                            Logger.Warn($"Target USB camera device not found ({TARGET_USB_DEVICE}) on attempt {attempt}/3");
                            if (attempt < 3)
                            {
                                lastException = new Exception($"Target USB camera device not found ({TARGET_USB_DEVICE}), please check if the device is properly connected");
                                continue;
                            }
                            else
                            {
                                throw new Exception($"Target USB camera device not found ({TARGET_USB_DEVICE}) after 3 attempts, please check if the device is properly connected and restart the application");
                            }
                        }

                        // Create video capture device
                        ThrowIfStartRequestExpired(startRequestVersion);
                        var deviceId = targetDevice.MonikerString;
                        // Only creates the device object from its moniker; StartCameraCapture
                        // starts it later on the UI thread.
                        _videoCaptureDevice = new VideoCaptureDevice(deviceId);

                        Logger.Info($"Successfully selected target camera device: {targetDevice.Name} (Attempt {attempt})");

                        // If it reaches here, the camera device was initialized successfully
                        lastException = null;
                        // Clearing lastException before the break keeps the check after the loop
                        // from throwing on success.
                        break;
                    }
                    catch (OperationCanceledException)
                    {
                        throw;
                    }
                    catch (Exception ex)
                    {
                        // Any other failure before the last attempt is logged, and the loop moves
                        // on, after the three-second pause, to the next attempt.
                        lastException = ex;
                        Logger.Error($"Camera device initialization failed on attempt {attempt}/3: {ex.Message}");

                        // If it is the last attempt, throw an exception
                        if (attempt == 3)
                        {
                            Logger.Error($"All 3 attempts failed. Exception details: {ex}");
                            throw new Exception($"Camera device initialization failed after 3 attempts. Last error: {ex.Message}", ex);
                        }
                    }
                }

                // If we have exited the loop without success (this should not happen, but added as a safety measure)
                if (lastException != null)
                {
                    throw lastException;
                }
            });

            // If the 13-second delay finishes first, an expired request reports cancellation
            // instead of a timeout. A StopCamera during a slow search is therefore not logged as a
            // failure.
            if (await Task.WhenAny(initTask, timeoutTask) == timeoutTask)
            {
                ThrowIfStartRequestExpired(startRequestVersion);
                throw new Exception("Camera device initialization timeout, please retry");
            }

            // Awaiting the finished task rethrows its exception, if any, to StartCameraFullscreen.
            await initTask;
        }
        private bool IsStartRequestCurrent(long startRequestVersion)
        {
            // Version 0 is never issued, because the counter is incremented before use, so 0 marks
            // a request that was never accepted.
            if (startRequestVersion == 0)
            {
                return false;
            }

            lock (_lockObject)
            {
                // A request is current only while a start is pending and no StopCamera has changed
                // the counter. Once CompleteStartRequest clears _isStarting, no request is
                // current.
                return _isStarting && _startRequestVersion == startRequestVersion;
            }
        }

        /// <summary>
        /// Turns a stale request into OperationCanceledException, which StartCameraFullscreen
        /// treats as a quiet cancellation.
        /// </summary>
        private void ThrowIfStartRequestExpired(long startRequestVersion)
        {
            if (!IsStartRequestCurrent(startRequestVersion))
            {
                throw new OperationCanceledException($"Camera start request {startRequestVersion} is no longer current");
            }
        }

        private void CompleteStartRequest(long startRequestVersion)
        {
            if (startRequestVersion == 0)
            {
                return;
            }

            lock (_lockObject)
            {
                // A StopCamera has already changed the counter and cleared the flags, so a stale
                // request must not clear state that may now belong to a newer start.
                if (_startRequestVersion != startRequestVersion)
                {
                    return;
                }

                _isStarting = false;

                // A device that was created but is not running, for example after a timeout or an
                // expired request, is dropped so the next start detects the device again.
                if (!_isCapturing && _videoCaptureDevice != null && !_videoCaptureDevice.IsRunning)
                {
                    _videoCaptureDevice.NewFrame -= OnNewFrame;
                    _videoCaptureDevice = null;
                }

                // The global slot is freed only when this start did not end in capture; a
                // capturing control keeps it until StopCamera.
                if (!_isCapturing)
                {
                    lock (_globalCameraLock)
                    {
                        if (_activeCameraInstance == this)
                        {
                            _activeCameraInstance = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Start camera capture
        /// </summary>
        private void StartCameraCapture()
        {
            try
            {
                // Runs on the UI thread, from StartCameraFullscreen's dispatcher delegate, after
                // detection has set the device.
                if (_videoCaptureDevice == null)
                {
                    throw new Exception("Camera device not initialized");
                }

                // Ensure the device is in a stopped state
                if (_videoCaptureDevice.IsRunning)
                {
                    // A device left running is stopped first, so Start below begins a fresh
                    // capture with the chosen resolution.
                    _videoCaptureDevice.SignalToStop();
                    _videoCaptureDevice.WaitForStop();
                }

                // Ensure event handlers are unbound to prevent duplicate binding
                _videoCaptureDevice.NewFrame -= OnNewFrame;
                // Removing before adding keeps exactly one subscription even if this method runs
                // more than once for the same device.
                _videoCaptureDevice.NewFrame += OnNewFrame;

                // Set camera resolution (if device supports)
                if (_videoCaptureDevice.VideoCapabilities != null && _videoCaptureDevice.VideoCapabilities.Length > 0)
                {
                    Logger.Info($"Camera device supports {_videoCaptureDevice.VideoCapabilities.Length} video resolutions:");
                    for (int i = 0; i < _videoCaptureDevice.VideoCapabilities.Length; i++)
                    {
                        var cap = _videoCaptureDevice.VideoCapabilities[i];
                        Logger.Info($"Resolution {i}: {cap.FrameSize.Width}x{cap.FrameSize.Height} @ {cap.AverageFrameRate} fps");
                    }

                    // Select preferred resolution (1920x1080), fallback to other high resolution settings
                    var preferredCapability = SelectPreferredResolution(_videoCaptureDevice.VideoCapabilities);
                    // Set before Start, so the chosen capability is the one the capture begins
                    // with; when the device lists no capabilities, its default format is used.
                    _videoCaptureDevice.VideoResolution = preferredCapability;
                    Logger.Info($"Selected camera resolution: {preferredCapability.FrameSize.Width}x{preferredCapability.FrameSize.Height}");
                    Logger.Info($"Selected frame rates - Average: {preferredCapability.AverageFrameRate} fps, Maximum: {preferredCapability.MaximumFrameRate} fps");
                }

                _videoCaptureDevice.Start();
                // Set after Start, so frames that arrive before this line are dropped by
                // OnNewFrame's first check.
                _isCapturing = true;

                Logger.Info("Camera capture started");

                // Add delayed check timer to verify AForge.NET startup status (after 10 seconds)
                var checkTimer = new System.Windows.Threading.DispatcherTimer
                {
                    Interval = TimeSpan.FromSeconds(10)
                };
                // The lambda captures checkTimer so it can stop itself, making this a one-shot
                // check 10 seconds after Start. It calls StopCamera only if capture is still on
                // and no frame has been drawn.
                checkTimer.Tick += (s, e) =>
                {
                    checkTimer.Stop();
                    if (_isCapturing && writeableBitmap == null)
                    {
                                    // Camera startup timeout triggered, stop the device
                                    Logger.Error("Camera Error: Camera startup timeout, device may be occupied by other applications");
                                    // StopCamera releases the device, frees the global slot and
                                    // hides the control, so another StartCameraFullscreen call is
                                    // needed to try again.
                                    StopCamera();
                                }
                            };
                            checkTimer.Start();
                        }
                        catch (Exception ex)
                        {
                            Logger.Error("Camera capture startup failed: " + ex.Message);
                            Logger.Error($"Exception details: {ex}");
                            throw;
                        }
                    }

                    /// <summary>
                    /// Video frame capture event handler
                    /// </summary>
                    private void OnNewFrame(object sender, NewFrameEventArgs eventArgs)
                    {
                        // Runs on the capture thread owned by the video device, not on the UI
                        // thread, so all UI work is posted to the dispatcher below.
                        try
                        {
                            // Check if capture status is still valid
                            if (!_isCapturing)
                                return;

                            // Retrieve new frame
                            var bitmap = (Bitmap)eventArgs.Frame.Clone();

                // The frame is cloned first so the copy outlives this event. BeginInvoke does not
                // wait, so the capture thread never blocks on the UI, and each queued delegate
                // owns and disposes its own clone.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // The delegate checks _isCapturing again, because StopCamera may run after the
                    // frame was queued.
                    try
                    {
                        // Check status again in UI thread
                        if (!_isCapturing)
                        {
                            bitmap.Dispose();
                            return;
                        }

                        // Initialize writeableBitmap and set resolution on the first frame
                        if (writeableBitmap == null)
                        {
                            // Null here means this is the first frame since the start. Once the
                            // bitmap is created below, the ten-second check in StartCameraCapture
                            // no longer stops the camera.
                            Logger.Info($"Received first frame, camera startup successful, displaying video. Actual stream resolution: {bitmap.Width}x{bitmap.Height}");
                                    Logger.Info($"Camera UI status - Visibility: {this.Visibility}, IsVisible: {this.IsVisible}, ActualWidth: {this.ActualWidth}, ActualHeight: {this.ActualHeight}");

                                    // Ensure Camera component is visible
                            if (this.Visibility != Visibility.Visible)
                            {
                                Logger.Error("Camera component was not visible when receiving first frame, forcing visibility");
                                this.Visibility = Visibility.Visible;
                                this.InvalidateVisual();
                                this.UpdateLayout();
                            }
                        }

                        // Decide whether to recreate writeableBitmap based on resolution state
                        if (writeableBitmap == null ||
                            writeableBitmap.PixelWidth != bitmap.Width ||
                            writeableBitmap.PixelHeight != bitmap.Height)
                        {
                            // A new WriteableBitmap is made on the first frame and whenever the
                            // frame size changes, and is assigned to CameraImageView so the view
                            // shows it.
                            if (writeableBitmap != null)
                            {
                                Logger.Info($"Camera resolution changed from {writeableBitmap.PixelWidth}x{writeableBitmap.PixelHeight} to {bitmap.Width}x{bitmap.Height}");
                            }

                            // Bgr24 matches the byte order of GDI+ Format24bppRgb, which stores
                            // each pixel as blue, green, red, so rows copy without conversion. At
                            // 96 DPI one pixel maps to one device-independent unit.
                            writeableBitmap = new WriteableBitmap(bitmap.Width, bitmap.Height, 96, 96,
                                System.Windows.Media.PixelFormats.Bgr24, null);

                            // Update image source
                            CameraImageView.Source = writeableBitmap;
                        }

                        // Copy image data using WritePixels
                        writeableBitmap.Lock();
                        // Requesting 24bpp RGB makes GDI+ hand back that layout even for frames
                        // stored in another format. Example: a 1920x1080 frame has a stride of
                        // 5760 bytes, so the buffer passed below is 5760 × 1080 = 6,220,800 bytes.
                        var bitmapData = bitmap.LockBits(
                            new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height),
                            System.Drawing.Imaging.ImageLockMode.ReadOnly,
                            System.Drawing.Imaging.PixelFormat.Format24bppRgb);

                        try
                        {
                            // Use WritePixels to copy image data directly
                            writeableBitmap.WritePixels(
                                new Int32Rect(0, 0, bitmap.Width, bitmap.Height),
                                bitmapData.Scan0,
                                bitmapData.Stride * bitmap.Height,
                                bitmapData.Stride);
                        }
                        finally
                        {
                            // Both unlocks run even when the copy throws, so neither bitmap stays
                            // locked for the next frame.
                            bitmap.UnlockBits(bitmapData);
                            writeableBitmap.Unlock();
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("Frame display failed: " + ex.Message);
                    }
                    finally
                    {
                        // The clone is disposed on every path through the delegate, including a
                        // failed draw.
                        bitmap.Dispose(); // Release bitmap resources
                    }
                }));
            }
            catch (Exception ex)
            {
                // Catches failures of the clone and of the posting on the capture thread; failures
                // while drawing are logged inside the delegate.
                Logger.Error("Video frame processing failed: " + ex.Message);
            }
        }

        #endregion
        #region Event Handlers
        /// <summary>
        /// Closing ends in StopCamera, which releases the device, frees the global slot and hides
        /// the control.
        /// </summary>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            StopCamera();
        }
        #endregion
        /// <summary>
        /// Unloading always stops capture, so a control removed from the tree does not keep the
        /// camera or the global slot.
        /// </summary>
        private void Camera_Unloaded(object sender, RoutedEventArgs e)
        {
            StopCamera();
        }
    }
    #endregion
}
