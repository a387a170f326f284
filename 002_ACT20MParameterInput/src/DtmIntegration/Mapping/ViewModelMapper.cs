namespace ACT20MParameterInput.DtmIntegration.Mapping
{
    using System;
    using System.Collections.Generic;
    using SydaRio.DtmManager.DtmUi.ViewModel;
    using ACT20MParameterInput.DtmIntegration.XmlEntities;

    /// <summary> This class is a service, which is responsible to build the view model interpreting provided information about the
    /// view repository and control data.
    /// </summary>
    public class ViewModelMapper
    {
        /// <summary>
        /// The control mappers lookup.
        /// </summary>
        private ControlMappersLookup _controlMappers;

        /// <summary>
        /// The application view mappers lookup.
        /// </summary>
        private ApplicationViewMappersLookup _applicationViewMappers;

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewModelMapper"/> class.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        /// <param name="textResources">The text resources.</param>
        public ViewModelMapper(DtmUiViewModel viewModel, TextResources textResources)
        {
            this.TextResources = textResources;
            this.ViewModel = viewModel;
        }

        /// <summary>Gets a reference to a ControlMappersLookup instance, which contains all mappers for the different control types.</summary>
        /// <value>the lookup of control mappers.</value>
        public ControlMappersLookup ControlMappers
        {
            get
            {
                // The field is assigned before registration runs. RegisterControlMappers reads
                // this property again, and with the field still null it would recurse without end.
                if (this._controlMappers == null)
                {
                    this._controlMappers = new ControlMappersLookup();
                    this.RegisterControlMappers();
                }

                return this._controlMappers; 
            }
        }

        /// <summary>
        /// Gets a reference to a <see cref="ApplicationViewMappersLookup"/> instance, which contains all mappers for the different application view types.
        /// </summary>
        /// <value>the lookup of application view mappers.</value>
        public ApplicationViewMappersLookup ApplicationViewMappers
        {
            get
            {
                // Same order as for control mappers: assign first, then register, so the
                // re-entrant property read during registration returns this instance.
                if (this._applicationViewMappers == null)
                {
                    this._applicationViewMappers = new ApplicationViewMappersLookup();
                    this.RegisterApplicationViewMappers();
                }

                return this._applicationViewMappers;
            }
        }

        /// <summary>Gets the text resources collected from the repository.</summary>
        /// <value>the text resources.</value>
        protected TextResources TextResources { get; private set; }

        /// <summary>Gets a reference to the view model.</summary>
        /// <value>The used dtm ui view model.</value>
        protected DtmUiViewModel ViewModel { get; private set; }

        /// <summary>
        /// Creates the application area view model.
        /// </summary>
        /// <param name="applicationAreaInfo">
        /// The fCommDTM ApplicationArea view and control layout information
        /// </param>
        public void CreateApplicationAreaViewModel(ApplicationAreaInfo applicationAreaInfo)
        {
            // Builds a new application area on every call and replaces the old one. Control data
            // must be mapped again after this.
            if (applicationAreaInfo == null)
            {
                throw new ArgumentNullException("applicationAreaInfo");
            }
            
            List<ApplicationViewBaseViewModel> applicationViews = new List<ApplicationViewBaseViewModel>();
            foreach (ViewLayoutInfo viewInfo in applicationAreaInfo.ApplicationViews)
            {
                // Views whose layout type has no registered mapper are skipped without notice. The
                // order of the remaining views follows the layout.
                IApplicationViewDataMapper mapper = this.ApplicationViewMappers.GetByLayoutType(viewInfo.GetType());

                if (mapper != null)
                {
                    ApplicationViewBaseViewModel viewModel = mapper.CreateViewModel(viewInfo, applicationAreaInfo);
                    applicationViews.Add(viewModel);
                }
            }

            var applicationAreaViewModel = new ApplicationAreaViewModel();

            applicationAreaViewModel.EnableIconTooltip = applicationAreaInfo.EnableIconTooltip;
            
            applicationAreaViewModel.SetApplicationViews(applicationViews);

            this.ViewModel.ApplicationArea = applicationAreaViewModel;
        }

        /// <summary>Creates the navigation view model.</summary>
        /// <param name="navigationAreaInfo">The fCommDTM NavigationArea structure view information</param>
        /// <exception cref="ArgumentNullException">Is thrown if<paramref name="navigationAreaInfo"/> is null.</exception>
        public void CreateNavigationViewModel(NavigationAreaInfo navigationAreaInfo)
        {
            if (navigationAreaInfo == null)
            {
                throw new ArgumentNullException("navigationAreaInfo");
            }

            // The navigation tree is rebuilt from scratch and replaces the current one.
            var navigationViewModel = new NavigationViewModel();

            // Null when the layout has no entries, so SetRootElements then receives null rather
            // than an empty array.
            NavigationElementViewModel[] rootElements = this.MapNavigationElements(navigationAreaInfo);
            navigationViewModel.SetRootElements(rootElements);
            
             this.ViewModel.Navigation = navigationViewModel;
        }

        /// <summary>
        /// Maps the control data to the existing view model.
        /// </summary>
        /// <param name="controlDataInfos">The fCommDTM ControlData objects, which contain the changed control data.</param>
        public void MapControlData(ControlDataInfo[] controlDataInfos)
        {
            // The application area must already exist, from CreateApplicationAreaViewModel, before
            // control data can be mapped.
            if (controlDataInfos == null)
            {
                throw new ArgumentNullException("controlDataInfos");
            }

            ApplicationAreaViewModel applicationAreaViewModel = this.ViewModel.ApplicationArea;

            foreach (ControlDataInfo controlDataInfo in controlDataInfos)
            {
                // One control data entry updates every control sharing its tag, for example the
                // same parameter shown on several views. Tags with no matching control are
                // ignored.
                ControlViewModel[] controlViewModels = applicationAreaViewModel.FindControlsByTag(controlDataInfo.Tag);

                if (controlViewModels != null)
                {
                    foreach (ControlViewModel controlViewModel in controlViewModels)
                    {
                        // The mapper is chosen by the control's runtime type. Controls with no
                        // registered mapper keep their current state.
                        IViewModelControlMapper mapper = this.ControlMappers.GetByViewModelType(controlViewModel.GetType());

                        if (mapper != null)
                        {
                            mapper.MapControlData(controlDataInfo, controlViewModel);
                        }
                    }    
                }
            }
        }

        /// <summary>Maps the view model.</summary>
        /// <param name="dtmInfo">The fCommDTM dtm status info.</param>
        public void MapDtmStatusInfo(DtmInfo dtmInfo)
        {
            // Connection state
            if (dtmInfo.IsCommunicatingSpecified)
            {
                // The text is cleared when communication stops, so no stale message stays in the
                // status area.
                this.ViewModel.StatusArea.CommunicationInProgress = dtmInfo.IsCommunicating;
                this.ViewModel.StatusArea.CommunicationInProgressText = dtmInfo.IsCommunicating ? this.TextResources.TranslateText(7) : string.Empty;
            }

            // State
            if (!string.IsNullOrEmpty(dtmInfo.State))
            {
                // Parsing ignores case. Members without a case of their own fall to Offline in the
                // default branch.
                switch ((Constants.DtmState)Enum.Parse(typeof(Constants.DtmState), dtmInfo.State, true))
                {
                    case Constants.DtmState.CommunicationSet:
                        this.ViewModel.StatusArea.ConnectionState = SydaRio.DtmManager.DtmUi.ViewModel.ConnectionState.CommunicationSet;
                        this.ViewModel.StatusArea.ConnectionStateText = this.TextResources.TranslateText(43);
                        break;

                    case Constants.DtmState.Online:
                        this.ViewModel.StatusArea.ConnectionState = SydaRio.DtmManager.DtmUi.ViewModel.ConnectionState.Online;
                        this.ViewModel.StatusArea.ConnectionStateText = this.TextResources.TranslateText(0);
                        break;

                    case Constants.DtmState.GoingOnline:
                        this.ViewModel.StatusArea.ConnectionState = SydaRio.DtmManager.DtmUi.ViewModel.ConnectionState.GoingOnline;
                        this.ViewModel.StatusArea.ConnectionStateText = this.TextResources.TranslateText(41);
                        break;

                    case Constants.DtmState.Aborted:
                        this.ViewModel.StatusArea.ConnectionState = SydaRio.DtmManager.DtmUi.ViewModel.ConnectionState.Aborted;
                        this.ViewModel.StatusArea.ConnectionStateText = this.TextResources.TranslateText(44);
                        break;

                    case Constants.DtmState.GoingOffline:
                        this.ViewModel.StatusArea.ConnectionState = SydaRio.DtmManager.DtmUi.ViewModel.ConnectionState.GoingOffline;
                        this.ViewModel.StatusArea.ConnectionStateText = this.TextResources.TranslateText(42);
                        break;

                    default:
                        this.ViewModel.StatusArea.ConnectionState = SydaRio.DtmManager.DtmUi.ViewModel.ConnectionState.Offline;
                        this.ViewModel.StatusArea.ConnectionStateText = this.TextResources.TranslateText(1);
                        break;
                }
            }

            // Data set state
            if (!string.IsNullOrEmpty(dtmInfo.DataSetState))
            {
                // Both modified states give the same status and text. Every other parsed state
                // shows Ok and keeps the previous text.
                switch ((Constants.DataSetState)Enum.Parse(typeof(Constants.DataSetState), dtmInfo.DataSetState, true))
                {    
                    case Constants.DataSetState.ValidModified: 
                        this.ViewModel.StatusArea.InstanceDataSetState = SydaRio.DtmManager.DtmUi.ViewModel.InstanceDataSetState.Modified;
                        this.ViewModel.StatusArea.InstanceDataSetStateText = this.TextResources.TranslateText(40);
                        break;
                    case Constants.DataSetState.InvalidModified: 
                        this.ViewModel.StatusArea.InstanceDataSetState = SydaRio.DtmManager.DtmUi.ViewModel.InstanceDataSetState.Modified;
                        this.ViewModel.StatusArea.InstanceDataSetStateText = this.TextResources.TranslateText(40);
                        break;
                    default:
                        this.ViewModel.StatusArea.InstanceDataSetState = SydaRio.DtmManager.DtmUi.ViewModel.InstanceDataSetState.Ok; 
                        break;
                }
            }

            // User role: shown as the DTM names it; MyDtmController compares it with "observer" and "operator".
            if (!string.IsNullOrEmpty(dtmInfo.UserLevel) && this.ViewModel.StatusArea != null)
            {
                this.ViewModel.StatusArea.UserInfo = dtmInfo.UserLevel;
            }

            if (dtmInfo.IsPrivateDialogEnabledSpecified)
            {
                this.ViewModel.PrivateDialogEnabled = dtmInfo.IsPrivateDialogEnabled;
            }

            if (!string.IsNullOrEmpty(dtmInfo.DtmName) && this.ViewModel.IdentificationArea != null)
            {
                this.ViewModel.IdentificationArea.DeviceName = dtmInfo.DtmName;
            }
        }

        /// <summary>
        /// Registers control mappers in the lookup table.
        /// </summary>
        protected virtual void RegisterControlMappers()
        {
            // Each mapper must have a distinct layout type and view model type, since both lookups
            // find mappers by type. New control types must be added here or derived classes must
            // register them.
            this.ControlMappers.AddControlMapper(new TextControlDataMapper());
            this.ControlMappers.AddControlMapper(new ComboBoxControlDataMapper());
            this.ControlMappers.AddControlMapper(new StaticTextControlDataMapper());
            this.ControlMappers.AddControlMapper(new CaptionControlDataMapper());
            this.ControlMappers.AddControlMapper(new ImageControlDataMapper());
            this.ControlMappers.AddControlMapper(new BitEnumeratedControlDataMapper());
            this.ControlMappers.AddControlMapper(new OptionControlDataMapper());
            this.ControlMappers.AddControlMapper(new PackedAsciiControlDataMapper());
            this.ControlMappers.AddControlMapper(new ButtonControlDataMapper());
            this.ControlMappers.AddControlMapper(new IpAddressControlDataMapper());
        }

        /// <summary>
        /// Registers application view mappers in the lookup table.
        /// </summary>
        protected virtual void RegisterApplicationViewMappers()
        {
            // Both mappers get this instance, which lets them reach this lookup again and map
            // nested views.
            this.ApplicationViewMappers.AddApplicationViewMapper(new GenericApplicationViewMapper(this));
            this.ApplicationViewMappers.AddApplicationViewMapper(new TabbedApplicationViewMapper(this));
        }

        /// <summary>Maps the navigation tree using the layout information provided by the XmlEntities.</summary>
        /// <param name="viewModelElement">The view model element.</param>
        /// <param name="xmlElement">The xml element.</param>
        private static void MapNavigationElement(NavigationElementViewModel viewModelElement, EntryInfo xmlElement)
        {
            viewModelElement.Label = xmlElement.Label;
            viewModelElement.ApplicationViewId = xmlElement.AssignedApplicationViewId;

            // Entries is null for a leaf. Children are mapped depth-first and keep their layout
            // order, and recursion depth matches tree depth.
            if (xmlElement.Entries != null)
            {
                var childViewModels = new List<NavigationElementViewModel>();
                foreach (var xmlChildElement in xmlElement.Entries)
                {
                    var childViewModelElement = new NavigationElementViewModel();
                    MapNavigationElement(childViewModelElement, xmlChildElement);
                    childViewModels.Add(childViewModelElement);
                }

                viewModelElement.SetChildItems(childViewModels);
            }
        }

        /// <summary>Maps the root navigation elements from layout info to view model elements</summary>
        /// <param name="navigationAreaInfo">The xml navigation area layout info.</param>
        /// <returns>The created view model elements for root node</returns>
        private NavigationElementViewModel[] MapNavigationElements(NavigationAreaInfo navigationAreaInfo)
        {
            var rootViewModels = new List<NavigationElementViewModel>();
            // A null or empty entry list both yield no root elements.
            if (navigationAreaInfo.Entries != null && navigationAreaInfo.Entries.Length > 0)
            {
                foreach (EntryInfo treeItem in navigationAreaInfo.Entries)
                {
                    var rootViewModel = new NavigationElementViewModel();
                    MapNavigationElement(rootViewModel, treeItem);
                    rootViewModels.Add(rootViewModel);
                }
            }

            if (rootViewModels.Count > 0)
            {
                return rootViewModels.ToArray();
            }

            // Callers receive null, not an empty array, when there are no root elements.
            return null;
        }
    }
}
