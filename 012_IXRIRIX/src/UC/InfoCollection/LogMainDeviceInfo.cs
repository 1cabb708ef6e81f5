namespace UC.InfoCollection;

/// <summary>
/// Names a device and flags which of the PC, board and touch console parts it includes.
/// </summary>
public record LogMainDeviceInfo(string Name, bool Pc, bool Board, bool TouchConsole);
