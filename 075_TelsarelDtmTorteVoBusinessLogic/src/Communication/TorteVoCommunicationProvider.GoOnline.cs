using System;

namespace Telsarel.Dtm.TorteVo.BusinessLogic.Communication
{
    public partial class TorteVoCommunicationProvider
    {
        /// <summary>
        /// The connection opened once when the DTM goes online checks the device and syncs its
        /// identification; its reference is handed back again, the connection to the device stays.
        /// </summary>
        private void GoOnlineOnceCallback(IAsyncResult asyncResult)
        {
            try
            {
                var communicationReference = EndGetConnection(asyncResult);
                BeginCloseConnection(communicationReference, null);
            }
            catch (Exception exception)
            {
                DeviceModel.DtmComponent.Logger.LogError(this, exception, "Could not connect to the device.");
            }
        }
    }
}
