using Bill.Business.Core;
using Bill.Business.Models;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Bill.Business.Models.Services;
using System.Linq;
using FFImageLoading;
using FFImageLoading.Cache;
using Bill.Business.Services.DeviceInfo;
using Bill.Business.Models.Prospectus.Catalogue;

namespace Bill.Business.Services
{
    /// <summary>
    /// Singleton store with three backends: Preferences for settings, SecureStorage for secure
    /// values, and JSON files named by key in the app data directory. ClearCacheAsync deletes only
    /// files without an extension, so keys passed to AddDataAsync should have none.
    /// </summary>
    public class CacheService
    {
        /// <summary>
        /// Only a marker reported to LoggerOnline when the iOS keychain retry path runs. It is
        /// created for logging and never thrown.
        /// </summary>
        private class HackFixKeyChainException : Exception
        {
            public HackFixKeyChainException()
            { }
        }

        private static CacheService _current;
        private string _cacheMobileVersion;

        /// <summary>
        /// The stored value is read once and then memoized. It returns null when no version has
        /// ever been stored, and a null result is read again on the next call.
        /// </summary>
        public string GetMobileVersion()
        {
            if (_cacheMobileVersion == null)
                _cacheMobileVersion = GetStringValueIfExist("CacheMobileVersion");
            return _cacheMobileVersion;
        }

        /// <summary>
        /// Check if last cache version is equal to the current cache version
        /// </summary>
        /// <returns></returns>
        public bool CheckCacheMobileVersionConsistency()
        {
            var lastCacheVersion = GetMobileVersion();
            var currentCacheVersion = DependencyService.Get<DeviceInfoService>().GetAppVersionCode();
            // A missing stored version counts as consistent, so a first install does not trigger
            // the wipe. Only a stored version that differs from the current one returns false.
            if (lastCacheVersion != null && lastCacheVersion != currentCacheVersion)
                return false;
            return true;
        }

        /// <summary>
        /// Remove all local data if current mobile version is different than old one
        /// </summary>
        public async Task<string> ClearOldVersionData(bool byPassExceptions = false)
        {
            try
            {
                // NetworkAccess orders Unknown, None, Local, ConstrainedInternet, Internet.
                // Anything below full Internet aborts before any data is touched. The stored
                // version is not updated, so the flow runs again on the next launch. A returned
                // string is a message for the user, and null means success.
                if (Connectivity.NetworkAccess <= NetworkAccess.ConstrainedInternet)
                {
                    return "Vous devez être connecté à internet pour profiter de la nouvelle version de l'application";
                }

                // Keys whose values survive the wipe. The Type selects how ClearCacheAsync reads
                // the value back. Only string and int entries are restored to Preferences.
                // List<string> entries match neither, so for those only a data file of the same
                // name is spared.
                var listExceptions = new List<(string, Type)>()
                {
                    ("Token", typeof(string)),
                    ("IdMagasin", typeof(string)),
                    ("IdPdv", typeof(string)),
                    (ServiceDescriptor.MON_MAGASIN.DataBlobName, typeof(string)),
                    ("IsDoneTuto", typeof(string)),
                    ("CURRENT_CONFIG_KEY", typeof(string)),
                    (ServiceDescriptor.REFERENTIAL_CLIENT.DataBlobName, typeof(string)),
                    ("LuckyCartConfirmationEmailDate", typeof(string)),
                    ("InboxNotificationsKey", typeof(string)),
                    ("OneTrustCache4", typeof(string)),
                    ("OneTrustCache2", typeof(string)),
                    ("OneTrustCache3", typeof(string)),
                    ("OneTrustCache5", typeof(string)),
                    ("CarburantFavorisKey", typeof(List<string>)),
                    ("HoraireExceptionnelIdsDismissKey", typeof(List<string>)),
                    ("AvantagesHiddenIdListKey", typeof(List<string>)),
                    ("AvantagesActivableAlreadyShownIdListKey", typeof(List<string>)),
                    ("AvantagesActivatedAlreadyShownIdListKey", typeof(List<string>)),
                    ("NewAvantagesDisplayBypassListKey", typeof(List<string>)),
                    ("BonAchatAlreadyActivated", typeof(string)),
                    ("BonAchatFuturAlreadyActivated", typeof(string)),
                    ("IsAvantagesTutorialDone", typeof(string)),
                    ("LastTicketDeeplinkKey", typeof(string)),
                    ("CountDismissTicketKey", typeof(string)),
                    ("HasNavigationTutorialBeenDisplayed", typeof(string))
                };

                listExceptions.AddRange(await ProspectusManager.GetProspectusSavedsKeysAsync());
                listExceptions.AddRange(OneTrust.OneTrustBuilder.GetOneTrustPreferencesKeys());
                listExceptions.AddRange(NotificationService.AllKeys.Select(key => (key, typeof(string))));

                // byPassExceptions passes an empty list, so nothing is kept. clearAll keeps its
                // default of true, so images and prospectus folders are deleted too.
                // ClearCacheAsync logs its own errors instead of throwing, so this method still
                // goes on to update the version after a failed clear.
                await ClearCacheAsync(byPassExceptions ? new List<(string, Type)>() : listExceptions);

                // Clear Batch inbox  https://doc.batch.com/xamarin/advanced-features/inbox/reset-inbox/
                await DependencyService.Get<BatchProxyService>().ClearInboxForUpdateVersion();

                // On met à jour la version de l'app en cache pour éviter de repasser dans le flux a chaque lancement.
                UpdateCurrentCacheMobileVersion();
                // The version is updated only after the clear and the inbox reset complete. An
                // exception from either leaves the old version in place, and the wipe is retried
                // next launch.
                return null;
            }
            catch (Exception)
            {
                return "Erreur lors de la mise à jour de la version";
            }
        }

