// Stand-in for the DTM component runtime's function controller: keeps the functions a DTM
// offers and the events it sends to its open user interfaces.
using System.Collections.Generic;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.Functions;

namespace Cynorix.Dtm.CommonComponent.Infrastructure
{
    public class FunctionController : IFunctionController
    {
        private readonly List<DtmEventMessage> _sentEvents = new List<DtmEventMessage>();

        public FunctionInfo Functions { get; private set; }

        public IList<DtmEventMessage> SentEvents
        {
            get { return _sentEvents; }
        }

        public void SetFunctions(FunctionInfo functionInfo)
        {
            Functions = functionInfo;
        }

        public void SendUiFunctionEvent(DtmEventMessage eventMessage)
        {
            lock (_sentEvents)
            {
                _sentEvents.Add(eventMessage);
            }
        }
    }
}
