/*
 * Lays out a COM array description whose bounds trail the struct inline. SizeOf gives the bytes
 * needed for a given bound count.
 */
namespace Windows.Win32.System.Ole;

[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal unsafe struct ARRAYDESC
{
    internal System.Com.TYPEDESC tdescElem;

    internal ushort cDims;

    internal VariableLengthInlineArray<System.Com.SAFEARRAYBOUND> rgbounds;

    internal static int SizeOf(int count)
    {
        var size=sizeof(ARRAYDESC);

        // sizeof already covers one bound, so a count of 3 adds 2 × sizeof(SAFEARRAYBOUND). Counts
        // of 0 and 1 return the bare size, negative counts throw, and an overflowing product
        // throws OverflowException.
        if (count > 1)
            size += checked((count - 1)*sizeof(System.Com.SAFEARRAYBOUND));
        else if (count < 0)
            throw new global::System.ArgumentOutOfRangeException();

        return size;
    }

}
