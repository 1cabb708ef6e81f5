using System;
using System.Runtime.InteropServices;
using UC.Model;
using UC.Model.Byod;
using UC.Model.Sytazo;

namespace Align.Service.Byod
{
    /// <summary>
    /// Thin P/Invoke wrapper over the native BYOD library. Every entry point returns a ByodError,
    /// and callers must check it themselves because nothing here throws on failure. Delegates
    /// handed to SetCallback must be kept referenced by the caller for as long as the native side
    /// may call them. The marshaler does not keep them alive after the call returns, so a collected
    /// delegate would leave the library calling into freed memory.
    /// </summary>
    internal static class ByodSdk
    {
        #region delegate

        /// <summary>
        /// Byod SDK 日志回调函数
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public delegate void LogProc(string message);

        /// <summary>
        /// 设备状态变化回调函数
        /// </summary>
        /// <param name="online">是否在线</param>
        /// <param name="uuid">设备唯一ID</param>
        /// <param name="address">设备 IP</param>
        /// <param name="version">设备软件版本号</param>
        /// <param name="name">设备名称</param>
        /// <param name="os">设备操作系统信息</param>
        /// <param name="cpu">设备 CPU 信息</param>
        /// <param name="desc">设备描述信息</param>
        /// <param name="abilityType">设备能力枚举</param>
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public delegate void DeviceStatusChangedProc(
            [MarshalAs(UnmanagedType.Bool)] bool online,
            [MarshalAs(UnmanagedType.LPUTF8Str)] string uuid,
            [MarshalAs(UnmanagedType.LPUTF8Str)] string address,
            [MarshalAs(UnmanagedType.LPUTF8Str)] string version,
            [MarshalAs(UnmanagedType.LPUTF8Str)] string name,
            [MarshalAs(UnmanagedType.LPUTF8Str)] string os,
            [MarshalAs(UnmanagedType.LPUTF8Str)] string cpu,
            [MarshalAs(UnmanagedType.LPUTF8Str)] string desc,
            DeviceAbilityType abilityType);

        /// <summary>
        /// 音频音量变化回调函数
        /// </summary>
        /// <param name="isRender">true: 扬声器/耳机, false: 麦克风</param>
        /// <param name="muted">是否静音</param>
        /// <param name="volume">音量</param>
        /// <param name="soundMode">通话模式</param>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void AudioVolumeChangedProc(
            [MarshalAs(UnmanagedType.Bool)] bool isRender,
            [MarshalAs(UnmanagedType.Bool)] bool muted,
            int volume,
            int soundMode);

        /// <summary>
        /// 辅助内容通道变化回调函数
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void ShareChannelChangedProc(
            ChannelType type,
            [MarshalAs(UnmanagedType.Bool)] bool ingested);

        #endregion

        #region struct
        // 音频音量状态
        public struct AudioVolume
        {

            /// <summary>
            /// Marshaled as a 4-byte Win32 BOOL rather than a 1-byte bool, so the struct layout
            /// matches the native side. The fields are laid out sequentially, so their order and
            /// widths here must stay in step with the native definition.
            /// </summary>
            [MarshalAs(UnmanagedType.Bool)] // 是否静音
            public bool IsMuted;

            /// <summary>
            /// Sits directly after the 4-byte mute flag. Inserting or reordering fields would shift
            /// every value the native getters write through the out parameter.
            /// </summary>
            public int Volume;       // 音量值

            /// <summary>
            /// Passed through as a raw int. This struct gives it no meaning beyond what the native
            /// library reports.
            /// </summary>
            public int SoundMode;    // 通话模式
        }

        /// <summary>
        /// 错误枚举
        /// </summary>
        public enum ByodError
        {
            /// <summary>
            /// Zero is the only success code. Callers treat any other value as failure, so nothing
            /// else may be given the value zero.
            /// </summary>
            Success = 0,                                // 无错误

