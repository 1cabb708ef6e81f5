/*
 * Mirrors the native configuration structs for the engine, device discovery, device information
 * and media, each with a parameterless constructor that supplies defaults. Those constructors run
 * only for new T(); default(T), array elements and unassigned fields are zeroed instead, giving
 * false flags, zero numbers and null strings. TaurusEngineConfiguration embeds search, logging and
 * device information by value and calls new on each, so one new applies the search and information
 * defaults for Taurus_Initialize.
 */
using System.Runtime.InteropServices;

namespace Taurus.NET {

    public struct TaurusSearchConfiguration {

        [MarshalAs(UnmanagedType.I1)]
        public bool EnableBeingSearched;

        [MarshalAs(UnmanagedType.I1)]
        public bool EnableSearch;

        [MarshalAs(UnmanagedType.I1)]
        public bool EnableSearchSubnetFilter;

        public int SearchInterval;
        public int SearchTimeout;
        public int SearchCounts;
        public int SearchNetworkInterfaceInterval;

        /// <summary>
        /// Both searching and being found are on, with subnet filtering; the numbers pass through
        /// unchanged, and this code fixes no units for them.
        /// </summary>
        public TaurusSearchConfiguration() {
            this.EnableBeingSearched = true;
            this.EnableSearch = true;
            this.EnableSearchSubnetFilter = true;
            this.SearchInterval = 400;
            this.SearchTimeout = 100;
            this.SearchCounts = 2;
            this.SearchNetworkInterfaceInterval = 5_000;
        }

    }

    public struct TaurusDeviceInformation {

        public TaurusDeviceAbilityType AbilityType;

        [MarshalAs(UnmanagedType.LPStr)]
        public string Name;

        [MarshalAs(UnmanagedType.LPStr)]
        public string Os;

        [MarshalAs(UnmanagedType.LPStr)]
        public string Cpu;

        [MarshalAs(UnmanagedType.LPStr)]
        public string Describe;

        /// <summary>
        /// Strings start empty rather than null, so they marshal as pointers to empty ANSI strings
        /// instead of null pointers; AbilityType defaults to Controller, bit value 1.
        /// </summary>
        public TaurusDeviceInformation() {
            this.AbilityType = TaurusDeviceAbilityType.Controller;
            this.Name = string.Empty;
            this.Os = string.Empty;
            this.Cpu = string.Empty;
            this.Describe = string.Empty;
        }

    }

    public struct TaurusEngineConfiguration {

        [MarshalAs(UnmanagedType.I1)]
        public bool EnableBeingControlled;

        [MarshalAs(UnmanagedType.I1)]
        public bool EnableCurrentTimeCallback;

        public int ControlPort;
        public int SecureControlPort;

        /// <summary>
        /// const char **
        /// </summary>
        public nint NetworkInterfaceNames;

        /// <summary>
        /// Number of entries at NetworkInterfaceNames. The marshaler copies only that pointer, so
        /// whoever sets it allocates the pointer array and its strings in unmanaged memory and
        /// keeps them valid through the call; zero pairs with the default null pointer.
        /// </summary>
        public int NetworkInterfaceNameCount;

        public TaurusSearchConfiguration SearchConf;

        public TaurusLogConfiguration LogConf;

        public TaurusDeviceInformation Info;

        public TaurusEngineConfiguration() {
            this.NetworkInterfaceNames = default;
            this.NetworkInterfaceNameCount = 0;
            this.EnableBeingControlled = true;
            this.EnableCurrentTimeCallback = false;
            this.ControlPort = 9898;
            this.SecureControlPort = 0;
            this.SearchConf = new TaurusSearchConfiguration();
            // TaurusLogConfiguration has no constructor of its own, so LogConf gets zeroed fields:
            // Out false, Level 0, and null Path, Name and LogPrefix.
            this.LogConf = new TaurusLogConfiguration();
            this.Info = new TaurusDeviceInformation();
        }

    }

    public struct TaurusAudioStreamConfiguration {

        [MarshalAs(UnmanagedType.I1)]
        public bool BigEndian;

        public int SampleRate;
        public int Channel;
        public int Depth;
        public int Ptime;

        [MarshalAs(UnmanagedType.LPStr)]
        public string Codec;

        /// <summary>
        /// The defaults give raw samples at 48000 × 2 channels × 16 bits = 1,536,000 bit/s,
        /// big-endian, with codec name L16.
        /// </summary>
        public TaurusAudioStreamConfiguration() {
            this.BigEndian = true;
            this.SampleRate = 48000;
            this.Channel = 2;
            this.Depth = 16;
            this.Ptime = 4;
            this.Codec = "L16";
        }

    }

    public struct TaurusVideoStreamConfiguration {

        public int Width;
        public int Height;
        public int FrameRate;
        public int KBitrate;

        [MarshalAs(UnmanagedType.LPStr)]
        public string Codec;

        public TaurusVideoStreamConfiguration() {
            this.Width = 1920;
            this.Height = 1080;
            this.FrameRate = 30;
            this.KBitrate = 4000;
            this.Codec = "H264";
        }

    }

    public struct TaurusRtspServerUrlInfo {

        [MarshalAs(UnmanagedType.LPStr)]
        public string Url;

        [MarshalAs(UnmanagedType.I1)]
        public bool AudioEnable;

        [MarshalAs(UnmanagedType.I1)]
        public bool VideoEnable;

        public TaurusAudioStreamConfiguration AudioConfig;

        public TaurusVideoStreamConfiguration VideoConfig;

        /// <summary>
        /// Both stream configs are embedded by value and built with their own constructors, so the
        /// audio and video defaults apply while both Enable flags stay false.
        /// </summary>
        public TaurusRtspServerUrlInfo() {
            this.Url = string.Empty;
            this.AudioEnable = false;
            this.VideoEnable = false;
            this.AudioConfig = new TaurusAudioStreamConfiguration();
            this.VideoConfig = new TaurusVideoStreamConfiguration();
        }

    }

    public struct TaurusMicrophoneConfiguration {

        [MarshalAs(UnmanagedType.I1)]
        public bool Mute;

        public int Volume;

        public TaurusMicrophoneConfiguration() {
            this.Volume = 0;
            this.Mute = true;
        }

    }

    public struct TaurusSpeakerConfiguration {

        [MarshalAs(UnmanagedType.I1)]
        public bool Mute;

        public int Volume;

        public int SoundMode;

        public TaurusSpeakerConfiguration() {
            this.Volume = 0;
            this.SoundMode = 0;
            this.Mute = true;
        }

    }

    public struct TaurusCameraConfiguration {

        public int Width;
        public int Height;
        public int FrameRate;
        public int PresetPosition;
        public int WhiteBalance;
        public int Sharpness;
        public int Brightness;
        public int Hue;
        public int Saturation;

        [MarshalAs(UnmanagedType.LPStr)]
        public string CodecType;

        public TaurusCameraConfiguration() {
            this.Width = 1920;
            this.Height = 1080;
            this.FrameRate = 30;
            // PresetPosition alone defaults to -1; the other image settings start at 0, and
            // CodecType is H264.
            this.PresetPosition = -1;
            this.WhiteBalance = 0;
            this.Sharpness = 0;
            this.Brightness = 0;
            this.Hue = 0;
            this.Saturation = 0;
            this.CodecType = "H264";
        }

    }

}
