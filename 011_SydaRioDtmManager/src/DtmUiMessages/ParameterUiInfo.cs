/*
 * Data contract describing one parameter for a UI: flags, texts, formats, its value as a
 * SerializedValue, and optional distinct value and enum entry lists.
 */
using System.Runtime.Serialization;

namespace SydaRio.DtmManager.DtmUiMessages
{
    [DataContract]
    public class ParameterUiInfo
    {
        /// <summary>
        /// DataContractSerializer does not run constructors, so after deserialization
        /// SerializedValue holds what the message carried, and is null if the message lacks it.
        /// </summary>
        public ParameterUiInfo()
        {
            SerializedValue = new SerializedValue();
        }
        /// <summary>
        /// The flags are nullable, so an unset flag is sent as null rather than false.
        /// </summary>
        [DataMember]
        public bool? Available
        {
            get;
            set;
        }

        [DataMember]
        public bool? Enabled
        {
            get;
            set;
        }

        [DataMember]
        public bool? ReadOnly
        {
            get;
            set;
        }

        [DataMember]
        public string Label
        {
            get;
            set;
        }

        [DataMember]
        public bool? Modified
        {
            get;
            set;
        }

        [DataMember]
        public bool? Refreshing
        {
            get;
            set;
        }

        [DataMember]
        public string SemanticError
        {
            get;
            set;
        }

        [DataMember]
        public string Id
        {
            get;
            set;
        }

        [DataMember]
        public string Description
        {
            get;
            set;
        }

        [DataMember]
        public string Unit
        {
            get;
            set;
        }

        [DataMember]
        public bool? Visible
        {
            get;
            set;
        }

        [DataMember]
        public bool? Valid
        {
            get;
            set;
        }

        [DataMember]
        public string ValidationError
        {
            get;
            set;
        }

        [DataMember]
        public string DisplayFormat
        {
            get;
            set;
        }

        [DataMember]
        public string EditFormat
        {
            get;
            set;
        }

        /// <summary>
        /// Private setter: code outside the class fills the value through Serialize or CopyFrom on
        /// the existing instance rather than replacing it.
        /// </summary>
        [DataMember]
        public SerializedValue SerializedValue
        {
            get;
            private set;
        }

        /// <summary>
        /// Both arrays start as null; nothing here creates them.
        /// </summary>
        [DataMember]
        public DistinctValueUiInfo[] DistinctValues
        {
            get;
            set;
        }

        [DataMember]
        public EnumEntryUiInfo[] EnumEntries
        {
            get;
            set;
        }
    }
}
