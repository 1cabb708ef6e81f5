namespace UC.Audio
{
    /// <summary>
    /// The role a default audio endpoint serves. The values are those of the Windows ERole, because
    /// PolicyConfig passes them on as they are.
    /// </summary>
    public enum URole
    {
        eConsole = 0,
        eMultimedia = 1,
        eCommunications = 2,
    }
}
