/*
 * Shows one DeviceStatus choice as a label, a state icon and a row of radio buttons, and keeps the
 * buttons in step with a MultiRadioControlViewModel. AttachViewModelElement binds a model and
 * subscribes to its PropertyChanged, which drives UpdateProperty to set the checked and enabled
 * state of the buttons. A click goes the other way: it writes the button's status name into the
 * model and then raises StatusSelected. ReleaseViewModelElement undoes the binding and has to run
 * before the model is dropped or replaced.
 */
namespace Act20cParameterUI.Controls.TableControl
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Act20cParameterUI.Controls.CustomControls;
    using Act20cParameterUI.Events;

    using SydaRio.DtmManager.DtmUi.WinFormsControls;

    /// <summary>
    /// A row of the diagnosis table: label, state icon and one radio button per status column
    /// (none, failure, check function, maintenance required, out of specification), in the order of
    /// the TableHeaderControl pictures. Clicking a button sets the view model's value.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class MultiRadioControl : FdtParameterControl, IDtmUiArea<MultiRadioControlViewModel>
    {
        /// <summary>
        /// Columns from left to right; index i puts its button at x = 220 + i * 40, so None, at
        /// index 4, sits at x = 380.
        /// </summary>
        private static readonly DeviceStatus[] Columns =
        {
            DeviceStatus.Failure, DeviceStatus.CheckFunction, DeviceStatus.MaintenanceRequired, DeviceStatus.OutOfSpecification, DeviceStatus.None
        };

        /// <summary>
        /// Same index as Columns; each button's Tag holds its DeviceStatus.
        /// </summary>
        private readonly CenteredRadioButton[] Buttons = new CenteredRadioButton[Columns.Length];

        public MultiRadioControl()
        {
            // The label spans x 0 to 200 and the icon starts at 200, so the first button starts at
            // 220; the row is 220 + 5 * 40 = 420 wide.
            LabelControl.Size = new Size(200, 24);
            StateIconControl.Location = new Point(200, 4);
            UnitControl.Visible = false;
            for (int i = 0; i < Columns.Length; i++)
            {
                Buttons[i] = new CenteredRadioButton { Tag = Columns[i], Location = new Point(220 + i * 40, 2) };
                Buttons[i].Click += HandleButtonClick;
                Controls.Add(Buttons[i]);
            }
            Size = new Size(220 + Columns.Length * 40, 24);
        }

        public event EventHandler<StatusSelectedEventArgs> StatusSelected;

        public MultiRadioControlViewModel ViewModelElement { get; private set; }

        public void AttachViewModelElement(MultiRadioControlViewModel viewModelElement)
        {
            if (viewModelElement == null)
                throw new ArgumentNullException("viewModelElement");

            // Unhooks any earlier model first, so the control never listens to two models.
            ReleaseViewModelElement();
            ViewModelElement = viewModelElement;
            // A full refresh (null name) runs before subscribing, so the buttons show the new
            // model's state at once.
            UpdateProperty(null);
            ViewModelElement.PropertyChanged += HandleViewModelElementPropertyChanged;
            StateIconControl.AttachViewModelElement(viewModelElement);
        }

        public void ReleaseViewModelElement()
        {
            if (ViewModelElement == null)
                return;

            StateIconControl.ReleaseViewModelElement();
            // The handler is removed before the reference is cleared, because the handler reads
            // ViewModelElement.
            ViewModelElement.PropertyChanged -= HandleViewModelElementPropertyChanged;
            ViewModelElement = null;
        }

        private void HandleButtonClick(object sender, EventArgs e)
        {
            // The buttons have AutoCheck off, so a click checks nothing by itself. With no model
            // or a read-only one, no value is written and no event is raised.
            if (ViewModelElement == null || ViewModelElement.ReadOnly)
                return;

            // Tag is always the DeviceStatus set in the constructor, and its name parses back in
            // ApplyValueFromString.
            var status = (DeviceStatus)((Control)sender).Tag;
            ViewModelElement.ApplyValueFromString(status.ToString());
            if (StatusSelected != null)
                StatusSelected(this, new StatusSelectedEventArgs(status));
        }

        private void HandleViewModelElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateProperty(e.PropertyName);
        }

        private void UpdateProperty(string propertyName)
        {
            OnControlPropertyChanged(ViewModelElement, propertyName);
            OnParameterControlPropertyChanged(ViewModelElement, propertyName);
            // A null or empty name refreshes every property, as AttachViewModelElement does.
            bool all = string.IsNullOrEmpty(propertyName);

            if (all || propertyName == "Value")
            {
                // Only the button whose status name equals Value is checked; a Value that names no
                // status leaves all of them unchecked.
                foreach (var button in Buttons)
                    button.Checked = ((DeviceStatus)button.Tag).ToString() == ViewModelElement.Value;
            }

            if (all || propertyName == "Enabled" || propertyName == "ReadOnly")
            {
                // Enabled and ReadOnly are combined, so a change to either one re-evaluates both.
                foreach (var button in Buttons)
                    button.Enabled = ViewModelElement.Enabled && !ViewModelElement.ReadOnly;
            }
        }
    }
}
