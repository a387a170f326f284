using Cynorix.Dtm;
using System;
using System.Runtime.Serialization;

namespace Telsarel.Dtm.Act20cCM.Shared.Messages
{
    /// <summary>
    ///  Response of the SimulationFunctionRequest.
    /// </summary>
    [DataContract]
    public class SimulationFunctionResponse
        : DtmResponseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SimulationFunctionResponse"/> class.
        /// </summary>
        /// <param name="success"><c>True</c> if the operation was successful, otherwise <c>false</c>.</param>
        /// <param name="errorMessage">An optional error message.</param>
        /// <exception cref="System.ArgumentException">An error message must be provided if the operation was not successful.</exception>
        public SimulationFunctionResponse(bool success, string errorMessage)
        {
            // A failure must carry a reason, so success false with a null or empty message throws.
            if (!success && string.IsNullOrEmpty(errorMessage))
            {
                throw new ArgumentException("An error message must be provided if the operation was not successful.", "errorMessage");
            }

            this.Success = success;
            this.ErrorMessage = errorMessage;
        }

        /// <summary>
        /// Gets a value indicating whether the operation was successful.
        /// </summary>
        [DataMember]
        public bool Success { get; private set; }

        /// <summary>
        /// Gets the error message.
        /// </summary>
        [DataMember]
        public string ErrorMessage { get; private set; }
    }
}
