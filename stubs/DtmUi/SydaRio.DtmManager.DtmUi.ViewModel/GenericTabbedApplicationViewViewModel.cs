// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): a view showing other views as tabs.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public class GenericTabbedApplicationViewViewModel : ApplicationViewBaseViewModel
    {
        private List<ApplicationViewBaseViewModel> _applicationViews = new List<ApplicationViewBaseViewModel>();

        public ReadOnlyCollection<ApplicationViewBaseViewModel> ApplicationViews => _applicationViews.AsReadOnly();

        public void SetApplicationViews(IEnumerable<ApplicationViewBaseViewModel> applicationViews)
        {
            OnPropertyChanging("ApplicationViews");
            _applicationViews = applicationViews == null ? new List<ApplicationViewBaseViewModel>() : applicationViews.ToList();
            OnPropertyChanged("ApplicationViews");
        }

        public override ControlViewModel[] FindControlsByTag(string tag)
        {
            return _applicationViews.SelectMany(v => v.FindControlsByTag(tag)).ToArray();
        }

        public override ApplicationViewBaseViewModel FindViewById(string applicationViewId)
        {
            return base.FindViewById(applicationViewId)
                ?? _applicationViews.Select(v => v.FindViewById(applicationViewId)).FirstOrDefault(v => v != null);
        }
    }
}
