/*
 * Shows the outcome of comparing a function's data, held in a ComparisonData that Data must be.
 * The details list is grouped by GroupLabel, and a command toggles whether the details are
 * visible. ReadData refills that list in place on the dispatcher and copies the IsDifferent flag.
 * The flag, together with the user level, enables two buttons that send load or store requests and
 * refresh the page when they complete. Connection events set or clear the page fault flag, and
 * closing hands a modal result to the function before the base close.
 */
namespace Telsarel.Core.Ui.ViewModels
{
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Data;
    using System.Windows.Input;

    using Fdt;
    using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
    using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
    using Cynorix.Dtm.Functions;

    using Telsarel.Core.DataAccess;
    using Telsarel.Core.DataAccess.Interfaces;
    using Telsarel.Core.Shared;
    using Telsarel.Core.Shared.Interfaces;
    using Telsarel.Core.DataAccess.Messages;
    using Telsarel.Core.Ui.Properties;


    public class CompareModalViewModel : CoreViewModel
    {
        #region Static Fields

        private static readonly ICoreLogger Logger = LogManager<CompareModalViewModel>.GetLogger();

        #endregion

        #region Fields

        /// <summary>
        /// Backing field for IsDetailVisible; each reload in ReadData sets it back to false, so the
        /// details start collapsed.
        /// </summary>
        private bool _isDetailVisible;

        private ICoreDataContext _dataContext;

        #endregion

        #region  Constructors and Destructors

        public CompareModalViewModel(ICoreData data) : base(data)
        {
            this.ShowPageBusyMessage = true;

            this.ToggleDetailsCommand = new RelayCommand(o => this.ToggleDetails());
            this.CustomActionButtons.Clear();
            // The enable check is a lambda, so it re-reads IsDifferent and the user level each
            // time. Both buttons appear only when differences were found and the user level is
            // Maintenance.
            this.CustomActionButtons.Add(
                new CustomActionButton(
                    () => ((ComparisonData)this.Data).IsDifferent && UserInterfaceFunctionComponent.GetUserInfo().Level == Fdt.UserInfo.UserLevel.Maintenance,
                    () => true,
                    (int)CustomActionId.LoadFunctionFromDevice,
                    Resources.LoadFromDeviceButtonLabel,
                    ""));
            this.CustomActionButtons.Add(
                new CustomActionButton(
                    () => ((ComparisonData)this.Data).IsDifferent && UserInterfaceFunctionComponent.GetUserInfo().Level == Fdt.UserInfo.UserLevel.Maintenance,
                    () => true,
                    (int)CustomActionId.StoreFunctionToDevice,
                    Resources.StoreToDeviceButtonLabel,
                    ""));
            this.StandardActionButtons.Clear();
            
            // The only standard button is OK, and its checks always return true.
            this.StandardActionButtons.Add(
                new StandardActionButton(  () => true,() => true,StandardActionId.Ok, null));

            // The cast throws InvalidCastException if Data is not a ComparisonData. The default
            // view is shared by every binding to the same collection.
            this.ComparisonDetailsViewSource = System.Windows.Data.CollectionViewSource.GetDefaultView(((ComparisonData)this.Data).ComparisonDetails);
            // Entries with equal GroupLabel values are shown together under one group.
            this.ComparisonDetailsViewSource.GroupDescriptions.Add(new PropertyGroupDescription(){PropertyName = "GroupLabel"});

        }

        public override void OnClose(bool cancellable)
        {
            FunctionResult functionResult = new FunctionResult()      {
                ResultParameters = new FdtList<FunctionArgument>() { new FunctionArgument(1, "dfd") } };
             

            // The result is set on every close, whatever the value of cancellable, before the base
            // close runs.
            this.UserInterfaceFunctionComponent.Function.SetModalResult(functionResult);

            base.OnClose(cancellable);
        }

        #endregion

        #region Public Properties

        public bool IsDetailVisible
        {
            get
            {
                return this._isDetailVisible;
            }
            set
            {
                this.OnPropertyChanged(ref this._isDetailVisible, value, "IsDetailVisible");
            }
        }