            // Taurus
            TaurusInitFail = 1,                         // Taurus设备初始化失败
            /// <summary>
            /// The values are fixed by the native library and arrive as raw integers. Renumbering
            /// or inserting a member would make every later code decode as the wrong error.
            /// </summary>
            TaurusControllerNull = 2,                   // SDK 主控对象为空
            /// <summary>
            /// Reported when releasing through UnInitialize fails.
            /// </summary>
            TaurusReleaseFail = 3,                      // Taurus设备释放失败
            /// <summary>
            /// Reported by GetMicrophoneVolume when the native read fails.
            /// </summary>
            TaurusGetMicConfigFail = 4,                 // 获取麦克风参数失败
            /// <summary>
            /// Reported by the microphone setters, including mute and the step increase and
            /// decrease calls.
            /// </summary>
            TaurusSetMicConfigFail = 5,                 // 设置麦克风参数失败
            /// <summary>
            /// Reported by GetSpeakerVolume when the native read fails.
            /// </summary>
            TaurusGetSpkConfigFail = 6,                 // 获取扬声器参数失败
            /// <summary>
            /// Reported by the speaker setters, including mute and the step calls.
            /// </summary>
            TaurusSetSpkConfigFail = 7,                 // 设置扬声器参数失败
            /// <summary>
            /// The DSP must be ready before audio calls that take dspAddr can succeed.
            /// </summary>
            TaurusDspNotReady = 8,                      // Dsp设备未就绪
            /// <summary>
            /// The ISP must be ready before camera calls that take ispAddr can succeed.
            /// </summary>
            TaurusIspNotReady = 9,                      // Isp设备未就绪
            /// <summary>
            /// The console device counterpart of the two readiness codes above.
            /// </summary>
            TaurusConsoleNotReady = 10,                 // Console设备未就绪

            /// <summary>
            /// Kept at its fixed position so that the codes after it keep their native values.
            /// </summary>
            TaurusCustomerSendFail = 11,                // Taurus设备自定义发送数据失败    

            /// <summary>
            /// Enter connects all three devices at once, so any of the three enter failures below
            /// can come back from a single call.
            /// </summary>
            TaurusDspEnterFail = 12,                   // Dsp设备进入失败
            /// <summary>
            /// Same grouping as above, but for the ISP during Enter.
            /// </summary>
            TaurusIspEnterFail = 13,                   // Isp设备进入失败
            /// <summary>
            /// Same grouping as above, but for the console during Enter.
            /// </summary>
            TaurusConsoleEnterFail = 14,                // Console设备进入失败
            /// <summary>
            /// Leave releases all three devices, so any of the three leave failures can come back
            /// from one call.
            /// </summary>
            TaurusDspLeaveFail = 15,                   // Dsp设备离开失败
            /// <summary>
            /// ISP counterpart of the leave failures.
            /// </summary>
            TaurusIspLeaveFail = 16,                   // Isp设备离开失败
            /// <summary>
            /// Console counterpart of the leave failures.
            /// </summary>
            TaurusConsoleLeaveFail = 17,                // Console设备离开失败

            /// <summary>
            /// Leave also stops service processes, which is why the RTSP stop failures can appear
            /// alongside the leave failures.
            /// </summary>
            TaurusRtspServerStartFail = 18,             // 打开RTSP服务端进程失败
            /// <summary>
            /// Failure while stopping the RTSP server process.
            /// </summary>
            TaurusRtspServerStopFail = 19,              // 关闭RTSP服务端进程失败
            /// <summary>
            /// Failure while starting the RTSP client process.
            /// </summary>
            TaurusRtspClientStartFail = 20,             // 打开RTSP服务客户端进程失败
            /// <summary>
            /// Failure while stopping the RTSP client process.
            /// </summary>
            TaurusRtspClientStopFail = 21,              // 关闭RTSP服务客户端进程失败


