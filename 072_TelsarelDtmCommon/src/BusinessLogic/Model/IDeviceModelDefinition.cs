namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    /// <summary>
    /// This interface describes the metadata of a device that is required to describe Parameters/Dependencies/Rules/Functions
    /// of the device.
    /// </summary>
    public interface IDeviceModelDefinition
    {
        /// <summary>
        /// Unlike Functions, these sequences are not described as a tree.
        /// </summary>
        System.Collections.Generic.IEnumerable<ParameterDefinition> Parameters { get; }

        System.Collections.Generic.IEnumerable<Dependency> Dependencies { get; }

        /// <summary>
        /// Recursive tree of function items.
        /// </summary>
        System.Collections.Generic.IEnumerable<FunctionItemInfo> Functions { get; }

        System.Collections.Generic.IEnumerable<ValidationRule> ValidationRules { get; }
    }
}
