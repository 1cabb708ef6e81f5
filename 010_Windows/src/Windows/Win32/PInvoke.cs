using Windows.Win32.Foundation;

namespace Windows.Win32
{
    internal static partial class PInvoke
    {
        /// <summary>The endpoint's friendly name (a string).</summary>
        internal static readonly PROPERTYKEY PKEY_Device_FriendlyName = new PROPERTYKEY { fmtid = new global::System.Guid(0xA45C254E, 0xDF1C, 0x4EFD, 0x80, 0x20, 0x67, 0xD1, 0x46, 0xA8, 0x50, 0xE0), pid = 14 };

        /// <summary>The id of the physical device (container) the endpoint belongs to (a GUID).</summary>
        internal static readonly PROPERTYKEY PKEY_Device_ContainerId = new PROPERTYKEY { fmtid = new global::System.Guid(0x8C7ED206, 0x3F8A, 0x4827, 0xB3, 0xAB, 0xAE, 0x9E, 0x1F, 0xAE, 0xFC, 0x6C), pid = 2 };
    }
}
