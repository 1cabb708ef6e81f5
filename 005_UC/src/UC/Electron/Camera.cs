/*
 * Connects camera queries and change notifications from CameraApi to callers that pass dynamic
 * inputs and callbacks of type Func<object, Task<object>>. The static constructor hooks two
 * CameraApi events once. Each event is fanned out to every registered callback on its own
 * thread-pool task, with an anonymous object as payload. Callers subscribe to get a GUID token and
 * later unsubscribe with it; the subscriber maps are static, so all instances share them. In-use
 * detection starts when the in-use subscriber map goes from empty to one entry and stops when it
 * becomes empty again, both under one lock.
 */
using System.Collections.Concurrent;
using UC.Camera;
using UC.Common;
using UC.Common.Logging;

namespace UC.Electron;

public class Camera
{
    #region Fields

    /// <summary>
    /// Maps each GUID token to its callback; it is static, so every Camera instance registers into
    /// and notifies from the same set.
    /// </summary>
    private static readonly ConcurrentDictionary<string, Func<object, Task<object>>> CameraSubscribers;
    private static readonly ConcurrentDictionary<string, Func<object, Task<object>>> CameraInUseSubscribers;
    /// <summary>
    /// Guards the add/remove together with the count check and the start/stop detection call, so
    /// two concurrent subscribes or unsubscribes cannot both see themselves as first or last.
    /// </summary>
    private static readonly object InUseDetectionLock = new object();

    #endregion

    #region Constructor

