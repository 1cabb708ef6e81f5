/*
 * Event payload carrying a new volume as an untyped JSON node.
 */
using System.Text.Json.Nodes;

namespace UC.Byod;

public record AudioVolumeChangedEventArgs(JsonNode Volume);
