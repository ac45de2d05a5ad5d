using System;

namespace BraneLia.CimLib.Common
{
    /// <summary>
    /// Represents an exception caused by an internal error of the
    /// BraneLia.CimLib.
    /// </summary>
    class CimLibInternalException : System.Exception
    {
        /// <summary>
        /// Constructs a new CimLibInternalException.
        /// </summary>
        public CimLibInternalException()
        {
        }

        /// <summary>
        /// Constructs a new CimLibInternalException with the specified message.
        /// </summary>
        /// <param name="message">A message describing the exception</param>
        public CimLibInternalException(string message) : base(message)
        {
        }

        /// <summary>
        /// Constructs a new CimLibInternalException with the specified message
        /// and inner exception.
        /// </summary>
        /// <param name="message">A message describing the exception</param>
        /// <param name="inner">An exception that caused this exception to be
        /// thrown</param>
        public CimLibInternalException(string message, Exception inner) : base(message, inner)
        {
        }
    } // class CimLibInternalException
} // namespace BraneLia.CimLib.Common
