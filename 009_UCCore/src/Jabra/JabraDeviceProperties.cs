/*
 * Plain property bag: two string settings and one nullable integer latency.
 */
namespace UC.Core.Jabra
{
    public class JabraDeviceProperties
    {
        public string PlazaMode { get; set; }
        public string ZoomMode2 { get; set; }
        public int? IntelligentZoomLatency { get; set; }
    }
}
