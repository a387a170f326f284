/*
 * Declares how a parameter container is read and changed: parameters are looked up by string id or
 * element path, enumerated, added from a type name, or removed by id.
 */
using System.Collections.Generic;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;

namespace SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess
{
    /// <summary>
    /// Interface to access the parameter container.
    /// </summary>
    public interface IParameterAccess
    {
        IParameter GetParameter(string id);
        IParameter GetParameter(ElementPath path);
        IEnumerable<IParameter> AllParameters { get; }
        IParameter AddParameter(string id, string parameterType);
        void RemoveParameter(string id);
    }
}
