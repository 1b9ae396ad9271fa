/*
 * Exception that carries a UIMessage, set once by the constructor, for display.
 */
using System;
namespace Bill.Business.Services.Http
{
    public class NoConnectionException : Exception
    {
        public string UIMessage { get; private set; }

        public NoConnectionException(string uiMessage)
        {
            UIMessage = uiMessage;
        }
    }
}