            // HID
            HidReqDataToolLong = 22,                    // 向USB发送请求的数据包长度过长
            /// <summary>
            /// The HID codes cover USB request and response framing, separate from device-level
            /// failures.
            /// </summary>
            HidResDataToolLong = 23,                    // 读取到的USB响应数据包长度过长
            /// <summary>
            /// The response length did not agree with the request that was sent.
            /// </summary>
            HidLengthNoMatch = 24,                      // USB响应数据包长度与请求数据包不匹配
            /// <summary>
            /// The header check between request and response failed.
            /// </summary>
            HidHeaderNoMatch = 25,                      // USB请求和响应的头部不匹配
            /// <summary>
            /// The checksum on the response did not verify.
            /// </summary>
            HidChecksumNoMatch = 26,                    // USB响应数据校验和匹配失败


            // API
            ParamNull = 27,                             // 函数参数对空
            /// <summary>
            /// Returned when a volume value passed to a setter falls outside the range the native
            /// side accepts. The range itself is enforced natively.
            /// </summary>
            ParamVolumeOutOfRange = 28,                 // 音量参数越界
            /// <summary>
            /// Move can fail with this code independently of its isBoundary output.
            /// </summary>
            PtzMoveFail = 29,                           // 镜头移动失败
            /// <summary>
            /// Zoom can fail with this code independently of its isBoundary output.
            /// </summary>
            PtzZoomFail = 30,                           // 镜头缩放失败

            /// <summary>
            /// Relates to the ChannelType values reported through ShareChannelChangedProc.
            /// </summary>
            TaurusChennelTypeInvalid = 31,              // Taurus设备主辅流通道类型参数无效

            /// <summary>
            /// This is the highest known code. A value above it would come from a native library
            /// that defines codes this enum does not list.
            /// </summary>
            SetOutputBlackFail = 32
        }

        // 设备能力枚举
        [Flags]
        public enum DeviceAbilityType
        {
            /// <summary>
            /// These are single-bit values under [Flags], so the abilityType passed to
            /// DeviceStatusChangedProc can combine several. Test it with HasFlag or a mask, not
            /// with equality. For example, Speaker | Microphone equals 0x0018.
            /// </summary>
            Controller = 0x0001,
            /// <summary>
            /// Each new member must take an unused bit to keep combinations unambiguous.
            /// </summary>
            Display = 0x0002,
            /// <summary>
            /// Same single-bit rule as the members above.
            /// </summary>
            Screen = 0x0004,
            /// <summary>
            /// Same single-bit rule as the members above.
            /// </summary>
            Speaker = 0x0008,
            /// <summary>
            /// Same single-bit rule as the members above.
            /// </summary>
            Microphone = 0x0010,
            /// <summary>
            /// Same single-bit rule as the members above.
            /// </summary>
            Camera = 0x0020
        }

        #endregion

        /// <summary>
        /// This is a relative path that includes a subfolder, so the native DLL has to sit in a
        /// Byod folder wherever the loader resolves the path. Every import in this class shares
        /// this one constant, so moving the DLL means changing only this line.
        /// </summary>
        private const string ByodSdkDll = @"Byod\ByodSdk.dll";

        #region 公共方法

        /// <summary>
        /// 设置回调函数
        /// </summary>
        /// <param name="logCallback">日志回调</param>
        /// <param name="deviceStatusChangedCallback">设备状态变化回调</param>
        /// <param name="audioVolumeChangedCallback">音频音量变化回调</param>
        /// <param name="shareChannelChangedCallback">辅助通道变化回调</param>
        /// <returns>错误码</returns>
        [DllImport(ByodSdkDll, CallingConvention = CallingConvention.StdCall, EntryPoint = "ByodSdk_SetCallback")]
        public static extern ByodError SetCallback(
            LogProc logCallback,
            DeviceStatusChangedProc deviceStatusChangedCallback,
            AudioVolumeChangedProc audioVolumeChangedCallback,
            ShareChannelChangedProc shareChannelChangedCallback);

