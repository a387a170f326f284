using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;

namespace SydaRio.DtmManager.Parameter.Model.Parameters.Common
{
    /// <summary>
    /// Combines the parameter container capabilities of all classes, that implement this interface.
    /// </summary>
    /// <remarks>
    /// Examples are DtmCore, ParameterGroup and DtmWorkingcopy.
    /// </remarks>
    public interface IParameterModel
    {
        /// <summary>
        /// Gets interface to access the parameter container.
        /// </summary>
        IParameterAccess ParameterAccess { get; }
    }
}
