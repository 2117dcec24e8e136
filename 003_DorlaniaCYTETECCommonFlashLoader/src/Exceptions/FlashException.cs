/*
 * An exception type that adds no members and forwards the usual three constructors to
 * System.Exception.
 */
namespace Dorlania.CYTETEC.Common.FlashLoader.Exceptions
{
    public class FlashException : System.Exception
    {
        public FlashException() { }
        public FlashException(string message) : base(message) { }
        public FlashException(string message, System.Exception inner) : base(message, inner) { }
    }
}
