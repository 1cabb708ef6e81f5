/*
 * Groups monitor and screen entries; the constructor starts both lists empty, so callers can add
 * to them without a null check.
 */
namespace UC.InfoCollection.Models;

public record DisplayInfo
{
    public List<MonitorItem> MonitorList { get; init; }
    public List<ScreenItem> ScreenList { get; init; }

    public DisplayInfo()
    {
        MonitorList = new List<MonitorItem>();
        ScreenList = new List<ScreenItem>();
    }
}
