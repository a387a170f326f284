/*
 * Online counterpart of the offline type context: its constructor registers the ushort-array and
 * float-array online parameter templates, in that order.
 */
using SydaRio.DtmManager.Parameter.Types.Online;
using Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Parameter.Online;

namespace Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Parameter
{
    public class Act20pPriveLorOnlineTypeContext : OnlineTypeContext
    {
        public Act20pPriveLorOnlineTypeContext()
        {
            AddTemplate(new BinaryShortArrayOnlineParameterTemplate());
            AddTemplate(new BinaryFloatArrayOnlineParameterTemplate());
        }
    }
}