        /// <summary>
        /// 初始化 Byod Sdk
        /// </summary>
        /// <param name="deviceName">设备名称（HID 通信设备名称关键字）</param>
        /// <param name="port">设备端口</param>
        /// <param name="describe">描述文本</param>
        /// <param name="taurusLogDir">Taurus日志存放目录</param>
        /// <param name="taurusLogName">Taurus日志存放文件前缀名称</param>
        /// <returns>错误码</returns> 
        [DllImport(ByodSdkDll, CallingConvention = CallingConvention.StdCall, EntryPoint = "ByodSdk_Initialize", CharSet = CharSet.Ansi)]
        public static extern ByodError Initialize(
            [MarshalAs(UnmanagedType.LPUTF8Str)] string deviceName,
            int port, [MarshalAs(UnmanagedType.LPUTF8Str)] string describe,
            [MarshalAs(UnmanagedType.LPUTF8Str)] string taurusLogDir,
            [MarshalAs(UnmanagedType.LPUTF8Str)] string taurusLogName);

        /// <summary>
        /// 释放 Byod Sdk
        /// </summary>
        /// <returns>错误码</returns>    
        [DllImport(ByodSdkDll, CallingConvention = CallingConvention.StdCall, EntryPoint = "ByodSdk_UnInitialize")]
        public static extern ByodError UnInitialize();

        /// <summary>
        /// [唤醒接口] 同时进入所有硬件设备
        /// </summary>
        /// <param name="dspAddr"> DSP 设备地址（可能为 IP 地址或域名）</param>
        /// <param name="ispAddr">ISP 设备地址（可能为 IP 地址或域名）</param>
        /// <param name="consoleAddr">Console 设备地址（可能为 IP 地址或域名）</param>
        /// <returns>错误码</returns>    
        [DllImport(ByodSdkDll, CallingConvention = CallingConvention.StdCall, EntryPoint = "ByodSdk_Enter", CharSet = CharSet.Ansi)]
        public static extern ByodError Enter(
            [MarshalAs(UnmanagedType.LPUTF8Str)] string dspAddr,
            [MarshalAs(UnmanagedType.LPUTF8Str)] string ispAddr,
            [MarshalAs(UnmanagedType.LPUTF8Str)] string consoleAddr);

        /// <summary>
        /// [休眠接口] 关闭所有服务程序，同时离开所有硬件设备
        /// </summary>
        /// <param name="dspAddr"> DSP 设备地址（可能为 IP 地址或域名）</param>
        /// <param name="ispAddr">ISP 设备地址（可能为 IP 地址或域名）</param>
        /// <param name="consoleAddr">Console 设备地址（可能为 IP 地址或域名）</param>
        /// <returns>错误码</returns>    
        [DllImport(ByodSdkDll, CallingConvention = CallingConvention.StdCall, EntryPoint = "ByodSdk_Leave", CharSet = CharSet.Ansi)]
        public static extern ByodError Leave(
            [MarshalAs(UnmanagedType.LPUTF8Str)] string dspAddr,
            [MarshalAs(UnmanagedType.LPUTF8Str)] string ispAddr,
            [MarshalAs(UnmanagedType.LPUTF8Str)] string consoleAddr);

        #endregion

        #region 麦克风

        /// <summary>
        ///  获取麦克风音量状态
        /// </summary>
        /// <param name="dspAddr"> DSP 设备地址（可能为 IP 地址或域名）</param>
        /// <param name="volume">音量状态</param>
        /// <returns>错误码</returns>
        [DllImport(ByodSdkDll, CallingConvention = CallingConvention.StdCall, EntryPoint = "ByodSdk_GetMicrophoneVolume", CharSet = CharSet.Ansi)]
        public static extern ByodError GetMicrophoneVolume([MarshalAs(UnmanagedType.LPUTF8Str)] string dspAddr, out AudioVolume volume);

