using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32;
using UC.Common.Logging;
using UC.Model;
using Windows.Win32;
using Windows.Win32.Media.MediaFoundation;

namespace UC.Camera
{
    /// <summary>
    /// Camera in-use detector that polls Windows Registry and Media Foundation APIs
    /// </summary>
    internal partial class CameraInUseDetector : IDisposable
    {
        private const int REGISTRY_POLLING_INTERVAL_MS = 1000;  // Fast polling for registry
        private const int MF_POLLING_INTERVAL_MS = 5000;        // Slow polling for MF device locking

        private const int MF_E_DEVICE_IN_USE = unchecked((int)0xC00D3704);

        // Registry path for camera device usage
        private const string WEBCAM_CONSENT_BASE_PATH = @"Software\Microsoft\Windows\CurrentVersion\CapabilityAccessManager\ConsentStore\webcam";
        private const string NON_PACKAGED_SUBKEY = "NonPackaged";


        private System.Threading.Tasks.Task m_registryPollingTask;
        private System.Threading.Tasks.Task m_mfPollingTask;
        private CancellationTokenSource m_pollingCts;
        private readonly object m_lock = new object();
        private readonly ConcurrentDictionary<string, bool> m_deviceInUseStatus;

        private volatile bool m_cameraInUseFlag;  // Registry-based flag
        private bool m_disposed;

        public event EventHandler<CameraInUseStatusChangedEventArgs> InUseStatusChanged;

        public CameraInUseDetector()
        {
            m_deviceInUseStatus = new ConcurrentDictionary<string, bool>();
            m_cameraInUseFlag = false;
        }

        /// <summary>
        /// Starts the camera in-use detection using Registry and MF polling
        /// </summary>
        public void StartDetection()
        {
            lock (m_lock)
            {
                // A second call while running, or any call after Dispose, does nothing, so there
                // is never more than one pair of loops.
                if (m_disposed || m_pollingCts != null)
                    return;

                m_pollingCts = new CancellationTokenSource();

                // Start registry polling task (fast, 1 second)
                m_registryPollingTask = System.Threading.Tasks.Task.Run(() => RegistryPollingLoop(m_pollingCts.Token));

                // Start MF polling task (slow, 5 seconds, only when camera is in use)
                m_mfPollingTask = System.Threading.Tasks.Task.Run(() => MfPollingLoop(m_pollingCts.Token));

                Logger.Info("CameraInUseDetector: Detection started");
            }
        }

        /// <summary>
        /// Stops the camera in-use detection
        /// </summary>
        public void StopDetection()
        {
            CancellationTokenSource cts;
            System.Threading.Tasks.Task registryTask, mfTask;

            lock (m_lock)
            {
                if (m_pollingCts == null)
                    return;

                cts = m_pollingCts;
                registryTask = m_registryPollingTask;
                mfTask = m_mfPollingTask;

                // The fields are cleared while the lock is held, so concurrent Stop calls take the
                // tasks only once, and Start can run again as soon as the lock is released.
                m_pollingCts = null;
                m_registryPollingTask = null;
                m_mfPollingTask = null;
            }

            // Cancel and wait outside the lock to prevent deadlock
            cts.Cancel();

            try
            {
                // The wait is bounded to 5 seconds, so a stuck probe cannot hang Stop. A task
                // still running at that point keeps going briefly against a disposed token source.
                System.Threading.Tasks.Task.WaitAll(new[] { registryTask, mfTask }, TimeSpan.FromSeconds(5));
            }
            catch (AggregateException)
            {
                // Ignore cancellation exceptions
            }

            cts.Dispose();

            // Mark all devices as idle
            SetAllDevicesNotInUse();

            Logger.Info("CameraInUseDetector: Detection stopped");
        }

        /// <summary>
        /// Gets whether detection is currently enabled
        /// </summary>
        public bool IsDetectionEnabled
        {
            get
            {
                lock (m_lock)
                {
                    return m_pollingCts != null && !m_disposed;
                }
            }
        }

