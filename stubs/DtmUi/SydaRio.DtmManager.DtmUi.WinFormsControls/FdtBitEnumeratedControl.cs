// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.WinFormsControls): one check box per bit of a BitEnumeratedControlViewModel. A box shows
// its bit's BitSet; ticking it sets BitSet and sets or clears the bit's mask in the value.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    public class FdtBitEnumeratedControl : FdtParameterControl, IDtmUiArea<BitEnumeratedControlViewModel>
    {
        private bool _updating;

        public BitEnumeratedControlViewModel ViewModelElement { get; private set; }

        public void AttachViewModelElement(BitEnumeratedControlViewModel viewModelElement)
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

        private CheckBox[] Boxes => Controls.OfType<CheckBox>().ToArray();

        private void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateProperty(e.PropertyName);
        }

        private void HandleCheckedChanged(object sender, EventArgs e)
        {
            if (_updating || ViewModelElement == null) return;
            var box = (CheckBox)sender;
            var bit = (BitEnumeratorViewModel)box.Tag;
            bit.BitSet = box.Checked;
            long value = box.Checked ? ViewModelElement.Value | bit.Value : ViewModelElement.Value & ~bit.Value;
            ViewModelElement.ApplyValueFromString(value.ToString(CultureInfo.InvariantCulture));
        }

        private void HandleBitPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "BitSet") return;
            _updating = true;
            try
            {
                foreach (var box in Boxes.Where(b => b.Tag == sender))
                    box.Checked = ((BitEnumeratorViewModel)sender).BitSet;
            }
            finally
            {
                _updating = false;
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
                if (all || propertyName == "BitEnumerators")
                {
                    foreach (var old in Boxes)
                    {
                        ((BitEnumeratorViewModel)old.Tag).PropertyChanged -= HandleBitPropertyChanged;
                        Controls.Remove(old);
                        old.Dispose();
                    }
                    int top = 0;
                    foreach (var bit in ViewModelElement.BitEnumerators)
                    {
                        var box = new CheckBox { Text = bit.Label, Tag = bit, Left = StateIconControl.Right + 5, Top = top, AutoSize = true };
                        box.CheckedChanged += HandleCheckedChanged;
                        bit.PropertyChanged += HandleBitPropertyChanged;
                        Controls.Add(box);
                        top += 22;
                    }
                    Height = Math.Max(24, top);
                }
                if (all || propertyName == "BitEnumerators" || propertyName == "Value")
                {
                    foreach (var box in Boxes)
                        box.Checked = ((BitEnumeratorViewModel)box.Tag).BitSet;
                }
                if (all || propertyName == "Enabled" || propertyName == "ReadOnly")
                {
                    foreach (var box in Boxes)
                        box.Enabled = ViewModelElement.Enabled && !ViewModelElement.ReadOnly;
                }
            }
            finally
            {
                _updating = false;
            }
        }
    }
}