        /// <summary>
        /// 设置麦克风静音
        /// </summary>
        /// <param name="dspAddr"> DSP 设备地址（可能为 IP 地址或域名）</param>
        /// <param name="mute">静音</param>
        /// <returns>错误码</returns>
        [DllImport(ByodSdkDll, CallingConvention = CallingConvention.StdCall, EntryPoint = "ByodSdk_SetMicrophoneMute", CharSet = CharSet.Ansi)]
        public static extern ByodError SetMicrophoneMute(
            [MarshalAs(UnmanagedType.LPUTF8Str)] string dspAddr,
            [MarshalAs(UnmanagedType.Bool)] bool mute);

        /// <summary>
        /// 设置麦克风音量
        /// </summary>
        /// <param name="dspAddr"> DSP 设备地址（可能为 IP 地址或域名）</param>
        /// <param name="volume">目标音量</param>
        /// <returns>错误码</returns>
        [DllImport(ByodSdkDll, CallingConvention = CallingConvention.StdCall, EntryPoint = "ByodSdk_SetMicrophoneVolume", CharSet = CharSet.Ansi)]
        public static extern ByodError SetMicrophoneVolume([MarshalAs(UnmanagedType.LPUTF8Str)] string dspAddr, int volume);

        /// <summary>
        /// 麦克风音量快速增加
        /// </summary>
        /// <param name="dspAddr"> DSP 设备地址（可能为 IP 地址或域名）</param>
        /// <param name="step">增加步进</param>
        /// <returns>错误码</returns>
        [DllImport(ByodSdkDll, CallingConvention = CallingConvention.StdCall, EntryPoint = "ByodSdk_IncreaseMicrophoneVolume", CharSet = CharSet.Ansi)]
        public static extern ByodError IncreaseMicrophoneVolume([MarshalAs(UnmanagedType.LPUTF8Str)] string dspAddr, int step);

        /// <summary>
        /// 麦克风音量快速减小
        /// </summary>
        /// <param name="dspAddr"> DSP 设备地址（可能为 IP 地址或域名）</param>
        /// <param name="step">减小步进</param>
        /// <returns>错误码</returns>
        [DllImport(ByodSdkDll, CallingConvention = CallingConvention.StdCall, EntryPoint = "ByodSdk_DecreaseMicrophoneVolume", CharSet = CharSet.Ansi)]
        public static extern ByodError DecreaseMicrophoneVolume([MarshalAs(UnmanagedType.LPUTF8Str)] string dspAddr, int step);

        #endregion

        #region 扬声器

        /// <summary>
        /// 获取扬声器音量状态
        /// </summary>
        /// <param name="dspAddr"> DSP 设备地址（可能为 IP 地址或域名）</param>
        /// <param name="volume">音量状态</param>
        /// <returns>错误码</returns>
        [DllImport(ByodSdkDll, CallingConvention = CallingConvention.StdCall, EntryPoint = "ByodSdk_GetSpeakerVolume", CharSet = CharSet.Ansi)]
        public static extern ByodError GetSpeakerVolume([MarshalAs(UnmanagedType.LPUTF8Str)] string dspAddr, out AudioVolume volume);

        /// <summary>
        /// 设置扬声器音量
        /// </summary>
        /// <param name="dspAddr"> DSP 设备地址（可能为 IP 地址或域名）</param>
        /// <param name="volume">目标音量</param>
        /// <returns>错误码</returns>
        [DllImport(ByodSdkDll, CallingConvention = CallingConvention.StdCall, EntryPoint = "ByodSdk_SetSpeakerVolume", CharSet = CharSet.Ansi)]
        public static extern ByodError SetSpeakerVolume([MarshalAs(UnmanagedType.LPUTF8Str)] string dspAddr, int volume);

