using Telsarel.Dtm.Common.BusinessLogic.Communication;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic
{
    /// <summary>
    /// The device-connection members: the internal connection maps no bus data itself.
    /// </summary>
    internal partial class GwtInternalCommunication2
    {
        public IBusMappings BusMappings => null;

        public bool NullCommunicationLogging { get; set; }
    }
}
