namespace Calviren.Platform.ModIO
{
    /// <summary>
    /// This class represents an exception that is thrown when there is an issue with the mod.io platform.
    /// </summary>
    public class ModIOException : System.Exception
    {
        /// <summary>
        /// Constructs a new instance of the ModIOException class with a specified error message.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        internal ModIOException(string message)
            : base(message)
        { }

        /// <summary>
        /// Constructs a new instance of the ModIOException class from a specified mod.io result.
        /// </summary>
        /// <param name="result">The mod.io result that has an error message. This message is used as the error message of this exception.</param>
        internal ModIOException(global::ModIO.Result result)
            : base(result.message)
        { }
    }
}
