// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.WinFormsControls): the button row; a button press activates its view model.
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    public class ActionArea : UserControl, IDtmUiArea<ActionAreaViewModel>
    {
        private readonly FlowLayoutPanel _panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft };
        private readonly Button _help = new Button { Name = "Help", Text = "?", Width = 30, Visible = false };

        public ActionArea()
        {
            _help.Click += (s, e) => ViewModelElement?.ActivateHelp();
            Controls.Add(_panel);
        }

        public ActionAreaViewModel ViewModelElement { get; private set; }

        public Button[] Buttons => _panel.Controls.OfType<Button>().ToArray();

        public void AttachViewModelElement(ActionAreaViewModel viewModelElement)
        {
            if (viewModelElement == null) throw new ArgumentNullException("viewModelElement");
            ReleaseViewModelElement();
            ViewModelElement = viewModelElement;
            ViewModelElement.PropertyChanged += HandlePropertyChanged;
            BuildButtons();
        }

        public void ReleaseViewModelElement()
        {
            if (ViewModelElement == null) return;
            ViewModelElement.PropertyChanged -= HandlePropertyChanged;
            foreach (var vm in ViewModelElement.StandardButtons) vm.PropertyChanged -= HandleButtonPropertyChanged;
            _panel.Controls.Clear();
            ViewModelElement = null;
        }

        private void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "StandardButtons") BuildButtons();
            if (e.PropertyName == "ShowHelpButton") _help.Visible = ViewModelElement.ShowHelpButton;
        }

        private void HandleButtonPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var vm = (ActionAreaStandardButtonViewModel)sender;
            foreach (var button in Buttons.Where(b => b.Tag == vm))
            {
                button.Text = vm.Text;
                button.Enabled = vm.Enabled;
            }
        }

        private void BuildButtons()
        {
            _panel.Controls.Clear();
            _panel.Controls.Add(_help);
            _help.Visible = ViewModelElement.ShowHelpButton;
            foreach (var vm in ViewModelElement.StandardButtons.Reverse())
            {
                var button = new Button { Name = vm.ButtonId.ToString(), Text = vm.Text, Enabled = vm.Enabled, Tag = vm };
                button.Click += (s, e) => ((ActionAreaStandardButtonViewModel)((Button)s).Tag).Activate();
                vm.PropertyChanged -= HandleButtonPropertyChanged;
                vm.PropertyChanged += HandleButtonPropertyChanged;
                _panel.Controls.Add(button);
            }
        }
    }
}
