// Stands in for the container's DTMProxyEvents: the DTM list events together with the DTMs' error reports.
namespace OEMFDTContainer.Runtime
{
    public class DTMProxyEvents : DTMListEvents
    {
        public event DTMErrorEventHandler DTMError;

        public void OnDTMError(object sender, string dtmId, string message)
        {
            DTMError?.Invoke(sender, dtmId, message);
        }
    }
}
