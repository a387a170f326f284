// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): names the property about to change.
using System;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public class ViewModelElementPropertyChangingEventArgs : EventArgs
    {
        public ViewModelElementPropertyChangingEventArgs(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; private set; }
    }
}
