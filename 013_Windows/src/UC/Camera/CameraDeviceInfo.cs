/*
 * Describes one camera with its instance id, symbolic link, name and built-in flag, all fixed at
 * creation, plus an IsInUse flag that list queries rewrite in place.
 */
namespace UC.Camera;

public class CameraDeviceInfo
{
    public CameraDeviceInfo(string deviceId, string symbolicLink, string name, bool isBuiltInCamera, bool isInUse = false)
    {
        DeviceId = deviceId;
        SymbolicLink = symbolicLink;
        Name = name;
        IsBuiltInCamera = isBuiltInCamera;
        IsInUse = isInUse;
    }

    public string DeviceId { get; }

    public string SymbolicLink { get; }

    public string Name { get; }

    public bool IsBuiltInCamera { get; }

    public bool IsInUse { get; set; }
}
