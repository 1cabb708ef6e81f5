using System.Collections.Generic;
using System.Text.Json.Serialization;
using IXRIRIX.InfoCollection.Models;

namespace IXRIRIX.Core.InfoCollection.Models;

[JsonSerializable(typeof(IReadOnlyList<InstalledApplication>))]
[JsonSerializable(typeof(IReadOnlyList<PowerPlan>))]
[JsonSerializable(typeof(IReadOnlyList<ScheduledTask>))]
[JsonSerializable(typeof(StartupItemInfo))]
[JsonSerializable(typeof(NetworkQualityStatus))]
[JsonSerializable(typeof(DisplayInfo))]
[JsonSerializable(typeof(McuVersionInfo))]
[JsonSerializable(typeof(BoardInfo))]
internal partial class SerializerContext : JsonSerializerContext
{
}
