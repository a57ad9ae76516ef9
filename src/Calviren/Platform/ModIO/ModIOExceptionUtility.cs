namespace Calviren.Platform.ModIO
{
    /// <summary>
    /// Provides utility methods for working with exceptions from the mod.io platform.
    /// </summary>
    public static class ModIOExceptionUtility
    {
        /// <summary>
        /// Throws a <see cref="ModIOException"/> if the result is not success.
        /// </summary>
        /// <param name="result">The result of an operation from mod.io.</param>
        public static void ThrowIfNotSuccess(global::ModIO.Result result)
        {
            // Only a failed result throws; a successful one returns without effect, so callers can
            // chain this after every mod.io call.
            if (!result.Succeeded())
            {
                throw new ModIOException(result);
            }
        }
    }
}