        /// <summary>
        /// Gets camera in-use status for a specific device
        /// </summary>
        public bool GetCameraInUseStatus(string deviceId)
        {
            // The lookup ignores case by scanning every entry, and it costs O(n). The dictionary
            // itself is keyed case-sensitively.
            foreach (var kvp in m_deviceInUseStatus)
            {
                if (string.Equals(kvp.Key, deviceId, StringComparison.OrdinalIgnoreCase))
                    return kvp.Value;
            }
            return false;
        }

        /// <summary>
        /// Gets camera in-use status for all tracked devices
        /// </summary>
        public IReadOnlyDictionary<string, bool> GetAllCameraInUseStatus()
        {
            // This returns the live dictionary, not a snapshot, so callers see later updates while
            // they read it.
            return m_deviceInUseStatus;
        }

        #region Polling Loops

        /// <summary>
        /// Fast registry polling loop (1 second)
        /// </summary>
        private async System.Threading.Tasks.Task RegistryPollingLoop(CancellationToken cancellationToken)
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                try
                {
                    bool anyDeviceInUse = CheckAnyCameraInUseViaRegistry();

                    // Only the flag is updated here; device entries are set busy only by the MF
                    // probe.
                    if (anyDeviceInUse != m_cameraInUseFlag)
                    {
                        m_cameraInUseFlag = anyDeviceInUse;
                        Logger.Info($"CameraInUseDetector: Registry flag changed -> {anyDeviceInUse}");
                    }

                    // When the registry shows no use, every device is reset on each tick. A device
                    // that the MF loop marked busy becomes idle again within about one second.
                    if (!anyDeviceInUse)
                        SetAllDevicesNotInUse();
                }
                catch (Exception ex)
                {
                    Logger.Error("CameraInUseDetector: Registry polling error: " + ex.Message);
                }

