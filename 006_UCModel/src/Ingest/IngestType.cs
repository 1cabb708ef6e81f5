/*
 * Bit flags for Type-C input sources; Hdmi | Usbc combine to 3.
 */
using System;

namespace UC.Model.Ingest
{
    /// <summary>
    /// Type-C 输入源类型标识。
    /// </summary>
    [Flags]
    public enum IngestType : int
    {
        None = 0,
        Hdmi = 1 << 0,
        Usbc = 1 << 1,
        Console = 1 << 2,
    }
}
