// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.WinFormsControls): shows the application view whose id is the area's CurrentViewId,
// made by the UiManager's view templates (one WinForms view per view model, kept while the area is attached).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    public class ApplicationAreaControl : UserControl, IDtmUiArea<ApplicationAreaViewModel>
    {
        private readonly Dictionary<ApplicationViewBaseViewModel, Control> _views = new Dictionary<ApplicationViewBaseViewModel, Control>();

        public ApplicationAreaViewModel ViewModelElement { get; private set; }

        /// <summary>The WinForms view shown now, or null.</summary>
        public Control CurrentView { get; private set; }

        public void AttachViewModelElement(ApplicationAreaViewModel viewModelElement)
        {
            if (viewModelElement == null) throw new ArgumentNullException("viewModelElement");
            ReleaseViewModelElement();
            ViewModelElement = viewModelElement;
            ViewModelElement.PropertyChanged += HandlePropertyChanged;
            ShowCurrentView();
        }

        public void ReleaseViewModelElement()
        {
            if (ViewModelElement == null) return;
            ViewModelElement.PropertyChanged -= HandlePropertyChanged;
            ClearViews();
            ViewModelElement = null;
        }

        private void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ApplicationViews") ClearViews();
            if (e.PropertyName == "CurrentViewId" || e.PropertyName == "ApplicationViews") ShowCurrentView();
        }

        private void ShowCurrentView()
        {
            var viewModel = ViewModelElement.FindCurrentView();
            Control view = null;
            if (viewModel != null && !_views.TryGetValue(viewModel, out view))
            {
                UiManager manager = UiManager.FindFor(this);
                view = manager == null ? null : manager.CreateApplicationView(viewModel);
                if (view != null)
                {
                    view.Dock = DockStyle.Fill;
                    _views[viewModel] = view;
                }
            }

            if (view == CurrentView) return;
            SuspendLayout();
            if (CurrentView != null) Controls.Remove(CurrentView);
            CurrentView = view;
            if (view != null) Controls.Add(view);
            ResumeLayout();
        }

        private void ClearViews()
        {
            Controls.Clear();
            foreach (var view in _views.Values)
            {
                var area = view as IDtmUiArea;
                if (area != null) area.ReleaseViewModelElement();
                view.Dispose();
            }
            _views.Clear();
            CurrentView = null;
        }
    }
}
