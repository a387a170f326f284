// Stands in for the container's DTMListEvents: what the DTMs of a project report (changes, progress, state, transfers).
using System;
using Cynorix.Communication;

namespace OEMFDTContainer.Runtime
{
    public class DTMListEvents
    {
        public event Action<object, string> DTMChanged;

        public event Action<object, string> DTMParameterChanged;

        public event Action<object, string, int, string, bool> DTMProgress;

        public event Action<object, string, DTMStateEnum, CommunicationError> DTMStateChanged;

        public event Action<object, string, bool> DTMUploadFinished;

        public event Action<object, string, bool> DTMDownloadFinished;

        public void OnDTMChanged(object sender, string dtmId)
        {
            DTMChanged?.Invoke(sender, dtmId);
        }

        public void OnDTMParameterChanged(object sender, string dtmId)
        {
            DTMParameterChanged?.Invoke(sender, dtmId);
        }

        public void OnDTMProgress(object sender, string dtmId, int progress, string message, bool show)
        {
            DTMProgress?.Invoke(sender, dtmId, progress, message, show);
        }

        public void OnDTMStateChanged(object sender, string dtmId, DTMStateEnum state, CommunicationError error)
        {
            DTMStateChanged?.Invoke(sender, dtmId, state, error);
        }

        public void OnDTMUploadFinished(object sender, string dtmId, bool success)
        {
            DTMUploadFinished?.Invoke(sender, dtmId, success);
        }

        public void OnDTMDownloadFinished(object sender, string dtmId, bool success)
        {
            DTMDownloadFinished?.Invoke(sender, dtmId, success);
        }
    }
}
