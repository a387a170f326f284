using System;
using Cynorix.Dtm.Network;

namespace Telsarel.Core.Implementations
{
    /// <summary>
    /// This interface has not yet been implemented in this DTM.
    /// </summary>
    public class CorePorts : IPorts
    {
        /// <inheritdoc />
        public IAsyncResult BeginGetPortInfo(AsyncCallback callback, object asyncState)
        {
            // Port information is not available; every call throws.
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public PortInfo EndGetPortInfo(IAsyncResult asyncResult)
        {
            // Throws because no request can have been started.
            throw new NotImplementedException();
        }
    }
}
