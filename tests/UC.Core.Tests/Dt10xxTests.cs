using System.Reflection;
using System.Runtime.InteropServices;
using UC.Core.Sytazo.Console;

namespace UC.Core.Tests;

public class Dt10xxTests
{
    [Fact]
    public void HidStructsHaveTheNativeSizes()
    {
        Assert.Equal(72, Marshal.SizeOf<HIDP_VALUE_CAPS>());
        Assert.Equal(64, Marshal.SizeOf<HIDP_CAPS>());
    }

    [Fact]
    public void FirmwareFileVersionIsReadBackwardsFromItsFixedOffset()
    {
        var getVersion = typeof(Dt10xxUtility).GetMethod("GetVersionFromBuffer", BindingFlags.Static | BindingFlags.NonPublic)!;
        var buffer = new byte[0x180021];
        buffer[0x18001C] = 0x04;
        buffer[0x18001D] = 0x03;
        buffer[0x18001E] = 0x02;
        buffer[0x18001F] = 0x1A;
        Assert.Equal("1A.02.03.04", getVersion.Invoke(null, [buffer]));
        Assert.Equal("Unknown", getVersion.Invoke(null, [new byte[0x18001F]]));
    }
}
