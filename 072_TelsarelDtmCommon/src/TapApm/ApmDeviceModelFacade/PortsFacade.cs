/*
 * Turns Core's GetPortInfoAsync into a BeginGetPortInfo/EndGetPortInfo pair. The End call takes
 * the IAsyncResult from Begin and yields the PortInfo produced by that Task.
 */
using System;
using Cynorix.Dtm.Network;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;

namespace Telsarel.Dtm.Common.TapApm.ApmDeviceModelFacade
{
    public class PortsFacade : Facade<IPortsAsync>, IPorts
    {
        public PortsFacade(IPortsAsync portsAsync) : base(portsAsync)
        {
        }

        public IAsyncResult BeginGetPortInfo(AsyncCallback callback, object asyncState)
        {
            return TaskToApm.Begin(Core.GetPortInfoAsync, callback, asyncState);
        }

        public PortInfo EndGetPortInfo(IAsyncResult asyncResult)
        {
            return TaskToApm.End<PortInfo>(asyncResult);
        }
    }
}
