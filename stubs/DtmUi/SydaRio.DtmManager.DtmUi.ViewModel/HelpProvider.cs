// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): passes help requests (with the help context) of the user interface to whoever shows help.
using System;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public class HelpProvider
    {
        public event EventHandler<OnlineHelpRequestedEventArgs> HelpRequest;

        public void RequestHelp(string helpContextId)
        {
            HelpRequest?.Invoke(this, new OnlineHelpRequestedEventArgs(helpContextId));
        }
    }
}
