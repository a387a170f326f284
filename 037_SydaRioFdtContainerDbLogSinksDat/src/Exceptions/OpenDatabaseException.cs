namespace SydaRio.FdtContainer.DbLogSinks.Exceptions
{
    using System;

    using Cynorix.InteractionManagement.Logging.Exceptions;

    /// <summary>
    /// The log database could not be opened or created, so the sink cannot start.
    /// </summary>
    [Serializable]
    public class OpenDatabaseException : LogSinkInitializeException
    {
        public OpenDatabaseException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
