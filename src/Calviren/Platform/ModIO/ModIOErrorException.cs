namespace Calviren.Platform.ModIO
{
    /// <summary>
    /// This class represents an exception that is thrown when there is an issue with the mod.io platform.
    /// </summary>
    public class ModIOErrorException : Calviren.Platform.PlatformErrorException
    {
        /// <summary>
        /// Constructs a new instance of the ModIOErrorException class with a specified error code.
        /// </summary>
        /// <param name="errorCode">The error code that explains the reason for the exception.</param>
        public ModIOErrorException(ModErrorCode errorCode)
            : base(new PlatformError(errorCode))
        { }
    }
}