        private readonly string _rootFolder = FileSystem.AppDataDirectory;
        /// <summary>
        /// Count 1 serializes every file read, write and delete across async callers. It is not
        /// reentrant, so awaiting another method that takes it while holding it would block
        /// forever.
        /// </summary>
        private readonly SemaphoreSlim _writeAccessSemaphore = new SemaphoreSlim(1, 1);

        public static CacheService Current
        {
            get
            {
                // Created on first access; every caller shares this instance and its semaphore.
                if (_current == null)
                {
                    _current = new CacheService();
                }

                return _current;
            }
        }

        /// <summary>
        /// Update the current cache mobile version to suppress the ClearOldVersionData
        /// </summary>
        public void UpdateCurrentCacheMobileVersion()
        {
            var currentCacheMobileVersion = DependencyService.Get<DeviceInfoService>().GetAppVersionCode();
            // Keeps the memoized value in step with the stored one, so GetMobileVersion does not
            // reread Preferences.
            _cacheMobileVersion = currentCacheMobileVersion;
            AddValueString("CacheMobileVersion", currentCacheMobileVersion);
        }

        /// <summary>
        /// Add all preferences that may change to preferences
        /// </summary>
        public void UpdateCacheForOneTrust()
        {
            // Stored as "True" or "False" through ToString. A null consent compares unequal to
            // true and is stored as "False". These keys are in the ClearOldVersionData keep list,
            // so consent survives a version wipe.
            Current.AddValueString("OneTrustCache4", OneTrust.OneTrustBuilder.Instance.GetConsentValueForCategory("4") == true);
            Current.AddValueString("OneTrustCache2", OneTrust.OneTrustBuilder.Instance.GetConsentValueForCategory("2") == true);
            Current.AddValueString("OneTrustCache3", OneTrust.OneTrustBuilder.Instance.GetConsentValueForCategory("3") == true);
            Current.AddValueString("OneTrustCache5", OneTrust.OneTrustBuilder.Instance.GetConsentValueForCategory("5") == true);
        }

