/*
 * Provides a base data model that gets its events from DataModelEvents, built around a newly
 * created core DataModel.
 */
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Events;

namespace SydaRio.DtmManager.Parameter.Model.Parameters.Common
{
    public class BaseDataModel : DataModelEvents, IBaseDataModel
    {
        public BaseDataModel()
            : base(new Core.Common.DataModel())
        {
        }
    }
}
