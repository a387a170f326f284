// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.WinFormsControls): shows the views of a GenericTabbedApplicationViewViewModel as tabs.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    public class GenericTabbedApplicationView : UserControl, IDtmUiArea<GenericTabbedApplicationViewViewModel>
    {
        private readonly TabControl _tabs = new TabControl { Dock = DockStyle.Fill };

        public GenericTabbedApplicationView()
        {
            Controls.Add(_tabs);
        }

        public GenericTabbedApplicationViewViewModel ViewModelElement { get; private set; }

        public void AttachViewModelElement(GenericTabbedApplicationViewViewModel viewModelElement)
        {
            if (viewModelElement == null) throw new ArgumentNullException("viewModelElement");
            ReleaseViewModelElement();
            ViewModelElement = viewModelElement;
            ViewModelElement.PropertyChanged += HandlePropertyChanged;
            if (Parent != null) BuildTabs();
        }

        public void ReleaseViewModelElement()
        {
            if (ViewModelElement == null) return;
            ViewModelElement.PropertyChanged -= HandlePropertyChanged;
            _tabs.TabPages.Clear();
            ViewModelElement = null;
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (ViewModelElement != null && _tabs.TabPages.Count == 0) BuildTabs();
        }

        private void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ApplicationViews") BuildTabs();
        }

        private void BuildTabs()
        {
            _tabs.TabPages.Clear();
            UiManager manager = UiManager.FindFor(this);
            if (manager == null) return;
            foreach (var view in ViewModelElement.ApplicationViews)
            {
                var page = new TabPage(view.Label ?? view.ApplicationViewId);
                _tabs.TabPages.Add(page);
                Control control = manager.CreateApplicationView(view);
                if (control != null)
                {
                    control.Dock = DockStyle.Fill;
                    page.Controls.Add(control);
                }
            }
        }
    }
}
