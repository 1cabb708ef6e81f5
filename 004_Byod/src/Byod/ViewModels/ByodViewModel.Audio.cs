/*
 * Keeps the view model's microphone and speaker state in step with the BYOD API: the volume JSON
 * nodes, the mute flags, and the current and supported microphones. User actions call ByodApi
 * first. The speaker volume is then read back from the device, while the microphone volume and
 * speaker mute nodes are rebuilt locally from the previous node. Backend callbacks are queued onto
 * m_dispatcher before they touch any property. _speakerVolumeBeforeMute is shared by mute, unmute,
 * increase, decrease and the speaker read, so unmuting restores the last level seen above zero.
 * _isVolumeAdjusting makes increase and decrease turn away each other's calls while one is
 * awaiting.
 */
using System.Diagnostics;
using System.Windows.Threading;
using Byod.Services;
using UC.Audio;
using UC.Byod;
using UC.Common.Logging;
using System.Text.Json.Nodes;
using System.Text.Json;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Byod.ViewModels;

/// <summary>
/// BYOD ViewModel - Audio Management
/// </summary>
internal partial class ByodViewModel
{
    /// <summary>
    /// Subscribes to audio device change events during construction
    /// </summary>
    private void SubscribeAudioDeviceEvents()
    {
        // Called by the constructor only when SystemHelper.IsIfpDevice is true, so on other
        // devices the microphone and speaker device-change handlers below never run.
        Logger.Info("Subscribing to audio device change events");
        
        // Subscribe to ByodService events
        ByodService.Instance.MicrophoneDeviceChanged += OnByodMicrophoneDeviceChanged;
        ByodService.Instance.SpeakerDeviceChanged += OnByodSpeakerDeviceChanged;
    }

    #region Microphone Property

    /// <summary>
    /// Read elsewhere in this file through its "IsMuted", "Volume" and "SoundMode" keys; it is
    /// always replaced with a new node and never edited in place.
    /// </summary>
    private JsonNode? m_microphoneVolume;
    
    /// <summary>
    /// Microphone volume
    /// </summary>
    public JsonNode? MicrophoneVolume
    {
        get => m_microphoneVolume;
        private set
        {
            // JsonNode compares by reference, so a new node with identical content still counts as
            // a change and raises PropertyChanged.
            if (m_microphoneVolume != value)
            {
                m_microphoneVolume = value;
                OnPropertyChanged(nameof(MicrophoneVolume));
            }
        }
    }

    #endregion

    #region Speaker Property

    private JsonNode? m_speakerVolume;
    private bool m_audioAvailable;
    private bool m_microphoneMute;
    private bool m_speakerMute;
    /// <summary>
    /// Set before the first await and cleared in finally by both increase and decrease, so an
    /// exception cannot leave it stuck at true.
    /// </summary>
    private bool _isVolumeAdjusting = false;
    /// <summary>
    /// Level that unmute restores. The starting value 50 also acts as the "not yet initialised"
    /// marker in GetSpeakerVolumeAsync.
    /// </summary>
    private int _speakerVolumeBeforeMute = 50;

    /// <summary>
    /// Speaker volume
    /// </summary>
    public JsonNode? SpeakerVolume
    {
        get => m_speakerVolume;
        private set
        {
            if (m_speakerVolume != value)
            {
                m_speakerVolume = value;
                OnPropertyChanged(nameof(SpeakerVolume));
            }
        }
    }
    
    /// <summary>
    /// Audio available status
    /// </summary>
    public bool AudioAvailable
    {
        get => m_audioAvailable;
        private set
        {
            if (m_audioAvailable != value)
            {
                m_audioAvailable = value;
                OnPropertyChanged(nameof(AudioAvailable));
            }
        }
    }

    /// <summary>
    /// Microphone mute status
    /// </summary>
    public bool MicrophoneMute
    {
        get => m_microphoneMute;
        // Unlike the other setters this one is public, but it only changes the local flag and
        // notifies; SetMicrophoneMuteAsync is the path that also changes the device.
        set
        {
            if (m_microphoneMute != value)
            {
                m_microphoneMute = value;
                OnPropertyChanged(nameof(MicrophoneMute));
            }
        }
    }

    /// <summary>
    /// Speaker mute status
    /// </summary>
    public bool SpeakerMute
    {
        get => m_speakerMute;
        private set
        {
            if (m_speakerMute != value)
            {
                m_speakerMute = value;
                OnPropertyChanged(nameof(SpeakerMute));
            }
        }
    }

