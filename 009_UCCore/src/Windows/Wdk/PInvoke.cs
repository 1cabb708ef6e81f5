using System.CodeDom.Compiler;
using System.Runtime.InteropServices;
using global::Windows.Win32.Foundation;

using Guid = global::System.Guid;
namespace Windows.Wdk;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal static class PInvoke
{
    internal static readonly Guid GUID_DEVINTERFACE_GRAPHICSPOWER = new(0xEA5C6870u, 0xE93C, 0x4588, 0xBE, 0xF1, 0xFE, 0xC4, 0x2F, 0xC9, 0x42, 0x9A);
}
