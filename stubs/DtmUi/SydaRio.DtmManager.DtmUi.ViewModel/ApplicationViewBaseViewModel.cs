// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): base of every application view (a page of the application area).
namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public abstract class ApplicationViewBaseViewModel : ViewModelElement
    {
        private string _applicationViewId;
        private string _label;
        private string _helpContextId;
        private ParameterState _state = ParameterState.Neutral;

        public string ApplicationViewId { get => _applicationViewId; set => SetProperty(ref _applicationViewId, value, "ApplicationViewId"); }

        public string Label { get => _label; set => SetProperty(ref _label, value, "Label"); }

        public string HelpContextId { get => _helpContextId; set => SetProperty(ref _helpContextId, value, "HelpContextId"); }

        /// <summary>The highest state of the view's parameters.</summary>
        public ParameterState State { get => _state; protected set => SetProperty(ref _state, value, "State"); }

        public abstract ControlViewModel[] FindControlsByTag(string tag);

        /// <summary>The view itself when its id matches, else null; containers search their views.</summary>
        public virtual ApplicationViewBaseViewModel FindViewById(string applicationViewId)
        {
            return ApplicationViewId == applicationViewId ? this : null;
        }
    }
}
