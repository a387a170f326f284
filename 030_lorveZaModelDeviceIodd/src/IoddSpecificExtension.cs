/*
 * Defines a data-contract type that derives from TechnologySpecificExtension and adds no members
 * of its own.
 */
namespace lorveZa.Model.Device.Iodd {
    using System.Runtime.Serialization;
    
    [DataContract]
    public class IoddSpecificExtension : TechnologySpecificExtension {
        
    }
}
