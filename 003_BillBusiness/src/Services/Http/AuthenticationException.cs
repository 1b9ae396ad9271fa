/*
 * Declares an exception type that carries no message or data beyond Exception.
 */
using System;

namespace Bill.Business.Services.Http
{
    public class AuthenticationException : Exception
    {
        public AuthenticationException() { }
    }
}