    /// <summary>
    /// Event to request showing speaker volume control
    /// </summary>
    public event EventHandler? SpeakerVolumeDisplayRequested;

    /// <summary>
    /// Request showing speaker volume control
    /// </summary>
    private void RequestShowSpeakerVolume()
    {
        // Raised synchronously on the calling thread; with no subscribers nothing happens.
        SpeakerVolumeDisplayRequested?.Invoke(this, EventArgs.Empty);
    }

    #endregion

    #region BYOD Microphone Device Management

    private AudioDeviceInfo? m_byodCurrentMicrophone;
    private IEnumerable<AudioDeviceInfo>? m_byodSupportedMicrophoneList;

    /// <summary>
    /// BYOD current microphone
    /// </summary>
    public AudioDeviceInfo? ByodCurrentMicrophone
    {
        get => m_byodCurrentMicrophone;
        private set
        {
            // The ShouldEnableMicrophoneControl getter reads this property, so it is notified as
            // well.
            if (m_byodCurrentMicrophone != value)
            {
                m_byodCurrentMicrophone = value;
                OnPropertyChanged(nameof(ByodCurrentMicrophone));
                OnPropertyChanged(nameof(ShouldEnableMicrophoneControl));
                Logger.Info($"BYOD current microphone changed - Microphone: {value?.Name ?? "null"}");
            }
        }
    }

    /// <summary>
    /// BYOD supported microphone list
    /// </summary>
    public IEnumerable<AudioDeviceInfo>? ByodSupportedMicrophoneList
    {
        get => m_byodSupportedMicrophoneList;
        private set
        {
            if (m_byodSupportedMicrophoneList != value)
            {
                m_byodSupportedMicrophoneList = value;
                OnPropertyChanged(nameof(ByodSupportedMicrophoneList));
                OnPropertyChanged(nameof(ShouldEnableMicrophoneControl));
                // Count() enumerates the sequence, running the query again if it is lazy.
                Logger.Info($"BYOD supported microphone list changed - Count: {value?.Count() ?? 0}");
            }
        }
    }

    /// <summary>
    /// Set microphone mute
    /// </summary>
    /// <param name="mute">Mute state</param>
    /// <returns>Success or failure</returns>
    public async Task<bool> SetMicrophoneMuteAsync(bool mute)
    {
        Logger.Info($"Setting microphone mute - Mute: {mute}");

        // The device call comes first, so if it throws, neither MicrophoneMute nor
        // MicrophoneVolume changes. The rebuilt node keeps the previous Volume and SoundMode,
        // falling back to 50 and 0. Example: muting with no earlier node gives {IsMuted:true,
        // Volume:50, SoundMode:0}.
        try
        {
            // Set static microphone for BYOD
            await UC.Byod.ByodApi.SetMicrophoneMuteAsync(mute);
            
            // Update mute status
            MicrophoneMute = mute;
            
            // Update volume property
            MicrophoneVolume = JsonSerializer.SerializeToNode(new
            {
                IsMuted = mute,
                Volume = MicrophoneVolume?["Volume"]?.GetValue<int>() ?? 50,
                SoundMode = MicrophoneVolume?["SoundMode"]?.GetValue<int>() ?? 0
            });
            
            Logger.Info($"Successfully set microphone mute - Mute: {mute}");
            return true;
        }
        catch (InvalidOperationException ex)
        {
            // Both catch blocks return false; only the log text differs.
            Logger.Error($"Invalid operation setting microphone mute - Mute: {mute}, Error: {ex.Message}");
            return false;
        }
        catch (Exception ex)
        {
            Logger.Error($"Unexpected error setting microphone mute - Mute: {mute}, Error: {ex.Message}");
            return false;
        }
    }

    #endregion

    #region BYOD Speaker Audio Management

