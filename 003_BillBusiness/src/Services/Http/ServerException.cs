/*
 * Exception that pairs a numeric Code with a UIMessage and the GenericResponse it came with. All
 * three are set only through the constructor.
 */
using System;
namespace Bill.Business.Services.Http
{
    public class ServerException : Exception
    {
        public string UIMessage { get; private set; }

        public int Code { get; private set; }

        public GenericResponse Response { get; private set; }

        public ServerException(int code, string uiMessage, GenericResponse response)
        {
            Code = code;
            UIMessage = uiMessage;
            Response = response;
        }
    }
}
