/*
 * Exposes upload progress as a bindable integer Value. The interface method, reachable only
 * through an IInitialUploadProgressViewModel reference, stores the reported percent, so a report
 * of 40 sets Value to 40.
 */
namespace SydaRio.DtmManager.Gui.ViewModel
{
    public class InitialUploadProgressViewModel : ViewModelElement, IInitialUploadProgressViewModel
    {
        private int _value;

        public int Value
        {
            get
            {
                return _value;
            }

            set
            {
                SetProperty(ref _value, value, PropertyNames.Value);
            }
        }

        void IInitialUploadProgressViewModel.ProcessProgress(int percent)
        {
            Value = percent;
        }

        #region PropertyNames

        public new static class PropertyNames
        {
            public const string Value = "Value";
        }
    
        #endregion
    }
}
