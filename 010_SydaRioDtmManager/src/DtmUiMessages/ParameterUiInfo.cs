/*
 * Data-contract description of one parameter for the UI. It holds the parameter's id, texts,
 * formats and nullable state flags, its value in serialized form, and optional arrays of distinct
 * values and enum entries.
 */
using System;
using System.Runtime.Serialization;

namespace SydaRio.DtmManager.DtmUiMessages
{
    [DataContract]
    public class ParameterUiInfo
    {
        /// <summary>
        /// SerializedValue has a private setter, so within this class only this constructor assigns
        /// it. Callers fill the existing instance through its Serialize or CopyFrom methods rather
        /// than replacing it.
        /// </summary>
        public ParameterUiInfo()
        {
            SerializedValue = new SerializedValue();
        }

        /// <summary>
        /// Each flag is a Nullable&lt;bool&gt;, so it can be null as well as true or false.
        /// </summary>
        [DataMember]
        public Nullable<bool> Available { get; set; }

        [DataMember]
        public Nullable<bool> Enabled { get; set; }

        [DataMember]
        public Nullable<bool> ReadOnly { get; set; }

        [DataMember]
        public string Label { get; set; }

        [DataMember]
        public Nullable<bool> Modified { get; set; }

        [DataMember]
        public Nullable<bool> Refreshing { get; set; }

        [DataMember]
        public string SemanticError { get; set; }

        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Unit { get; set; }

        [DataMember]
        public Nullable<bool> Visible { get; set; }

        [DataMember]
        public Nullable<bool> Valid { get; set; }

        [DataMember]
        public string ValidationError { get; set; }

        [DataMember]
        public string DisplayFormat { get; set; }

        [DataMember]
        public string EditFormat { get; set; }

        [DataMember]
        public string StateMessage { get; set; }

        [DataMember]
        public SerializedValue SerializedValue { get; private set; }

        [DataMember]
        public DistinctValueUiInfo[] DistinctValues { get; set; }

        [DataMember]
        public EnumEntryUiInfo[] EnumEntries { get; set; }
    }
}
