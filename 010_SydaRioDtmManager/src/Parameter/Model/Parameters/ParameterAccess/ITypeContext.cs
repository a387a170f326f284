using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using System;

namespace SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess
{
    /// <summary>
    /// The interface by which a parameter access can query the context of it's parameter.
    /// The context is for example a <see cref="IDataModel"/>, or the root path.
    /// </summary>
    public interface ITypeContext
    {
        /// <summary>
        /// Gets the template by the specified parameter type.
        /// </summary>
        /// <param name="parameterType">The parameter type.</param>
        /// <returns>An IParameterTemplate</returns>
        IParameterTemplate GetTemplate(string parameterType);

        /// <summary>
        /// Creates a parameter from the template for the given type. The dirty predicate and value
        /// source are handed on so the parameter can report edits and write with the right source.
        /// </summary>
        IParameter CreateParameter(
            string id,
            string parameterType, 
            IDataModel dataModel, 
            Predicate<ElementPath> checkWorkingCopyDirty,
            ValueSource valueSource);
    }
}
