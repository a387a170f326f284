using System.Collections.Generic;

namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    /// <summary>
    /// defines a device field type
    /// </summary>
    public interface IDeviceModelDefinition
    {
        #region Properties

        /// <summary>
        /// Gets the dependencies.
        /// </summary>
        IEnumerable<Dependency> Dependencies { get; }

        /// <summary>
        /// Gets the functions.
        /// </summary>
        IEnumerable<FunctionItemInfo> Functions { get; }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        IEnumerable<ParameterDefinition> Parameters { get; }

        /// <summary>
        /// Gets the validation rules.
        /// </summary>
        IEnumerable<ValidationRule> ValidationRules { get; }

        #endregion Properties
    }
}
