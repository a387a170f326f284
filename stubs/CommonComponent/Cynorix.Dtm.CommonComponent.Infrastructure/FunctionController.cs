// Stand-in for the DTM component runtime's function controller: keeps the functions a DTM
// offers and the events it sends to its open user interfaces.
using System;
using System.Collections.Generic;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.Functions;
using Fdt;

namespace Cynorix.Dtm.CommonComponent.Infrastructure
{
    public class FunctionController : IFunctionController
    {
        private readonly List<DtmEventMessage> _sentEvents = new List<DtmEventMessage>();

        public FunctionInfo Functions { get; private set; }

        /// <summary>The menu the DTM published (the same as <see cref="Functions"/>).</summary>
        public FunctionInfo FunctionInfo => Functions;

        public IList<DtmEventMessage> SentEvents
        {
            get { return _sentEvents; }
        }

        /// <summary>Raised for each event message the DTM sends to its user interfaces.</summary>
        public event Action<FdtList<DtmEventMessage>> UiFunctionEvent;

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

            UiFunctionEvent?.Invoke(new FdtList<DtmEventMessage>(eventMessage));
        }
    }
}
