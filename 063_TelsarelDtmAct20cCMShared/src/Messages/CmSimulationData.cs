/*
 * Holds the on/off flags and values for Relay, Ao and Ai simulation as a serializable contract,
 * with value equality over all six members.
 */
using System;
using System.Runtime.Serialization;
using Telsarel.Dtm.Act20cCM.Shared.Definitions;
using Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations;

namespace Telsarel.Dtm.Act20cCM.Shared.Messages
{
    [DataContract]
    public class CmSimulationData : IEquatable<CmSimulationData>
    {
        #region IEquatable implementation

        public bool Equals(CmSimulationData other)
        {
            // A null argument is never equal.
            if (other == null)
            {
                return false;
            }
            // The same reference returns true without comparing members.
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // Every flag and value must match. The doubles use double.Equals, which, unlike ==,
            // treats two NaN values as equal, so two instances that both hold NaN still compare
            // equal.
            return
                this.RelaySimulationActive == other.RelaySimulationActive &&
                this.AoSimulationActive == other.AoSimulationActive &&
                this.AiSimulationActive == other.AiSimulationActive &&
                this.RelaySimulationValue == other.RelaySimulationValue &&
                this.AoSimulationValue.Equals(other.AoSimulationValue) &&
                this.AiSimulationValue.Equals(other.AiSimulationValue);
        }
        #endregion

        #region DataMember properties
        [DataMember]
        public bool RelaySimulationActive { get; set; }

        [DataMember]
        public bool AoSimulationActive { get; set; }

        [DataMember]
        public bool AiSimulationActive { get; set; }

        [DataMember]
        public bool RelaySimulationValue { get; set; }
        
        [DataMember]
        public double AoSimulationValue { get; set; }

        [DataMember]
        public double AiSimulationValue { get; set; }
        #endregion
    }
}
