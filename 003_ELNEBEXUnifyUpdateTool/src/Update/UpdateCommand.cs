/*
 * Turns the update tool's command-line arguments into the settings held on this object. Parse is
 * the entry point: it checks -help and -auto_update first, then reads -print and -update, and
 * finally branches on the -module value into one of three modes. CustomConfig mode fills Configs
 * from a JSON array file through LoadConfigFromFile. App mode fills AppKey, Version, OtaKey and
 * Args through ParseAppModeParameters, which looks up any missing version or OTA key. Every
 * failure is logged and reported as a false return rather than a thrown exception, and ShowHelp
 * only writes fixed usage text to the console.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Text.Json;
using System.Collections.Generic;
using ELNEBEXUnifyUpdateTool.Dto;
using ELNEBEXUnifyUpdateTool.Util;
using static ELNEBEXUnifyUpdateTool.Util.TaskScheduleUtil;
namespace ELNEBEXUnifyUpdateTool.Update
{
    /// <summary>
    /// Update command parser
    /// </summary>
    public class UpdateCommand
    {
        /// <summary>
        /// Module type enumeration
        /// </summary>
        public enum ModuleType
        {
            /// <summary>
            /// Update all modules
            /// </summary>
            All,
            /// <summary>
            /// Update using custom configuration
            /// </summary>
            CustomConfig,
            /// <summary>
            /// Update single application
            /// </summary>
            App
        }

        /// <summary>
        /// Module type to update
        /// </summary>
        public ModuleType Module { get; set; }

        /// <summary>
        /// App, ModuleLib mode: OTA key
        /// </summary>
        public string OtaKey { get; set; } = string.Empty;

        /// <summary>
        /// App, ModuleLib mode: Installation arguments
        /// </summary>
        public string Args { get; set; } = string.Empty;

        /// <summary>
        /// CustomConfig mode: Configuration file path
        /// </summary>
        public string ConfigPath { get; set; } = string.Empty;

        /// <summary>
        /// CustomConfig mode: Configuration items from file or command line
        /// </summary>
        public List<CustomConfig> Configs { get; set; } = new List<CustomConfig>();

        /// <summary>
        /// App mode: Application key
        /// </summary>
        public string AppKey { get; set; } = string.Empty;

        /// <summary>
        /// App, ModuleLib mode: Version number (optional)
        /// </summary>
        public string Version { get; set; } = string.Empty;

        /// <summary>
        /// Whether to download and update (only affects OTA check, current version not checked)
        /// </summary>
        public bool Update { get; set; } = true;

        /// <summary>
        /// Only print module information in name:version format, without check or update
        /// </summary>
        public bool Print { get; set; }

        /// <summary>
        /// Set only by Parse when "-help" appears. Parse then returns true at once without reading
        /// -module, so the caller should check this flag before trusting Module or any other
        /// property.
        /// </summary>
        public bool ShowHelpRequired { get; set; }

        /// <summary>
        /// Set only by ParseAutoUpdateCommand. When that path runs, Parse returns before -module is
        /// read, so Module keeps its default value, All, the first enum member.
        /// </summary>
        public TaskConfigType AutoUpdateConfigType { get; set; }

        /// <summary>
        /// Parse command line arguments
        /// </summary>
        /// <param name="args">Command line arguments</param>
        /// <returns>Whether parsing was successful</returns>
        public bool Parse(string[] args)
        {
            // A null or empty array is a failure, logged and returned as false, so Parse never
            // reports success with nothing set.
            if (args == null || args.Length == 0)
            {
                Logger.Logger.Error("No command line arguments provided", nameof(Parse));
                return false;
            }

            // Exceptions from the file and JSON work, the lookups and the helper methods all end
            // up here or in the helpers' own handlers, so Parse reports failure by returning false
            // and does not throw.
            try
            {
                // Contains is a LINQ exact, case-sensitive match anywhere in the array. Because
                // -help is tested first, "-help" wins over every other argument, even invalid
                // ones.
                if (args.Contains("-help"))
                {
                    ShowHelpRequired = true;
                    return true;
                }
                // -auto_update takes over the whole parse, so -module, -update and -print are not
                // read on this path.
                if (args.Contains("-auto_update"))
                {
                    return ParseAutoUpdateCommand(args);
                }
                // First parse Print option (-print), because it affects Update option behavior
                if (Array.IndexOf(args, "-print") != -1)
                {
                    Print = true;
                    Update = false; // When -print is specified, ignore -update option
                }

                // Parse -update option (if Print option is not true)
                var updateIndex = Array.IndexOf(args, "-update");
                // When -print was given, the -update token and its value are never examined. For
                // example, "-print -update maybe" still parses, with Update false.
                if (updateIndex != -1 && Print == false)
                {
                    // The value is simply the next token, whatever it is. "-update -module all"
                    // reads "-module" as the value and fails as invalid. "-update" as the last
                    // token falls through to the default of true.
                    if (updateIndex + 1 < args.Length)
                    {
                        string updateValue = args[updateIndex + 1];
                        if (updateValue.Equals("true", StringComparison.OrdinalIgnoreCase))
                        {
                            Update = true;
                        }
                        else if (updateValue.Equals("false", StringComparison.OrdinalIgnoreCase))
                        {
                            Update = false;
                        }
                        else
                        {
                            Logger.Logger.Error($"Invalid update parameter value: {updateValue}, expected 'true' or 'false'", nameof(Parse));
                            return false;
                        }
                    }
                    else
                    {
                        // -update specified but no value provided, defaults to true
                        Update = true;
                    }
                }
                // Find -module parameter
                var moduleIndex = Array.IndexOf(args, "-module");
                // IndexOf finds only the first "-module", so any later repeats are ignored. The
                // value must follow directly, and "-module" as the last token is an error.
                if (moduleIndex == -1 || moduleIndex + 1 >= args.Length)
                {
                    Logger.Logger.Error("Missing -module parameter or parameter value", nameof(Parse));
                    return false;
                }

                // The three mode names are then compared case-insensitively, so "ALL", "All" and
                // "all" all select the same mode.
                string moduleType = args[moduleIndex + 1];

                // Parse module type
                if (moduleType.Equals("all", StringComparison.OrdinalIgnoreCase))
                {
                    // All mode needs no further arguments, so success is returned right after
                    // logging the chosen options.
                    Module = ModuleType.All;
                    Logger.Logger.Info($"Module type: All, Update: {Update}, Print: {Print}", nameof(Parse));
                    return true;
                }
                else if (moduleType.Equals("custom_config", StringComparison.OrdinalIgnoreCase))
                {
                    Module = ModuleType.CustomConfig;
                    // Find -config parameter
                    var configIndex = Array.IndexOf(args, "-config");
                    // As with -module, the path is the token right after the first "-config", and
                    // a missing path fails the parse.
                    if (configIndex == -1 || configIndex + 1 >= args.Length)
                    {
                        Logger.Logger.Error("CustomConfig mode requires -config parameter and configuration file path", nameof(Parse));
                        return false;
                    }

                    ConfigPath = args[configIndex + 1];

                    // Check if configuration file exists
                    if (!File.Exists(ConfigPath))
                    {
                        Logger.Logger.Error($"Configuration file does not exist: {ConfigPath}", nameof(Parse));
                        return false;
                    }
                    // LoadConfigFromFile can succeed even when every item in the file was skipped
                    // as invalid. In that case Configs.Count is 0 and Parse still returns true.
                    if (!LoadConfigFromFile())
                    {
                        return false;
                    }

                    Logger.Logger.Info($"Module type: CustomConfig, Config file: {ConfigPath}, Config count: {Configs.Count}, Update: {Update}, Print: {Print}", nameof(Parse));
                    return true;
                }
                else if (moduleType.Equals("app", StringComparison.OrdinalIgnoreCase))
                {
                    Module = ModuleType.App;
                    // Any failure while filling AppKey, Version or OtaKey fails the whole parse.
                    // The helper logs its own reason, so nothing more is logged here.
                    if (!ParseAppModeParameters(args))
                    {
                        return false;
                    }

                    Logger.Logger.Info($"Module type: App, AppKey: {AppKey}, Version: {Version}, OtaKey: {OtaKey}, Args: {Args}, Update: {Update}, Print: {Print}", nameof(Parse));
                    return true;
                }
                else
                {
                    Logger.Logger.Error($"Unsupported module type: {moduleType}, supported types: all, custom_config, app", nameof(Parse));
                    return false;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Error($"Error occurred while parsing command line arguments: {ex.Message}", nameof(Parse));
                return false;
            }
        }

        /// <summary>
        /// Parse parameters in App mode
        /// </summary>
        /// <param name="args">Command line arguments</param>
        /// <returns>Whether parsing was successful</returns>
        private bool ParseAppModeParameters(string[] args)
        {
            // Parameters are read in a fixed order because the later fallbacks need AppKey: it is
            // read first, then Version (looked up by AppKey if missing), then OtaKey (mapped from
            // AppKey if missing), and finally the optional Args.
            try
            {
                // Parse required -appkey parameter
                int appKeyIndex = Array.IndexOf(args, "-appkey");
                // -appkey is the only App-mode parameter with no fallback, so its absence, or its
                // being the last token, is fatal.
                if (appKeyIndex == -1 || appKeyIndex + 1 >= args.Length)
                {
                    Logger.Logger.Error("App mode requires -appkey parameter", nameof(ParseAppModeParameters));
                    return false;
                }

                AppKey = args[appKeyIndex + 1];

                // A whitespace-only key such as " " is rejected here, before it can be passed to
                // the version or OTA key lookups.
                if (string.IsNullOrWhiteSpace(AppKey))
                {
                    Logger.Logger.Error("AppKey cannot be empty", nameof(ParseAppModeParameters));
                    return false;
                }

                // Parse optional -version parameter
                int versionIndex = Array.IndexOf(args, "-version");
                // If "-version" is the last token it is ignored and treated as absent, leaving the
                // lookup below to supply the version.
                if (versionIndex != -1 && versionIndex + 1 < args.Length)
                {
                    Version = args[versionIndex + 1];
                }

                // Without an explicit version, the installed version from AppUtil.GetAppVersion is
                // used. If that lookup finds nothing, App mode fails, so an application that
                // cannot be found locally needs -version to be given.
                if (string.IsNullOrWhiteSpace(Version))
                {
                    string version = AppUtil.GetAppVersion(AppKey);
                    if (!string.IsNullOrWhiteSpace(version))
                    {
                        Version = version;
                        Logger.Logger.Info($"Auto-retrieved application version: {AppKey} v{Version}", nameof(ParseAppModeParameters));
                    }
                    else
                    {
                        Logger.Logger.Error($"Application {AppKey} or its version information not found", nameof(ParseAppModeParameters));
                        return false;
                    }
                }

                // Parse optional -otakey parameter
                int otaKeyIndex = Array.IndexOf(args, "-otakey");
                // If "-otakey" is the last token it is ignored and treated as absent, so the
                // mapping below is used instead.
                if (otaKeyIndex != -1 && otaKeyIndex + 1 < args.Length)
                {
                    OtaKey = args[otaKeyIndex + 1];
                }

                // The OTA key falls back to the built-in AppKey mapping from CommonDefine. An
                // AppKey with no mapping and no -otakey fails the parse.
                if (string.IsNullOrWhiteSpace(OtaKey))
                {
                    // Perform ota key mapping
                    string mappedOtaKey = CommonDefine.GetOtaKeyByAppKey(AppKey);
                    if (!string.IsNullOrWhiteSpace(mappedOtaKey))
                    {
                        OtaKey = mappedOtaKey;
                        Logger.Logger.Info($"Mapped OtaKey: {AppKey} -> {OtaKey}", nameof(ParseAppModeParameters));
                    }
                    else
                    {
                        Logger.Logger.Error($"OtaKey mapping not found for AppKey {AppKey}", nameof(ParseAppModeParameters));
                        return false;
                    }
                }

                // Parse optional -args parameter
                int argsIndex = Array.IndexOf(args, "-args");
                // -args has no fallback. If it is missing, Args keeps its empty-string default and
                // parsing still succeeds.
                if (argsIndex != -1 && argsIndex + 1 < args.Length)
                {
                    Args = args[argsIndex + 1];
                    Logger.Logger.Info($"Custom installation arguments: {Args}", nameof(ParseAppModeParameters));
                }

                return true;
            }
            catch (Exception ex)
            {
                // Exceptions from the lookups are turned into a logged false here, so Parse sees
                // the same result as for a missing parameter.
                Logger.Logger.Error($"Error parsing app mode parameters: {ex.Message}", nameof(ParseAppModeParameters));
                return false;
            }
        }

        /// <summary>
        /// Load configuration items from configuration file
        /// </summary>
        /// <returns>Whether loading was successful</returns>
        private bool LoadConfigFromFile()
        {
            try
            {
                // Read configuration file content
                string jsonContent = File.ReadAllText(ConfigPath, Encoding.UTF8);

                // An empty or whitespace-only file fails here, before JSON parsing, with its own
                // message.
                if (string.IsNullOrWhiteSpace(jsonContent))
                {
                    Logger.Logger.Error($"Configuration file content is empty: {ConfigPath}", nameof(LoadConfigFromFile));
                    return false;
                }

                // Parse JSON array
                var configArray = JsonSerializer.Deserialize<JsonElement[]>(jsonContent);
                if (configArray == null || configArray.Length == 0)
                {
                    Logger.Logger.Error($"Configuration file is not a valid JSON array or array is empty: {ConfigPath}", nameof(LoadConfigFromFile));
                    return false;
                }

                // Clearing first means a repeated call replaces the list rather than appending to
                // it, so Configs holds only this file's items.
                Configs.Clear();

                // Convert each element in JSON array to CustomConfig
                for (int i = 0; i < configArray.Length; i++)
                {
                    var element = configArray[i];
                    // Each element is turned back into its raw JSON text and handed to
                    // CustomConfig.FromJson. Items that fail to parse, or that fail IsValid, are
                    // logged with a position counted from 1 and skipped. For example, with three
                    // items where the second is invalid, the log names "#2", Configs ends up with
                    // two items, and the method still returns true.
                    var config = CustomConfig.FromJson(element.GetRawText());
                    if (config == null)
                    {
                        Logger.Logger.Error($"Failed to parse configuration item #{i + 1} in configuration file: {ConfigPath}", nameof(LoadConfigFromFile));
                        continue;
                    }

                    if (!config.IsValid())
                    {
                        Logger.Logger.Error($"Configuration item #{i + 1} in configuration file is invalid: {config}", nameof(LoadConfigFromFile));
                        continue;
                    }

                    Configs.Add(config);
                    Logger.Logger.Info($"Successfully loaded configuration #{i + 1}: {config}", nameof(LoadConfigFromFile));
                }

                // The count logged here covers kept items only, so it can be smaller than the
                // array length.
                Logger.Logger.Info($"Successfully loaded configuration file, total {Configs.Count} configuration items", nameof(LoadConfigFromFile));
                return true;
            }
            catch (JsonException ex)
            {
                // Malformed JSON or a non-array top level ends up here, and so does any
                // JsonException raised while converting an item. Either way the whole load fails
                // instead of skipping that item.
                Logger.Logger.Error($"JSON parsing error: {ex.Message}", nameof(LoadConfigFromFile));
                return false;
            }
            catch (Exception ex)
            {
                Logger.Logger.Error($"Error occurred while reading configuration file: {ex.Message}", nameof(LoadConfigFromFile));
                return false;
            }
        }

        /// <summary>
        /// Maps the token after the first "-auto_update" to a scheduled-task action: enable becomes
        /// Create, disable becomes Delete and status becomes Status. This method has no handler of
        /// its own, but it is only called from inside Parse's try block, so an exception here still
        /// becomes a false return.
        /// </summary>
        private bool ParseAutoUpdateCommand(string[] args)
        {
            var autoUpdateIndex = Array.IndexOf(args, "-auto_update");
            if (autoUpdateIndex == -1 || autoUpdateIndex + 1 >= args.Length)
            {
                Logger.Logger.Error("Missing -auto_update parameter or value", nameof(ParseAutoUpdateCommand));
                return false;
            }
            // Lowercasing makes the match case-insensitive, so "-auto_update Enable" selects
            // Create. Any other word is logged and rejected.
            string autoUpdateValue = args[autoUpdateIndex + 1].ToLowerInvariant();
            if (autoUpdateValue == "enable")
            {
                AutoUpdateConfigType = TaskConfigType.Create;
            }else if (autoUpdateValue == "disable")
            {
                AutoUpdateConfigType = TaskConfigType.Delete;
            }else if (autoUpdateValue == "status")
            {
                AutoUpdateConfigType = TaskConfigType.Status;
            }
            else
            {
                Logger.Logger.Error($"Invalid value for -auto_update: {autoUpdateValue}", nameof(ParseAutoUpdateCommand));
                return false;
            }
            return true;
        }
        /// <summary>
        /// Display help information
        /// </summary>
        public static void ShowHelp()
        {
            // Writes fixed text and reads no instance state, so it can be called whether or not
            // Parse ran or succeeded.
            Console.WriteLine("ELNEBEX Unified Update Tool");
            Console.WriteLine("Usage:");
            Console.WriteLine("  ELNEBEXUnifyUpdateTool.exe -module all [-update <true|false>] [-print]");
            Console.WriteLine("  ELNEBEXUnifyUpdateTool.exe -module custom_config -config <config_file_path> [-update <true|false>] [-print]");
            Console.WriteLine("  ELNEBEXUnifyUpdateTool.exe -module app -appkey <app_key> [-version <version>] [-otakey <ota_key>] [-update <true|false>] [-print]");
            Console.WriteLine("  ELNEBEXUnifyUpdateTool.exe -auto_update <enable|disable>");
            Console.WriteLine();
            Console.WriteLine("Parameters:");
            Console.WriteLine("  -module all           : Update all modules");
            Console.WriteLine("  -module custom_config : Update using custom configuration");
            Console.WriteLine("  -module app           : Update single application");
            Console.WriteLine("  -config <path>        : Configuration file path (used only in custom_config mode)");
            Console.WriteLine("  -appkey <key>         : Application key (required in app mode)");
            Console.WriteLine("  -version <version>    : Application version (optional, will auto-query if not provided)");
            Console.WriteLine("  -otakey <key>         : OTA key (optional, will use built-in mapping if not provided)");
            Console.WriteLine("  -update <true|false>  : Whether to download and update (default: true, applies to all modules)");
            Console.WriteLine("  -print                : Only print module information (name:version), no check or update operations");
            Console.WriteLine("  -auto_update <enable|disable> : Configure automatic update task schedule");
            Console.WriteLine("  -help                 : Show this help message");
            Console.WriteLine();
            Console.WriteLine("Update parameter behavior:");
            Console.WriteLine("  -update false: Only perform OTA check and print response to console");
            Console.WriteLine("  -update true:  Perform OTA check, download and install if update available");
            Console.WriteLine("  default:       true (check and download)");
            Console.WriteLine();
            Console.WriteLine("Print parameter behavior:");
            Console.WriteLine("  -print: Only display module information in name:version format, ignores -update parameter");
            Console.WriteLine();
            Console.WriteLine("Auto-update parameter behavior:");
            Console.WriteLine("  -auto_update enable:  Create a scheduled task to run daily updates at 03:00 as SYSTEM user");
            Console.WriteLine("  -auto_update disable: Delete the existing scheduled task for automatic updates");
            Console.WriteLine("  -auto_update status:  Check the status of the automatic update task schedule");
        }
    }
}
