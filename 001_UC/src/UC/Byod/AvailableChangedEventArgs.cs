/*
 * Event payload carrying availability state as an untyped JSON node.
 */
using System.Text.Json.Nodes;

namespace UC.Byod;

public record AvailableChangedEventArgs( JsonNode Available);
