/*
 * Immutable bundle of one location check's inputs: the callback that receives the outcome, the
 * dialog title, the error-message format and a cancellation token.
 */
using System;
using System.Threading;

namespace Bill.Business.Services
{
    public class GeolocationPopinContext
    {
        public Action<bool, bool> Callback { get; }
        public string ServiceName { get; }
        public string MessageError { get; }
        public CancellationToken CancellationToken { get; }

        public GeolocationPopinContext(Action<bool, bool> callback, string serviceName, string messageError, CancellationToken cancellationToken)
        {
            Callback = callback;
            ServiceName = serviceName;
            MessageError = messageError;
            CancellationToken = cancellationToken;
        }
    }
}
