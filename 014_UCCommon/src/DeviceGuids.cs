namespace UC.Common;

/// <summary>Windows device interface class GUIDs (hidclass.h, ks.h, ksmedia.h).</summary>
public static class DeviceGuids
{
    public static readonly Guid GUID_DEVINTERFACE_HID = new("4D1E55B2-F16F-11CF-88CB-001111000030");
    public static readonly Guid KSCATEGORY_AUDIO = new("6994AD04-93EF-11D0-A3CC-00A0C9223196");
    public static readonly Guid KSCATEGORY_CAPTURE = new("65E8773D-8F56-11D0-A3B9-00A0C9223196");
    public static readonly Guid KSCATEGORY_RENDER = new("65E8773E-8F56-11D0-A3B9-00A0C9223196");
    public static readonly Guid KSCATEGORY_VIDEO = new("6994AD05-93EF-11D0-A3CC-00A0C9223196");
    public static readonly Guid KSCATEGORY_VIDEO_CAMERA = new("E5323777-F976-4F5B-9B55-B94699C46E44");
}
