/*
 * Adapts the shared Modbus bus mapping model to this device by passing the bus mappings to the
 * base and switching on MaskWriteNotSupport at construction.
 */
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Modbus;

namespace Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Communication
{
    /// <summary>
    /// bus mapping model
    /// </summary>
    public class Act20pPriveLorBusMappingModel : ModbusBusMappingModel
    {
        public Act20pPriveLorBusMappingModel(IBusMappings busMappings)
            : base(busMappings)
        {
            this.MaskWriteNotSupport = true;
        }
    }
}
