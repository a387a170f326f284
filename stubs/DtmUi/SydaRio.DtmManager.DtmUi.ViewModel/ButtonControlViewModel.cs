// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): a button that raises an action of the DTM.
using System;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public class ButtonControlViewModel : ControlViewModel
    {
        private string _actionId;
        private string _tooltip;

        public event EventHandler Clicked;

        public string ActionId { get => _actionId; set => SetProperty(ref _actionId, value, "ActionId"); }

        public string Tooltip { get => _tooltip; set => SetProperty(ref _tooltip, value, "Tooltip"); }

        public void Click()
        {
            Clicked?.Invoke(this, EventArgs.Empty);
        }
    }
}
