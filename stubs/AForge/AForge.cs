// Stand-in for AForge.Video and AForge.Video.DirectShow (not served by NuGet): the camera capture
// members Byod's Camera component calls. A camera is a device, not rebuilt here: the collection
// lists the video input devices it is given (none on this machine), and a capture device runs
// until stopped without producing frames.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;

namespace AForge.Video
{
    public class NewFrameEventArgs : EventArgs
    {
        public NewFrameEventArgs(Bitmap frame) => Frame = frame;

        public Bitmap Frame { get; }
    }

    public delegate void NewFrameEventHandler(object sender, NewFrameEventArgs eventArgs);
}

namespace AForge.Video.DirectShow
{
    public static class FilterCategory
    {
        public static readonly Guid VideoInputDevice = new("860BB310-5D01-11D0-BD3B-00A0C911CE86");
    }

    public class FilterInfo
    {
        public FilterInfo(string name, string monikerString)
        {
            Name = name;
            MonikerString = monikerString;
        }

        public string Name { get; }

        public string MonikerString { get; }
    }

    /// <summary>The devices of one DirectShow category; no device enumerator exists here, so it is empty.</summary>
    public class FilterInfoCollection : List<FilterInfo>
    {
        public FilterInfoCollection(Guid category)
        {
        }
    }

    public class VideoCapabilities
    {
        public VideoCapabilities(Size frameSize, int averageFrameRate, int maximumFrameRate)
        {
            FrameSize = frameSize;
            AverageFrameRate = averageFrameRate;
            MaximumFrameRate = maximumFrameRate;
        }

        public Size FrameSize { get; }

        public int AverageFrameRate { get; }

        public int MaximumFrameRate { get; }
    }

    /// <summary>A capture device by moniker: it runs from Start until stopped and offers no capabilities.</summary>
    public class VideoCaptureDevice
    {
        private readonly ManualResetEventSlim _stopped = new(true);

        public VideoCaptureDevice(string deviceMoniker) => Source = deviceMoniker;

        public event AForge.Video.NewFrameEventHandler? NewFrame;

        public string Source { get; }

        public VideoCapabilities[] VideoCapabilities { get; } = Array.Empty<VideoCapabilities>();

        public VideoCapabilities? VideoResolution { get; set; }

        public bool IsRunning => !_stopped.IsSet;

        public void Start() => _stopped.Reset();

        public void SignalToStop() => _stopped.Set();

        public void WaitForStop() => _stopped.Wait();
    }
}
