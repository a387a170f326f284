// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): one standard button (OK, Cancel, Apply) of the action area.
using System;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public class ActionAreaStandardButtonViewModel : ViewModelElement
    {
        private string _text;
        private bool _enabled = true;
        private StandardActionButtonId _buttonId;

        internal event EventHandler Activated;

        public string Text { get => _text; set => SetProperty(ref _text, value, "Text"); }

        public bool Enabled { get => _enabled; set => SetProperty(ref _enabled, value, "Enabled"); }

        public StandardActionButtonId ButtonId { get => _buttonId; set => SetProperty(ref _buttonId, value, "ButtonId"); }

        /// <summary>Presses the button; nothing happens while it is disabled.</summary>
        public void Activate()
        {
            if (Enabled)
            {
                Activated?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
