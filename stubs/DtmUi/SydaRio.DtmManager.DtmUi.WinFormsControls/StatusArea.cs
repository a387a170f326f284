// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.WinFormsControls): the status line: connection, data source, parameter state, user.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    public class StatusArea : UserControl, IDtmUiArea<StatusAreaViewModel>
    {
        private readonly StatusStrip _strip = new StatusStrip { Dock = DockStyle.Fill, SizingGrip = false };
        private readonly ToolStripStatusLabel _connection = new ToolStripStatusLabel { Name = "Connection" };
        private readonly ToolStripStatusLabel _dataSource = new ToolStripStatusLabel { Name = "DataSource" };
        private readonly ToolStripStatusLabel _parameterState = new ToolStripStatusLabel { Name = "ParameterState" };
        private readonly ToolStripStatusLabel _dataSet = new ToolStripStatusLabel { Name = "DataSet" };
        private readonly ToolStripStatusLabel _communication = new ToolStripStatusLabel { Name = "Communication" };
        private readonly ToolStripStatusLabel _user = new ToolStripStatusLabel { Name = "User", Spring = true, TextAlign = System.Drawing.ContentAlignment.MiddleRight };

        public StatusArea()
        {
            _strip.Items.AddRange(new ToolStripItem[] { _connection, _dataSource, _parameterState, _dataSet, _communication, _user });
            Controls.Add(_strip);
        }

        public StatusAreaViewModel ViewModelElement { get; private set; }

        /// <summary>The texts shown, in order: connection, data source, parameter state, data set, communication, user.</summary>
        public string[] Texts => new[] { _connection.Text, _dataSource.Text, _parameterState.Text, _dataSet.Text, _communication.Text, _user.Text };

        public void AttachViewModelElement(StatusAreaViewModel viewModelElement)
        {
            if (viewModelElement == null) throw new ArgumentNullException("viewModelElement");
            ReleaseViewModelElement();
            ViewModelElement = viewModelElement;
            ViewModelElement.PropertyChanged += HandlePropertyChanged;
            Refresh(null);
        }

        public void ReleaseViewModelElement()
        {
            if (ViewModelElement == null) return;
            ViewModelElement.PropertyChanged -= HandlePropertyChanged;
            ViewModelElement = null;
        }

        private void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Refresh(e.PropertyName);
        }

        private void Refresh(string propertyName)
        {
            var vm = ViewModelElement;
            _connection.Text = vm.ConnectionStateText;
            _dataSource.Text = vm.DataSourceText;
            _parameterState.Text = vm.ParameterStateText;
            _parameterState.Image = Resources.Icons.StatusIcons.ForState(vm.ParameterState);
            _dataSet.Text = vm.InstanceDataSetStateText;
            _communication.Text = vm.CommunicationInProgress ? vm.CommunicationInProgressText : string.Empty;
            _user.Text = vm.UserInfoVisible ? vm.UserInfo : string.Empty;
        }
    }
}
