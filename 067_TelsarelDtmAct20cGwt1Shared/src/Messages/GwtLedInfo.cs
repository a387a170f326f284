namespace Telsarel.Dtm.Act20cGwt1.Shared.Messages
{
    /// <summary>
    /// class for Led Info
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class GwtLedInfo
    {
        /// <summary>
        /// Gets or sets PWR Led Info
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public Definitions.Enumerations.LEDStatus PwrLed { get; set; }
      
        /// <summary>
        /// Gets or sets SSTAT_Led
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public Definitions.Enumerations.LEDStatus SstatLed { get; set; }

    }
}