                // When cancellation happens during the delay, it throws OperationCanceledException
                // and ends the task. StopDetection absorbs this through its catch of
                // AggregateException.
                await System.Threading.Tasks.Task.Delay(REGISTRY_POLLING_INTERVAL_MS, cancellationToken);
            }
        }

        /// <summary>
        /// Slow MF polling loop (5 seconds, only active when camera in use)
        /// </summary>
        private async System.Threading.Tasks.Task MfPollingLoop(CancellationToken cancellationToken)
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                try
                {
                    // Only poll MF when registry indicates camera is in use
                    if (m_cameraInUseFlag)
                        DetectInUseDevicesViaMF();
                }
                catch (Exception ex)
                {
                    Logger.Error("CameraInUseDetector: MF polling error: " + ex.Message);
                }

                await System.Threading.Tasks.Task.Delay(MF_POLLING_INTERVAL_MS, cancellationToken);
            }
        }

        #endregion

        #region Registry Detection

        /// <summary>
        /// Checks whether any camera is currently in use via registry (fastest, no MF API)
        /// </summary>
        private static bool CheckAnyCameraInUseViaRegistry()
        {
            return CheckNonPackagedInUse() || CheckPackagedInUse();
        }

        /// <summary>
        /// Pattern for packaged-app names in the camera consent registry:
        /// a package name followed by an underscore and a 13-character lowercase publisher hash
        /// (e.g. "PackageName_8wekyb3d8bbwe").
        /// </summary>
        private static readonly Regex m_uwpPackageNamePattern = new Regex(
            @"^[A-Za-z0-9._-]+_[a-z0-9]{13}$",
            RegexOptions.Compiled);

        /// <summary>
        /// Checks NonPackaged subkey for non-UWP apps
        /// </summary>
        private static bool CheckNonPackagedInUse()
        {
            string nonPackagedPath = WEBCAM_CONSENT_BASE_PATH + "\\" + NON_PACKAGED_SUBKEY;

            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(nonPackagedPath))
            {
                if (key == null)
                    return false;

                foreach (string subKeyName in key.GetSubKeyNames())
                {
                    using (RegistryKey subKey = key.OpenSubKey(subKeyName))
                    {
                        if (subKey == null)
                            continue;

                        object stopTimeObj = subKey.GetValue("LastUsedTimeStop");
                        // Only a REG_QWORD value unboxes as long. A missing value or one of
                        // another type never counts as in use.
                        if (stopTimeObj is long stopTime)
                        {
                            // A stop time of zero means the app has started using the camera and
                            // has not stopped yet. Any nonzero value is a finished session.
                            if (stopTime == 0)
                                return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Checks for UWP devices via registry.
        /// The WebCam consent registry contains two kinds of subkeys:
        /// 1. packaged/UWP app consent keys under webcam (e.g. PackageName_13-char hash)
        /// 2. the NonPackaged subkey for classic Win32 apps
        /// Subkeys other than NonPackaged are only considered when they match the package-name pattern.
        /// </summary>
        private static bool CheckPackagedInUse()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(WEBCAM_CONSENT_BASE_PATH))
            {
                if (key == null)
                    return false;

                foreach (string subKeyName in key.GetSubKeyNames())
                {
                    if (string.Equals(subKeyName, NON_PACKAGED_SUBKEY, StringComparison.OrdinalIgnoreCase))
                        continue;

                    // Skipping names that do not match the pattern keeps non-package subkeys under
                    // the webcam key out of the check.
                    if (!m_uwpPackageNamePattern.IsMatch(subKeyName))
                        continue;

                    using (RegistryKey subKey = key.OpenSubKey(subKeyName))
                    {
                        if (subKey == null)
                            continue;

                        object stopTimeObj = subKey.GetValue("LastUsedTimeStop");
                        if (stopTimeObj is long stopTime)
                        {
                            if (stopTime == 0)
                                return true;
                        }
                    }
                }
            }

            return false;
        }

        #endregion

        #region Device Status Management

        /// <summary>
        /// Sets all devices to not in use status
        /// </summary>
        private void SetAllDevicesNotInUse()
        {
            // ConcurrentDictionary keys can be enumerated while other threads write to them. A
            // device added during this loop may be missed, and the next idle registry poll catches
            // it.
            foreach (string deviceId in m_deviceInUseStatus.Keys)
            {
                // The old value is read before the overwrite. This lets the event fire only for
                // devices that actually move from busy to idle; already idle devices stay silent.
                bool wasInUse = m_deviceInUseStatus.TryGetValue(deviceId, out bool value) && value;
                // ConcurrentDictionary operations are thread-safe, no lock needed
                m_deviceInUseStatus.AddOrUpdate(deviceId, false, (_, __) => false);
                
                if (wasInUse)
                {
                    string deviceIdCopy = deviceId;
                    // Handlers run on the thread pool so that a slow or throwing subscriber cannot
                    // stall a polling loop. As a result, events for different devices may arrive
                    // out of order.
                    System.Threading.Tasks.Task.Run(() =>
                    {
                        InUseStatusChanged?.Invoke(this, new CameraInUseStatusChangedEventArgs(deviceIdCopy, false));
                    });
                }
            }
            // Clearing the flag here also stops the MF loop from probing until the registry
            // reports use again.
            m_cameraInUseFlag = false;
        }

        /// <summary>
        /// Checks if a specific device is in use
        /// </summary>
        private static unsafe bool IsDeviceInUse(IMFActivate* dev)
        {
            IMFMediaSource* mediaSource = null;
            IMFAttributes* attributes = null;
            IMFSourceReader* sourceReader = null;
            IMFSample* sample = null;

            bool isInUse = false;

            try
            {
                var hr = PInvoke.MFCreateDeviceSource((IMFAttributes*)dev, &mediaSource);

                // The in-use code has to be checked before hr.Failed, because it is itself a
                // failure code and would otherwise be treated as an ordinary failure and reported
                // as idle.
                if (hr.Value == MF_E_DEVICE_IN_USE)
                {
                    isInUse = true;
                    return isInUse;
                }

                // A failed call or a null out-pointer ends the probe as idle; nothing after this
                // line is reached without a media source.
                if (hr.Failed || (nint)mediaSource == 0)
                    return isInUse;

                hr = PInvoke.MFCreateAttributes(&attributes, 1);
                if (hr.Failed || (nint)attributes == 0)
                    return isInUse;

                // Converters are disabled so the reader only needs the device's native formats.
                // The return value is ignored, so a failure here does not stop the probe.
                attributes->SetUINT32(PInvoke.MF_READWRITE_DISABLE_CONVERTERS, 1);

                hr = PInvoke.MFCreateSourceReaderFromMediaSource(mediaSource, attributes, &sourceReader);
                if (hr.Value == MF_E_DEVICE_IN_USE)
                {
                    isInUse = true;
                    return isInUse;
                }

                if (hr.Failed || (nint)sourceReader == 0)
                    return isInUse;

                uint actualStreamIndex, streamFlags;
                long timestamp;
                // Stream index 0 and no flags make this a blocking read of a single sample. With
                // exclusive access, the in-use error can surface here rather than when the reader
                // was created.
                hr = sourceReader->ReadSample(
                    0,
                    0,
                    &actualStreamIndex,
                    &streamFlags,
                    &timestamp,
                    &sample
                );

                // Any other result, including a failure, leaves isInUse false.
                if (hr.Value == MF_E_DEVICE_IN_USE)
                {
                    isInUse = true;
                }

                return isInUse;
            }
            catch
            {
                return isInUse;
            }
            finally
            {
                // Release happens in reverse order of creation, and each pointer is released only
                // if it was set, so an early return or an exception leaks no COM references.
                if ((nint)sample != 0)
                    sample->Release();

                if ((nint)sourceReader != 0)
                    sourceReader->Release();

                if ((nint)attributes != 0)
                    attributes->Release();

                if ((nint)mediaSource != 0)
                    mediaSource->Release();
            }
        }

        /// <summary>
        /// Updates device status and fires event if changed
        /// </summary>
        private void UpdateDeviceStatus(string deviceId, bool inUse)
        {
            // Reading the old value and writing the new one are two separate operations. If two
            // callers race on the same device, a change event can be duplicated or lost.
            bool wasInUse = m_deviceInUseStatus.TryGetValue(deviceId, out bool value) && value;
            // ConcurrentDictionary operations are thread-safe, no lock needed
            m_deviceInUseStatus.AddOrUpdate(deviceId, inUse, (_, __) => inUse);
            
            // Events fire only on transitions. A device seen for the first time as idle raises no
            // event, because its missing entry already reads as not in use.
            if (wasInUse != inUse)
            {
                Logger.Info("CameraInUseDetector: Device status changed - " + deviceId + " -> " + (inUse ? "InUse" : "Idle"));
                string deviceIdCopy = deviceId;
                bool inUseCopy = inUse;
                System.Threading.Tasks.Task.Run(() =>
                {
                    InUseStatusChanged?.Invoke(this, new CameraInUseStatusChangedEventArgs(deviceIdCopy, inUseCopy));
                });
            }
        }

        #endregion

        #region IDisposable Implementation

        public void Dispose()
        {
            // This check is outside m_lock, so two concurrent Dispose calls can both reach
            // StopDetection. That is harmless, because Stop returns early once the fields are
            // cleared.
            if (m_disposed)
                return;

            m_disposed = true;
            StopDetection();
        }

        #endregion
    }

    /// <summary>
    /// Event arguments for camera in-use status changes
    /// </summary>
    public class CameraInUseStatusChangedEventArgs : EventArgs
    {
        public CameraInUseStatusChangedEventArgs(string deviceId, bool isInUse)
        {
            DeviceId = deviceId;
            IsInUse = isInUse;
        }

        public string DeviceId { get; }
        public bool IsInUse { get; }
    }
}
