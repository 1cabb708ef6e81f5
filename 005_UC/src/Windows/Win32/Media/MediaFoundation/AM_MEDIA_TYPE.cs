// Hand-written in the shape the CsWin32 generator gives this type (the generator is not served
// here); IEnumMediaTypes (DirectShow.cs) hands these out.
using System;
using System.CodeDom.Compiler;
using Windows.Win32.Foundation;

namespace Windows.Win32.Media.MediaFoundation;

/// <summary>Describes the format of a media sample.</summary>
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal unsafe partial struct AM_MEDIA_TYPE
{
    internal Guid majortype;
    internal Guid subtype;
    internal BOOL bFixedSizeSamples;
    internal BOOL bTemporalCompression;
    internal uint lSampleSize;
    internal Guid formattype;
    internal global::Windows.Win32.System.Com.IUnknown* pUnk;
    internal uint cbFormat;
    internal byte* pbFormat;
}
