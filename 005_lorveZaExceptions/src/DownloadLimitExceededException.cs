/*
 * Declares the error type tagged with the download-limit code, so the helper's reflection scan
 * maps code 2001 to this class and back.
 */
using System;
using System.Runtime.Serialization;

namespace lorveZa.Exceptions
{
    [ErrorCode(ErrorCodes.DownloadLimitExceeded)]
    public class DownloadLimitExceededException : LorveZaException
    {
        public DownloadLimitExceededException()
        {
        }

        /// <summary>
        /// GetException builds instances through this single-string constructor, so it must stay
        /// public.
        /// </summary>
        public DownloadLimitExceededException(string message) : base(message)
        {
        }

        public DownloadLimitExceededException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected DownloadLimitExceededException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
