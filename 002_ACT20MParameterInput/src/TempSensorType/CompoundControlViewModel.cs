namespace ACT20MParameterInput.TempSensorType
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using SydaRio.DtmManager.DtmUi.ViewModel;

    /// <summary>
    /// A compound view model corresponds to a GDC-Parameter and may contain other ViewModels besides the
    /// <code>ComboBoxViewModel</code>. The GDC-Parameter
    /// should be able to have an own <code>ToolTip</code> without effecting the other controls.
    /// A <code>ViewModelExtender</code> can be used to reach this goal.
    /// </summary>
    public class CompoundControlViewModel : ControlViewModel
    {
        /// <summary>
        /// Holds the collection of view models which are part of the parameter-representation but do
        /// not correspond to a GDC-Parameter.
        /// </summary>
        protected IList<ControlViewModel> subModelList;

        /// <summary>
        /// Initializes a new instance of the <see cref="CompoundControlViewModel"/> class.
        /// </summary>
        public CompoundControlViewModel()
        {
            this.subModelList = new List<ControlViewModel>();
            // Merging has to wait until Parent is set, because the sub-models go into the parent
            // view's control list.
            this.PropertyChanged += new PropertyChangedEventHandler(this.AddSubModelsToParent);
        }

        protected void AddSubModelsToParent(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Parent")
            {
                if (this.Parent is ApplicationViewViewModel && this.subModelList != null)
                {
                    // Unsubscribed before merging so that a later Parent change cannot append the
                    // sub-models again; a new delegate to the same method and target removes the
                    // original.
                    this.PropertyChanged -= new PropertyChangedEventHandler(this.AddSubModelsToParent);
                    
                    ApplicationViewViewModel parentApplicationViewViewModel = this.Parent as ApplicationViewViewModel;
                    // The parent's controls are copied, the sub-models are appended after them,
                    // and the whole list is replaced. If the parent is of any other type, the
                    // handler stays subscribed.
                    IList<ControlViewModel> combinedModel = new List<ControlViewModel>(parentApplicationViewViewModel.Controls);
                    foreach (ControlViewModel subModel in this.subModelList)
                    {
                        combinedModel.Add(subModel);
                    }  
                    parentApplicationViewViewModel.SetControls(combinedModel);
                }
            }
        }
    }
}
