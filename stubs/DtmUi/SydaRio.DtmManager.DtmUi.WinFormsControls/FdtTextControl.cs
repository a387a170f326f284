// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.WinFormsControls): a text box for a TextControlViewModel. Typed text is handed to the
// view model (ApplyValueFromString) when the box is left or Enter is pressed.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    public class FdtTextControl : FdtParameterControl, IDtmUiArea<TextControlViewModel>
    {
        private readonly TextBox _textBox;

        public FdtTextControl()
        {
            _textBox = new TextBox { Name = "_textBox", Location = new Point(186, 0), Size = new Size(150, 20) };
            _textBox.Leave += (s, e) => DispatchValue();
            _textBox.KeyDown += HandleKeyDown;
            Controls.Add(_textBox);
            UnitControl.Location = new Point(_textBox.Right + 10, 0);
            Size = new Size(UnitControl.Right, 24);
        }

        public TextControlViewModel ViewModelElement { get; private set; }

        protected TextBox TextControl => _textBox;

        public bool TextBoxAutoSize { get; set; }

        public int MaxLength { get => _textBox.MaxLength; set => _textBox.MaxLength = value > 0 ? value : 32767; }

        public int ControlHeight { get; set; }

        public override string Text { get => _textBox.Text; set => _textBox.Text = value; }

        public void AttachViewModelElement(TextControlViewModel viewModelElement)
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

        /// <summary>Hands the typed text to the view model when it differs from its value.</summary>
        public void DispatchValue()
        {
            if (ViewModelElement != null && !_textBox.ReadOnly && _textBox.Text != (ViewModelElement.Value ?? string.Empty))
            {
                ViewModelElement.ApplyValueFromString(_textBox.Text);
            }
        }

        private void HandleKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                DispatchValue();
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
            if (all || propertyName == "Value")
                _textBox.Text = ViewModelElement.Value ?? string.Empty;
            if (all || propertyName == "Enabled" || propertyName == "ReadOnly")
            {
                _textBox.Enabled = ViewModelElement.Enabled;
                _textBox.ReadOnly = ViewModelElement.ReadOnly;
            }
            if (all || propertyName == "StringLength")
                MaxLength = ViewModelElement.StringLength;
            if (all || propertyName == "AutoSize")
                TextBoxAutoSize = ViewModelElement.AutoSize;
        }
    }
}
