// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): the navigation tree; relays the activation of any element.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public class NavigationViewModel : ViewModelElement
    {
        private List<NavigationElementViewModel> _rootElements = new List<NavigationElementViewModel>();
        private NavigationElementViewModel _activeElement;

        public event EventHandler<NavigationElementActivatedEventArgs> NavigationElementActivated;

        public ReadOnlyCollection<NavigationElementViewModel> RootElements => _rootElements.AsReadOnly();

        public NavigationElementViewModel ActiveElement { get => _activeElement; private set => SetProperty(ref _activeElement, value, "ActiveElement"); }

        public void SetRootElements(IEnumerable<NavigationElementViewModel> rootElements)
        {
            foreach (var root in _rootElements)
            {
                root.Activated -= HandleElementActivated;
            }

            OnPropertyChanging("RootElements");
            _rootElements = rootElements == null ? new List<NavigationElementViewModel>() : rootElements.ToList();
            foreach (var root in _rootElements)
            {
                root.Activated += HandleElementActivated;
            }
            OnPropertyChanged("RootElements");
        }

        public IEnumerable<NavigationElementViewModel> AllElements => _rootElements.SelectMany(r => r.SelfAndDescendants());

        public NavigationElementViewModel[] FindElementsByViewId(string applicationViewId)
        {
            return AllElements.Where(e => e.ApplicationViewId == applicationViewId).ToArray();
        }

        private void HandleElementActivated(object sender, NavigationElementActivatedEventArgs e)
        {
            if (ActiveElement != null)
            {
                ActiveElement.IsActive = false;
            }
            ActiveElement = e.NavigationElement;
            e.NavigationElement.IsActive = true;
            NavigationElementActivated?.Invoke(this, e);
        }
    }
}
