/*
 * Holds the simulation UI function's state. It is constructed with OperationMode.Offline and
 * DataSource.Online, and it offers a single, preselected simulation page. Error reports from that
 * page come in through UpdateErrorState. They set IsInErrorState and, when in error, go to the
 * base error handling. Standard actions come from the base class, except that ApplyState is
 * cleared.
 */
using Cynorix.Dtm.Ui;
using SydaRio.DtmManager.Gui;
using SydaRio.DtmManager.Gui.ViewModel;
using SydaRio.DtmManager.ParameterExposure;
using DataSource = SydaRio.DtmManager.ParameterExposure.DataSource;
using Telsarel.Dtm.Common;
using Telsarel.Dtm.Common.Gui.UiFunctions;


namespace Telsarel.Dtm.Act20pPriveLor.Gui.Simulation
{
    public class Act20pPriveLorSimulationUiViewModel : UiFunctionViewModelBase
    {
        private bool _uiErrorState;

        public Act20pPriveLorSimulationUiViewModel() : base(OperationMode.Offline, DataSource.Online)
        {
            IsInErrorState = false;
        }

        #region Properties
        /// <summary>
        /// Notifies only on an actual change, so repeated reports of the same state raise no
        /// PropertyChanged.
        /// </summary>
        public bool IsInErrorState
        {
            get { return _uiErrorState; }
            set
            {
                if (_uiErrorState != value)
                {
                    _uiErrorState = value;
                    InvokePropertyChanged("IsInErrorState");
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// HandleErrorData runs only for errors and before the flag is updated. A cleared error
        /// (IsInError false) resets the flag without calling it.
        /// </summary>
        public void UpdateErrorState(ErrorData errorData)
        {
            if (errorData.IsInError)
            {
                HandleErrorData(errorData);
            }
            IsInErrorState = errorData.IsInError;
        }

        #endregion

        #region Base Class Overrides
        protected override void CreatePageViewModels()
        {
            // The page's view model is created here with a parameterless constructor, and its page
            // is the only node, added as selected.
            PageSelector.Nodes.Add(new PageSelectorItemViewModel(C("SimulationUi"), typeof(Act20pPriveLorSimulationPageView), new Act20pPriveLorSimulationPageViewModel())
            {
                IsSelected = true
            });
        }
        protected override void InitializeStandardActions()
        {
            base.InitializeStandardActions();
            // The base actions are set up first, and only then is ApplyState cleared.
            StandardActions.ApplyState = null;
        }
        #endregion
    }
}
