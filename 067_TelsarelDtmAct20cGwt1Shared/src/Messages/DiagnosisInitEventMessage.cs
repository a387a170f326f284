namespace Telsarel.Dtm.Act20cGwt1.Shared.Messages
{
    using System.Runtime.Serialization;
    using Definitions.Enumerations;
    using Cynorix.Dtm;
    using Telsarel.Dtm.Common.BusinessLogic.Messages;

    /// <summary>
    /// Gwt Diagnosis information
    /// </summary>
    [DataContract]
    public class GwtDiagnosisData
    {
        /// <summary>
        /// Gets or sets LedInfo
        /// </summary>
        [DataMember]
        public GwtLedInfo LedInfo { set; get; }

        /// <summary>
        /// Gets or sets Diagnosis Info
        /// </summary>
        [DataMember]
        public DeviceDiagnosisInfo DiagnosisInfo { get; set; }

        /// <summary>
        /// Gets or sets totalOperationHours
        /// </summary>
        [DataMember]
        public uint TotalOperationHours { get; set; }

        /// <summary>
        /// Gets or sets StationDiagnosisInfo
        /// </summary>
        [DataMember]
        public StationDiagnosisInfo StationDiagnosisInfo { get; set; }
    }

    /// <summary>
    /// Message for diagnis init event
    /// </summary>
    [DataContract]
    public class DiagnosisInitRequest : SydaRio.DtmManager.DtmUiMessages.RequestBase
    {
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="invokeId">invoke id</param>
        public DiagnosisInitRequest(System.Guid invokeId)
            : base(invokeId)
        {
        }
    }

    /// <summary>
    /// Message for diagnis init event
    /// </summary>
    [DataContract]
    public class DiagnosisInitResponse : DtmResponseMessage
    {
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="gwtDiagnosisData">diagnosis data </param>
        /// <param name="identificationData">identification data</param>
        public DiagnosisInitResponse(GwtDiagnosisData gwtDiagnosisData, Telsarel.Dtm.Common.BusinessLogic.ParameterExposure.IdentificationData identificationData)
        {
            // Stores the references that were passed in, without copying them. Changes the caller
            // makes to these objects later will show up in this response until it is serialized.
            this.GwtDiagnosisData = gwtDiagnosisData;
            // Null is accepted here. The DataMember has no IsRequired, so a response with no
            // identification data still serializes.
            this.IdentificationData = identificationData;
        }

        /// <summary>
        /// Gets gwtDiagnosisData
        /// </summary>
        /// <value>the data</value>
        [DataMember]
        public GwtDiagnosisData GwtDiagnosisData { get; private set; }

        /// <summary>
        /// Gets identificationData
        /// </summary>
        /// <value>the data</value>
        [DataMember]
        public Common.BusinessLogic.ParameterExposure.IdentificationData IdentificationData { get; private set; }
    }

    /// <summary>
    /// Message for diagnosis update events
    /// </summary>
    [DataContract]
    public class DiagnosisUpdateEventMessage : DtmEventMessage
    {
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="gwtDiagnosisData">diagnosis data</param>
        public DiagnosisUpdateEventMessage(GwtDiagnosisData gwtDiagnosisData)
        {
            // The data is set only through this constructor. The private setter exists so the
            // DataContractSerializer can fill the property, because it does not run constructors
            // when it deserializes.
            this.GwtDiagnosisData = gwtDiagnosisData;
        }

        /// <summary>
        /// Gets gwtDiagnosisData
        /// </summary>
        /// <value>the data</value>
        [DataMember]
        public GwtDiagnosisData GwtDiagnosisData { get; private set; }
    }
}
