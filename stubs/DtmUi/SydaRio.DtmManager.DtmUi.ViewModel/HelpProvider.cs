// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): passes help requests of the user interface to whoever shows help.
using System;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public class HelpProvider
    {
        public event EventHandler HelpRequest;

        public void RequestHelp()
        {
            HelpRequest?.Invoke(this, EventArgs.Empty);
        }
    }
}
