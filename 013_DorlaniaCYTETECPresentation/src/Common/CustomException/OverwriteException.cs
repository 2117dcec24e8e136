/*
 * An exception type with the three usual constructors, each passing its arguments straight to
 * Exception, so callers can catch it by its own type.
 */
using System;

namespace Dorlania.CYTETEC.Presentation.Common.CustomException
{
    public class OverwriteException : Exception
    {
        public OverwriteException()
            : base()
        { }

        public OverwriteException(string message)
            : base(message)
        { }

        public OverwriteException(string message, Exception innerException)
            : base(message, innerException)
        {

        }
    }
}
