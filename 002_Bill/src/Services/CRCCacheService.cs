/*
 * Keeps a persisted cache of service responses. Each descriptor has a data blob and a CRC entry
 * that holds a checksum and an optional timestamp, and the most recently read or written value is
 * also kept in memory. GetOrFetchAsync serves stored data while a valid CRC entry exists and
 * otherwise calls FetchAsync. FetchAsync sends the descriptor's request through HttpService and
 * stores the data only when the response counts as newer. Writes go through InsertAsync or
 * InsertWithoutCRCAsync, which refresh the memory copy and broadcast the descriptor through the
 * MvvmLight messenger.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Bill.Core;
using Bill.Models.Services;
using Bill.Services.Http;
using Xamarin.Forms;

namespace Bill.Services
{
    public class CRCCacheService
    {
        /// <summary>
        /// A single remembered pair of descriptor and value. Get returns the value directly when
        /// the descriptor matches and the value has the requested type. Inserts refresh the pair
        /// only if it already holds that descriptor.
        /// </summary>
        private KeyValuePair<ServiceDescriptor, object>? _lastData;

        public void ClearMemoryCache()
        {
            // Stores a pair whose key and value are null instead of clearing the nullable, so the
            // type check in Get fails and the next call reads storage.
            _lastData = default(KeyValuePair<ServiceDescriptor, object>);
        }

        public async Task<T> Get<T>(ServiceDescriptor descriptor, CancellationToken? cancellationToken = null, bool useLastInMemoryData = true) where T : class
        {
            if (useLastInMemoryData &&
                _lastData?.Key == descriptor &&
                _lastData?.Value is T)
            {
                try
                {
                    return (T) _lastData?.Value;
                }
                catch (Exception)
                {
                    return null;
                }
            }

            // The data blob is read only when a CRC entry exists and is not flagged invalidated.
            var crc = await CacheService.Current.GetDataIfExistAsync<CRCInfo>(descriptor.CrcBlobName);

            var lastdata = (crc != null && !crc.Invalidated)
                ? await CacheService.Current.GetDataIfExistAsync<T>(descriptor.DataBlobName)
                : null;

            // A CRC entry that is invalidated or has no readable data is deleted, so storage stops
            // claiming cached data for this descriptor.
            if (lastdata != null)
                _lastData = new KeyValuePair<ServiceDescriptor, object>(descriptor, lastdata);
            else if (crc != null)
                await CacheService.Current.DeleteDataAsync(descriptor.CrcBlobName);

            // Cancellation is checked only after the read, so the memory copy may already be
            // updated when null is returned.
            if (cancellationToken?.IsCancellationRequested == true)
            {
                Logger.WriteLog($"<!> **OPERATION CANCELED url: {descriptor} ** ");
                return null;
            }

            return lastdata;
        }

        public async Task<T> GetOrFetchAsync<T>(ServiceDescriptor descriptor, CancellationToken cancellationToken,
            bool forceUpdate = false, bool throwsServerOnException = false, bool silentMaintenanceMode = false) where T : class
        {
            if (!forceUpdate)
            {
                var crc = await CacheService.Current.GetDataIfExistAsync<CRCInfo>(descriptor.CrcBlobName);

                if (crc != null && !crc.Invalidated)
                {
                    try
                    {
                        var datacache = await CacheService.Current.GetDataIfExistAsync<T>(descriptor.DataBlobName, true);
                        // A valid CRC entry with missing data is treated as a failed read, so the
                        // catch below refetches.
                        if (datacache == null)
                            throw new InvalidOperationException();

                        // Cancellation here is only logged, and the stored data is still returned.
                        if (cancellationToken.IsCancellationRequested)
                        {
                            Logger.WriteLog($"<!> **OPERATION CANCELED url: {descriptor} ** ");
                        }

                        return datacache;
                    }
                    catch (Exception)
                    {
                        if (cancellationToken.IsCancellationRequested)
                        {
                            Logger.WriteLog($"<!> **OPERATION CANCELED url: {descriptor} ** ");

                            return null;
                        }

                        // Refetches with forceUpdate true, so FetchAsync zeroes the payload CRC
                        // before sending and compares the response against 0.
                        return await FetchAsync<T>(descriptor, cancellationToken, true, throwsServerOnException, silentMaintenanceMode);
                    }
                }
            }

            if (cancellationToken.IsCancellationRequested)
            {
                Logger.WriteLog($"<!> **OPERATION CANCELED url: {descriptor} ** ");

                return null;
            }

            return await FetchAsync<T>(descriptor, cancellationToken, forceUpdate, throwsServerOnException, silentMaintenanceMode);
        }

        public async Task InsertAsync<T>(ServiceDescriptor descriptor, long crc, T data, long? lastModificationDateTick = null)
        {
            // Data is written before its CRC entry, so the CRC entry for this descriptor appears
            // only once its data is stored.
            await CacheService.Current.AddDataAsync(descriptor.DataBlobName, data);
            await InsertCRCWithoutDataAsync(descriptor, crc, lastModificationDateTick);

            try
            {
                // Replaces the memory copy only when it already holds this descriptor with a value
                // of type T; otherwise the copy is left unchanged.
                if (_lastData?.Key == descriptor && _lastData?.Value is T)
                    _lastData = new KeyValuePair<ServiceDescriptor, object>(descriptor, data);
            }
            catch (Exception)
            {
                // Noop
            }

            Logger.WriteLog("*******");
            Logger.WriteLog($"*******Data with CRC persisted for : {descriptor.DataBlobName}");
            Logger.WriteLog($"*******Data with CRC persisted : {data}");
            Logger.WriteLog("*******");

            // Notifies messenger recipients registered for ServiceDescriptor messages that this
            // descriptor's data changed.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(descriptor);
        }

        public async Task InsertCRCWithoutDataAsync(ServiceDescriptor descriptor, long crc, long? lastModificationDateTick = null)
        {
            // A new entry always clears the invalidated flag, so Get and GetOrFetchAsync read the
            // data blob again.
            var nc = new CRCInfo
            {
                Crc = crc,
                Invalidated = false,
                DataTimeStamp = lastModificationDateTick
            };
            await CacheService.Current.AddDataAsync(descriptor.CrcBlobName, nc);
        }

        public async Task InsertWithoutCRCAsync<T>(ServiceDescriptor descriptor, T data)
        {
            // Replaces only the data blob. Without an existing CRC entry, Get and GetOrFetchAsync
            // still ignore this data.
            await CacheService.Current.AddDataAsync(descriptor.DataBlobName, data);
            if (_lastData?.Key == descriptor && _lastData?.Value is T)
                _lastData = new KeyValuePair<ServiceDescriptor, object>(descriptor, data);

            Logger.WriteLog("*******");
            Logger.WriteLog($"*******Data updated for : {descriptor.DataBlobName}");
            Logger.WriteLog($"*******Data updated : {data}");
            Logger.WriteLog("*******");

            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(descriptor);
        }

        public async Task ResetAsync(ServiceDescriptor descriptor)
        {
            var crci = await CacheService.Current.GetDataIfExistAsync<CRCInfo>(descriptor.CrcBlobName);
            if (crci != null) //if already exist a CRC for this data, we read completly the data so data wont be loaded locally
            {
                // Keeps the entry but sets its checksum to 0 and drops the memory copy. The
                // invalidated flag is left as it was.
                crci.Crc = 0;
                if (_lastData?.Key == descriptor)
                    _lastData = null;
                await CacheService.Current.AddDataAsync(descriptor.CrcBlobName, crci);
            }
        }

        public async Task<CRCInfo> GetCRCInfoAsync(ServiceDescriptor descriptor)
        {
            // Returns a new CRCInfo with Crc 0 and a null DataTimeStamp when no entry is stored.
            return await CacheService.Current.GetDataIfExistAsync<CRCInfo>(descriptor.CrcBlobName) ?? new CRCInfo();
        }

        public async Task<bool> IsInvalidated(ServiceDescriptor descriptor)
        {
            var crci = await CacheService.Current.GetDataIfExistAsync<CRCInfo>(descriptor.CrcBlobName);
            return crci == null || crci.Invalidated;
        }

        public async Task DeleteAsync(ServiceDescriptor descriptor)
        {
            // The memory copy is not touched, so Get can still return it until ClearMemoryCache or
            // ResetAsync runs.
            await CacheService.Current.DeleteDataAsync(descriptor.CrcBlobName);
            await CacheService.Current.DeleteDataAsync(descriptor.DataBlobName);
        }

        public async Task<T> FetchAsync<T>(ServiceDescriptor descriptor, CancellationToken cancellationToken, bool forceUpdate = false, bool throwsOnServerException = false, bool silentMaintenanceMode = false) where T : class
        {
            var url = await descriptor.GetRequestUrl();

            if (url is null)
            {
                return null;
            }

            var payload = await descriptor.GetRequestPayload();

            if (cancellationToken.IsCancellationRequested)
            {
                Logger.WriteLog($"<!> **OPERATION CANCELED url: {url} ** ");
                return null;
            }

            // Zeroing the CRC means that, when the response has no timestamp, any response CRC
            // other than 0 counts as new.
            if (forceUpdate && payload != null)
            {
                payload.CRC = 0;
            }

            GenericResponseWithCRC<T> response;
            // Without a payload the request is a GET on the URL; with one, it is a POST of the
            // descriptor and payload.
            if (payload == null)
            {
                response = await DependencyService.Get<HttpService>().Get<GenericResponseWithCRC<T>>(url, throwsOnServerException, false, cancellationToken);
            }
            else
            {
                response = await DependencyService.Get<HttpService>().Post<GenericResponseWithCRC<T>>(descriptor, payload, null, throwsOnServerException, false, cancellationToken, silentMaintenanceMode);
            }

            if (response != null && response.IsSuccessfull())
            {

                // When the response has a timestamp, it must exceed the payload's, where a missing
                // payload timestamp counts as 0. Otherwise the response CRC must differ from the
                // payload's. Example: a payload stamp of 100 with a response of 150 is new, while
                // a response of 100 is not. With no payload and no response timestamp, the CRC is
                // compared to null and always counts as new.
                if (response.DataTimeStamp.HasValue
                    ? response.DataTimeStamp.Value > (payload?.DataTimeStamp).GetValueOrDefault()
                    : response.CRC != payload?.CRC)
                {

                    // New but null data writes nothing, and null is returned below.
                    if (response.Data != null)
                    {
                        await InsertAsync(descriptor, response.CRC, response.Data, response.DataTimeStamp);
                    }


                    if (cancellationToken.IsCancellationRequested)
                    {
                        Logger.WriteLog($"<!> **OPERATION CANCELED url: {descriptor} ** ");
                        return null;
                    }

                    return response.Data;
                }

                if (cancellationToken.IsCancellationRequested)
                {
                    Logger.WriteLog($"<!> **OPERATION CANCELED url: {descriptor} ** ");
                    return null;
                }

                // The server reports no change, so the memory or stored copy is returned. This Get
                // call is passed no cancellation token.
                return await Get<T>(descriptor, useLastInMemoryData: true);
            }

            if (cancellationToken.IsCancellationRequested)
            {
                Logger.WriteLog($"<!> **OPERATION CANCELED url: {descriptor} ** ");
                return null;
            }

            // Throws ServerException carrying the response code, or -1 when there is no response;
            // without the flag, the method returns null.
            if (throwsOnServerException && (response == null || !response.IsSuccessfull()))
            {
                throw new ServerException(response?.Code ?? -1, string.Empty, response);
            }

            return null;
        }

        public class CRCInfo
        {
            public long Crc { get; set; }
            [Obsolete("DO NOT Invalidate Data, delete It!")]
            public bool Invalidated { get; set; }
            /// <summary>
            /// Filled from the response's DataTimeStamp by InsertAsync, and null when the server
            /// sent none.
            /// </summary>
            public long? DataTimeStamp { get; set; }
        }
    }
}
