// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): names the button control the user clicked.
using System;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public class ActionControlClickedEventArgs : EventArgs
    {
        public ActionControlClickedEventArgs(ButtonControlViewModel control)
        {
            Control = control;
        }

        public ButtonControlViewModel Control { get; private set; }

        public string ActionId => Control.ActionId;
    }
}
