/*
 * Keeps app data on the device in two stores: key/value entries in Xamarin.Essentials Preferences
 * or SecureStorage, and JSON files under the app data directory named by a caller-given url. One
 * shared instance is reached through Current. After an app update,
 * CheckCacheMobileVersionConsistency compares the stored version code with the running one, and
 * ClearOldVersionData then wipes preferences and extensionless files except a list of kept keys,
 * empties the inbox and records the new version. Every file read, write and delete, including the
 * sweep in ClearCacheAsync, waits on one semaphore so they never overlap.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Bill.Core;
using Bill.Models.Services;
using Bill.Services.DeviceInfo;
using FFImageLoading;
using FFImageLoading.Cache;
using Newtonsoft.Json;
using OneTrust;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Bill.Services
{
    public class CacheService
    {
        public const string OneTrustKey = "OneTrustCache";
        /// <summary>
        /// Built on the first read of Current and reused for every later call.
        /// </summary>
        private static CacheService _current;
        private const string CacheMobileVersionKey = "CacheMobileVersion";
        /// <summary>
        /// Root for the JSON files and the folder that ClearCacheAsync sweeps.
        /// </summary>
        private readonly string _rootFolder = FileSystem.AppDataDirectory;
        /// <summary>
        /// Count of one, so only one file operation runs at a time; it is not reentrant, so a
        /// method holding it must not call another method that waits on it.
        /// </summary>
        private readonly SemaphoreSlim _writeAccessSemaphore = new SemaphoreSlim(1, 1);
        /// <summary>
        /// In-memory copy of the stored version code; stays null until read, and remains null if
        /// none was ever stored.
        /// </summary>
        private string _cacheMobileVersion;

        public static CacheService Current
        {
            get
            {
                if (_current == null)
                {
                    _current = new CacheService();
                }

                return _current;
            }
        }

        /// <summary>
        /// Returns false only when a version code was stored earlier and differs from the running
        /// app's; with nothing stored, as on a fresh install, it returns true. Example: stored "41"
        /// and current "42" gives false.
        /// </summary>
        internal bool CheckCacheMobileVersionConsistency()
        {
            if (_cacheMobileVersion == null)
            {
                // Read from preferences once; later calls use this copy, which
                // UpdateCurrentCacheMobileVersion keeps current.
                _cacheMobileVersion = GetStringValueIfExist(CacheMobileVersionKey);
            }

            var currentCacheMobileVersion = DependencyService.Get<DeviceInfoService>().GetAppVersionCode();

            if (_cacheMobileVersion != null && _cacheMobileVersion != currentCacheMobileVersion)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns null on success, otherwise a user-facing French message. With byPassExceptions
        /// set, no key is kept.
        /// </summary>
        public async Task<string> ClearOldVersionData(bool byPassExceptions = false)
        {
            try
            {
                // NetworkAccess values are ordered Unknown, None, Local, ConstrainedInternet,
                // Internet, so only full Internet access gets past this check.
                if (Connectivity.NetworkAccess <= NetworkAccess.ConstrainedInternet)
                {
                    return "Vous devez être connecté à internet pour profiter de la nouvelle version de l'application";
                }

                // Keys whose values survive the wipe. All are read as strings, and their names
                // also spare extensionless files of the same name.
                var keyExceptionTypes = new List<(string, Type)>
                {
                    ("Token", typeof(string)),
                    ("IdMagasin", typeof(string)),
                    (ServiceDescriptor.MON_MAGASIN.DataBlobName, typeof(string)),
                    ("IsDoneTuto", typeof(string)),
                    ("IsDoneBonsTuto", typeof(string)),
                    ("CURRENT_CONFIG_KEY", typeof(string)),
                    (ServiceDescriptor.MON_COMPTE_INFORMATIONS.DataBlobName, typeof(string)),
                    (ServiceDescriptor.MON_COMPTE_INFORMATIONS.CrcBlobName, typeof(string)),
                    ("LuckyCartConfirmationEmailDate", typeof(string)),
                    ("InboxNotificationsKey", typeof(string)),
                    ("OneTrustCache4", typeof(string)),
                    ("OneTrustCache2", typeof(string)),
                };

                keyExceptionTypes.AddRange(OneTrustBuilder.GetOneTrustPreferencesKeys());
                keyExceptionTypes.AddRange(NotificationService.AllKeys.Select(key => (key, typeof(string))));

                // Image cache is left in place here.
                await ClearCacheAsync(byPassExceptions ? new List<(string, Type)>() : keyExceptionTypes, false);

                await DependencyService.Get<BatchProxyService>().ClearInboxForUpdateVersion();

                // Runs only after the clear and the inbox step finish. If either throws, the old
                // version stays stored, so the consistency check keeps failing and the clear can
                // run again.
                UpdateCurrentCacheMobileVersion();

                return null;
            }
            catch
            {
                return "Erreur lors de la mise à jour de la version";
            }
        }

        internal void UpdateCurrentCacheMobileVersion()
        {
            var currentCacheMobileVersion = DependencyService.Get<DeviceInfoService>().GetAppVersionCode();
            _cacheMobileVersion = currentCacheMobileVersion;
            AddValueString(CacheMobileVersionKey, currentCacheMobileVersion);
        }

        public void UpdateCacheForOneTrust()
        {
            // A consent of null or false both store "False", because the bool is saved through
            // ToString.
            Current.AddValueString("OneTrustCache4", OneTrustBuilder.Instance.GetConsentValueForCategory("4") == true);
            Current.AddValueString("OneTrustCache2", OneTrustBuilder.Instance.GetConsentValueForCategory("2") == true);
        }

        /// <summary>
        /// Saves the kept values, clears all preferences and writes the kept values back. Then,
        /// holding the semaphore, it deletes files and folders and clears the image and CRC memory
        /// caches. Any error is logged, not rethrown, and stops the steps that follow it.
        /// </summary>
        public async Task ClearCacheAsync(List<(string key, Type exceptionType)> listExceptions = null, bool clearImageCache = true)
        {
            var semaphoreAcquired = false;
            try
            {
                var exceptionKeyValueString = new Dictionary<string, string>();
                var exceptionKeyValueInteger = new Dictionary<string, int>();

                // A null list keeps nothing.
                if (listExceptions != null)
                {
                    // Entries whose type is neither string nor int are ignored when saving values.
                    foreach (var exceptionTypeString in listExceptions
                        .Where(parameterException => parameterException.exceptionType == typeof(string))
                        .Select(parameterException => parameterException.key))
                    {
                        var value = GetStringValueIfExist(exceptionTypeString);
                        // Keys with no stored value are skipped, so they stay absent after the
                        // clear.
                        if (value != null)
                        {
                            exceptionKeyValueString.Add(exceptionTypeString, value);
                        }
                    }

                    foreach (var exceptionTypeInt in listExceptions
                        .Where(parameterException => parameterException.exceptionType == typeof(int))
                        .Select(parameterException => parameterException.key))
                    {
                        var value = GetIntegerValueIfExist(exceptionTypeInt);
                        if (value.HasValue)
                        {
                            exceptionKeyValueInteger.Add(exceptionTypeInt, value.Value);
                        }
                    }
                }

                Xamarin.Essentials.Preferences.Clear();

                foreach (var (key, value) in exceptionKeyValueString)
                {
                    AddValueString(key, value);
                }

                foreach (var (key, value) in exceptionKeyValueInteger)
                {
                    AddValueInteger(key, value);
                }

                // Taken only for the file steps; the preference steps above run without it.
                await _writeAccessSemaphore.WaitAsync();
                semaphoreAcquired = true;
                foreach (var filePath in Directory.GetFiles(_rootFolder))
                {
                    var fileName = Path.GetFileName(filePath);
                    // Only files without an extension are deleted. For example, "config.json"
                    // stays, while "stores" is deleted unless "stores" is a kept key.
                    if (string.IsNullOrEmpty(Path.GetExtension(filePath)))
                    {
                        if (listExceptions != null)
                        {
                            if (listExceptions.Select(exceptionKeyType => exceptionKeyType.key).Contains(fileName))
                            {
                                continue;
                            }
                        }

                        File.Delete(filePath);
                    }
                }

                var availableDirectories = Directory.GetDirectories(FileSystem.AppDataDirectory);

                foreach (var availableDirectory in availableDirectories)
                {
                    // Folders named as four digits, an underscore and one digit, such as "0412_3",
                    // are deleted with all their contents.
                    if (Regex.IsMatch(Path.GetFileName(availableDirectory), "^[0-9]{4}_[0-9]{1}$"))
                    {
                        Directory.Delete(availableDirectory, true);
                    }
                }

                if (clearImageCache)
                {
                    await ImageService.Instance.InvalidateCacheAsync(CacheType.All);
                }

                DependencyService.Get<CRCCacheService>().ClearMemoryCache();

                Logger.WriteLog("CACHE DELETED !");
            }
            catch (Exception e)
            {
                Logger.WriteLog($"Error while clearing the cache: {e}");
            }
            finally
            {
                // Releases only when the wait succeeded; releasing a semaphore that was never
                // taken would throw, because its maximum count is one.
                if (semaphoreAcquired)
                    _writeAccessSemaphore.Release();
            }
        }

        public string GetStringValueIfExist(string key)
        {
            // Yields null when the key is absent.
            return Xamarin.Essentials.Preferences.Get(key, null);
        }

        public void AddValueString<T>(string key, T value)
        {
            // Any type is stored as its ToString text, so a bool becomes "True" or "False".
            Xamarin.Essentials.Preferences.Set(key, value.ToString());
        }

        public void DeleteValueString(string key)
        {
            Xamarin.Essentials.Preferences.Remove(key);
        }

        private int? GetIntegerValueIfExist(string key)
        {
            // The ContainsKey check tells a missing key apart from a stored 0.
            if (!Xamarin.Essentials.Preferences.ContainsKey(key))
            {
                return null;
            }

            return Xamarin.Essentials.Preferences.Get(key, default(int));
        }

        private void AddValueInteger(string key, int value)
        {
            Xamarin.Essentials.Preferences.Set(key, value);
        }

        /// <summary>
        /// SecureStorage is separate from Preferences, so Preferences.Clear in ClearCacheAsync does
        /// not remove these values.
        /// </summary>
        public Task<string> GetSecuredStringValueIfExist(string key)
        {
            return SecureStorage.GetAsync(key);
        }

        public Task AddSecuredValueString(string key, string value)
        {
            return SecureStorage.SetAsync(key, value);
        }

        #region JSON cache

        /// <summary>
        /// Reads the file at url under the root and deserializes it. Returns default(T) when the
        /// file is missing, or when reading or parsing fails and throwOnError is false.
        /// </summary>
        public async Task<T> GetDataIfExistAsync<T>(string url, bool throwOnError = false)
        {
            var response = default(T);

            try
            {
                await _writeAccessSemaphore.WaitAsync();
                var filePath = Path.Combine(_rootFolder, url);
                if (File.Exists(filePath))
                {
                    string sr;

                    using (var streamReader = new StreamReader(filePath))
                    {
                        sr = await streamReader.ReadToEndAsync();
                    }

                    // Parse errors are caught below just like read errors.
                    response = JsonConvert.DeserializeObject<T>(sr);
                }
            }
            catch (Exception)
            {
                if (throwOnError)
                {
                    throw;
                }
            }
            finally
            {
                _writeAccessSemaphore.Release();
            }

            return response;
        }

        /// <summary>
        /// Serializes data to JSON and replaces any file already at url. Exceptions reach the
        /// caller, and the semaphore is still released.
        /// </summary>
        public async Task AddDataAsync<T>(string url, T data)
        {
            try
            {
                await _writeAccessSemaphore.WaitAsync();
                var filePath = Path.Combine(_rootFolder, url);
                using (var streamWriter = new StreamWriter(filePath))
                {
                    await streamWriter.WriteAsync(JsonConvert.SerializeObject(data));
                }
            }
            finally
            {
                _writeAccessSemaphore.Release();
            }
        }

        /// <summary>
        /// Nothing happens if the file does not exist.
        /// </summary>
        public async Task DeleteDataAsync(string url)
        {
            try
            {
                await _writeAccessSemaphore.WaitAsync();
                var path = Path.Combine(_rootFolder, url);
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            finally
            {
                _writeAccessSemaphore.Release();
            }
        }

        #endregion
    }
}
