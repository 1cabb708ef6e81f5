/*
 * Regional exposure choices, numbered implicitly from None = 0 through Left = 5.
 */
namespace UC.Model.Sytazo
{
    /// <summary>
    /// 区域曝光模式。
    /// </summary>
    public enum SytazoRegionalExposureMode
    {
        None,
        Top,
        Bottom,
        Center,
        Right,
        Left,
    }
}
