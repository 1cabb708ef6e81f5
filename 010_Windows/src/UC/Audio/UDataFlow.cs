namespace UC.Audio
{
    /// <summary>
    /// The direction of an audio endpoint. The values are those of the Windows EDataFlow, because
    /// AudioApi casts between the two.
    /// </summary>
    public enum UDataFlow
    {
        eRender = 0,
        eCapture = 1,
        eAll = 2,
        EDataFlow_enum_count = 3,
    }
}
