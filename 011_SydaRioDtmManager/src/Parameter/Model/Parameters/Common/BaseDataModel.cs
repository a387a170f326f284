/*
 * An event-raising wrapper around a new, empty in-memory DataModel.
 */
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Events;

namespace SydaRio.DtmManager.Parameter.Model.Parameters.Common
{
  public class BaseDataModel : DataModelEvents, IBaseDataModel
  {
    public BaseDataModel() : base(new DataModel())
    {

    }
  }
}
