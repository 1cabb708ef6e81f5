using System.Collections.Generic;
using IXRIRIX.InfoCollection.Models;
using System.Text.Json.Serialization;

namespace IXRIRIX.Core.InfoCollection.Models;

[JsonSerializable(typeof(IReadOnlyList<PowerPlan>))]
[JsonSerializable(typeof(IReadOnlyList<ScheduledTask>))]
[JsonSerializable(typeof(IReadOnlyList<InstalledApplication>))]
[JsonSerializable(typeof(StartupItemInfo))]
[JsonSerializable(typeof(NetworkQualityStatus))]
[JsonSerializable(typeof(DisplayInfo))]
[JsonSerializable(typeof(McuVersionInfo))]
[JsonSerializable(typeof(BoardInfo))]
internal partial class SerializerContext : JsonSerializerContext;