        /// <summary>
        /// Clear data from the cache
        /// </summary>
        /// <param name="listExceptions">
        /// List of all keys with data type to keep the data of an existing key (when listException is null all data will be deleted)
        /// </param>
        /// <param name="clearAll">
        /// <para>Set to true by default to also clear the image cache and the saved prospectus folders</para>
        /// <para>Set to false to keep the image cache and the saved prospectus folders</para>
        /// </param>
        public async Task ClearCacheAsync(List<(string, Type)> listExceptions = null, bool clearAll = true, bool clearCurrentMagasin = false)
        {
            var semaphoreAcquired = false;
            try
            {
                // Order matters: Preferences.Clear erases every key, so kept values must be read
                // before it runs and written back after. A key listed twice with the same type
                // makes Add throw, and the catch logs it before anything has been cleared.
                var exceptionDictionaryStringType = new Dictionary<string, string>();
                var exceptionDictionaryIntType = new Dictionary<string, int>();

                // Save the value of exceptions key to delete all others
                if (listExceptions != null)
                {
                    foreach (var key in listExceptions.Where(parameterException => parameterException.Item2 == typeof(string)).Select(parameterException => parameterException.Item1))
                    {
                        var value = GetStringValueIfExist(key);
                        if (value != null)
                            exceptionDictionaryStringType.Add(key, value);

                    }
                    foreach (var key in listExceptions.Where(parameterException => parameterException.Item2 == typeof(int)).Select(parameterException => parameterException.Item1))
                    {
                        var value = GetIntegerValueIfExist(key);
                        if (value != null)
                            exceptionDictionaryIntType.Add(key, (int)value);

                    }
                }

                // Delete All local data
                Preferences.Clear();

                // Add again keys to keep
                foreach (var pair in exceptionDictionaryStringType)
                {
                    AddValueString(pair.Key, pair.Value);
                }

                foreach (var pair in exceptionDictionaryIntType)
                {
                    AddValueInteger(pair.Key, pair.Value);
                }

                // Delete files
                await _writeAccessSemaphore.WaitAsync();
                semaphoreAcquired = true;

                // Only top-level files are scanned, and files with an extension are never deleted
                // here. A file named like a kept key survives whatever Type is listed for it.
                var files = Directory.GetFiles(_rootFolder);
                foreach (var file in files)
                {
                    string fileName = Path.GetFileName(file);
                    if(string.IsNullOrEmpty(Path.GetExtension(file)))
                    {
                        if(listExceptions != null)
                        {
                            if(listExceptions.Select(exceptionKeyType => exceptionKeyType.Item1).Contains(fileName))
                            {
                                continue;
                            }
                        }

                        File.Delete(file);
                    }
                }

                if (clearAll)
                {
                    await ImageService.Instance.InvalidateCacheAsync(CacheType.All);

                    // Delete All old saved Prospectus
                    var directoriesInDataDir = Directory.GetDirectories(FileSystem.AppDataDirectory);
                    foreach (var directory in directoriesInDataDir)
                    {
                        // Folder names of four digits, an underscore and one digit, for example
                        // "1234_5", are saved prospectus folders. They are deleted recursively
                        // with their contents.
                        if(Regex.IsMatch(Path.GetFileName(directory), "^[0-9]{4}_[0-9]{1}$"))
                        {
                            Directory.Delete(directory, true);
                        }
                    }
                }

                if (clearCurrentMagasin)
                {
                    // Removes only the SecureStorage copies. Preferences entries with these names
                    // are kept when they are in the keep list.
                    Current.RemoveSecuredValueString("IdPdv");
                    Current.RemoveSecuredValueString("IdMagasin");
                }

                // Drops CRCCacheService's in-memory copy so Get cannot return data whose file was
                // just deleted.
                DependencyService.Get<CRCCacheService>().ClearMemoryCache();
                Logger.WriteLog("CACHE DELETED !");
            }
            catch (Exception e)
            {
                Logger.WriteLog($"Error while clearing the cache: {e}");
            }
            finally
            {
                if (semaphoreAcquired)
                    _writeAccessSemaphore.Release();
            }
        }

        public string GetStringValueIfExist(string key)
        {
            // Returns null when the key is missing.
            return Preferences.Get(key, null);
        }

        public void AddValueString<T>(string key, T value)
        {
            // value must not be null, because ToString is called on it. Booleans are stored as
            // "True" or "False".
            Preferences.Set(key, value.ToString());
        }

        public void DeleteValueString(string key)
        {
            Preferences.Remove(key);
        }

        private int? GetIntegerValueIfExist(string key)
        {
            // The ContainsKey check tells a missing key apart from a stored 0.
            if (Preferences.ContainsKey(key))
                return Preferences.Get(key, 0);
            return null;
        }

        private void AddValueInteger(string key, int value)
        {
            Preferences.Set(key, value);
        }

        /// <summary>
        /// Retrieve encrypted value if it exist (not saved in iCloud)
        /// </summary>
        /// <param name="key">Id value to retrieve</param>
        /// <returns>Return the key's value</returns>
        public async Task<string> GetSecuredStringValueIfExist(string key)
        {
            try
            {
                // Any SecureStorage failure is logged and reported as null, the same as a missing
                // key.
                return await SecureStorage.GetAsync(key);
            }
            catch (Exception e)
            {
                LoggerOnline.TrackError(this, nameof(GetSecuredStringValueIfExist), e);
                return null;
            }
        }

