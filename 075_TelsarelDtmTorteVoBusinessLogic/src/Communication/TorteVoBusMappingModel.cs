/*
 * Modbus bus mapping for this device that turns off mask write and caps one write-registers
 * request at eight registers.
 */
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Modbus;

namespace Telsarel.Dtm.TorteVo.BusinessLogic.Communication
{
    public class TorteVoBusMappingModel : ModbusBusMappingModel
    {

        public TorteVoBusMappingModel(IBusMappings busMappings) : base(busMappings)
        {
            MaskWriteNotSupport = true;
            SetWriteRegistersMaximumQuantity(8);
        }

    }
}
