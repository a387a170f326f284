/*
 * Data contract carrying the display state of a DTM, such as its name, state, user level and data
 * set state, as strings and nullable flags.
 */
using System.Runtime.Serialization;

namespace SydaRio.DtmManager.DtmUiMessages
{
    [DataContract]
    public class DtmUiInfo
    {
        [DataMember]
        public string DataSetState
        {
            get;
            set;
        }

        [DataMember]
        public string DtmName
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable, so a sender can leave a flag out: null stays distinct from false through
        /// serialization.
        /// </summary>
        [DataMember]
        public bool? IsCommunicating
        {
            get;
            set;
        }

        [DataMember]
        public bool? IsPrivateDialogEnabled
        {
            get;
            set;
        }

        [DataMember]
        public string ModifiedInDevice
        {
            get;
            set;
        }

        [DataMember]
        public string State
        {
            get;
            set;
        }

        [DataMember]
        public string UserLevel
        {
            get;
            set;
        }
    }
}
