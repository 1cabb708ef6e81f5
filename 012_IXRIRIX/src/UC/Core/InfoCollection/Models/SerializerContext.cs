/*
 * Registers the listed model types for source-generated JSON serialization, then replaces the
 * default context with one whose options write indented JSON and escape fewer characters.
 */
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using UC.InfoCollection.Models;

namespace UC.Core.InfoCollection.Models;

[JsonSerializable(typeof(IReadOnlyList<PowerPlan>))]
[JsonSerializable(typeof(IReadOnlyList<ScheduledTask>))]
[JsonSerializable(typeof(IReadOnlyList<InstalledApplication>))]
[JsonSerializable(typeof(StartupItemInfo))]
[JsonSerializable(typeof(NetworkQualityStatus))]
[JsonSerializable(typeof(DisplayInfo))]
[JsonSerializable(typeof(McuVersionInfo))]
[JsonSerializable(typeof(BoardInfo))]
internal partial class SerializerContext : JsonSerializerContext
{
    static SerializerContext()
    {
        // Copies the options from the generated Default and then replaces Default, so later users
        // of SerializerContext.Default get the modified settings.
        Default = new SerializerContext(CreateJsonSerializerOptions(Default));
    }

    private static JsonSerializerOptions CreateJsonSerializerOptions(SerializerContext defaultContext) => new JsonSerializerOptions(defaultContext.GeneratedSerializerOptions)
    {
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        WriteIndented = true,
    };
}