        /// <summary>
        /// Add value string encrypted (not saved in iCloud)
        /// </summary>
        /// <param name="key">Id value</param>
        /// <param name="value">value to save</param>
        public async Task AddSecuredValueStringAsync(string key, string value, bool iOSFixAttempt = false)
        {
            try
            {
                // The retry call leaves iOSFixAttempt false, so it runs at most once and cannot
                // recurse again. A failure of the retry is logged by that inner call. The marker
                // is logged after the retry whatever its outcome.
                await SecureStorage.SetAsync(key, value);
            }
            catch (Exception e)
            {
                // Issue: Some users experienced failures of the Key Chain Service when adding to the storage.
                // Workaround: when iOSFixAttempt is set, the key is removed manually through the custom delegate and the write is retried once.
                if (Device.RuntimePlatform == Device.iOS && iOSFixAttempt && value != null && ForceiOSRemoveSecuredValueStringHack != null)
                {
                    ForceiOSRemoveSecuredValueStringHack.Invoke(key);
                    await AddSecuredValueStringAsync(key, value);
                    LoggerOnline.TrackError(this, nameof(AddSecuredValueStringAsync), new HackFixKeyChainException());
                }
                else
                {
                    LoggerOnline.TrackError(this, nameof(AddSecuredValueStringAsync), e);
                }
            }
        }

        /// <summary>
        /// Iphone maybe deprecated exceptions Hack
        /// </summary>
        public Action<string> ForceiOSRemoveSecuredValueStringHack { get; set; }

        public void RemoveSecuredValueString(string key)
        {
            SecureStorage.Remove(key);
        }

        /// <summary>
        /// Retrieve data from the Data Size Cache.
        /// </summary>
        /// <param name="url">Key related cache data to retrieve data from.</param>
        /// <param name="throwOnError">Should throw exception if an error occurred. Not recommanded if you are not sure of what you're doing. By default is set to false...</param>
        /// <typeparam name="T">Type of data retrieved. Will be deserialized accordingly to this type.</typeparam>
        /// <returns>Return the generic data type retrieved or default data type</returns>
        public async Task<T> GetDataIfExistAsync<T>(string url, bool throwOnError = false)
        {
            // url is used as a file name under the app data directory. Path.Combine returns url
            // unchanged when it is rooted. A missing file returns default(T). Read and parse
            // errors also return default unless throwOnError is set.
            T response = default;
            try
            {
                await _writeAccessSemaphore.WaitAsync();

                var filePath = Path.Combine(_rootFolder, url);
                if (File.Exists(filePath))
                {
                    string lastResponse;
                    using (var fileReader = new StreamReader(filePath))
                    {
                        lastResponse = await fileReader.ReadToEndAsync();
                    }
                    response = JsonConvert.DeserializeObject<T>(lastResponse);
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

        public async Task<bool> IsDataExistingAsync(string url)
        {
            try
            {
                await _writeAccessSemaphore.WaitAsync();

                // Any error while checking, such as an invalid path, is reported as false.
                return File.Exists(Path.Combine(_rootFolder, url));
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                _writeAccessSemaphore.Release();
            }
        }

        /// <summary>
        /// Add new data to the Data Size Cache. (file cache)
        /// CAUTION: please do not use this function directly with an url from a web service call
        /// </summary>
        /// <param name="url">Key to add data associated to in the cache</param>
        /// <param name="data">Data to add to the file cache</param>
        /// <typeparam name="T">Type of data stored</typeparam>
        public async Task AddDataAsync<T>(string url, T data)
        {
            try
            {
                await _writeAccessSemaphore.WaitAsync();
                var filePath = Path.Combine(_rootFolder, url);

                // StreamWriter replaces any existing file with the new JSON. Errors reach the
                // caller, since there is no catch.
                using (var fileReader = new StreamWriter(filePath))
                {
                    await fileReader.WriteAsync(JsonConvert.SerializeObject(data));
                }
            }
            finally
            {
                _writeAccessSemaphore.Release();
            }
        }

        /// <summary>
        /// Remove data from the cache
        /// </summary>
        /// <param name="url">Key to remove associated cache from.</param>
        public async Task DeleteDataAsync(string url)
        {
            try
            {
                await _writeAccessSemaphore.WaitAsync();
                var filePath = Path.Combine(_rootFolder, url);

                // Deleting a missing key does nothing.
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
            finally
            {
                _writeAccessSemaphore.Release();
            }
        }
    }
}