    /// <summary>
    /// Increase speaker volume
    /// </summary>
    /// <param name="step">Volume step (default 2)</param>
    /// <returns>Success or failure</returns>
    public async Task<bool> IncreaseSpeakerVolumeAsync(int step = 2)
    {
        // A call that arrives while another increase or decrease is still awaiting returns false
        // without touching the device.
        if (_isVolumeAdjusting)
        {
            Logger.Debug("Volume adjustment already in progress, skipping");
            return false;
        }
        
        _isVolumeAdjusting = true;
        
        try
        {
            Logger.Info($"Increasing speaker volume by {step}");
            
            // While muted, a press does not add the step. It unmutes and restores
            // _speakerVolumeBeforeMute instead, so a mute taken at 40 comes back at 40, not 42.
            if (SpeakerMute)
            {
                await UC.Byod.ByodApi.SetSpeakerMuteAsync(false);
                await UC.Byod.ByodApi.SetSpeakerVolumeAsync(_speakerVolumeBeforeMute);
                Logger.Info($"Unmuted speaker and restored volume to {_speakerVolumeBeforeMute}");
            }
            else
            {
                await UC.Byod.ByodApi.IncreaseSpeakerVolumeAsync(step);
            }
            
            // This method never computes the new level itself. The read-back after a fixed 150 ms
            // pause is what updates SpeakerVolume, through GetSpeakerVolumeAsync.
            await Task.Delay(150);
            var volumeData = await GetSpeakerVolumeAsync();
            if (volumeData != null)
            {
                var isMuted = volumeData["IsMuted"]?.GetValue<bool>() ?? false;
                SpeakerMute = isMuted;
                
                // After an increase the read level always becomes the restore level; a missing
                // "Volume" key gives 50.
                var volume = volumeData["Volume"]?.GetValue<int>() ?? 50;
                _speakerVolumeBeforeMute = volume;
                
                Logger.Debug($"Volume retrieved after increase: {volumeData.ToString()}");
            }
            
            // Fires even when the read-back returned null, because only an exception makes this
            // method return false.
            RequestShowSpeakerVolume();
            return true;
        }
        catch (Exception ex)
        {
            Logger.Error($"Error increasing speaker volume: {ex.Message}");
            return false;
        }
        finally
        {
            _isVolumeAdjusting = false;
        }
    }

    /// <summary>
    /// Decrease speaker volume
    /// </summary>
    /// <param name="step">Volume step (default 2)</param>
    /// <returns>Success or failure</returns>
    public async Task<bool> DecreaseSpeakerVolumeAsync(int step = 2)
    {
        // This is the same flag that increase uses, so an increase and a decrease cannot overlap
        // either.
        if (_isVolumeAdjusting)
        {
            Logger.Debug("Volume adjustment already in progress, skipping");
            return false;
        }
        
        _isVolumeAdjusting = true;
        
        try
        {
            Logger.Info($"Decreasing speaker volume by {step}");
            
            // There is no muted branch here: the step is sent to the device whether or not the
            // speaker is muted.
            await UC.Byod.ByodApi.DecreaseSpeakerVolumeAsync(step);
            
            await Task.Delay(150);
            var volumeData = await GetSpeakerVolumeAsync();
            if (volumeData != null)
            {
                var isMuted = volumeData["IsMuted"]?.GetValue<bool>() ?? false;
                SpeakerMute = isMuted;
                
                // The restore level is updated only when the read-back says unmuted. If the
                // backend reports muted after a decrease, the earlier nonzero level is kept for
                // the next unmute.
                if (!isMuted)
                {
                    var volume = volumeData["Volume"]?.GetValue<int>() ?? 50;
                    _speakerVolumeBeforeMute = volume;
                }
                
                Logger.Debug($"Volume retrieved after decrease: {volumeData.ToString()}");
            }
            
            RequestShowSpeakerVolume();
            return true;
        }
        catch (Exception ex)
        {
            Logger.Error($"Error decreasing speaker volume: {ex.Message}");
            return false;
        }
        finally
        {
            _isVolumeAdjusting = false;
        }
    }

