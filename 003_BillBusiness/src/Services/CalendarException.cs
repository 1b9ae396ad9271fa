using System;

namespace Bill.Business.Services
{
    /// <summary>
    /// Exception for manage exception for calendar
    /// </summary>
    /// <seealso cref="System.Exception" />
    public class CalendarException : Exception
    {
        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CalendarException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public CalendarException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CalendarException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="exception">The exception.</param>
        public CalendarException(string message, Exception exception) : base(message, exception)
        {
        }

        #endregion
    }
}
