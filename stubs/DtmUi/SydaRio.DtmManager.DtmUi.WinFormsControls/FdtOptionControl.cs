// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.WinFormsControls): one radio button per choice of an OptionControlViewModel; the
// checked button's tag becomes the value.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    public class FdtOptionControl : FdtParameterControl, IDtmUiArea<OptionControlViewModel>
    {
        private bool _updating;

        public OptionControlViewModel ViewModelElement { get; private set; }

        public void AttachViewModelElement(OptionControlViewModel viewModelElement)
        {
            if (viewModelElement == null) throw new ArgumentNullException("viewModelElement");
            ReleaseViewModelElement();
            ViewModelElement = viewModelElement;
            UpdateProperty(null);
            ViewModelElement.PropertyChanged += HandlePropertyChanged;
            StateIconControl.AttachViewModelElement(viewModelElement);
        }

        public void ReleaseViewModelElement()
        {
            if (ViewModelElement == null) return;
            StateIconControl.ReleaseViewModelElement();
            ViewModelElement.PropertyChanged -= HandlePropertyChanged;
            ViewModelElement = null;
        }

        private RadioButton[] Buttons => Controls.OfType<RadioButton>().ToArray();

        private void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateProperty(e.PropertyName);
        }

        private void HandleCheckedChanged(object sender, EventArgs e)
        {
            var button = (RadioButton)sender;
            var choice = (ChoiceViewModel)button.Tag;
            if (!_updating && button.Checked && ViewModelElement != null && choice.Tag != ViewModelElement.Value)
            {
                ViewModelElement.ApplyValueFromString(choice.Tag);
            }
        }

        private void UpdateProperty(string propertyName)
        {
            OnControlPropertyChanged(ViewModelElement, propertyName);
            OnParameterControlPropertyChanged(ViewModelElement, propertyName);
            bool all = string.IsNullOrEmpty(propertyName);
            _updating = true;
            try
            {
                if (all || propertyName == "Choices")
                {
                    foreach (var old in Buttons)
                    {
                        Controls.Remove(old);
                        old.Dispose();
                    }
                    int top = 0;
                    foreach (var choice in ViewModelElement.Choices)
                    {
                        var button = new RadioButton { Text = choice.Caption, Tag = choice, Left = StateIconControl.Right + 5, Top = top, AutoSize = true };
                        button.CheckedChanged += HandleCheckedChanged;
                        Controls.Add(button);
                        top += 22;
                    }
                }
                if (all || propertyName == "Choices" || propertyName == "Value")
                {
                    foreach (var button in Buttons)
                        button.Checked = ((ChoiceViewModel)button.Tag).Tag == ViewModelElement.Value;
                }
                if (all || propertyName == "Enabled" || propertyName == "ReadOnly")
                {
                    foreach (var button in Buttons)
                        button.Enabled = ViewModelElement.Enabled && !ViewModelElement.ReadOnly;
                }
            }
            finally
            {
                _updating = false;
            }
        }
    }
}