    /// <summary>
    /// Runs once, before the class is first used, so both event handlers are attached exactly once
    /// for the life of the process; nothing here detaches them.
    /// </summary>
    static Camera()
    {
        CameraSubscribers = new ConcurrentDictionary<string, Func<object, Task<object>>>();
        CameraInUseSubscribers = new ConcurrentDictionary<string, Func<object, Task<object>>>();

        Logger.Info("Camera static constructor: registering camera device change handler");

        CameraApi.CameraDevicesChanged += OnCameraDevicesChanged;
        CameraApi.InUseStatusChanged += OnCameraInUseStatusChanged;
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Event handler for CameraApi.CameraDevicesChanged event.
    /// </summary>
    private static void OnCameraDevicesChanged(object sender, CameraDeviceChangeEventArgs e)
    {
        Logger.Info($"Camera.OnCameraDevicesChanged, id: {e.CameraDevice.DeviceId}, name: {e.CameraDevice.Name}, builtIn: {e.CameraDevice.IsBuiltInCamera}, actived: {e.IsActived}");

        // Enumerating a ConcurrentDictionary does not throw on concurrent changes, so a subscriber
        // added or removed during this loop may or may not be notified for this event.
        foreach (var subscriber in CameraSubscribers)
        {
            // Fire-and-forget: the event handler returns without waiting, so a slow callback does
            // not hold up the event source, and subscribers may run in any order.
            _ = Task.Run(() =>
            {
                try
                {
                    Logger.Debug($"Camera.OnCameraDevicesChanged notify subscriber: {subscriber.Key}");
                    // The Task returned by the callback is discarded, so the catch below sees only
                    // exceptions thrown synchronously by Invoke.
                    subscriber.Value.Invoke(
                        new
                        {
                            id = e.CameraDevice.DeviceId,
                            name = e.CameraDevice.Name,
                            builtIn = e.CameraDevice.IsBuiltInCamera,
                            actived = e.IsActived
                        });
                }
                catch(Exception ex)
                {
                    Logger.Error($"Camera.OnCameraDevicesChanged notify error, token: {subscriber.Key}, {ex}");
                }
            });
        }
    }

    /// <summary>
    /// Event handler for CameraApi.InUseStatusChanged event.
    /// </summary>
    private static void OnCameraInUseStatusChanged(object sender, CameraInUseStatusChangedEventArgs e)
    {
        Logger.Info($"Camera.OnCameraInUseStatusChanged, id: {e.DeviceId}, inUse: {e.IsInUse}");

        foreach (var subscriber in CameraInUseSubscribers)
        {
            _ = Task.Run(() =>
            {
                try
                {
                    Logger.Debug($"Camera.OnCameraInUseStatusChanged notify subscriber: {subscriber.Key}");
                    subscriber.Value.Invoke(
                        new
                        {
                            id = e.DeviceId,
                            inUse = e.IsInUse
                        });
                }
                catch (Exception ex)
                {
                    Logger.Error($"Camera.OnCameraInUseStatusChanged notify error, token: {subscriber.Key}, {ex}");
                }
            });
        }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Synchronously enumerates and returns information about all available camera devices in the system.
    /// </summary>
    public async Task<object> GetCameraDeviceList(dynamic a)
    {
        // The same trace value prefixes every log line of this call so they can be matched up.
        var trace = TraceToken.Newest;
        try
        {
            Logger.Info($"[{trace}]Camera.GetCameraDeviceList");

            // ToList materializes the projection once, so the count can be logged and the caller
            // gets a fixed list rather than a lazy query.
            var devices = CameraApi.GetCameraDeviceList()
                .Select(e => new
                {
                    id = e.DeviceId,
                    name = e.Name,
                    builtIn = e.IsBuiltInCamera,
                    inUse = e.IsInUse
                })
                .ToList();

            Logger.Info($"[{trace}]Camera.GetCameraDeviceList success, count: {devices.Count}");

            // Task.FromResult is already complete, so the method finishes synchronously despite
            // being async.
            return await Task.FromResult(devices);
        }
        catch(Exception ex)
        {
            Logger.Error($"[{trace}]Camera.GetCameraDeviceList error: {ex}");
            // Rethrowing after logging passes the original exception and stack trace to the
            // caller.
            throw;
        }
    }

    /// <summary>
    /// Retrieves camera device information by its device ID.
    /// </summary>
    public async Task<object> GetCameraDeviceInfo(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            // Bound at runtime; if input has no id member the binder throws, and the catch logs
            // and rethrows it.
            string id = input.id;

            Logger.Info($"[{trace}]Camera.GetCameraDeviceInfo, id: {id}");

            var info = CameraApi.GetCameraDeviceInfo(id);
            var result = new 
            {
                id = info.DeviceId,
                name = info.Name,
                builtIn = info.IsBuiltInCamera,
                inUse = info.IsInUse
            };

            Logger.Info($"[{trace}]Camera.GetCameraDeviceInfo success");

            return await Task.FromResult(result);
        }
        catch(Exception ex)
        {
            Logger.Error($"[{trace}]Camera.GetCameraDeviceInfo error: {ex}");
            throw;
        }
    }

    /// <summary>
    /// Subscribes to camera device change events.
    /// </summary>
    public async Task<object> SubscribeCameraDevicesChanged(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            var token = Guid.NewGuid().ToString();
            // A direct cast: an input that is not this exact delegate type throws
            // InvalidCastException, which is logged and rethrown.
            Func<object, Task<object>> callback = (Func<object, Task<object>>)input;

            Logger.Info($"[{trace}]Camera.SubscribeCameraDevicesChanged, token: {token}");

            // A fresh GUID makes a key clash practically impossible, so TryAdd normally returns
            // true; on false the caller gets an empty string instead of a token.
            bool result = CameraSubscribers.TryAdd(token, callback);

            Logger.Info($"[{trace}]Camera.SubscribeCameraDevicesChanged success, token: {token}, result: {result}");

            return await Task.FromResult(result ? token : string.Empty);
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]Camera.SubscribeCameraDevicesChanged error: {ex}");
            throw;
        }
    }

    /// <summary>
    /// Unsubscribes from camera device change events.
    /// </summary>
    public async Task<object> UnsubscribeCameraDevicesChanged(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            // A null token makes TryRemove throw ArgumentNullException, which reaches the catch.
            string token = (string)input;

            Logger.Info($"[{trace}]Camera.UnsubscribeCameraDevicesChanged, token: {token}");

            // An unknown or already removed token returns false rather than throwing.
            bool result = CameraSubscribers.TryRemove(token, out _);

            Logger.Info($"[{trace}]Camera.UnsubscribeCameraDevicesChanged success, token: {token}, result: {result}");

            return await Task.FromResult(result);
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]Camera.UnsubscribeCameraDevicesChanged error: {ex}");
            throw;
        }
    }

    /// <summary>
    /// Subscribes to camera in-use status change events.
    /// </summary>
    public async Task<object> SubscribeCameraInUseStatusChanged(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            var token = Guid.NewGuid().ToString();
            Func<object, Task<object>> callback = (Func<object, Task<object>>)input;

            Logger.Info($"[{trace}]Camera.SubscribeCameraInUseStatusChanged, token: {token}");

            bool result;
            lock (InUseDetectionLock)
            {
                result = CameraInUseSubscribers.TryAdd(token, callback);
                // A count of 1 right after a successful add means the map was empty before: going
                // from 0 to 1 starts detection, going from 1 to 2 does not.
                if (result && CameraInUseSubscribers.Count == 1)
                {
                    Logger.Info($"[{trace}]Camera.SubscribeCameraInUseStatusChanged: first subscriber, starting detection");

                    // Called inside the lock, so a concurrent unsubscribe cannot stop detection
                    // between this add and the start.
                    CameraApi.StartInUseDetection();
                }
            }

            Logger.Info($"[{trace}]Camera.SubscribeCameraInUseStatusChanged success, token: {token}, result: {result}");

            return await Task.FromResult(result ? token : string.Empty);
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]Camera.SubscribeCameraInUseStatusChanged error: {ex}");
            throw;
        }
    }

    /// <summary>
    /// Unsubscribes from camera in-use status change events.
    /// </summary>
    public async Task<object> UnsubscribeCameraInUseStatusChanged(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string token = (string)input;

            Logger.Info($"[{trace}]Camera.UnsubscribeCameraInUseStatusChanged, token: {token}");

            bool result;
            lock (InUseDetectionLock)
            {
                result = CameraInUseSubscribers.TryRemove(token, out _);
                // Only a removal that succeeded and left the map empty stops detection: 2 to 1
                // keeps it running, 1 to 0 stops it, and an unknown token leaves it as it was.
                if(result && CameraInUseSubscribers.IsEmpty)
                {
                    Logger.Info($"[{trace}]Camera.UnsubscribeCameraInUseStatusChanged: last subscriber removed, stopping detection");

                    CameraApi.StopInUseDetection();
                }
            }

            Logger.Info($"[{trace}]Camera.UnsubscribeCameraInUseStatusChanged success, token: {token}, result: {result}");

            // The caller gets true only if the token was registered and has now been removed.
            return await Task.FromResult(result);
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]Camera.UnsubscribeCameraInUseStatusChanged error: {ex}");
            throw;
        }
    }

    #endregion
}