        /// <summary>
        /// 设置扬声器静音
        /// </summary>
        /// <param name="dspAddr"> DSP 设备地址（可能为 IP 地址或域名）</param>
        /// <param name="mute">静音</param>
        /// <returns>错误码</returns>
        [DllImport(ByodSdkDll, CallingConvention = CallingConvention.StdCall, EntryPoint = "ByodSdk_SetSpeakerMute", CharSet = CharSet.Ansi)]
        public static extern ByodError SetSpeakerMute(
            [MarshalAs(UnmanagedType.LPUTF8Str)] string dspAddr,
            [MarshalAs(UnmanagedType.Bool)] bool mute);

        /// <summary>
        /// 扬声器音量快速增加
        /// </summary>
        /// <param name="rtspAddr">RTSP 地址</param>
        /// <param name="step">增加步进</param>
        /// <returns>错误码</returns>
        [DllImport(ByodSdkDll, CallingConvention = CallingConvention.StdCall, EntryPoint = "ByodSdk_IncreaseSpeakerVolume", CharSet = CharSet.Ansi)]
        public static extern ByodError IncreaseSpeakerVolume([MarshalAs(UnmanagedType.LPUTF8Str)] string rtspAddr, int step);

        /// <summary>
        /// 扬声器音量快速减小
        /// </summary>
        /// <param name="rtspAddr">RTSP 地址</param>
        /// <param name="step">减小步进</param>
        /// <returns>错误码</returns>
        [DllImport(ByodSdkDll, CallingConvention = CallingConvention.StdCall, EntryPoint = "ByodSdk_DecreaseSpeakerVolume", CharSet = CharSet.Ansi)]
        public static extern ByodError DecreaseSpeakerVolume([MarshalAs(UnmanagedType.LPUTF8Str)] string rtspAddr, int step);

        #endregion

        #region 摄像头

        /// <summary>
        /// 获取摄像头模式
        /// </summary>
        /// <param name="ispAddr">ISP 设备地址（可能为 IP 地址或域名）</param>
        /// <param name="mode">机械云台模式</param>
        /// <returns>错误码</returns>
        [DllImport(ByodSdkDll, CallingConvention = CallingConvention.StdCall, EntryPoint = "ByodSdk_GetCameraMode", CharSet = CharSet.Ansi)]
        public static extern ByodError GetCameraMode([MarshalAs(UnmanagedType.LPUTF8Str)] string ispAddr, out SytazoCameraMode mode);

        /// <summary>
        /// 设置摄像头模式
        /// </summary>
        /// <param name="ispAddr">ISP 设备地址（可能为 IP 地址或域名）</param>
        /// <param name="mode">机械云台模式</param>
        /// <returns>错误码</returns>
        [DllImport(ByodSdkDll, CallingConvention = CallingConvention.StdCall, EntryPoint = "ByodSdk_SetCameraMode", CharSet = CharSet.Ansi)]
        public static extern ByodError SetCameraMode([MarshalAs(UnmanagedType.LPUTF8Str)] string ispAddr, SytazoCameraMode mode);

        /// <summary>
        /// 镜头变焦（正方向增加变焦，负方向减小变焦）
        /// </summary>
        /// <param name="ispAddr">ISP 设备地址（可能为 IP 地址或域名）</param>
        /// <param name="mode">变焦模式</param>
        /// <param name="step">变焦步进</param>
        /// <param name="isBoundary">是否到达边界</param>
        /// <returns>错误码</returns>
        [DllImport(ByodSdkDll, CallingConvention = CallingConvention.StdCall, EntryPoint = "ByodSdk_Zoom", CharSet = CharSet.Ansi)]
        public static extern ByodError Zoom([MarshalAs(UnmanagedType.LPUTF8Str)] string ispAddr, ZoomMode mode, int step, out bool isBoundary);

        /// <summary>
        /// 镜头移动（正方向增加帧数，负方向减小帧数）
        /// </summary>
        /// <param name="ispAddr">ISP 设备地址（可能为 IP 地址或域名）</param>
        /// <param name="mode">移动模式</param>
        /// <param name="step">移动步进</param>
        /// <param name="isBoundary">是否到达边界</param>
        /// <returns>错误码</returns>
        [DllImport(ByodSdkDll, CallingConvention = CallingConvention.StdCall, EntryPoint = "ByodSdk_Move", CharSet = CharSet.Ansi)]
        public static extern ByodError Move([MarshalAs(UnmanagedType.LPUTF8Str)] string ispAddr, MoveMode mode, int step, out bool isBoundary);

