/*
 * Immutable record describing the operating system: required version and product type, optional
 * startup time, installed updates, locale settings, and three environment-variable maps kept apart
 * by scope.
 */
using System;
using System.Collections.Generic;

namespace UC.InfoCollection.Models;
public record class WindowSystemInfo
{
    public required string SystemVersion { get; init; }

    public required string ProductType { get; init; }

    public DateTime? StartupTime { get; init; }

    /// <summary>
    /// Defaults to an empty list when not set, unlike the lists and maps below, which stay null if
    /// omitted.
    /// </summary>
    public IReadOnlyList<string> InstalledUpdates { get; init; } = [];

    public string CountryName { get; init; }

    public IReadOnlyList<string> Languages { get; init; }

    public string TimeZone { get; init; }

    public string DateTimeFormat { get; init; }

    public IReadOnlyDictionary<string, string> EnvironmentVariables { get; init; }

    public IReadOnlyDictionary<string, string> UserEnvironmentVariables { get; init; }

    public IReadOnlyDictionary<string, string> MachineEnvironmentVariables { get; init; }
}
