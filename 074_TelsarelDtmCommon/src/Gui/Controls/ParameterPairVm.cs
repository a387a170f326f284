/*
 * Pairs a main parameter with a child parameter under an id and a level, and raises its own
 * Visible change whenever the main parameter reports one, so bindings on the pair follow the main
 * parameter. The MainParameter setter detaches the handler from the old instance before attaching
 * it to the new one, so a replaced parameter stops raising events on this pair.
 */
using System.ComponentModel;

namespace Telsarel.Dtm.Common.Gui.Controls
{
    using System.ComponentModel;
    using SydaRio.DtmManager.Gui.ViewModel;

    public class ParameterPairVm : ViewModelElement, IParameterGroupVm, INotifyPropertyChanged
    {
        private Cynorix.Dtm.CommonComponent.Contract.UserInterface.IUserInterfaceFunctionComponent _userInterfaceFunctionComponent;
        public ParameterPairVm(string id, int level, Cynorix.Dtm.CommonComponent.Contract.UserInterface.IUserInterfaceFunctionComponent userInterfaceFunctionComponent)
        {
            this.Level = level;
            this.Id = id;
            _userInterfaceFunctionComponent = userInterfaceFunctionComponent;
        }

        private TypedParameterControlViewModel<string> _mainParameter;
        public TypedParameterControlViewModel<string> MainParameter
        {
            get
            {
                return this._mainParameter;
            }
            set
            {
                // Assigning the same instance again returns early, so the handler is never
                // attached twice.
                if (_mainParameter == value)
                {
                    return;
                }

                // Detaching before the field changes removes the handler from the old parameter;
                // after the assignment that instance could no longer be reached.
                this.DetachEventHandler();
                this._mainParameter = value;
                this.AttachEventHandler();
            }
        }

        public TypedParameterControlViewModel<string> ChildParameter { get; set; }

        public bool Visible
        {
            get
            {
                // MainParameter must be set before Visible is read, because the value comes
                // straight from it.
                return this.MainParameter.Visible;
            }
        }

        public string Id { get; private set; }

        public int Level { get; private set; }

        private void AttachEventHandler()
        {
            if (null != _mainParameter)
            {
                this._mainParameter.PropertyChanged += this.MainParameterPropertyChanged;
            }
        }

        private void MainParameterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the Visible change is forwarded, matched by its literal name; every other
            // property change of the main parameter is ignored.
            if (e.PropertyName == "Visible")
            {
                this.InvokePropertyChanged("Visible");
            }
        }

        private void DetachEventHandler()
        {
            if (null != _mainParameter)
            {
                this._mainParameter.PropertyChanged -= this.MainParameterPropertyChanged;
            }
        }
    }
}
