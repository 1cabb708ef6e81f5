/*
 * Keeps a byodPrompt on/off setting that is read from a db.json file at a fixed path. The setting
 * defaults to true whenever the file, the property or the parse is missing or fails.
 * InitializeAsync reads the file once and then watches its directory. Each write to or creation of
 * the file triggers a delayed re-read, and ConfigurationChanged is raised only when the value
 * actually changes. Dispose stops the watching.
 */
using System;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;
using UC.Common.Logging;

namespace Byod.Services
{
    /// <summary>
    /// Configuration change event arguments
    /// </summary>
    public class ConfigurationChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Configuration property name that changed
        /// </summary>
        public string PropertyName { get; set; } = string.Empty;

        /// <summary>
        /// Old value
        /// </summary>
        public object OldValue { get; set; }

        /// <summary>
        /// New value
        /// </summary>
        public object NewValue { get; set; }
    }

    /// <summary>
    /// Configuration service for managing dynamic configuration from db.json
    /// </summary>
    public class ConfigurationService : IDisposable
    {
        /// <summary>
        /// Both the initial read and the watcher use this fixed path. The watcher is set up only if
        /// its directory already exists when InitializeAsync runs.
        /// </summary>
        private const string DB_JSON_PATH = @"C:\ProgramData\SOLLEVO\ELNEBEX\db.json";
        private FileSystemWatcher? _dbJsonWatcher;

        /// <summary>
        /// Singleton instance
        /// </summary>
        public static readonly ConfigurationService Instance = new ConfigurationService();

        /// <summary>
        /// byodPrompt configuration value (thread-safe)
        /// </summary>
        public bool ByodPromptEnabled => _byodPromptEnabled;

        /// <summary>
        /// Starts at true, so the prompt is enabled until a read finds an explicit boolean value.
        /// </summary>
        private bool _byodPromptEnabled = true;


        /// <summary>
        /// Constructor
        /// </summary>
        private ConfigurationService()
        {
        }

        /// <summary>
        /// Event fired when configuration changes
        /// </summary>
        public event EventHandler<ConfigurationChangedEventArgs>? ConfigurationChanged;

        /// <summary>
        /// Initialize configuration service
        /// </summary>
        public async Task InitializeAsync()
        {
            // Read initial configuration
            await ReadByodPromptConfigAsync();

            // Setup file watcher for db.json
            SetupFileWatcher();

            Logger.Info("Configuration service initialized");
        }

        /// <summary>
        /// Read byodPrompt configuration from db.json
        /// </summary>
        private async Task<bool> ReadByodPromptConfigAsync()
        {
            try
            {
                // If file doesn't exist, use default value
                if (!File.Exists(DB_JSON_PATH))
                {
                    Logger.Info($"db.json file not found at {DB_JSON_PATH}, using default value: true");
                    _byodPromptEnabled = true;
                    return true;
                }

                // The whole file is read as text and parsed as JSON. Invalid JSON throws, which
                // leads to the default in the catch.
                var jsonContent = await File.ReadAllTextAsync(DB_JSON_PATH);
                using var document = JsonDocument.Parse(jsonContent);

                // Check if byodPrompt property exists
                if (document.RootElement.TryGetProperty("byodPrompt", out var byodPromptElement))
                {
                    // GetBoolean accepts only JSON true or false. For example, "byodPrompt":
                    // "false", written as a string, throws, and the catch then sets the value to
                    // true.
                    _byodPromptEnabled = byodPromptElement.GetBoolean();
                    Logger.Info($"byodPrompt configuration loaded: {_byodPromptEnabled}");
                }
                else
                {
                    Logger.Info("byodPrompt property not found in db.json, using default value: true");
                    _byodPromptEnabled = true;
                }

                // Returns true whenever no exception was thrown, including when a default was
                // applied. The callers in this class ignore the result.
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error($"Error reading byodPrompt config: {ex.Message}, using default value: true");
                _byodPromptEnabled = true;
                return false;
            }
        }


        /// <summary>
        /// Setup file watcher for db.json
        /// </summary>
        private void SetupFileWatcher()
        {
            try
            {
                var directoryPath = Path.GetDirectoryName(DB_JSON_PATH);
                var fileName = Path.GetFileName(DB_JSON_PATH);

                // If the directory is missing, no watcher is created, so later edits to the file
                // are not picked up by this instance.
                if (string.IsNullOrEmpty(directoryPath) || !Directory.Exists(directoryPath))
                {
                    Logger.Warn($"Directory not found: {directoryPath}");
                    return;
                }

                // The filter limits events to this one file name. Only Changed and Created are
                // handled, so deleting or renaming the file leaves the last value in place.
                _dbJsonWatcher = new FileSystemWatcher(directoryPath, fileName)
                {
                    NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.FileName,
                    EnableRaisingEvents = true
                };

                _dbJsonWatcher.Changed += OnConfigFileChanged;
                _dbJsonWatcher.Created += OnConfigFileChanged;

                Logger.Info($"File watcher set up for {DB_JSON_PATH}");
            }
            catch (Exception ex)
            {
                Logger.Error($"Error setting up file watcher: {ex.Message}");
            }
        }

        /// <summary>
        /// Handle configuration file change
        /// </summary>
        private async void OnConfigFileChanged(object sender, FileSystemEventArgs e)
        {
            try
            {
                Logger.Info($"Configuration file changed: {e.ChangeType}");

                // Wait a bit for file to be fully written
                await Task.Delay(500);

                // Check if byodPrompt changed
                var oldValue = _byodPromptEnabled;
                // The value is captured before the re-read so the change can be detected. If the
                // re-read fails while the file is half written, the value falls back to true. A
                // stored false can then briefly turn true and raise the event.
                await ReadByodPromptConfigAsync();
                if (oldValue != _byodPromptEnabled)
                {
                    Logger.Info($"byodPrompt configuration changed from {oldValue} to {_byodPromptEnabled}");
                    ConfigurationChanged?.Invoke(this, new ConfigurationChangedEventArgs
                    {
                        PropertyName = "byodPrompt",
                        OldValue = oldValue,
                        NewValue = _byodPromptEnabled
                    });
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Error handling configuration file change: {ex.Message}");
            }
        }

        /// <summary>
        /// Dispose resources
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Only the watcher is released and set to null. Subscribers to
                // ConfigurationChanged stay attached, and a later InitializeAsync call would
                // create a new watcher.
                _dbJsonWatcher?.Dispose();
                _dbJsonWatcher = null;
                Logger.Info("Configuration service disposed");
            }
            catch (Exception ex)
            {
                Logger.Error($"Error disposing configuration service: {ex.Message}");
            }
        }
    }
}