        public ICollectionView ComparisonDetailsViewSource { get; set; }
        public ICommand ToggleDetailsCommand { get; private set; }
        #endregion

        #region Public Methods and Operators

        private void ToggleDetails()
        {
            this.IsDetailVisible = !this.IsDetailVisible;
        }

        public override void Initialize()
        {
            this._dataContext = new CoreDataContext(UserInterfaceFunctionComponent);
        }

        public override bool WriteData()
        {
            throw new System.NotImplementedException();
        }

        public override void ReadData()
        {
            // The read runs on the calling thread; only the collection update is marshalled to the
            // dispatcher, and Wait blocks until it is done.
            ComparisonData returnValue = this._dataContext.ReadData(Filter.FunctionComparison, this.Data) as ComparisonData;
            var data = this.Data as ComparisonData;           
            // When the bound collection is null, the read result is dropped and neither the list,
            // IsDifferent nor IsDetailVisible changes.
            if (data.ComparisonDetails != null)
            {
                this.UserInterfaceFunctionComponent.DtmOperation.Execute(
                    (context, token) =>
                    {
                        ((ComparisonData)this.Data).ComparisonDetails.Clear();
                        // Entries are added into the existing collection rather than assigned as a
                        // new one, because the grouped view was built over this instance.
                        returnValue.ComparisonDetails.ForEach(r => data.ComparisonDetails.Add(r));

                        // Copying IsDifferent changes the enable state of the load and store
                        // buttons.
                        data.IsDifferent = returnValue.IsDifferent;

                        this.ComparisonDetailsViewSource.Refresh();
                        this.IsDetailVisible = false;
                    }, null, null, DtmOperationExecutionType.Synchronous, DtmOperationThreadType.Dispatcher, "ReadData", "ReadData").Wait();
            }
            
             
        }
       
        #endregion

        public override void DtmSpecificEventOccured(FdtList<DtmEventMessage> eventMessages)
        {
            // Logs the topic ids of the whole batch, comma separated, before any message is
            // handled.
            Logger.Info($"DtmSpecificEventOccured: { string.Join(",",eventMessages.Cast<CoreDtmEventMessage>().Select(e=>e.Topic.Id)) }", "DtmSpecificEventOccured");

            foreach (CoreDtmEventMessage eventMessage in eventMessages.Cast<CoreDtmEventMessage>())
            {
                // A disturbed connection marks the page as faulted; an online event clears the
                // fault and reloads. Other topics are ignored.
                if (UiTopics.ConnectionDisturbTopic.Id == eventMessage.Topic.Id)
                {
                    IsPageFault = true;
                }

                else if (UiTopics.ConnectionOnlineTopic.Id == eventMessage.Topic.Id)
                {
                    IsPageFault = false;
                    RefreshPage();
                }

            }
        }
        public override void OnCustomActionInvoke(int actionId)
        {
            // The busy flag is set before the switch, so it is set even for an action id that
            // matches neither case.
            this.IsPageBusy = true;
            switch (actionId)
            {
                case (int)CustomActionId.LoadFunctionFromDevice:
                    // The callback runs once the load request completes and refreshes the page, so
                    // the comparison is read again against the loaded data.
                    UserInterfaceFunctionComponent.DtmUiMessaging.SendTopics(
                        new FdtList<Cynorix.Dtm.DtmRequestMessage>()
                            {
                                new CoreRequestMessage(Topics.LoadDatasetFromDeviceTopic, UserInterfaceFunctionComponent)
                            }, ar =>
                                {
                                    RefreshPage();
                                });
                    break;
                case (int)CustomActionId.StoreFunctionToDevice:
                    // Same flow for the store request: the page is refreshed in the completion
                    // callback.
                    UserInterfaceFunctionComponent.DtmUiMessaging.SendTopics(
                        new FdtList<Cynorix.Dtm.DtmRequestMessage>()
                            {
                                new CoreRequestMessage(Topics.StoreDatasetToDeviceTopic, UserInterfaceFunctionComponent)
                            }, ar =>
                            {
                                RefreshPage();
                            });
                    break;
            }
        }
    }
}
