// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): one entry of the navigation tree; activating it shows its application view.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public class NavigationElementViewModel : ViewModelElement
    {
        private List<NavigationElementViewModel> _childItems = new List<NavigationElementViewModel>();
        private string _label;
        private string _applicationViewId;
        private ParameterState _state = ParameterState.Neutral;
        private bool _isActive;

        public event EventHandler<NavigationElementActivatedEventArgs> Activated;

        public string Label { get => _label; set => SetProperty(ref _label, value, "Label"); }

        public string ApplicationViewId { get => _applicationViewId; set => SetProperty(ref _applicationViewId, value, "ApplicationViewId"); }

        public ParameterState State { get => _state; set => SetProperty(ref _state, value, "State"); }

        public bool IsActive { get => _isActive; internal set => SetProperty(ref _isActive, value, "IsActive"); }

        public NavigationElementViewModel Parent { get; private set; }

        public ReadOnlyCollection<NavigationElementViewModel> ChildItems => _childItems.AsReadOnly();

        public void SetChildItems(IEnumerable<NavigationElementViewModel> childItems)
        {
            OnPropertyChanging("ChildItems");
            _childItems = childItems == null ? new List<NavigationElementViewModel>() : childItems.ToList();
            foreach (var child in _childItems)
            {
                child.Parent = this;
                child.Activated += (s, e) => Activated?.Invoke(s, e);
            }
            OnPropertyChanged("ChildItems");
        }

        public void Activate()
        {
            Activated?.Invoke(this, new NavigationElementActivatedEventArgs(this));
        }

        internal IEnumerable<NavigationElementViewModel> SelfAndDescendants()
        {
            yield return this;
            foreach (var child in _childItems)
            {
                foreach (var element in child.SelfAndDescendants())
                {
                    yield return element;
                }
            }
        }
    }
}
