namespace ELNEBEXUnifyUpdateTool.Dto;

/// <summary>
/// Outcome carried by every JSON result line on stdout.
/// </summary>
public enum ErrorCode
{
    Success = 0,
    Downloading,
    ParameterError,
    NetworkError,
    UpdateFailed,
    SystemError,
    UnknownError
}
