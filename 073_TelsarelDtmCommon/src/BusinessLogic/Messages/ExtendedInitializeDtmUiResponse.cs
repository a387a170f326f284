namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    using System.Runtime.Serialization;

    using SydaRio.DtmManager.DtmUiMessages;

    using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;

    /// <summary>
    /// The init dtm ui response that is extended with additional DTM infos
    /// </summary>
    [DataContract]
    public class ExtendedInitializeDtmUiResponse : InitializeDtmUiResponse
    {
        /// <summary>
        /// Extra identification data sent with the UI init response. Without DataMember it would
        /// not be serialised across the data contract.
        /// </summary>
        [DataMember]
        public IdentificationData IdentificationData { get; set; }
    }
}
