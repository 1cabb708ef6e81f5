using System.Collections.Generic;

#pragma warning disable
#nullable disable

// ReSharper disable ALL
namespace Byod.Localizations.en;

/// <summary>
/// 英语 主语言
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCode("dotnetCampus.YamlToCSharp", "2.1.0+d66508045da00774002e8bd984c421dcd94be293")]
public class Main : IYamlCSharpDictionary
{
    /// <summary>
    /// 将此资源文件转换为字典
    /// </summary>
    public Dictionary<string, string> AsDictionary() => new Dictionary<string, string>
    {
        ["Lang.UI.Exit"] = "Back",
        ["Lang.UI.Volume"] = "Volume",
        ["Lang.UI.CameraMode"] = "Camera Mode",
        ["Lang.UI.CameraPreset"] = "Camera Preset",
        ["Lang.UI.On"] = "On",
        ["Lang.UI.Off"] = "Off",
        ["Lang.UI.SollevoByod"] = "BYOD Control",
        ["Lang.UI.PTZ.BoundaryReached"] = "The angle is adjusted to the extreme edge.",
        ["Lang.Connection.Guide"] = "Use the room's professional audio and video devices to elevate your meeting",
        ["Lang.Connection.UsbTitle"] = "USB-C",
        ["Lang.Connection.UsbDescription"] = "Plug the USB-C cable into your laptop",
        ["Lang.Connection.UsbDescriptionWithDongle"] = "Plug the USB-C cable/Wireless Dongle into your laptop",
        ["Lang.Preset.Title"] = "Preset {0}",
        ["Lang.CameraModes.Manual"] = "Manual",
        ["Lang.CameraModes.AutoFraming"] = "Auto Framing",
        ["Lang.CameraModes.SpeakerTracking"] = "Speaker Tracking",
        ["Lang.CameraModes.IntelligentFocus"] = "Intelligent Focus",
        ["Lang.CameraModes.SmartGathering"] = "Smart Gathering",
        ["Lang.CameraModes.MultipleSpeakerTracking"] = "Multiple Speaker Tracking",
        ["Lang.CameraModes.PresenterTracking"] = "Presenter Tracking",
        ["Lang.ModalCommon.Title"] = "Support BYOD",
        ["Lang.ModalCommon.TipWithConsole"] = "Use the room audio and video devices for your meetings",
        ["Lang.ModalCommon.TipWithoutConsole"] = "Use the room devices for your meeting: select \"SOLLEVO-Audio\" and \"SOLLEVO-Camera\" in your laptop's meeting app.",
        ["Lang.ModalCommon.Countdown"] = "Close ({0}s)",
        ["Lang.ModalCommon.Enter"] = "Enter",
        ["Lang.ModalCommon.EnterOnConsole"] = "Enter on the Console",
        ["Lang.ExitConfirm.Title"] = "Exit BYOD?",
        ["Lang.ExitConfirm.Message"] = "Exiting will disconnect the laptop from the room devices. Are you sure you want to exit?",
        ["Lang.ExitConfirm.Cancel"] = "Cancel",
        ["Lang.ExitConfirm.Exit"] = "Exit",
        ["Lang.Messages.LoadingFailed"] = "Loading failed, please try again.",
        ["Lang.Messages.FailedToLeaveByod"] = "Failed to leave BYOD mode",
        ["Lang.ShareGuide.Title"] = "Share Guide",
        ["Lang.ShareGuide.Exit"] = "Exit",
        ["Lang.ByodGuide.Title"] = "BYOD",
        ["Lang.ByodGuide.WirelessDongle"] = "Wireless Dongle",
        ["Lang.ByodGuide.PlugDongle"] = "Plug the Dongle into your laptop",
        ["Lang.ByodGuide.UsbTitle"] = "USB-C",
        ["Lang.ByodGuide.PlugUsb"] = "Plug the USB-C cable into your laptop",
        ["Lang.ByodGuide.OpenMeetingApp"] = "Open the meeting app on your laptop.",
        ["Lang.ByodGuide.SwitchDevices"] = "Switch the microphone and speaker to \"SOLLEVO-Audio\", and the camera to \"SOLLEVO-Camera\".",
        ["Lang.ByodGuide.PressDongleButton"] = "Press the Dongle's button to share content with the room device.",
        ["Lang.ByodGuide.EnableByodInClient"] = "Use BYOD via SOLLEVO Share, please enable BYOD in the client first.",
        ["Lang.ShareGuide.Dongle.Title"] = "Wireless Dongle",
        ["Lang.ShareGuide.Dongle.Step1"] = "Plug the Dongle into your laptop",
        ["Lang.ShareGuide.Dongle.Step1USBCOnly"] = "Plug the Dongle into your laptop (supports USB-C only)",
        ["Lang.ShareGuide.Dongle.Step2"] = "Wait until the LED light turns solid white",
        ["Lang.ShareGuide.Dongle.Step3"] = "Press the Dongle's button to share",
        ["Lang.ShareGuide.Dongle.Tip"] = "If step 2 fails, insert the Dongle into the Xboard for pairing",
        ["Lang.ShareGuide.SollevoShare.Title"] = "SOLLEVO Share",
        ["Lang.ShareGuide.SollevoShare.Step1Prefix"] = "Download SOLLEVO Share client at: ",
        ["Lang.ShareGuide.SollevoShare.Step1Url"] = "sollevo.example/en/screen_share",
        ["Lang.ShareGuide.SollevoShare.Step2"] = "Enter the PIN code to share",
        ["Lang.Tip.HotspotUnavailable"] = "Device hotspot is unavailable. Please contact your admin.",
        ["Lang.Tip.SharingUnavailable"] = "BYOD is unavailable. Please contact your admin.",
        ["Lang.Tip.CameraControlNotAvailable"] = "Control not available for the current camera",
        ["Lang.Tip.CameraDisconnected"] = "Camera disconnected. Please contact your admin.",
        ["Lang.Tip.MicrophoneDisconnected"] = "Microphone disconnected. Please contact your admin.",
        ["Lang.Tip.BothDisconnected"] = "Microphone and camera disconnected. Please contact your admin.",
        ["Lang.Microphone.On"] = "Microphone On",
        ["Lang.Microphone.Off"] = "Microphone Off",
        ["Lang.Tips.Title"] = "Tips",
        ["Lang.Tips.DefaultContent"] = "BYOD is not supported during the Teams meeting",
        ["Lang.Tips.OkButton"] = "OK",
        ["Lang.ModalConsole.Close"] = "Close ({0}s)",
        ["Lang.ModalConsole.Enter"] = "Enter",
        ["Lang.ModalConsole.Title"] = "Support BYOD",
        ["Lang.ModalConsole.Tip"] = "Use the room audio and video devices for your meetings",
    };
}
