// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): the application area: its views and the id of the one shown.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public class ApplicationAreaViewModel : ViewModelElement
    {
        private List<ApplicationViewBaseViewModel> _applicationViews = new List<ApplicationViewBaseViewModel>();
        private string _currentViewId;
        private bool _enableIconTooltip;

        public ReadOnlyCollection<ApplicationViewBaseViewModel> ApplicationViews => _applicationViews.AsReadOnly();

        public string CurrentViewId { get => _currentViewId; set => SetProperty(ref _currentViewId, value, "CurrentViewId"); }

        public bool EnableIconTooltip { get => _enableIconTooltip; set => SetProperty(ref _enableIconTooltip, value, "EnableIconTooltip"); }

        public void SetApplicationViews(IEnumerable<ApplicationViewBaseViewModel> applicationViews)
        {
            OnPropertyChanging("ApplicationViews");
            _applicationViews = applicationViews == null ? new List<ApplicationViewBaseViewModel>() : applicationViews.ToList();
            OnPropertyChanged("ApplicationViews");
        }

        public ApplicationViewBaseViewModel FindView(string applicationViewId)
        {
            return _applicationViews.Select(v => v.FindViewById(applicationViewId)).FirstOrDefault(v => v != null);
        }

        public ApplicationViewBaseViewModel FindCurrentView()
        {
            return FindView(CurrentViewId);
        }

        /// <summary>Every control of every view, tabs included.</summary>
        public ControlViewModel[] FindAllControls()
        {
            return _applicationViews.SelectMany(AllControls).ToArray();
        }

        private static System.Collections.Generic.IEnumerable<ControlViewModel> AllControls(ApplicationViewBaseViewModel view)
        {
            var withControls = view as ApplicationViewViewModel;
            if (withControls != null) return withControls.Controls;
            var tabs = view as GenericTabbedApplicationViewViewModel;
            if (tabs != null) return tabs.ApplicationViews.SelectMany(AllControls);
            return Enumerable.Empty<ControlViewModel>();
        }

        public ControlViewModel[] FindControlsByTag(string tag)
        {
            return _applicationViews.SelectMany(v => v.FindControlsByTag(tag)).ToArray();
        }
    }
}
