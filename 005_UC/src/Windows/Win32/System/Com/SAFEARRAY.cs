namespace Windows.Win32.System.Com;

#region Additional Methods

/// <summary>
/// Describes a native safe array header; its bounds array has one entry per dimension and runs past
/// the end of the struct.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal struct SAFEARRAY
{
    internal ushort cDims;
    internal ADVANCED_FEATURE_FLAGS fFeatures;
    internal uint cbElements;
    internal uint cLocks;
    internal unsafe void* pvData;
    /// <summary>
    /// The struct holds room for one bound inline; further bounds follow in memory, which is why
    /// SizeOf adds them separately.
    /// </summary>
    internal VariableLengthInlineArray<SAFEARRAYBOUND> rgsabound;

    /// <summary>Gets the number of bytes required by to store a structure and a given number of contiguous elements.</summary>
    /// <param name="count">The number of contiguous instances to account for. The value is expected to be at least <c>1</c>.</param>
    /// <returns>The minimum number of bytes required.</returns>
    /// <exception cref="global::System.ArgumentOutOfRangeException">Thrown when <paramref name="count"/> is less than <c>0</c>.</exception>
    internal static unsafe int SizeOf(int count)
    {
        // This size already covers one bound, so both 0 and 1 return the plain struct size.
        var result = sizeof(SAFEARRAY);

        if (count > 1)
        {
            // Example: for 3 dimensions the result is sizeof(SAFEARRAY) plus two more bounds.
            // checked turns a too-large count into an OverflowException.
            result += checked((count - 1) * sizeof(SAFEARRAYBOUND));
        }
        else if (count < 0)
        {
            // A negative count is rejected, but zero is allowed and treated the same as one.
            throw new global::System.ArgumentOutOfRangeException();
        }

        return result;
    }
}
#endregion
