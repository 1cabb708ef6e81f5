using System;
using System.CodeDom.Compiler;

namespace Windows.Win32.Foundation;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
[Flags]
internal enum GENERIC_ACCESS_RIGHTS : uint
{
    /// <summary>Read access.</summary>
    GENERIC_READ = 2147483648u,
    /// <summary>Write access.</summary>
    GENERIC_WRITE = 1073741824u,
    /// <summary>Execute access.</summary>
    GENERIC_EXECUTE = 536870912u,
    /// <summary>All possible access rights.</summary>
    GENERIC_ALL = 268435456u,
}
