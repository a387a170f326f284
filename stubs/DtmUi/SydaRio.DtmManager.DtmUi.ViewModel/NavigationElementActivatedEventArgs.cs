// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): names the navigation element the user activated.
using System;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public class NavigationElementActivatedEventArgs : EventArgs
    {
        public NavigationElementActivatedEventArgs(NavigationElementViewModel navigationElement)
        {
            NavigationElement = navigationElement;
        }

        public NavigationElementViewModel NavigationElement { get; private set; }
    }
}
