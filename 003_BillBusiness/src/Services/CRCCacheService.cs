/*
 * Stores service responses as JSON blobs through CacheService.Current, with the data under a
 * descriptor's DataBlobName and a CRCInfo record under its CrcBlobName. Get reads from a one-entry
 * memory slot and then from disk. GetOrFetchAsync reads disk and falls back to FetchAsync, which
 * calls HttpService and writes successful responses back through InsertAsync. Each data insert
 * refreshes the memory slot when the slot already holds that descriptor, then broadcasts the
 * descriptor on the MvvmLight default messenger. Cancellation is reported by returning a new empty
 * T, not by throwing.
 */
using Bill.Business.Core;
using Bill.Business.Models;
using Bill.Business.Models.Services;
using Bill.Business.Services.Http;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Bill.Business.Services
{
    public class CRCCacheService
    {
        /// <summary>
        /// Single-entry memory cache holding the last descriptor read from disk and its
        /// deserialized value; reading descriptor B after A replaces A.
        /// </summary>
        KeyValuePair<ServiceDescriptor, object>? _lastData;

        /// <summary>
        /// CacheService.ClearCacheAsync calls this after wiping files. The default pair has a null
        /// value, so the `is T` test in Get fails and the next read goes to disk.
        /// </summary>
        public void ClearMemoryCache()
        {
            _lastData = new KeyValuePair<ServiceDescriptor, object>();
        }

        /// <summary>
        /// Never calls the network: it tries the memory slot, then the file. A missing file, or one
        /// whose read fails (errors are swallowed here), gives new T.
        /// </summary>
        public async Task<T> Get<T>(ServiceDescriptor descriptor, CancellationToken? cancellationToken = null, bool useLastInMemoryData = true) where T : new()
        {
            T response;

            // On open on demande au service la variable en mémoire ce qui nous accélère notre processeur dans les accès disques.
            if (useLastInMemoryData && _lastData?.Key == descriptor && _lastData.GetValueOrDefault().Value is T)
            {
                try
                {
                    response = (T)_lastData.Value.Value;
                }
                catch
                {
                    response = new T();
                }
            }
            else
            {
                var result = await CacheService.Current.GetDataIfExistAsync<T>(descriptor.DataBlobName);
                if (result != null)
                {
                    // The slot is filled before the cancellation check, so a cancelled call still
                    // leaves the value in memory for the next Get.
                    _lastData = new KeyValuePair<ServiceDescriptor, object>(descriptor, result);
                }

                if (cancellationToken != null)
                {
                    if (cancellationToken.GetValueOrDefault().IsCancellationRequested)
                    {
                        Logger.WriteLog("<!> **OPERATION CANCELED url: " + descriptor + " ** ");

                        return new T();
                    }
                }

                // Data loaded from cache is marked IsSuccessful so callers treat it like a
                // successful server response.
                if (result is GenericResponse genericResponse)
                {
                    genericResponse.IsSuccessful = true;
                }

                response = result ?? new T();
            }

            return response;
        }

        /// <summary>
        /// Si les données sont en cache, on les retourne, sinon, on do un appel en ligne pour récupérer les données.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="descriptor"></param>
        /// <param name="cancellationToken"></param>
        /// <param name="payload">Seulement pour les call POST</param>
        /// <param name="forceUpdate"></param>
        /// <returns></returns>
        public async Task<T> GetOrFetchAsync<T>(ServiceDescriptor descriptor, CancellationToken cancellationToken, object payload = null,
            bool forceUpdate = false, bool throwsServerOnException = false) where T : GenericResponse, new()
        {
            // Without forceUpdate the cache wins, and a non-null blob is returned with no request.
            // throwOnError: true makes an unreadable blob raise its exception to the caller
            // instead of falling back to the network.
            if (!forceUpdate)
            {
                // pour la majorité des cas on doit retourner les données de cache sinon on appelle le ws
                var result = await CacheService.Current.GetDataIfExistAsync<T>(descriptor.DataBlobName, throwOnError: true);
                // Cancellation here is only logged; the cached value or the FetchAsync result is
                // still returned, and FetchAsync checks the token itself.
                if (cancellationToken.IsCancellationRequested)
                {
                    Logger.WriteLog("<!> **OPERATION CANCELED url: " + descriptor + " ** ");
                }
                if (result != null)
                {
                    if (result is GenericResponse genericResponse)
                    {
                        genericResponse.IsSuccessful = true;
                    }

                    return result;
                }
                // throwsServerOnException feeds FetchAsync's throwsOnServerException; the silent
                // modes keep their false defaults.
                return await FetchAsync<T>(descriptor, cancellationToken, payload, throwsServerOnException);
            }

            // With forceUpdate the cache is skipped entirely, and an already cancelled token gives
            // new T without calling FetchAsync.
            if (cancellationToken.IsCancellationRequested)
            {
                Logger.WriteLog("<!> **OPERATION CANCELED url: " + descriptor + " ** ");
                return new T();
            }

            return await FetchAsync<T>(descriptor, cancellationToken, payload, throwsServerOnException);
        }

        /// <summary>
        /// Writes the blob first. The memory slot is replaced only when it already belongs to this
        /// descriptor and holds a T, so an insert never evicts another descriptor's slot.
        /// Subscribers registered for ServiceDescriptor messages are notified last.
        /// </summary>
        public async Task InsertAsync<T>(ServiceDescriptor descriptor, T data)
        {
            await CacheService.Current.AddDataAsync(descriptor.DataBlobName, data);
            if (_lastData?.Key == descriptor)
            {
                if (_lastData.Value.Value is T)
                {
                    _lastData = new KeyValuePair<ServiceDescriptor, object>(descriptor, data);
                }
            }

            Logger.WriteLog("*******");
            Logger.WriteLog("*******Data with CRC persisted for : " + descriptor.DataBlobName);
            Logger.WriteLog("*******Data with CRC persisted : " + data);
            Logger.WriteLog("*******");
            Messenger.Default.Send(descriptor);
        }

        /// <summary>
        /// Insert data in the cache with bypass of the CRC request    
        /// </summary>
        /// <param name="descriptor"></param>
        /// <param name="data"></param>
        /// <typeparam name="T"></typeparam>
        public async Task InsertWithoutCRCAsync<T>(ServiceDescriptor descriptor, T data)
        {
            // Same steps as the two-argument InsertAsync, apart from the log text; neither writes
            // the CRC blob.
            await CacheService.Current.AddDataAsync(descriptor.DataBlobName, data);
            if (_lastData?.Key == descriptor)
            {
                if (_lastData.Value.Value is T)
                {
                    _lastData = new KeyValuePair<ServiceDescriptor, object>(descriptor, data);
                }
            }

            Logger.WriteLog("*******");
            Logger.WriteLog("*******Data updated for : " + descriptor.DataBlobName);
            Logger.WriteLog("*******Data updated : " + data);
            Logger.WriteLog("*******");
            Messenger.Default.Send(descriptor);
        }

        /// <summary>
        /// First-generation services keep a checksum blob beside their data. Data is written before
        /// its CRC, so if the data write throws, the CRC is not updated.
        /// </summary>
        public async Task InsertAsync<T>(ServiceDescriptor descriptor, long crc, T data, long? lastModificationDateTick = null)
        {
            await InsertAsync(descriptor, data);
            await InsertCRCWithoutDataAsync(descriptor, crc, lastModificationDateTick);
        }

        /// <summary>
        /// Replaces any existing CRCInfo. Invalidated goes back to false, and DataTimeStamp takes
        /// the optional tick value, which is null when omitted. The data blob is untouched.
        /// </summary>
        public async Task InsertCRCWithoutDataAsync(ServiceDescriptor descriptor, long crc, long? lastModificationDateTick = null)
        {
            var nc = new CRCInfo
            {
                Crc = crc,
                Invalidated = false,
                DataTimeStamp = lastModificationDateTick
            };
            await CacheService.Current.AddDataAsync(descriptor.CrcBlobName, nc);
        }

        /// <summary>
        /// Zeroes the stored CRC and drops the memory slot. The data blob is kept.
        /// </summary>
        public async Task ResetAsync(ServiceDescriptor descriptor)
        {
            var crci = await CacheService.Current.GetDataIfExistAsync<CRCInfo>(descriptor.CrcBlobName);
            // With no CRC blob nothing changes, not even the memory slot. Otherwise Crc becomes 0
            // while Invalidated and DataTimeStamp are written back unchanged.
            if (crci != null)
            {
                crci.Crc = 0;
                if (_lastData?.Key == descriptor)
                    _lastData = null;
                await CacheService.Current.AddDataAsync(descriptor.CrcBlobName, crci);
            }
        }

        public async Task<CRCInfo> GetCRCInfoAsync(ServiceDescriptor descriptor)
        {
            // A missing blob gives a default CRCInfo: Crc 0, Invalidated false, DataTimeStamp
            // null.
            return await CacheService.Current.GetDataIfExistAsync<CRCInfo>(descriptor.CrcBlobName) ?? new CRCInfo();
        }

        public async Task<bool> IsInvalidated(ServiceDescriptor descriptor)
        {
            var crci = await CacheService.Current.GetDataIfExistAsync<CRCInfo>(descriptor.CrcBlobName);
            // A missing CRC blob counts as invalidated, so an unknown descriptor reports true.
            return crci == null || crci.Invalidated;
        }

        /// <summary>
        /// Removes the CRC blob and then the data blob; DeleteDataAsync ignores files that are
        /// absent. The memory slot is left as is, so Get with useLastInMemoryData can still return
        /// the value if the slot holds this descriptor.
        /// </summary>
        public async Task DeleteAsync(ServiceDescriptor descriptor)
        {
            await CacheService.Current.DeleteDataAsync(descriptor.CrcBlobName);
            await CacheService.Current.DeleteDataAsync(descriptor.DataBlobName);
        }

        public async Task<T> FetchAsync<T>(ServiceDescriptor descriptor, CancellationToken cancellationToken, object payload = null, bool throwsOnServerException = false, bool silentMaintenanceMode = false, bool silentErrorMode = false) where T : GenericResponse, new()
        {
            var url = await descriptor.GetRequestUrl();

            // A null URL returns an empty T with IsSuccessful at its default, and no request is
            // made.
            if (url == null)
            {
                return new T();
            }

            if (cancellationToken.IsCancellationRequested)
            {
                Logger.WriteLog("<!> **OPERATION CANCELED url: " + url + " ** ");
                return new T();
            }

            T response;

            // Only GET uses HttpService.Get with the URL. Every other method uses Post with the
            // descriptor itself, and only Post receives silentMaintenanceMode.
            if (descriptor.HttpMethod == HttpMethod.Get)
            {
                response = await DependencyService.Get<HttpService>()
                    .Get<T>(url, throwsOnServerException, silentErrorMode, cancellationToken, payload);
            }
            else
            {
                response = await DependencyService.Get<HttpService>()
                    .Post<T>(descriptor, payload, null, throwsOnServerException, silentErrorMode, cancellationToken, silentMaintenanceMode);
            }

            response = response ?? new T();
            // A successful response is persisted through InsertAsync, which updates the slot and
            // broadcasts, before the token is checked. A cancellation at that point still returns
            // new T even though the data is already saved.
            if (response.IsSuccessful)
            {
                if(response != null)
                {
                    await InsertAsync(descriptor, response);
                }

                if (cancellationToken.IsCancellationRequested)
                {
                    Logger.WriteLog("<!> **OPERATION CANCELED url: " + descriptor + " ** ");
                    return new T();
                }

                return response;
            }

            // On a failed response, cancellation takes precedence over throwing.
            if (cancellationToken.IsCancellationRequested)
            {
                Logger.WriteLog("<!> **OPERATION CANCELED url: " + descriptor + " ** ");
                return new T();
            }

            // When throwsOnServerException is set, a ServerException carrying the response Code
            // and the response is thrown; otherwise the failed response is returned unchanged.
            if (throwsOnServerException && !response.IsSuccessful)
            {
                throw new ServerException(response?.Code ?? -1, string.Empty, response);
            }

            return response;
        }

        /// <summary>
        /// Checksum record kept beside a descriptor's data blob under CrcBlobName.
        /// </summary>
        public class CRCInfo
        {
            public long Crc { get; set; }
            [Obsolete("DO NOT Invalidate Data, delete It!")]
            public bool Invalidated { get; set; }
            /// <summary>
            /// Tick value passed as lastModificationDateTick; null when not given.
            /// </summary>
            public long? DataTimeStamp { get; set; }
        }
    }
}
