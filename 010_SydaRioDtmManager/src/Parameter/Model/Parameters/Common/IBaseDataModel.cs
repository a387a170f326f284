using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Events;

namespace SydaRio.DtmManager.Parameter.Model.Parameters.Common
{
    /// <summary>
    /// The data model under a parameter model: element access plus its change events.
    /// </summary>
    public interface IBaseDataModel : IDataModel, IDataModelEvents
    {
    }
}
