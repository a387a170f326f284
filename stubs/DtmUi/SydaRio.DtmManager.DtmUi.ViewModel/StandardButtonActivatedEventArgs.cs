// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): names the standard button that was pressed.
using System;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public class StandardButtonActivatedEventArgs : EventArgs
    {
        public StandardButtonActivatedEventArgs(StandardActionButtonId id)
        {
            Id = id;
        }

        public StandardActionButtonId Id { get; private set; }
    }
}
