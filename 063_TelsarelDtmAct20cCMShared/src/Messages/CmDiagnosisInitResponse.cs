using Cynorix.Dtm;
using System.Runtime.Serialization;
using Telsarel.Dtm.Common.BusinessLogic.Messages;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;

namespace Telsarel.Dtm.Act20cCM.Shared.Messages
{
    /// <summary>
    /// Represents the response for a diagnosis init request.
    /// Contains the diagnosis and identification data of the device.
    /// </summary>
    [DataContract]
    public class CmDiagnosisInitResponse : DtmResponseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CmDiagnosisInitResponse"/> class.
        /// </summary>
        /// <param name="cmDiagnosisData">The diagnosis data info.</param>
        /// <param name="identificationData">The identification data info.</param>
        public CmDiagnosisInitResponse(CmDiagnosisData cmDiagnosisData, IdentificationData identificationData)
        {
            // Both values are stored exactly as given, with no null check. A receiver must cope
            // with a missing diagnosis or identification object.
            this.CmDiagnosisData = cmDiagnosisData;
            this.IdentificationData = identificationData;
        }

        /// <summary>
        /// Gets the diagnosis data info object.
        /// </summary>
        [DataMember]
        public CmDiagnosisData CmDiagnosisData { get; private set; }

        /// <summary>
        /// Gets the identification data object
        /// </summary>
        [DataMember]
        public IdentificationData IdentificationData { get; private set; }
    }
}
