using UC.Audio;

namespace UC.Windows.Tests;

/// <summary>
/// Without the Windows audio service the table stays empty (the constructor only logs), so these
/// follow the argument and lookup rules that run before any COM call.
/// </summary>
public class AudioApiTests
{
    [Fact]
    public async Task SupportedListRejectsTheCountMarkerAndFiltersByFlow()
    {
        await Assert.ThrowsAsync<ArgumentException>(() => AudioApi.GetSupportedAudioListAsync(UDataFlow.EDataFlow_enum_count));
        Assert.Empty(await AudioApi.GetSupportedAudioListAsync(UDataFlow.eAll));
        Assert.Empty(await AudioApi.GetSupportedAudioListAsync(UDataFlow.eCapture));
    }

    [Fact]
    public void UnknownEndpointIsRejectedBeforeTheDefaultIsChanged()
    {
        Assert.Throws<KeyNotFoundException>(() => AudioApi.GetAudioDeviceInfo("{0.0.1.00000000}.{missing}"));
        Assert.Throws<KeyNotFoundException>(() => AudioApi.SetDefaultAudioDevice("{0.0.1.00000000}.{missing}", URole.eConsole));
    }
}
