/*
 * Registers the offline parameter templates for ushort-array and float-array values in one type
 * context, so the framework can create both offline kinds.
 */
using SydaRio.DtmManager.Parameter.Types.Offline;
using Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Parameter.Offline;

namespace Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Parameter
{
    public class Act20pPriveLorOfflineTypeContext : OfflineTypeContext
    {
        public Act20pPriveLorOfflineTypeContext()
        {
            AddTemplate(new BinaryShortArrayOfflineParameterTemplate());
            AddTemplate(new BinaryFloatArrayOfflineParameterTemplate());
        }
    }
}
