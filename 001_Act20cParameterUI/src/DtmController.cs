/*
 * Connects a DtmUiViewModel to a DTM through the DTM's IDTMBaseServices items.
 * InitializeLayoutFromDtm reads the layout item, builds the application area and navigation
 * through ViewModelMapper, and then maps the data set item into the controls. Value changes the
 * user makes reach the abstract OnControlValueChanged. Changes made while DTM data is being mapped
 * are held back by the UpdatingFromDtm flag. Status info from GetDTMInfo is mapped on demand and
 * when UpdateUi reports a status change. Each DTM access does nothing, or returns the default,
 * when the DTM lacks IDTMBaseServices.
 */
using System;
using System.ComponentModel;
using Act20cParameterUI.DtmIntegration;
using Act20cParameterUI.DtmIntegration.Mapping;
using Act20cParameterUI.DtmIntegration.XmlEntities;
using Act20cParameterUI.FdtActiveX;
using Interop.dtmMANAGERSatellite_01;
using Jigfdt.Fdt100;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace Act20cParameterUI
{
    /// <summary>
    /// Joins the view model to the DTM: loads the layout and the data set through the DTM's items,
    /// maps DTM status and view data, and hands values the user changed to the derived class.
    /// </summary>
    internal abstract class DtmController
    {
        /// <summary>
        /// Item names passed to the DTM's GetItem and SetItem by this class and its derived
        /// classes.
        /// </summary>
        protected const string ItemkeyLayout = "Layout";
        protected const string ItemkeyDataSet = "DataSet";
        protected const string ItemkeyApply = "Apply";
        protected const string ItemkeyCancel = "Cancel";
        protected const string ItemkeyHelp = "Help";

        /// <summary>
        /// True only while UpdateViewData maps DTM data, so HandleControlPropertyChanged ignores
        /// value changes that did not come from the user.
        /// </summary>
        private bool UpdatingFromDtm;

        protected DtmController(IDtm dtm, DtmUiViewModel viewModel, ViewModelMapper viewModelMapper, TextResources textResources)
        {
            Dtm = dtm;
            ViewModel = viewModel;
            ViewModelMapper = viewModelMapper;
            TextResources = textResources;
            XmlEntityDeserializer = new XmlEntityDeserializer();
        }

        public DtmUiViewModel ViewModel { get; private set; }

        protected IDtm Dtm { get; private set; }

        protected ViewModelMapper ViewModelMapper { get; private set; }

        protected TextResources TextResources { get; private set; }

        protected XmlEntityDeserializer XmlEntityDeserializer { get; private set; }

        public string TranslateText(int id)
        {
            return TextResources.TranslateText(id);
        }

        /// <summary>Builds application area and navigation from the DTM's layout XML, then loads the data set.</summary>
        public void InitializeLayoutFromDtm()
        {
            // The layout has to come first, because UpdateViewData returns early while
            // ApplicationArea is still null.
            GetLayoutFromDtm();
            string dataSet = GetItemFromDtm<string>(ItemkeyDataSet);
            if (!string.IsNullOrEmpty(dataSet))
            {
                UpdateViewData(dataSet);
            }
        }

        public void UpdateDtmInfo()
        {
            var baseServices = Dtm as IDTMBaseServices;
            if (baseServices != null)
            {
                string info = baseServices.GetDTMInfo();
                if (!string.IsNullOrEmpty(info))
                {
                    ViewModelMapper.MapDtmStatusInfo(XmlEntityDeserializer.ReadDtmStatusInfo(info));
                }
            }
        }

        public void UpdateUi(UpdateUiArgs args)
        {
            // The handled flag from OnUpdateUi is dropped here; it is meant for overrides that
            // call the base first.
            OnUpdateUi(args);
        }

        /// <summary>Reason 1 (DTM status changed) refreshes the status; true when the reason was handled.</summary>
        protected virtual bool OnUpdateUi(UpdateUiArgs args)
        {
            if (args.Reason == Constants.UpdateReason.DtmStatusChanged)
            {
                UpdateDtmInfo();
                return true;
            }

            return false;
        }

        protected abstract void OnControlValueChanged(ParameterControlViewModel parameterControlViewModel);

        protected virtual void OnNavigationElementActivated(NavigationElementActivatedEventArgs e)
        {
        }

        protected void GetLayoutFromDtm()
        {
            string layout = GetItemFromDtm<string>(ItemkeyLayout);
            if (string.IsNullOrEmpty(layout))
            {
                return;
            }

            UiLayoutDescriptionInfo layoutInfo = XmlEntityDeserializer.ReadUiLayoutDescriptionInfo(layout);
            if (layoutInfo.ApplicationArea != null)
            {
                ViewModelMapper.CreateApplicationAreaViewModel(layoutInfo.ApplicationArea);
                // Every control found in the new application area is watched for value changes;
                // this is the only place the handler is attached.
                foreach (var control in ViewModel.ApplicationArea.FindAllControls())
                {
                    control.PropertyChanged += HandleControlPropertyChanged;
                }
            }

            if (layoutInfo.NavigationArea != null)
            {
                ViewModelMapper.CreateNavigationViewModel(layoutInfo.NavigationArea);
                // Navigation activations are forwarded to the virtual hook, which does nothing
                // unless a derived class overrides it.
                ViewModel.Navigation.NavigationElementActivated += (sender, e) => OnNavigationElementActivated(e);
            }
        }

        /// <summary>Maps the control data of a ViewData XML to the controls; these changes are not the user's.</summary>
        protected void UpdateViewData(string viewDataXml)
        {
            // Without a layout there are no controls to map data into.
            if (string.IsNullOrEmpty(viewDataXml) || ViewModel.ApplicationArea == null)
            {
                return;
            }

            ViewDataInfo viewData = XmlEntityDeserializer.ReadViewDataInfo(viewDataXml);
            if (viewData == null || viewData.ControlData == null)
            {
                return;
            }

            // The finally block resets the flag even if mapping throws; otherwise later user
            // changes would never reach OnControlValueChanged.
            UpdatingFromDtm = true;
            try
            {
                ViewModelMapper.MapControlData(viewData.ControlData);
            }
            finally
            {
                UpdatingFromDtm = false;
            }
        }

        protected void SetItemToDtm(string key, object value)
        {
            var baseServices = Dtm as IDTMBaseServices;
            if (baseServices != null)
            {
                baseServices.SetItem(key, value);
            }
        }

        protected T GetItemFromDtm<T>(string key)
        {
            var baseServices = Dtm as IDTMBaseServices;
            if (baseServices == null)
            {
                return default(T);
            }

            object value = baseServices.GetItem(key);
            // A value of another type yields the default. For example, a non-string layout item
            // gives null, which GetLayoutFromDtm treats as no layout.
            return value is T ? (T)value : default(T);
        }

        private void HandleControlPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var parameter = sender as ParameterControlViewModel;
            // Only Value changes of parameter controls count; other properties, or senders of
            // other types, are ignored.
            if (!UpdatingFromDtm && parameter != null && e.PropertyName == "Value")
            {
                OnControlValueChanged(parameter);
            }
        }
    }
}