    /// <summary>
    /// Set speaker mute
    /// </summary>
    /// <param name="mute">Mute state</param>
    /// <returns>Success or failure</returns>
    public async Task<bool> SetSpeakerMuteAsync(bool mute)
    {
        Logger.Info($"Setting speaker mute - Mute: {mute}");

        try
        {
            // Mute saves the level from the last SpeakerVolume node, and only when it is above 0.
            // A second mute, which sees Volume 0, therefore cannot overwrite the restore level.
            if (mute)
            {
                if (SpeakerVolume != null)
                {
                    var currentVolume = SpeakerVolume["Volume"]?.GetValue<int>() ?? 50;
                    if (currentVolume > 0)
                    {
                        _speakerVolumeBeforeMute = currentVolume;
                        Logger.Info($"Saved speaker volume before mute: {_speakerVolumeBeforeMute}");
                    }
                }
                
                await UC.Byod.ByodApi.SetSpeakerMuteAsync(true);
                await UC.Byod.ByodApi.SetSpeakerVolumeAsync(0);
                
                SpeakerMute = true;
                
                // The node is rebuilt only if one already exists. If SpeakerVolume is null it
                // stays null until the next GetSpeakerVolumeAsync.
                if (SpeakerVolume != null)
                {
                    var soundMode = SpeakerVolume["SoundMode"]?.GetValue<int>() ?? 0;
                    SpeakerVolume = JsonSerializer.SerializeToNode(new
                    {
                        IsMuted = true,
                        Volume = 0,
                        SoundMode = soundMode
                    });
                }
            }
            else
            {
                // Unmute turns mute off on the device, then sets the saved level. With a restore
                // level of 35 the device gets 35 and the node shows Volume 35.
                await UC.Byod.ByodApi.SetSpeakerMuteAsync(false);
                await UC.Byod.ByodApi.SetSpeakerVolumeAsync(_speakerVolumeBeforeMute);
                
                SpeakerMute = false;
                
                if (SpeakerVolume != null)
                {
                    var soundMode = SpeakerVolume["SoundMode"]?.GetValue<int>() ?? 0;
                    SpeakerVolume = JsonSerializer.SerializeToNode(new
                    {
                        IsMuted = false,
                        Volume = _speakerVolumeBeforeMute,
                        SoundMode = soundMode
                    });
                }
                
                Logger.Info($"Restored speaker volume after unmute: {_speakerVolumeBeforeMute}");
            }
            
            RequestShowSpeakerVolume();
            
            Logger.Info($"Successfully set speaker mute - Mute: {mute}");
            return true;
        }
        catch (Exception ex)
        {
            // Any failure returns false. If the first device call succeeded and the second threw,
            // SpeakerMute and the node keep their old values even though the device may have
            // partly changed.
            Logger.Error($"Unexpected error setting speaker mute - Mute: {mute}, Error: {ex.Message}");
            return false;
        }
    }

    /// <summary>
    /// Get microphone volume
    /// </summary>
    /// <returns>Microphone volume info</returns>
    public async Task<JsonNode?> GetMicrophoneVolumeAsync()
    {
        Logger.Debug("Getting microphone volume");
        
        try
        {
            // The node is returned as received and stored in MicrophoneVolume. MicrophoneMute is
            // not updated here, unlike in OnMicrophoneVolumeChanged.
            var volume = await UC.Byod.ByodApi.GetMicrophoneVolumeAsync();
            
            // Update property
            MicrophoneVolume = volume;
            
            Logger.Debug($"Microphone volume retrieved - Volume: {volume}");
            return volume;
        }
        catch (Exception ex)
        {
            Logger.Error($"Unexpected error getting microphone volume - Error: {ex.Message}");
            return null;
        }
    }

    /// <summary>
    /// Get speaker volume
    /// </summary>
    /// <returns>Speaker volume info</returns>
    public async Task<JsonNode?> GetSpeakerVolumeAsync()
    {
        Logger.Debug("Getting speaker volume");
        
        try
        {
            var volume = await UC.Byod.ByodApi.GetSpeakerVolumeAsync();
            Logger.Debug($"Speaker volume retrieved - Volume: {volume}");
            
            // The node is stored even when it is null. That clears SpeakerVolume, so a later mute
            // or unmute skips rebuilding the node.
            SpeakerVolume = volume;
            
            if (volume != null)
            {
                var currentVolume = volume["Volume"]?.GetValue<int>() ?? 50;
                // The restore level is seeded only while it still equals 50. A first read of 30
                // sets it to 30, and later reads leave it alone. If a read returns exactly 50, the
                // marker stays, so a later positive read can still replace it.
                if (currentVolume > 0 && _speakerVolumeBeforeMute == 50) // 50 is default value
                {
                    _speakerVolumeBeforeMute = currentVolume;
                    Logger.Info($"Initialized speaker volume before mute: {_speakerVolumeBeforeMute}");
                }
            }
            
            Logger.Debug($"Speaker volume retrieved - Volume: {volume}");
            return volume;
        }
        catch (Exception ex)
        {
            Logger.Error($"Unexpected error getting speaker volume - Error: {ex.Message}");
            return null;
        }
    }

