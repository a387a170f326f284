// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): the whole user interface. With AutoNavigate, activating a navigation
// element shows its view; with AutoSetNavigationElementStates / AutoSetStatusAreaState the view states are
// copied to the navigation elements / the status area.
using System;
using System.ComponentModel;
using System.Linq;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public class DtmUiViewModel : ViewModelElement
    {
        private ApplicationAreaViewModel _applicationArea;
        private NavigationViewModel _navigation;
        private StatusAreaViewModel _statusArea = new StatusAreaViewModel();
        private ActionAreaViewModel _actionArea = new ActionAreaViewModel();
        private IdentificationAreaViewModel _identificationArea = new IdentificationAreaViewModel();
        private bool _privateDialogEnabled;

        public DtmUiViewModel()
        {
            HelpProvider = new HelpProvider();
            _actionArea.HelpActivated += (s, e) =>
            {
                var current = ApplicationArea == null ? null : ApplicationArea.FindCurrentView();
                HelpProvider.RequestHelp(current == null ? null : current.HelpContextId);
            };
        }

        public event EventHandler<ActionControlClickedEventArgs> ActionControlClicked;

        public LogService LogService { get; set; }

        public HelpProvider HelpProvider { get; private set; }

        public bool AutoNavigate { get; set; }

        public bool AutoSetNavigationElementStates { get; set; }

        public bool AutoSetStatusAreaState { get; set; }

        public bool PrivateDialogEnabled { get => _privateDialogEnabled; set => SetProperty(ref _privateDialogEnabled, value, "PrivateDialogEnabled"); }

        public StatusAreaViewModel StatusArea { get => _statusArea; set => SetProperty(ref _statusArea, value, "StatusArea"); }

        public ActionAreaViewModel ActionArea { get => _actionArea; set => SetProperty(ref _actionArea, value, "ActionArea"); }

        public IdentificationAreaViewModel IdentificationArea { get => _identificationArea; set => SetProperty(ref _identificationArea, value, "IdentificationArea"); }

        public ApplicationAreaViewModel ApplicationArea
        {
            get => _applicationArea;
            set
            {
                if (_applicationArea == value) return;
                Unhook(_applicationArea);
                SetProperty(ref _applicationArea, value, "ApplicationArea");
                Hook(_applicationArea);
                UpdateStates();
            }
        }

        public NavigationViewModel Navigation
        {
            get => _navigation;
            set
            {
                if (_navigation == value) return;
                if (_navigation != null) _navigation.NavigationElementActivated -= HandleNavigationElementActivated;
                SetProperty(ref _navigation, value, "Navigation");
                if (_navigation != null) _navigation.NavigationElementActivated += HandleNavigationElementActivated;
                UpdateStates();
            }
        }

        private void HandleNavigationElementActivated(object sender, NavigationElementActivatedEventArgs e)
        {
            if (AutoNavigate && ApplicationArea != null && !string.IsNullOrEmpty(e.NavigationElement.ApplicationViewId))
            {
                ApplicationArea.CurrentViewId = e.NavigationElement.ApplicationViewId;
            }
        }

        private void Hook(ApplicationAreaViewModel area)
        {
            if (area == null) return;
            area.PropertyChanged += HandleAreaPropertyChanged;
            area.PropertyChanging += HandleAreaPropertyChanging;
            foreach (var view in area.ApplicationViews) HookView(view, true);
        }

        private void Unhook(ApplicationAreaViewModel area)
        {
            if (area == null) return;
            area.PropertyChanged -= HandleAreaPropertyChanged;
            area.PropertyChanging -= HandleAreaPropertyChanging;
            foreach (var view in area.ApplicationViews) HookView(view, false);
        }

        private void HookView(ApplicationViewBaseViewModel view, bool attach)
        {
            if (attach) view.PropertyChanged += HandleViewPropertyChanged;
            else view.PropertyChanged -= HandleViewPropertyChanged;

            var viewWithControls = view as ApplicationViewViewModel;
            if (viewWithControls != null)
            {
                foreach (var button in viewWithControls.Controls.OfType<ButtonControlViewModel>())
                {
                    if (attach) button.Clicked += HandleButtonClicked;
                    else button.Clicked -= HandleButtonClicked;
                }
            }

            var tabs = view as GenericTabbedApplicationViewViewModel;
            if (tabs != null)
            {
                foreach (var tab in tabs.ApplicationViews) HookView(tab, attach);
            }
        }

        private void HandleButtonClicked(object sender, EventArgs e)
        {
            ActionControlClicked?.Invoke(this, new ActionControlClickedEventArgs((ButtonControlViewModel)sender));
        }

        private void HandleAreaPropertyChanging(object sender, ViewModelElementPropertyChangingEventArgs e)
        {
            if (e.PropertyName == "ApplicationViews")
            {
                foreach (var view in ApplicationArea.ApplicationViews) HookView(view, false);
            }
        }

        private void HandleAreaPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ApplicationViews")
            {
                foreach (var view in ApplicationArea.ApplicationViews) HookView(view, true);
            }
            UpdateStates();
        }

        private void HandleViewPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "State" || e.PropertyName == "Controls")
            {
                UpdateStates();
            }
        }

        private void UpdateStates()
        {
            if (ApplicationArea == null) return;

            if (AutoSetNavigationElementStates && Navigation != null)
            {
                foreach (var element in Navigation.AllElements.Where(el => !string.IsNullOrEmpty(el.ApplicationViewId)))
                {
                    var view = ApplicationArea.FindView(element.ApplicationViewId);
                    element.State = view == null ? ParameterState.Neutral : view.State;
                }
            }

            if (AutoSetStatusAreaState && StatusArea != null)
            {
                var current = ApplicationArea.FindCurrentView();
                StatusArea.ParameterState = current == null ? ParameterState.Neutral : current.State;
            }
        }
    }
}
