// Hand-written in the shape the CsWin32 generator gives (the generator is not served here).

namespace Windows.Win32.Foundation;

internal struct RECT
{
    internal int left;
    internal int top;
    internal int right;
    internal int bottom;
}