    /// <summary>
    /// Refresh BYOD current microphone and supported microphone list
    /// </summary>
    public async Task RefreshByodCurrentMicrophoneAsync()
    {
        Logger.Info("Refreshing BYOD current microphone and supported microphone list");
        
        // The current microphone is set before the list is fetched, so
        // ShouldEnableMicrophoneControl is briefly computed against the old list.
        try
        {
            // Get current microphone
            var currentMicrophone = await ByodService.Instance.GetByodCurrentMicrophoneAsync();
            ByodCurrentMicrophone = currentMicrophone;
            
            // Get supported microphone list
            var supportedList = await ByodService.Instance.GetByodSupportedMicrophoneListAsync();
            ByodSupportedMicrophoneList = supportedList;
            
            Logger.Info($"BYOD microphone refresh completed - Current: {currentMicrophone?.Name ?? "null"}, Supported count: {supportedList?.Count() ?? 0}");
        }
        catch (Exception ex)
        {
            Logger.Error($"Error refreshing BYOD current microphone: {ex.Message}");
            // On any failure both are cleared, which disables microphone control on devices that
            // are not Bar devices.
            ByodCurrentMicrophone = null;
            ByodSupportedMicrophoneList = null;
        }
    }

    /// <summary>
    /// Handle BYOD microphone device changed event
    /// </summary>
    private void OnByodMicrophoneDeviceChanged(object? sender, MicrophoneDeviceChangedEventArgs e)
    {
        // Execute on UI thread
        m_dispatcher.BeginInvoke(() => {
            // RefreshByodCurrentMicrophoneAsync catches errors from its ByodService calls itself,
            // so discarding the task does not lose those errors.
            _ = this.RefreshByodCurrentMicrophoneAsync();
        });
    }

    /// <summary>
    /// Handle BYOD speaker device changed event
    /// </summary>
    private void OnByodSpeakerDeviceChanged(object? sender, SpeakerDeviceChangedEventArgs e)
    {
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// Handle microphone volume changed event (callback)
    /// </summary>
    /// <param name="sender">Event sender</param>
    /// <param name="e">Event arguments</param>
    public void OnMicrophoneVolumeChanged(object? sender, AudioVolumeChangedEventArgs e)
    {
        // Queued asynchronously onto the thread that created the view model; the handler itself
        // returns at once.
        m_dispatcher.BeginInvoke(() =>
        {
            try
            {
                MicrophoneVolume = e.Volume;
                if (e.Volume != null)
                {
                    // A node without an "IsMuted" key counts as unmuted. A null node clears
                    // MicrophoneVolume but leaves MicrophoneMute unchanged.
                    var isMuted = e.Volume["IsMuted"]?.GetValue<bool>() ?? false;
                    MicrophoneMute = isMuted;
                    Logger.Debug($"Microphone volume parsed - Muted: {isMuted}");
                }
                
                Logger.Debug($"Microphone volume event received - Volume: {e.Volume?.ToString()}");
            }
            catch (Exception ex)
            {
                Logger.Error($"Error handling microphone volume changed event - Error: {ex.Message}");
            }
        });
    }

    /// <summary>
    /// Handle speaker volume changed event (callback)
    /// </summary>
    /// <param name="sender">Event sender</param>
    /// <param name="e">Event arguments</param>
    public void OnSpeakerVolumeChanged(object? sender, AudioVolumeChangedEventArgs e)
    {
        m_dispatcher.BeginInvoke(() =>
        {
            try
            {
                // A null node is ignored entirely, whereas the microphone handler stores it.
                if (e.Volume == null) return;
                
                // backendVolume is only logged. Speaker events update SpeakerMute alone;
                // SpeakerVolume changes only through GetSpeakerVolumeAsync and
                // SetSpeakerMuteAsync.
                var backendVolume = e.Volume["Volume"]?.GetValue<int>() ?? 0;
                var isMuted = e.Volume["IsMuted"]?.GetValue<bool>() ?? false;
                
                SpeakerMute = isMuted;

                Logger.Debug($"Backend speaker event received - Volume: {backendVolume}, Muted: {isMuted} (volume update skipped, using optimistic value)");
            }
            catch (Exception ex)
            {
                Logger.Error($"Error handling speaker volume changed event - Error: {ex.Message}");
            }
        });
    }

    #endregion
}
