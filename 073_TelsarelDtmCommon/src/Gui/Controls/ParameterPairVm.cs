/*
 * Pairs a main text box parameter with a child one and reports the pair's visibility as that of
 * the main parameter, re-raising its Visible changes through InvokePropertyChanged.
 */
using System.ComponentModel;
using SydaRio.DtmManager.Gui.ViewModel;

namespace Telsarel.Dtm.Common.Gui.Controls
{
    public class ParameterPairVm : ViewModelElement, IParameterGroupVm
    {
        private TextBoxControlViewModel _mainParameter;

        public ParameterPairVm(string id, int level)
        {
            Level = level;
            Id = id;
        }


        public TextBoxControlViewModel MainParameter
        {
            get { return _mainParameter; }
            set
            {
                // Reassigning the same instance returns early so the handler is not added twice;
                // otherwise the old parameter is unsubscribed before the new one is subscribed.
                if (_mainParameter == value)
                {
                    return;
                }

                DetachEventHandler();
                _mainParameter = value;
                AttachEventHandler();
            }
        }

        public TextBoxControlViewModel ChildParameter { get; set; }

        public bool Visible
        {
            // MainParameter must be set before this is read; ChildParameter has no effect on
            // visibility.
            get { return MainParameter.Visible; }
        }

        public string Id { get; private set; }

        public int Level { get; private set; }

        private void AttachEventHandler()
        {
            if (_mainParameter != null)
            {
                _mainParameter.PropertyChanged += MainParameterPropertyChanged;
            }
        }

        private void MainParameterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Visible")
            {
                InvokePropertyChanged("Visible");
            }
        }

        private void DetachEventHandler()
        {
            if (_mainParameter != null)
            {
                _mainParameter.PropertyChanged -= MainParameterPropertyChanged;
            }
        }
    }
}
