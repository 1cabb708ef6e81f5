// Hand-written in the shape the CsWin32 generator gives (the generator is not served here).

namespace Windows.Win32.System.SystemInformation;

internal struct OSVERSIONINFOEXW
{
    internal uint dwOSVersionInfoSize;
    internal uint dwMajorVersion;
    internal uint dwMinorVersion;
    internal uint dwBuildNumber;
    internal uint dwPlatformId;
    internal __char_128 szCSDVersion;
    internal ushort wServicePackMajor;
    internal ushort wServicePackMinor;
    internal ushort wSuiteMask;
    internal byte wProductType;
    internal byte wReserved;
}