        /// <summary>
        /// 执行预设位
        /// </summary>
        /// <param name="ispAddr">ISP 设备地址（可能为 IP 地址或域名）</param>
        /// <param name="preset">预设位索引</param>
        /// <returns>错误码</returns>
        [DllImport(ByodSdkDll, CallingConvention = CallingConvention.StdCall, EntryPoint = "ByodSdk_InvokePreset", CharSet = CharSet.Ansi)]
        public static extern ByodError InvokePreset([MarshalAs(UnmanagedType.LPUTF8Str)] string ispAddr, int preset);

        /// <summary>
        /// 保存预设位
        /// </summary>
        /// <param name="ispAddr">ISP 设备地址（可能为 IP 地址或域名）</param>
        /// <param name="preset">预设位索引</param>
        /// <returns>错误码</returns>
        [DllImport(ByodSdkDll, CallingConvention = CallingConvention.StdCall, EntryPoint = "ByodSdk_StorePreset", CharSet = CharSet.Ansi)]
        public static extern ByodError StorePreset([MarshalAs(UnmanagedType.LPUTF8Str)] string ispAddr, int preset);

        /// <summary>
        /// 获取摄像头视频开关状态
        /// </summary>
        /// <param name="ispAddr">ISP 设备地址（可能为 IP 地址或域名）</param>
        /// <param name="status">摄像头视频开关状态</param>
        /// <returns>错误码</returns>
        [DllImport(ByodSdkDll, CallingConvention = CallingConvention.StdCall, EntryPoint = "ByodSdk_GetCameraVideoStatus", CharSet = CharSet.Ansi)]
        public static extern ByodError GetCameraVideoStatus([MarshalAs(UnmanagedType.LPUTF8Str)] string ispAddr, out bool status);

        /// <summary>
        /// 获取摄像头能力
        /// </summary>
        [DllImport(ByodSdkDll, CallingConvention = CallingConvention.StdCall, EntryPoint = "ByodSdk_GetCameraCapabilities", CharSet = CharSet.Ansi)]
        public static extern ByodError GetCameraCapabilities([MarshalAs(UnmanagedType.LPUTF8Str)] string ispAddr, out SytazoCameraCapabilities capabilities);

        /// <summary>
        /// 获取摄像头视频输出黑屏状态
        /// </summary>
        /// <param name="ispAddr">ISP 设备地址（可能为 IP 地址或域名）</param>
        /// <param name="status">摄像头视频输出黑屏状态</param>
        /// <returns>错误码</returns>
        [DllImport(ByodSdkDll, CallingConvention = CallingConvention.StdCall, EntryPoint = "ByodSdk_GetCameraOutputBlackStatus", CharSet = CharSet.Ansi)]
        public static extern ByodError GetCameraOutputBlackStatus([MarshalAs(UnmanagedType.LPUTF8Str)] string ispAddr, out bool status);

        /// <summary>
        /// 设置摄像头视频输出黑屏状态
        /// </summary>
        /// <param name="ispAddr">ISP 设备地址（可能为 IP 地址或域名）</param>
        /// <param name="status">摄像头视频输出黑屏状态（true:黑，false:亮）</param>
        /// <returns>错误码</returns>
        [DllImport(ByodSdkDll, CallingConvention = CallingConvention.StdCall, EntryPoint = "ByodSdk_SetCameraOutputBlackStatus", CharSet = CharSet.Ansi)]
        public static extern ByodError SetCameraOutputBlackStatus([MarshalAs(UnmanagedType.LPUTF8Str)] string ispAddr, [MarshalAs(UnmanagedType.Bool)] bool status);

        #endregion
    }
}
