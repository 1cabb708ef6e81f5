/*
 * Immutable record of one device and its driver details; only Id must be set when it is created,
 * while every other property may stay null.
 */
using System.Diagnostics.CodeAnalysis;

namespace UC.InfoCollection.Models;

public record DeviceInfo
{
    public string? Name { get; init; }
    public required string Id { get; init; }
    public string? DriverVersion { get; init; }
    public DateTime? DriverDate { get; init; }
    public string? DriverProvider { get; init; }
    public string? Status { get; init; }
    public string? PnpClass { get; init; }
    public string? Location { get; init; }
    public IReadOnlyList<string>? HardwareId { get; init; }
    public IReadOnlyList<string>? CompatibleId { get; init; }
}
