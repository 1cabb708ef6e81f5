/*
 * Updates and queries two kinds of USB hardware: an HDMI chip reached through HID input and output
 * reports, and an MCU reached through a HID bootloader that takes 64-byte packets. On the HDMI
 * side, OpenDevice reads the HID capabilities and allocates unmanaged buffers. AccessRegData and
 * AccessFlashData build small command reports in the shared RW buffer, and BurstFlashData streams
 * data through the flash buffer. BuildHidParams and ECDispExecute then copy each command into the
 * device's report buffer and call hid.dll, and callers must free the handle and the four unmanaged
 * buffers afterwards. On the MCU side, UpgradeMcuFirmware drives a step machine that it re-enters
 * once per loop pass, with each step helper moving through send, read and success or failure
 * states.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32.SafeHandles;
using UC.Common;
using UC.Common.Logging;
using Windows.Devices.Enumeration;

namespace UC.Core.Sytazo.Console
{
    // ========================================
    // DT10xx Hdmi USB Video Class Device Upgrade Utility
    // ========================================
    internal static class Dt10xxUtility
    {
        /// <summary>
        /// Fills PreparsedData with the handle's HID report descriptor data, which HidP_GetCaps and
        /// HidP_GetValueCaps both need as input.
        /// </summary>
        [DllImport("hid.dll", SetLastError = true)]
        public static extern bool HidD_GetPreparsedData(
            SafeFileHandle HidDeviceObject,
            out nint PreparsedData
        );

        /// <summary>
        /// Returns HIDP_STATUS_SUCCESS once Capabilities holds the report byte lengths and the
        /// value-capability counts.
        /// </summary>
        [DllImport("hid.dll", SetLastError = true)]
        public static extern uint HidP_GetCaps(
            nint PreparsedData,
            out HIDP_CAPS Capabilities
        );

        /// <summary>
        /// Copies up to ValueCapsLength value-capability records of the given report type into the
        /// caller's unmanaged array and writes back how many it stored.
        /// </summary>
        [DllImport("hid.dll", SetLastError = true)]
        private static extern uint HidP_GetValueCaps(
            HIDP_REPORT_TYPE ReportType,
            nint ValueCaps,
            ref ushort ValueCapsLength,
            nint PreparsedData
        );

        /// <summary>
        /// Reads the report whose ID is in byte 0 of ReportBuffer; the buffer must hold
        /// ReportBufferLength bytes.
        /// </summary>
        [DllImport("hid.dll", SetLastError = true)]
        public static extern bool HidD_GetInputReport(
            SafeFileHandle HidDeviceObject,
            nint ReportBuffer,
            uint ReportBufferLength
        );

        /// <summary>
        /// Sends ReportBufferLength bytes as an output report, with the report ID in byte 0.
        /// </summary>
        [DllImport("hid.dll", SetLastError = true)]
        public static extern bool HidD_SetOutputReport(
            SafeFileHandle HidDeviceObject,
            nint ReportBuffer,
            uint ReportBufferLength
        );

        /// <summary>
        /// Clears each unmanaged buffer before it is refilled, so bytes left from an earlier
        /// command are never sent with the next one.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "RtlZeroMemory")]
        private static extern void ZeroMemory(nint dest, int size);

        // HIDP_STATUS_SUCCESS
        private const int HIDP_STATUS_SUCCESS = 0x00110000;

        #region DT10XX HDMI Constant

        // Register read/write constants
        private const int RW_ADDR_OFFSET = 3;

        // Register read/write constants
        private const int RW_FLASH_DATA_OFFSET = 4;

        // Hid device constants
        private const int HIDD_GET_INPUT_REPORT = 9;
        /// <summary>
        /// These two values only select the hid.dll call in ECDispExecute; any other value makes it
        /// return false.
        /// </summary>
        private const int HIDD_SET_OUTPUT_REPORT = 10;

        /// <summary>
        /// Each entry gives the report type, the value-capability slot to use, the command case and
        /// the length. For output entries, BuildHidParams writes the case to byte 2 and the length
        /// to byte 1; for input entries, the case is packed into the upper bits of the read length.
        /// Entries are picked by casting a UVC_RW_CASE value to an index, so the order of this
        /// array must match that enum.
        /// </summary>
        private static readonly UVC_REPORT_INFO[] UvcReportInfoArray = new[]
        {
            new UVC_REPORT_INFO
            {
                ReportType = HIDP_REPORT_TYPE.HidP_Output,
                ReportPath = UVC_REPORT_PATH.RW_REG_INDEX,
                ReportCase = UVC_REPORT_CASE.REPORT_REG_WRITE,
                ReportLength = 10
            },
            new UVC_REPORT_INFO
            {                ReportType = HIDP_REPORT_TYPE.HidP_Output,
                ReportPath = UVC_REPORT_PATH.RW_REG_INDEX,
                ReportCase = UVC_REPORT_CASE.REPORT_REG_WRITE_ADDR,
                ReportLength = 6
            },
            new UVC_REPORT_INFO
            {
                ReportType = HIDP_REPORT_TYPE.HidP_Input,
                ReportPath = UVC_REPORT_PATH.RW_REG_INDEX,
                ReportCase = UVC_REPORT_CASE.REPORT_REG_READ,
                ReportLength = 2
            },
            new UVC_REPORT_INFO
            {
                ReportType = HIDP_REPORT_TYPE.HidP_Output,
                ReportPath = UVC_REPORT_PATH.RW_REG_INDEX,
                ReportCase = UVC_REPORT_CASE.REPORT_FLASH_ACCESS_MODE,
                ReportLength = 7
            },
            new UVC_REPORT_INFO
            {
                ReportType = HIDP_REPORT_TYPE.HidP_Output,
                ReportPath = UVC_REPORT_PATH.RW_REG_INDEX,
                ReportCase = UVC_REPORT_CASE.REPORT_FLASH_SET_LEN,
                ReportLength = 6
            },
            new UVC_REPORT_INFO
            {
                ReportType = HIDP_REPORT_TYPE.HidP_Output,
                ReportPath = UVC_REPORT_PATH.RW_FLASH_INDEX,
                ReportCase = UVC_REPORT_CASE.REPORT_FLASH_WRITE,
                ReportLength = 255
            },
            new UVC_REPORT_INFO
            {
                ReportType = HIDP_REPORT_TYPE.HidP_Input,
                ReportPath = UVC_REPORT_PATH.RW_FLASH_INDEX,
                ReportCase = UVC_REPORT_CASE.REPORT_FLASH_READ,
                ReportLength = 255
            }
        };
        #endregion
        #region DT10XX HDMI Function

        // Access Register Case
        private const byte ACCESS_CASE_FLASH = 0x03;
        /// <summary>
        /// AccessFlashData writes one of these to byte 3 of the flash-mode report: the firmware
        /// upgrade uses ACCESS_CASE_ENTIRE and the customer ID read uses ACCESS_CASE_FLASH.
        /// </summary>
        private const byte ACCESS_CASE_ENTIRE = 0x01;

        // Access FLASH Case
        // THIS IS FIXED
        private const int BOOT_LOADER_START_ADDR = 0;

        /// <summary>
        /// Only sizes tempBuf in the upgrade, and the mode and length calls that receive tempBuf
        /// neither read nor write it.
        /// </summary>
        private const int TRANSFER_LEN = 0x1000; // 4KB transfer length of upgrade firmware

        // MCU Firmware
        private const int MCU_PACKET_MAX_LENGTH = 64;
        // MCU CMD
        private const byte MCU_NACK = 0x02; // Board type mismatch
        /// <summary>
        /// These reply codes arrive in byte 1 of a bootloader response whose byte 0 is
        /// REPORTID_TEST_IN.
        /// </summary>
        private const byte MCU_GET_NEXT_PACKET = 0x04; // Inform to use next packet
        /// <summary>
        /// DownloadFirmwarePacket accepts this as success without checking the packet index in
        /// bytes 2 and 3.
        /// </summary>
        private const byte MCU_FINISH = 0x05; // Transmitting the firmware is complete
        /// <summary>
        /// A reply whose byte 0 differs from this is handled per step: handshake and prepare keep
        /// reading, and download counts it as a failure.
        /// </summary>
        private const byte REPORTID_TEST_IN = 0xFD; // Test device in(report id android)

        // MCU device輪詢間隔時間（毫秒）
        private const int MCU_READ_INTERVAL_MS = 10;

        #endregion

        /// <summary>
        /// Builds a string of four register bytes joined by dots, followed by an underscore and a
        /// 6-byte ID read from flash when that read works. Returns null when the device can't be
        /// opened or an exception is thrown, and an empty string when any register read fails.
        /// </summary>
        public static string GetHdmiDeviceVersion(string devicePath)
        {
            try
            {
                // Open device
                var hidDevice = OpenDevice(devicePath);
                if (hidDevice == null)
                {
                    return null;
                }

                HID_DEVICE device = (HID_DEVICE)hidDevice;

                // 1.Read FW info version
                int verOffset = 84;
                int verVal = 0x00;
                var versionWriter = new StringWriter();
                for (byte i = 0; i < 4; i++)
                {
                    if (!AccessRegData(device,
                            UVC_AP_CASE.AP_REG_READ,
                            verOffset + i * 4,
                            ref verVal))
                    {
                        return "";
                    }
                    // X2 gives two upper-case hex digits, so 0x0A prints as "0A" and 0x5 as "05".
                    versionWriter.Write((verVal & 0xFF).ToString("X2"));
                    if (i < 3)
                    {
                        versionWriter.Write(".");
                    }
                }

                // 2.Read Customer IOT ID
                byte[] customerId = new byte[6];
                var customerIdFlashAddress = 0x4F0000;
                // The ID is appended only when the flash read succeeds; a failure leaves the
                // register version as the whole result.
                if (AccessFlashData(device,
                        UVC_AP_CASE.AP_FLASH_READ,
                        ACCESS_CASE_FLASH,
                        customerIdFlashAddress,
                        6, ref customerId))
                {
                    versionWriter.Write("_");
                    // ID bytes 12 34 56 78 9A BC become "_123456789ABC".
                    for (int i = 0; i < 6; i++)
                    {
                        versionWriter.Write(customerId[i].ToString("X2"));
                    }
                }

                // Releases the handle and the four buffers allocated by OpenDevice and
                // OpenHidDevice; FreeHGlobal is needed because they are unmanaged memory the
                // garbage collector does not track.
                device.HidDeviceHandle.Dispose();
                Marshal.FreeHGlobal(device.FlashBuffer);
                Marshal.FreeHGlobal(device.RwBuffer);
                Marshal.FreeHGlobal(device.InputReportBuffer);
                Marshal.FreeHGlobal(device.OutputReportBuffer);
                return versionWriter.ToString();
            }
            catch (System.Exception ex)
            {
                // Returning null here, as for an open failure, separates "no answer" from the
                // empty string returned when a register read fails.
                Logger.Error("GetHdmiDeviceVersion failed: " + ex.Message);
                return null;
            }
        }
        /// <summary>
        /// Writes a whole firmware image to the HDMI chip's flash from address 0, reads it back to
        /// compare, and on a match writes a reset register. Returns true only when the compare
        /// passes. Progress is 0.1 after load, 0.2 after open and 0.3 after the first flash setup,
        /// then runs 0.3 to 0.7 while writing, 0.7 to 0.9 while verifying, and reaches 1.0 after
        /// the reset write.
        /// </summary>
        public static bool UpgradeHdmiFirmware(
            string devicePath,
            string firmwareFilePath,
            bool force,
            IProgress<double> progress)
        {
            try
            {
                // The paths are checked before any device access, so a missing file returns false
                // without opening a HID handle.
                if (string.IsNullOrEmpty(devicePath) ||
                    string.IsNullOrEmpty(firmwareFilePath) ||
                    !File.Exists(firmwareFilePath))
                {
                    return false;
                }

                // Load firmware file
                var fileData = LoadFirmware(firmwareFilePath);
                // progress is called directly here, unlike the null-checked calls in
                // BurstFlashData, so callers must pass an instance.
                progress.Report(0.1);
                if (fileData == null)
                {
                    return false;
                }

                // Open device
                var hidDevice = OpenDevice(devicePath);
                if (hidDevice == null)
                {
                    return false;
                }
                progress.Report(0.2);

                // Convert to HID_DEVICE
                var statData = (HID_DEVICE)hidDevice;

                // updCount receives the number of bytes BurstFlashData got through, for logging
                // only.
                int updCount = 0;
                int flashSize = fileData.Length;
                var result = false;

                // Buffer to store reference data written to the flash
                var tempBuf = new byte[TRANSFER_LEN];

                // Erase Flash
                if (!AccessFlashData(
                        statData,
                        UVC_AP_CASE.AP_FLASH_BURST_LATER,
                        ACCESS_CASE_ENTIRE,
                        BOOT_LOADER_START_ADDR,
                        fileData.Length,
                        ref tempBuf))
                {
                    // When the mode or length report is rejected, no data is written and result
                    // stays false.
                    Logger.Error("AccessFlashData failed");
                }
                else
                {
                    progress.Report(0.3);

                    // With AP_FLASH_BURST_LATER, AccessFlashData sends only the mode and length
                    // reports, so the image itself goes out here in report-sized chunks; a return
                    // of 0 means every byte was sent.
                    if (BurstFlashData(
                            statData,
                            UVC_AP_CASE.AP_FLASH_WRITE,
                            flashSize,
                            ref fileData,
                            BOOT_LOADER_START_ADDR,
                            ref updCount, progress) == 0)
                    {
                        Logger.Info($"FlashWrite -- Transfer {updCount} bytes to Firmware");
                    }

                    // The write result is only logged. The mode and length reports are sent again
                    // with the same address and size so the read-back bursts are set up like the
                    // writes, and any short write then shows up as a failed compare.
                    if (!AccessFlashData(
                            statData,
                            UVC_AP_CASE.AP_FLASH_BURST_LATER,
                            ACCESS_CASE_ENTIRE,
                            BOOT_LOADER_START_ADDR,
                            fileData.Length,
                            ref tempBuf))
                    {
                        Logger.Error("AccessFlashData failed");
                    }
                    // Check firmware
                    else if (BurstFlashData(
                            statData,
                            UVC_AP_CASE.AP_FLASH_READ,
                            flashSize,
                            ref fileData,
                            BOOT_LOADER_START_ADDR,
                            ref updCount, progress) == 0)
                    {
                        Logger.Info($"FlashWrite -- Compare data OK.");
                        Logger.Info($"Updated firmware has finished, please replug-in device!");

                        // Update firmware complete (reset device)
                        int resetRegister = 0x03FF0000;
                        // The register address and value are passed through unchanged; the call's
                        // result is not checked, so success rests on the compare alone.
                        int resetValue = 0x40000001;
                        AccessRegData(
                            statData,
                            UVC_AP_CASE.AP_REG_WRITE,
                            resetRegister,
                            ref resetValue);

                        progress.Report(1.0);

                        result = true;
                    }
                    else
                    {
                        Logger.Error($"Compare NG, Firmware update failed !");
                    }
                }

                // The handle and buffers are released on both the success path and the
                // failed-compare path.
                statData.HidDeviceHandle.Dispose();
                Marshal.FreeHGlobal(statData.FlashBuffer);
                Marshal.FreeHGlobal(statData.RwBuffer);
                Marshal.FreeHGlobal(statData.InputReportBuffer);
                Marshal.FreeHGlobal(statData.OutputReportBuffer);

                Logger.Info($"Firmware file loaded successfully, size: {fileData.Length} bytes");
                return result;
            }
            catch (Exception ex)
            {
                Logger.Error("UpgradeFrimware failed: " + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Flashes the MCU through its HID bootloader and returns true only after the bootloader
        /// has acknowledged every packet. The loop does one step per pass until success,
        /// cancellation or ten failures counted across all steps. With isUpgradeMode set, the
        /// device is treated as already in boot mode and mcuHidPath is opened directly. Otherwise
        /// the first step sends the boot-mode command to mcuHidPath and then looks up the
        /// bootloader's own HID path.
        /// </summary>
        public static async Task<bool> UpgradeMcuFirmware(
            string mcuHidPath,
            string hubId, 
            string firmwareFilePath,
            bool force,
            bool isUpgradeMode,
            IProgress<double> progress,
            CancellationToken token)
        {
            try
            {
                if (string.IsNullOrEmpty(firmwareFilePath) || !File.Exists(firmwareFilePath))
                {
                    Logger.Error("Firmware file not found: " + firmwareFilePath);
                    return false;
                }

                var updateCore = new McuUpdateCore();
                updateCore.BinData = LoadFirmware(firmwareFilePath);
                if (updateCore.BinData == null)
                {
                    return false;
                }
                // Rounds up so a partial last packet still counts: 130 bytes give (130 + 63) / 64
                // = 3 packets.
                updateCore.PktTotal = (uint)(updateCore.BinData.Length + MCU_PACKET_MAX_LENGTH - 1) / MCU_PACKET_MAX_LENGTH;
                bool result = false;
                // Every step shares this counter and it is never reset, so ten failures in total
                // end the loop with result false.
                int retryCount = 0;
                SafeFileHandle mcuBootHidHandle = null;
                FileStream mcuBootHidFileStream = null;
                if (isUpgradeMode)
                {
                    mcuBootHidHandle = File.OpenHandle(
                        mcuHidPath,
                        FileMode.Open,
                        FileAccess.ReadWrite,
                        FileShare.ReadWrite,
                        FileOptions.Asynchronous
                    );
                    if (mcuBootHidHandle.IsInvalid)
                    {
                        Logger.Error("OpenHandle failed: " + mcuHidPath);
                        return false;
                    }
                    // The buffer size matches the 64-byte packets, and isAsync matches the
                    // FileOptions.Asynchronous used to open the handle.
                    mcuBootHidFileStream = new FileStream(mcuBootHidHandle, FileAccess.ReadWrite, MCU_PACKET_MAX_LENGTH, isAsync: true);
                    updateCore.Step = McuUpdateStep.HandshakeWithBootDevice;
                }
                else
                {
                    updateCore.Step = McuUpdateStep.SetDeviceToBootMode;
                }
                try
                {
                    // Each step helper takes the current sub-state and returns the next one. Send
                    // writes a packet and moves to Read; Read waits for a reply and moves to
                    // Success or Failure. In the handshake and prepare steps, an unexpected reply
                    // keeps the state on Read.
                    var usbCmdResult = McuUsbStep.McuUsbStepSend;
                    while (retryCount < 10 && !token.IsCancellationRequested)
                    {
                        if (updateCore.Step == McuUpdateStep.SetDeviceToBootMode)
                        {
                            // Step 1: Set upgrade port to upgrade mode
                            var setResetResult = await SetDeviceToBootMode(mcuHidPath, token);
                            // A failed boot command costs one retry, and the next pass tries the
                            // same step again.
                            if (!setResetResult)
                            {
                                Logger.Error("SetDeviceToBootMode failed: " + mcuHidPath);
                                retryCount++;
                                continue;
                            }

                            // step 2: Search Bootloader HID table HID
                            var bootMcuHidPath = await GetMcuBootHidPath(hubId, token);
                            if (string.IsNullOrEmpty(bootMcuHidPath))
                            {
                                Logger.Error("GetMcuBootHidPath failed: " + hubId);
                                retryCount++;
                                continue;
                            }
                            // Every later step uses the stream opened on the path the device query
                            // found, not on mcuHidPath.
                            mcuBootHidHandle = File.OpenHandle(
                                bootMcuHidPath,
                                FileMode.Open,
                                FileAccess.ReadWrite,
                                FileShare.ReadWrite,
                                FileOptions.Asynchronous
                            );
                            if (mcuBootHidHandle.IsInvalid)
                            {
                                Logger.Error("OpenHandle failed: " + bootMcuHidPath);
                                retryCount++;
                                continue;
                            }
                            mcuBootHidFileStream = new FileStream(mcuBootHidHandle, FileAccess.ReadWrite, MCU_PACKET_MAX_LENGTH, isAsync: true);
                            updateCore.Step = McuUpdateStep.HandshakeWithBootDevice;
                        }
                        else if (updateCore.Step == McuUpdateStep.HandshakeWithBootDevice)
                        {
                            // Step 3: handshake with boot loader
                            usbCmdResult = await HandshakeWithBootDevice(mcuBootHidFileStream, usbCmdResult, token);
                            // Resetting to Send on success makes the next step begin with a write.
                            if (usbCmdResult == McuUsbStep.McuUsbStepSuccess)
                            {
                                updateCore.Step = McuUpdateStep.PrepareForDownload;
                                usbCmdResult = McuUsbStep.McuUsbStepSend;
                            }
                            else if (usbCmdResult == McuUsbStep.McuUsbStepFailure)
                            {
                                Logger.Error("HandshakeWithBootDevice failed: " + mcuHidPath);
                                // Restart the whole process
                                updateCore.Step = McuUpdateStep.SetDeviceToBootMode;
                                retryCount++;
                            }
                        }
                        else if (updateCore.Step == McuUpdateStep.PrepareForDownload)
                        {
                            // Step 4: Prepare mcu for download firmware file
                            usbCmdResult = await PrepareForDownload(mcuBootHidFileStream, updateCore.BinData, usbCmdResult, token);
                            if (usbCmdResult == McuUsbStep.McuUsbStepSuccess)
                            {
                                // PrepareForDownload already sent packet 0 (the first 64 bytes),
                                // so the download starts at index 1.
                                updateCore.PktIdx = 0x01;
                                updateCore.Step = McuUpdateStep.DownloadFirmware;
                                usbCmdResult = McuUsbStep.McuUsbStepSend;
                                progress.Report(0.3);
                            }
                            else if (usbCmdResult == McuUsbStep.McuUsbStepFailure)
                            {
                                // usbCmdResult stays Failure, which PrepareForDownload turns back
                                // into Send on the next pass, so the first packet is sent again.
                                Logger.Error($"PrepareForDownload failed, retry count: {retryCount}");
                                retryCount++;
                            }
                        }
                        else if (updateCore.Step == McuUpdateStep.DownloadFirmware)
                        {
                            // Step 5: Send firmware file to boot loader
                            usbCmdResult = await DownloadFirmwarePacket(mcuBootHidFileStream, updateCore.BinData, updateCore.PktIdx, updateCore.PktTotal, usbCmdResult, token);
                            if (usbCmdResult == McuUsbStep.McuUsbStepSuccess)
                            {
                                // Only a Success reply advances the index. The next call to
                                // DownloadFirmwarePacket then turns Success into Send, and the
                                // pass after that writes the next packet.
                                updateCore.PktIdx++;
                                var downloadProgress = (double)updateCore.PktIdx / updateCore.PktTotal;
                                // Maps packet progress onto 0.3 to 0.9: after 2 of 4 packets it
                                // reports 0.3 + 0.5 * 0.6 = 0.6.
                                progress.Report(0.3 + (downloadProgress * 0.6)); // 30% to 90%
                                // With PktTotal 3, indexes 1 and 2 follow packet 0, and the step
                                // ends when PktIdx reaches 3.
                                if (updateCore.PktIdx >= updateCore.PktTotal)
                                {
                                    updateCore.Step = McuUpdateStep.CompleteFirmwareUpdate;
                                    Logger.Info("Firmware download completed successfully");
                                }
                            }
                            else if (usbCmdResult == McuUsbStep.McuUsbStepFailure)
                            {

                                // As in the prepare step, the Failure state makes the next call
                                // reset to Send, so the same PktIdx is sent again.
                                Logger.Error($"Download packet {updateCore.PktIdx} failed, retry count: {retryCount}");
                                retryCount++;
                            }
                        }
                        else if (updateCore.Step == McuUpdateStep.CompleteFirmwareUpdate)
                        {
                            // Step 6: Firmware update completed successfully
                            Logger.Info("MCU firmware upgrade completed successfully!");
                            progress.Report(1.0);
                            result = true;
                            // Leaving the loop here is the only path that sets result to true.
                            break;
                        }

                        // Check cancellation
                        if (token.IsCancellationRequested)
                        {
                            Logger.Info("MCU firmware upgrade was cancelled");
                            break;
                        }
                    }
                }
                finally
                {
                    // Disposes whichever stream and handle are current when the loop ends,
                    // including after cancellation or ten failures.
                    mcuBootHidFileStream?.Dispose();
                    mcuBootHidHandle?.Dispose();
                }
                return result;
            }
            catch (System.Exception ex)
            {
                // Exceptions thrown outside the step helpers end here, such as File.OpenHandle
                // failing on a path that does not exist.
                Logger.Error("UpgradeMcuFrimware failed: " + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Reads the whole file into memory and logs its size and the version bytes that
        /// GetVersionFromBuffer finds. Returns null when the file is missing or can't be read, and
        /// both upgrade paths treat that as failure.
        /// </summary>
        private static byte[] LoadFirmware(string filePath)
        {
            try
            {
                if (!File.Exists(filePath))
                {
                    Logger.Error("Firmware file not found: " + filePath);
                    return null;
                }

                var fileBytesContent = File.ReadAllBytes(filePath);
                Logger.Info($"Firmware file size: {fileBytesContent.Length}");
                var fileVersion = GetVersionFromBuffer(fileBytesContent);
                Logger.Info("Read firmware file version: " + fileVersion);
                return fileBytesContent;
            }
            catch (Exception ex)
            {
                Logger.Error("Read firmware file failed: " + ex.Message);
                return null;
            }
        }
        private static string GetVersionFromBuffer(byte[] buffer)
        {
            int startAddr = 0x18001C;
            // The buffer needs at least 0x180020 bytes so that the highest index read, 0x18001F,
            // exists.
            if (buffer.Length <= startAddr + 3)
            {
                return "Unknown";
            }

            var versionWriter = new StringWriter();
            for (byte i = 0; i < 4; i++)
            {
                var index = startAddr + 3 - i;
                if (index < 0 || index >= buffer.Length)
                    continue;
                versionWriter.Write(buffer[index].ToString("X2"));
                if (i < 3)
                {
                    versionWriter.Write(".");
                }
            }

            return versionWriter.ToString();
        }
        /// <summary>
        /// Opens the path read-only, loads the HID capabilities through OpenHidDevice, and
        /// allocates the flash and RW command buffers sized from the first two output value
        /// capabilities. Returns null, closing the handle, when the path is empty, the handle is
        /// invalid, capability loading fails or fewer than two output value capabilities exist.
        /// </summary>
        private static HID_DEVICE? OpenDevice(string devicePath)
        {
            // Open device
            if (string.IsNullOrEmpty(devicePath))
            {
                return null;
            }

            // Open HID device
            var hidDeviceHandle =
                File.OpenHandle(
                    devicePath,
                    FileMode.Open,
                    FileAccess.Read,
                    FileShare.Read,
                    FileOptions.None,
                    0L);
            if (hidDeviceHandle.IsInvalid)
            {
                return null;
            }

            var device = OpenHidDevice(hidDeviceHandle, devicePath);
            if (device == null)
            {
                hidDeviceHandle.Dispose();
                return null;
            }

            var statData = (HID_DEVICE)device;
            // The buffer setup below reads output value capabilities 0 and 1, so at least two are
            // required.
            if (statData.Caps.NumberOutputValueCaps < 2)
            {
                hidDeviceHandle.Dispose();
                return null;
            }

            // Create buffer for "output report"
            statData.FlashBufferSize = (ulong)(statData.OutputValueCaps[0].ReportCount + 1);
            statData.FlashBuffer = Marshal.AllocHGlobal((int)statData.FlashBufferSize);
            ZeroMemory(statData.FlashBuffer, (int)statData.FlashBufferSize);

            statData.RwBufferSize = (ulong)(statData.OutputValueCaps[1].ReportCount + 1);
            statData.RwBuffer = Marshal.AllocHGlobal((int)statData.RwBufferSize);
            ZeroMemory(statData.RwBuffer, (int)statData.RwBufferSize);

            // Stays 0 unless the device reports at least two input value capabilities;
            // BurstFlashData uses this value as its read chunk size.
            statData.InputFlashBufferSize = 0;
            if (statData.Caps.NumberInputValueCaps >= 2)
            {
                statData.InputFlashBufferSize = statData.InputValueCaps[0].ReportCount;
            }

            return statData;
        }
        /// <summary>
        /// Fills a HID_DEVICE with preparsed data, top-level capabilities and copies of the input
        /// and output value-capability arrays. It then allocates zeroed input and output report
        /// buffers of the byte lengths the capabilities give. Returns null if any hid.dll call
        /// fails, and the caller still owns the handle and must close it.
        /// </summary>
        private static HID_DEVICE? OpenHidDevice(
            SafeFileHandle hidDeviceHandle,
            string devicePath
        )
        {
            // initialize HID_DEVICE structure
            var device = new HID_DEVICE
            {
                HidDeviceHandle = hidDeviceHandle,
                DevicePath = devicePath
            };

            // Get preparsed data
            if (!HidD_GetPreparsedData(
                    hidDeviceHandle,
                    out device.Ppd))
            {
                // Failed to get preparsed data
                return null;
            }

            // Get device capabilities
            if (HIDP_STATUS_SUCCESS != HidP_GetCaps(
                    device.Ppd,
                    out device.Caps))
            {
                // Failed to get device capabilities
                return null;
            }

            // Extract input value capabilities
            var numValues = device.Caps.NumberInputValueCaps;
            // The array is sized for the count in the capabilities; HidP_GetValueCaps may lower
            // numValues, and only that many records are copied out.
            var valueCaps = Marshal.AllocHGlobal(
                device.Caps.NumberInputValueCaps * Marshal.SizeOf<HIDP_VALUE_CAPS>());

            if (HIDP_STATUS_SUCCESS !=
                HidP_GetValueCaps(
                    HIDP_REPORT_TYPE.HidP_Input,
                    valueCaps,
                    ref numValues,
                    device.Ppd))
            {
                Marshal.FreeHGlobal(valueCaps);
                return null;
            }

            // The managed array keeps the full capability count, so trailing entries stay default
            // when fewer records come back.
            device.InputValueCaps = new HIDP_VALUE_CAPS[device.Caps.NumberInputValueCaps];
            var pValueCaps = valueCaps;
            for (int i = 0; i < numValues; ++i)
            {
                device.InputValueCaps[i] = Marshal.PtrToStructure<HIDP_VALUE_CAPS>(pValueCaps);
                // Steps by the managed size of one record, which must match the native
                // HIDP_VALUE_CAPS layout for the records to line up.
                pValueCaps += Marshal.SizeOf<HIDP_VALUE_CAPS>();
            }

            // The records are already copied into managed structs at this point, so the native
            // array can be freed.
            Marshal.FreeHGlobal(valueCaps);

            // Extract output value capabilities
            numValues = device.Caps.NumberOutputValueCaps;
            valueCaps = Marshal.AllocHGlobal(
                device.Caps.NumberOutputValueCaps * Marshal.SizeOf<HIDP_VALUE_CAPS>());

            if (HIDP_STATUS_SUCCESS !=
                HidP_GetValueCaps(
                    HIDP_REPORT_TYPE.HidP_Output,
                    valueCaps,
                    ref numValues,
                    device.Ppd))
            {
                Marshal.FreeHGlobal(valueCaps);
                return null;
            }

            device.OutputValueCaps = new HIDP_VALUE_CAPS[device.Caps.NumberOutputValueCaps];
            pValueCaps = valueCaps;
            for (int i = 0; i < numValues; ++i)
            {
                device.OutputValueCaps[i] = Marshal.PtrToStructure<HIDP_VALUE_CAPS>(pValueCaps);
                pValueCaps += Marshal.SizeOf<HIDP_VALUE_CAPS>();
            }

            Marshal.FreeHGlobal(valueCaps);

            // Create buffer for "input report"
            device.InputReportBuffer = Marshal.AllocHGlobal(device.Caps.InputReportByteLength);
            // hid.dll reads and writes these two buffers directly; BuildHidParams copies each
            // command into OutputReportBuffer before it is sent.
            ZeroMemory(device.InputReportBuffer, device.Caps.InputReportByteLength);

            // Create buffer for "output report"
            device.OutputReportBuffer = Marshal.AllocHGlobal(device.Caps.OutputReportByteLength);
            ZeroMemory(device.OutputReportBuffer, device.Caps.OutputReportByteLength);

            return device;
        }
        /// <summary>
        /// Reads or writes one 32-bit register through the RW buffer. The address goes into bytes 3
        /// to 6 in BitConverter's byte order, so on a little-endian machine 84 becomes 54 00 00 00.
        /// A write adds the value in bytes 7 to 10 and sends one output report. A read sends the
        /// address as an output report, then fetches an input report whose first four bytes become
        /// verVal. Other flags send nothing and return true.
        /// </summary>
        private static bool AccessRegData(
            HID_DEVICE hidDevice,
            UVC_AP_CASE flag,
            int verOffset,
            ref int verVal)
        {
            EXTCALL_PARAMS hidStat = default;
            var result = true;

            // Get data
            ZeroMemory(hidDevice.RwBuffer, (int)hidDevice.RwBufferSize);
            Marshal.Copy(BitConverter.GetBytes(verOffset), 0, hidDevice.RwBuffer + RW_ADDR_OFFSET, 4);

            // Write or Set
            if (flag == UVC_AP_CASE.AP_REG_WRITE)
            {
                Marshal.Copy(BitConverter.GetBytes(verVal), 0, hidDevice.RwBuffer + RW_ADDR_OFFSET + 4,
                    4);
                BuildHidParams(hidDevice, ref hidStat, UvcReportInfoArray[(int)UVC_RW_CASE.UVC_W], ref hidDevice.RwBuffer);
                result = ECDispExecute(HIDD_SET_OUTPUT_REPORT, ref hidStat);
            }
            else if (flag == UVC_AP_CASE.AP_REG_READ)
            {
                BuildHidParams(hidDevice, ref hidStat, UvcReportInfoArray[(int)UVC_RW_CASE.UVC_W_REG_INDEX], ref hidDevice.RwBuffer);
                result = ECDispExecute(HIDD_SET_OUTPUT_REPORT, ref hidStat);

                BuildHidParams(hidDevice, ref hidStat, UvcReportInfoArray[(int)UVC_RW_CASE.UVC_R], ref hidDevice.RwBuffer);
                result = ECDispExecute(HIDD_GET_INPUT_REPORT, ref hidStat);

                if (result)
                {
                    byte[] gotdata = new byte[4];
                    // On a little-endian machine, input bytes 10 20 30 40 give verVal 0x40302010.
                    Marshal.Copy(hidStat.ReportBuffer, gotdata, 0, 4);
                    verVal = BitConverter.ToInt32(gotdata);
                }
            }

            return result;
        }
        /// <summary>
        /// Sets up a flash access with two output reports: first the access case in byte 3 and the
        /// start address in bytes 4 to 7, then the length in bytes 3 to 6. It returns false if
        /// either report is rejected. A read then fetches one input report and copies dataSize
        /// bytes of it into data; a write places data from byte 4 of the flash buffer and sends it.
        /// Any other flag, such as AP_FLASH_BURST_LATER, stops after the two setup reports so
        /// BurstFlashData can move the data.
        /// </summary>
        private static bool AccessFlashData(
            HID_DEVICE hidDevice,
            UVC_AP_CASE flag,
            byte accessCase,
            int verOffset,
            int dataSize,
            ref byte[] data)
        {
            EXTCALL_PARAMS hidStat = default;
            var result = true;

            // Set the parameters for read or write
            ZeroMemory(hidDevice.RwBuffer, (int)hidDevice.RwBufferSize); // Initialize buffer

            // Specify access mode
            Marshal.WriteByte(hidDevice.RwBuffer, RW_ADDR_OFFSET, accessCase);

            // Specifies the start address of the access
            Marshal.Copy(BitConverter.GetBytes(verOffset), 0, hidDevice.RwBuffer + RW_ADDR_OFFSET + 1,
                4); // Setting access point

            // Write the access mode and access address
            BuildHidParams(hidDevice, ref hidStat, UvcReportInfoArray[(int)UVC_RW_CASE.UVC_W_FLASH_MODE], ref hidDevice.RwBuffer);
            result = ECDispExecute(HIDD_SET_OUTPUT_REPORT, ref hidStat);
            if (!result)
            {
                return result;
            }

            // Specify the length for access
            ZeroMemory(hidDevice.RwBuffer, (int)hidDevice.RwBufferSize);
            Marshal.Copy(BitConverter.GetBytes(dataSize), 0, hidDevice.RwBuffer + RW_ADDR_OFFSET,
                4); // Flash size

            // Write length
            BuildHidParams(hidDevice, ref hidStat, UvcReportInfoArray[(int)UVC_RW_CASE.UVC_W_FLASH_SET], ref hidDevice.RwBuffer);
            result = ECDispExecute(HIDD_SET_OUTPUT_REPORT, ref hidStat);
            if (!result)
            {
                return result;
            }

            if (flag == UVC_AP_CASE.AP_FLASH_READ)
            {
                // Read the current flash value and return the flash content to Data
                BuildHidParams(hidDevice, ref hidStat, UvcReportInfoArray[(int)UVC_RW_CASE.UVC_R_FLASG], ref hidDevice.RwBuffer);
                result = ECDispExecute(HIDD_GET_INPUT_REPORT, ref hidStat);
                if (!result)
                {
                    return result;
                }

                // dataSize must not exceed data.Length, or the copy throws after the array has
                // been cleared.
                Array.Clear(data);
                Marshal.Copy(hidStat.ReportBuffer, data, 0, dataSize);
            }
            else if (flag == UVC_AP_CASE.AP_FLASH_WRITE)
            {
                // 設置 Write的 data，並將 Write 的 data 加到buffer 裡
                ZeroMemory(hidDevice.FlashBuffer, (int)hidDevice.FlashBufferSize);
                // BuildHidParams fills bytes 0 to 2 and byte 3 stays zero, so the payload starts
                // at RW_FLASH_DATA_OFFSET.
                Marshal.Copy(data, 0, hidDevice.FlashBuffer + RW_FLASH_DATA_OFFSET, dataSize);

                // 進行 Write flash
                BuildHidParams(hidDevice, ref hidStat, UvcReportInfoArray[(int)UVC_RW_CASE.UVC_W_FLASH], ref hidDevice.FlashBuffer);
                result = ECDispExecute(HIDD_SET_OUTPUT_REPORT, ref hidStat);
                return result;
            }

            return result;
        }
        /// <summary>
        /// Moves dataSize bytes of data, starting at data[offset], in chunks sized to one report. A
        /// write places each chunk after the 4-byte header of the flash buffer and sends it; a read
        /// compares each input report with the matching slice of data. It stops at the first failed
        /// call or mismatch and returns the bytes left, so 0 means every chunk went through, and
        /// burstCount gets the bytes done. Progress covers 0.3 to 0.7 for writes and 0.7 to 0.9 for
        /// reads.
        /// </summary>
        private static int BurstFlashData(
            HID_DEVICE hidDevice,
            UVC_AP_CASE flag,
            int dataSize, ref byte[] data,
            int offset,
            ref int burstCount,
            IProgress<double> progress)
        {
            EXTCALL_PARAMS hidStat = default;
            var remain = dataSize;
            var alreadyBurst = 0;
            int ucCurSize;

            // Writes lose 4 header bytes per report, so a 255-byte flash buffer carries 251 bytes
            // and 4096 bytes take 16 full chunks plus one of 80. Reads use InputFlashBufferSize
            // whole.
            ulong ulMaxBurst =
                (flag == UVC_AP_CASE.AP_FLASH_WRITE)
                    ? hidDevice.FlashBufferSize - RW_FLASH_DATA_OFFSET
                    : hidDevice.InputFlashBufferSize;

            while (remain > 0)
            {
                ucCurSize = (remain > (int)ulMaxBurst) ? (int)ulMaxBurst : remain;

                // The buffer is cleared on each pass so a short final chunk is padded with zeros,
                // not with bytes from the previous chunk.
                ZeroMemory(hidDevice.FlashBuffer, (int)hidDevice.FlashBufferSize);

                if (flag == UVC_AP_CASE.AP_FLASH_WRITE)
                {
                    Marshal.Copy(data, offset + alreadyBurst, hidDevice.FlashBuffer + RW_FLASH_DATA_OFFSET, ucCurSize);
                    BuildHidParams(hidDevice, ref hidStat, UvcReportInfoArray[(int)UVC_RW_CASE.UVC_W_FLASH_BURST], ref hidDevice.FlashBuffer);
                    if (!ECDispExecute(HIDD_SET_OUTPUT_REPORT, ref hidStat))
                    {
                        break;
                    }
                }
                else if (flag == UVC_AP_CASE.AP_FLASH_READ)
                {
                    BuildHidParams(hidDevice, ref hidStat, UvcReportInfoArray[(int)UVC_RW_CASE.UVC_R_FLASH_BURST], ref hidDevice.FlashBuffer);
                    if (!ECDispExecute(HIDD_GET_INPUT_REPORT, ref hidStat))
                    {
                        break;
                    }

                    // The read chunk passes through FlashBuffer on its way to the compare, and
                    // only the first ucCurSize bytes of the input report are checked.
                    var gotData = new byte[ucCurSize];
                    Marshal.Copy(hidStat.ReportBuffer, gotData, 0, ucCurSize);
                    Marshal.Copy(gotData, 0, hidDevice.FlashBuffer, ucCurSize);

                    var gotFlash = new byte[ucCurSize];
                    Marshal.Copy(hidDevice.FlashBuffer, gotFlash, 0, ucCurSize);

                    var writeBuffer = new byte[ucCurSize];
                    Array.Copy(data, offset + alreadyBurst, writeBuffer, 0, ucCurSize);

                    // A mismatch stops the loop with remain above 0, which the caller treats as a
                    // failed compare.
                    if (!gotFlash.SequenceEqual(writeBuffer))
                    {
                        break;
                    }
                }

                remain -= ucCurSize;
                alreadyBurst += ucCurSize;
                // After 2048 of 4096 bytes, a write reports 0.3 + 0.5 * 0.4 = 0.5 and a read
                // reports 0.7 + 0.5 * 0.2 = 0.8.
                var currentProgress = (double)alreadyBurst / dataSize;
                if (flag == UVC_AP_CASE.AP_FLASH_WRITE)
                {
                    var writeProgress = 0.3 + (currentProgress * 0.4);
                    progress?.Report(writeProgress);
                }
                else if (flag == UVC_AP_CASE.AP_FLASH_READ)
                {
                    var checkProgress = 0.7 + (currentProgress * 0.2);
                    progress?.Report(checkProgress);
                }
            }
            if (remain == 0)
            {
                Logger.Info("Status: Wait");
            }
            burstCount = alreadyBurst;
            return remain;
        }
        /// <summary>
        /// Prepares callParams for one report and always returns true. For an output report, it
        /// writes the report ID from the chosen output value capability into byte 0 of dataBuffer.
        /// For known cases it also writes the table length into byte 1 and the case into byte 2,
        /// then copies ReportCount + 1 bytes into OutputReportBuffer. For an input report, it
        /// points at InputReportBuffer and, for known cases, packs the case number above the low 8
        /// bits of the length.
        /// </summary>
        private static bool BuildHidParams(
            HID_DEVICE hidDevice,
            ref EXTCALL_PARAMS callParams,
            UVC_REPORT_INFO uvcReportInfo,
            ref nint dataBuffer
        )
        {
            ushort length;
            HIDP_VALUE_CAPS reportData;

            if (uvcReportInfo.ReportType == HIDP_REPORT_TYPE.HidP_Output)
            {
                reportData = hidDevice.OutputValueCaps[(int)uvcReportInfo.ReportPath];

                Marshal.WriteByte(dataBuffer, 0, reportData.ReportID);
                if (uvcReportInfo.ReportCase < UVC_REPORT_CASE.REPORT_UNKNOWN)
                {
                    Marshal.WriteByte(dataBuffer, 1, (byte)uvcReportInfo.ReportLength);
                    Marshal.WriteByte(dataBuffer, 2, (byte)uvcReportInfo.ReportCase);
                }
            }
            else
            {
                reportData = hidDevice.InputValueCaps[(int)uvcReportInfo.ReportPath];
            }

            callParams.DeviceHandle = hidDevice.HidDeviceHandle;
            callParams.ReportType = uvcReportInfo.ReportType;
            callParams.ReportID = reportData.ReportID;

            // The report length is the value's ReportCount plus the report ID byte, for example
            // 254 + 1 = 255.
            length = (ushort)(reportData.ReportCount + 1);

            if (uvcReportInfo.ReportType == HIDP_REPORT_TYPE.HidP_Output)
            {
                // Output Report
                var reportBuf = new byte[length];
                // The command goes through a managed array because Marshal.Copy only copies
                // between managed and unmanaged memory.
                Marshal.Copy(dataBuffer, reportBuf, 0, length);
                Marshal.Copy(reportBuf, 0, hidDevice.OutputReportBuffer, length);
                callParams.ReportBuffer = hidDevice.OutputReportBuffer;
                callParams.ReportLength = length;
            }
            else
            {
                callParams.ReportBuffer = hidDevice.InputReportBuffer;
                if (uvcReportInfo.ReportCase < UVC_REPORT_CASE.REPORT_UNKNOWN)
                {
                    // A case of 3 with a length of 0x40 gives (3 << 8) | 0x40 = 0x340 as the
                    // length passed to HidD_GetInputReport.
                    callParams.ReportLength = ((ulong)(int)uvcReportInfo.ReportCase << 8) | length;
                }
                else
                {
                    callParams.ReportLength = length;
                }
            }

            return true;
        }
        /// <summary>
        /// Runs the hid.dll call that funcCall selects, using the buffer and length in callParams,
        /// and returns that call's success flag.
        /// </summary>
        private static bool ECDispExecute(
            int funcCall,
            ref EXTCALL_PARAMS callParams
        )
        {
            if (funcCall == HIDD_GET_INPUT_REPORT)
            {
                // Get data
                Marshal.WriteByte(callParams.ReportBuffer, 0, callParams.ReportID);
                return HidD_GetInputReport(callParams.DeviceHandle, callParams.ReportBuffer,
                    (uint)callParams.ReportLength);
            }
            else if (funcCall == HIDD_SET_OUTPUT_REPORT)
            {
                // Set data
                return HidD_SetOutputReport(callParams.DeviceHandle, callParams.ReportBuffer,
                    (uint)callParams.ReportLength);
            }

            return false;
        }
        /// <summary>
        /// Opens the MCU's normal HID path and writes one 64-byte packet holding a fixed 5-byte
        /// command with a checksum in the last byte. It then waits two seconds before closing.
        /// Returns false on any exception, including cancellation during the wait.
        /// </summary>
        private static async Task<bool> SetDeviceToBootMode(
            string devicePath,
            CancellationToken token
        )
        {
            try
            {
                var commandBytes = new byte[] { 0xAA, 0xBB, 0xCC, 0x20, 0x08 };
                var commandBuffer = new byte[MCU_PACKET_MAX_LENGTH];
                commandBytes.AsSpan().CopyTo(commandBuffer);
                // The checksum is the sum of the command bytes truncated to 8 bits, so a sum of
                // 0x259 is stored as 0x59; the bytes in between stay zero.
                commandBuffer[commandBuffer.Length - 1] = (byte)commandBytes.Sum(x => x);

                using (SafeFileHandle fileHandle = File.OpenHandle(
                           devicePath,
                           FileMode.Open,
                           FileAccess.ReadWrite,
                           FileShare.ReadWrite,
                           FileOptions.Asynchronous))
                {
                    await using (var fileStream = new FileStream(fileHandle, FileAccess.ReadWrite, MCU_PACKET_MAX_LENGTH, isAsync: true))
                    {
                        await fileStream.WriteAsync(commandBuffer.AsMemory(), token);
                        await fileStream.FlushAsync(token);
                        // The delay runs before the handle closes, so the caller starts looking
                        // for the bootloader only two seconds after the write.
                        await Task.Delay(2000, token);
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error("McuUsbCmdJump failed: " + ex.Message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Looks for an enabled HID interface with the given vendor and product ids. It tries up to
        /// 20 times with 500 ms between empty results, about 10 seconds in all, and returns the
        /// first match's Id or an empty string.
        /// </summary>
        private static async Task<string> GetMcuBootHidPath(string hubId, CancellationToken token)
        {
            var selector = "System.Devices.InterfaceEnabled" +
                           ":=System.StructuredQueryType.Boolean#True AND " +
                           "System.Devices.InterfaceClassGuid" +
                           $":=\"{DeviceGuids.GUID_DEVINTERFACE_HID:B}\" " +
                           "AND System.DeviceInterface.Hid.VendorId" +
                           ":=8183 AND System.DeviceInterface.Hid.ProductId" +
                           ":=61694 ";
            for (var i = 0; i < 20; i++)
            {
                var hidDevices = await DeviceInformation.FindAllAsync(selector, null, DeviceInformationKind.DeviceInterface);
                if (hidDevices.Count == 0)
                {
                    await Task.Delay(500, token);
                    continue;
                }
                foreach (var device in hidDevices)
                {
                    // Only the first match is used, so with more than one matching device
                    // connected the choice follows the enumeration order.
                    return device.Id;
                }
            }

            return string.Empty;
        }
        /// <summary>
        /// Runs one pass of the handshake. Send writes a fixed 4-byte command and moves to Read.
        /// Read returns Success when byte 0 is REPORTID_TEST_IN and byte 1 is 0x03, Failure when
        /// nothing is read, and Read again for any other reply. Other states come back unchanged,
        /// and exceptions give Failure.
        /// </summary>
        private static async Task<McuUsbStep> HandshakeWithBootDevice(
            FileStream fileStream,
            McuUsbStep step,
            CancellationToken token
        )
        {
            var result = step;
            try
            {
                if (result == McuUsbStep.McuUsbStepSend)
                {
                    var cmdBuffer = new byte[] {0xFE, 0x03, 0x00, 0x00};
                    if (await WriteToBootDevice(cmdBuffer, fileStream, token))
                    {
                        result = McuUsbStep.McuUsbStepRead;
                        // The pause gives the device MCU_READ_INTERVAL_MS before the next pass
                        // issues the read.
                        await Task.Delay(MCU_READ_INTERVAL_MS, token);
                    }
                    else
                    {
                        result = McuUsbStep.McuUsbStepFailure;
                    }
                }
                else if (result == McuUsbStep.McuUsbStepRead)
                {
                    var readBuffer = await ReadFromBootDevice(fileStream, token);
                    if (readBuffer != null)
                    {
                        // A reply shorter than two bytes makes this indexing throw, and the catch
                        // turns that into Failure.
                        if (readBuffer[0] == REPORTID_TEST_IN && readBuffer[1] == 0x03)
                        {
                            result = McuUsbStep.McuUsbStepSuccess;
                        }
                    }
                    else
                    {
                        result = McuUsbStep.McuUsbStepFailure;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error("HandshakeWithBootDevice failed: " + ex.Message);
                return McuUsbStep.McuUsbStepFailure;
            }

            return result;
        }
        /// <summary>
        /// Sends the first 64 bytes of the image, zero-padded when the image is shorter, then reads
        /// until the bootloader answers MCU_GET_NEXT_PACKET (Success) or MCU_NACK (Failure). Other
        /// replies keep the Read state. A Success or Failure passed in turns back into Send, which
        /// is how a failed attempt resends the first packet.
        /// </summary>
        private static async Task<McuUsbStep> PrepareForDownload(
            FileStream fileStream,
            byte[] binData,
            McuUsbStep step,
            CancellationToken token
        )
        {
            try
            {
                if (step == McuUsbStep.McuUsbStepSend)
                {
                    // Send first data packet
                    var readBuffer = new byte[MCU_PACKET_MAX_LENGTH];
                    var copyLen = Math.Min(binData.Length, MCU_PACKET_MAX_LENGTH);
                    Array.Copy(binData, 0, readBuffer, 0, copyLen);

                    if (await WriteToBootDevice(readBuffer, fileStream, token))
                    {
                        step = McuUsbStep.McuUsbStepRead;
                        await Task.Delay(MCU_READ_INTERVAL_MS, token);
                    }
                    else
                    {
                        step = McuUsbStep.McuUsbStepFailure;
                    }
                }
                else if (step == McuUsbStep.McuUsbStepRead)
                {
                    var readBuffer = await ReadFromBootDevice(fileStream, token);
                    if (readBuffer != null)
                    {
                        if (readBuffer[0] == REPORTID_TEST_IN)
                        {
                            if (readBuffer[1] == MCU_GET_NEXT_PACKET) // MCU_GET_NEXT_PACKET
                            {
                                Logger.Info("Device prepared for download -> Ready for firmware download");
                                step = McuUsbStep.McuUsbStepSuccess;
                            }
                            else if (readBuffer[1] == MCU_NACK) // MCU_NACK: Board type mismatch
                            {
                                Logger.Error($"Board type mismatch during preparation");
                                step = McuUsbStep.McuUsbStepFailure;
                            }
                        }
                    }
                    else
                    {
                        step = McuUsbStep.McuUsbStepFailure;
                    }
                }
                else if (step == McuUsbStep.McuUsbStepSuccess || step == McuUsbStep.McuUsbStepFailure)
                {
                    step = McuUsbStep.McuUsbStepSend;
                }
            }
            catch (Exception ex)
            {
                Logger.Error("PrepareForDownload failed: " + ex.Message);
                step = McuUsbStep.McuUsbStepFailure;
            }

            return step;
        }
        /// <summary>
        /// Sends packet pktIdx, which starts at byte pktIdx * 64, and then checks the reply.
        /// MCU_GET_NEXT_PACKET must carry the same index in bytes 2 and 3, low byte first;
        /// MCU_FINISH is accepted as it is; anything else is a failure. A Success or Failure passed
        /// in becomes Send for the next pass.
        /// </summary>
        private static async Task<McuUsbStep> DownloadFirmwarePacket(
            FileStream fileStream,
            byte[] binData,
            uint pktIdx,
            uint pktTotal,
            McuUsbStep step,
            CancellationToken token
        )
        {
            try
            {
                if (step == McuUsbStep.McuUsbStepSend)
                {
                    // Send firmware data packet
                    var readBuffer = new byte[MCU_PACKET_MAX_LENGTH];
                    var offset = (int)pktIdx * MCU_PACKET_MAX_LENGTH;
                    // The last packet is zero-padded: with 130 bytes, packet 2 starts at 128 and
                    // copies 2 bytes. An index past the end copies nothing and sends 64 zeros.
                    var remainingBytes = Math.Min(binData.Length - offset, MCU_PACKET_MAX_LENGTH);
                    if (remainingBytes > 0)
                    {
                        Array.Copy(binData, offset, readBuffer, 0, remainingBytes);
                    }

                    if (await WriteToBootDevice(readBuffer, fileStream, token))
                    {
                        step = McuUsbStep.McuUsbStepRead;
                        await Task.Delay(MCU_READ_INTERVAL_MS, token);
                    }
                    else
                    {
                        step = McuUsbStep.McuUsbStepFailure;
                    }
                }
                else if (step == McuUsbStep.McuUsbStepRead)
                {
                    var readBuffer = await ReadFromBootDevice(fileStream, token);
                    if (readBuffer != null)
                    {
                        if (readBuffer[0] == REPORTID_TEST_IN)
                        {
                            if (readBuffer[1] == MCU_GET_NEXT_PACKET)
                            {
                                // Reply bytes 05 00 in positions 2 and 3 give index 5, and 00 01
                                // give 256.
                                var bootIdx = ((uint)readBuffer[3] << 8) | readBuffer[2];
                                if (pktIdx == bootIdx)
                                {
                                    step = McuUsbStep.McuUsbStepSuccess;
                                }
                                else
                                {
                                    Logger.Error($"Packet index mismatch: expected {pktIdx}, got {bootIdx}");
                                    step = McuUsbStep.McuUsbStepFailure;
                                }
                            }
                            else if (readBuffer[1] == MCU_FINISH)
                            {
                                Logger.Info("Final firmware packet completed");
                                step = McuUsbStep.McuUsbStepSuccess;
                            }
                            else
                            {
                                step = McuUsbStep.McuUsbStepFailure;
                            }
                        }
                        else
                        {
                            step = McuUsbStep.McuUsbStepFailure;
                        }
                    }
                    else
                    {
                        step = McuUsbStep.McuUsbStepFailure;
                    }
                }
                else if (step == McuUsbStep.McuUsbStepSuccess || step == McuUsbStep.McuUsbStepFailure)
                {
                    // Prepare for next transfer
                    step = McuUsbStep.McuUsbStepSend;
                }
            }
            catch (Exception ex)
            {
                Logger.Error("DownloadFirmwarePacket failed: " + ex.Message);
                step = McuUsbStep.McuUsbStepFailure;
            }

            return step;
        }
        /// <summary>
        /// Zero-pads the buffer to 64 bytes, then writes and flushes it. Returns false for a null
        /// stream or on any exception, including a buffer longer than 64 bytes.
        /// </summary>
        private static async Task<bool> WriteToBootDevice(
            byte[] buffer,
            FileStream fileStream,
            CancellationToken token
        )
        {
            try
            {
                if (fileStream == null)
                {
                    return false;
                }
                var commandBuffer = new byte[MCU_PACKET_MAX_LENGTH];
                Array.Copy(buffer, 0, commandBuffer, 0, buffer.Length);
                await fileStream.WriteAsync(commandBuffer.AsMemory(), token);
                await fileStream.FlushAsync(token);
                return true;
            }
            catch (System.Exception ex)
            {
                Logger.Error("WriteToBootDevice failed: " + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Awaits one read of up to 64 bytes and returns just the bytes read, or null when the
        /// stream is null, nothing was read or the read threw.
        /// </summary>
        private static async Task<byte[]> ReadFromBootDevice(
            FileStream fileStream,
            CancellationToken token
        )
        {
            try
            {
                if (fileStream == null)
                {
                    return null;
                }
                var buffer = new byte[MCU_PACKET_MAX_LENGTH];
                var read = await fileStream.ReadAsync(buffer.AsMemory(), token);
                if (read <= 0)
                {
                    return null;
                }
                return buffer[..read];
            }
            catch (System.Exception ex)
            {
                Logger.Error("ReadFromBootDevice failed: " + ex.Message);
                return null;
            }
        }
    }
}
