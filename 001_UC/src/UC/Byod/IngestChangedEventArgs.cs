/*
 * Event payload pairing a ChannelType with whether it is now ingested.
 */
using UC.Model.Byod;

namespace UC.Byod;

public record IngestChangedEventArgs(ChannelType ChannelType, bool IsIngested);
