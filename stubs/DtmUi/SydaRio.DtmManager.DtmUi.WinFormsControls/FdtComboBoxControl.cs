// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.WinFormsControls): a drop-down list for a ComboBoxControlViewModel; the chosen
// entry's tag becomes the value.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    public class FdtComboBoxControl : FdtParameterControl, IDtmUiArea<ComboBoxControlViewModel>
    {
        private readonly ComboBox _comboBox;
        private bool _updating;

        public FdtComboBoxControl()
        {
            _comboBox = new ComboBox { Name = "_comboBox", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(186, 0), Size = new Size(150, 21) };
            _comboBox.SelectedIndexChanged += HandleSelectedIndexChanged;
            Controls.Add(_comboBox);
            UnitControl.Location = new Point(_comboBox.Right + 10, 0);
            Size = new Size(UnitControl.Right, 24);
        }

        public ComboBoxControlViewModel ViewModelElement { get; private set; }

        protected ComboBox ComboBoxControl => _comboBox;

        public void AttachViewModelElement(ComboBoxControlViewModel viewModelElement)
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

        private void HandleSelectedIndexChanged(object sender, EventArgs e)
        {
            var choice = _comboBox.SelectedItem as ChoiceViewModel;
            if (!_updating && ViewModelElement != null && choice != null && choice.Tag != ViewModelElement.Value)
            {
                ViewModelElement.ApplyValueFromString(choice.Tag);
            }
        }

        private void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateProperty(e.PropertyName);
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
                    _comboBox.Items.Clear();
                    _comboBox.Items.AddRange(ViewModelElement.Choices.Cast<object>().ToArray());
                }
                if (all || propertyName == "Choices" || propertyName == "Value")
                    _comboBox.SelectedItem = ViewModelElement.Choices.FirstOrDefault(c => c.Tag == ViewModelElement.Value);
                if (all || propertyName == "Enabled" || propertyName == "ReadOnly")
                    _comboBox.Enabled = ViewModelElement.Enabled && !ViewModelElement.ReadOnly;
            }
            finally
            {
                _updating = false;
            }
        }
    }
}
