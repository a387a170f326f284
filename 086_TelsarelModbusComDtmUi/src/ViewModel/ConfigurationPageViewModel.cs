/*
 * Backs the configuration page, which lists offline-available properties grouped by panel name and
 * sorted by Order. Initialize creates the data context that ReadData and WriteData use, so it must
 * run before either one; otherwise _dataContext is null. Reads and writes go through the data
 * context with offline filters, and their outcome sets or clears the uncertain flag on every
 * property. The list view refreshes when IsEditInvoked changes and when a
 * dataset-loaded-from-device event arrives. Help HTML is rebuilt from the serialized data model
 * whenever the data changes.
 */
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Ui;
using static Fdt.UserInfo;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.DataAccess.Messages;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;
using Telsarel.Core.Ui;
using Telsarel.Core.Ui.ViewModels;

namespace Telsarel.ModbusCom.Dtm.Ui.ViewModel
{
    public class ConfigurationPageViewModel : CoreViewModel
    {
        private static readonly ICoreLogger Logger = LogManager<ConfigurationPageViewModel>.GetLogger();

        private ICoreDataContext _dataContext;
        private readonly DataSource _source;
        private ICoreParameterData _data;
        /// <summary>
        /// Holds the filter used by the most recent read or write. It is assigned just before each
        /// call.
        /// </summary>
        private Filter _dataSetFilter;
        public CollectionViewSource CoreDataPropertyListViewSource { get; set; }
        public ConfigurationPageViewModel(ICoreParameterData data, DataSource source) : base(data)
        {
            _data = data;
            _source = source;

            // The Where query is deferred, so it is evaluated when the view enumerates or
            // refreshes. A property appears only if it has a non-empty ParameterPanelName and
            // AvailableInOfflineData is true.
            this.CoreDataPropertyListViewSource = new CollectionViewSource()
            {
                Source = data.CoreDataProperties.Values.Where(v => (!string.IsNullOrEmpty(v.ParameterPanelName) && v.AvailableInOfflineData)),
                GroupDescriptions = { new PropertyGroupDescription { PropertyName = nameof(CoreDataProperty.ParameterPanelName) } },
                SortDescriptions = { new SortDescription(nameof(CoreDataProperty.Order), ListSortDirection.Ascending) }
            };
        }
        public override void Initialize()
        {
            CustomActionButtons.Clear();

            // Maintenance-level users open the page already in edit mode. This happens before
            // OnPropertyChanged is subscribed, so setting it here does not trigger the refresh
            // below.
            if (this.UserInterfaceFunctionComponent.GetUserInfo().Level == UserLevel.Maintenance)
            {
                IsEditInvoked = true;
            }

            this._dataContext = new CoreDataContext(UserInterfaceFunctionComponent);

            PropertyChanged += OnPropertyChanged;

            // The serialized data model is transformed with the shared XSL help template, and the
            // current function id is passed as the Function parameter.
            HelpHtml = Core.Shared.Utilities.XslTransform(Core.Ui.Properties.Resources.HelpTemplate, Core.Shared.Utilities.SerializeToString(_data.DataModel), new Dictionary<string, object>() { ["Function"] = this.UserInterfaceFunctionComponent.Function.FunctionId });

            ((CoreData)_data).PropertyChanged += (sender, args) =>
            {
                // Runs on every PropertyChanged of the data, which requires _data to be a CoreData
                // because the cast throws otherwise. This keeps the help text in step with edited
                // values.
                HelpHtml = Core.Shared.Utilities.XslTransform(Core.Ui.Properties.Resources.HelpTemplate, Core.Shared.Utilities.SerializeToString(_data.DataModel), new Dictionary<string, object>() { ["Function"] = this.UserInterfaceFunctionComponent.Function.FunctionId });
            };
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {       
            switch (e.PropertyName)
            {
                case nameof(IsEditInvoked):
                    {                      
                        // The refresh is dispatched through the DTM operation executor rather than
                        // called directly. The returned task is not waited on here, unlike in
                        // ReadData.
                        this.UserInterfaceFunctionComponent.DtmOperation.Execute(
                            (context, token) =>
                            {                                
                                this.CoreDataPropertyListViewSource.View.Refresh();
                            }, executionType: DtmOperationExecutionType.CallerBlocking);
                        break;
                    }
            }
        }

        /// <summary>
        /// Writes only offline values that have changed. The result sets the uncertain state on all
        /// properties: false marks every property and the data as uncertain, and true clears them
        /// all.
        /// </summary>
        public override bool WriteData()
        {
            _dataSetFilter = Filter.ChangedOfflineDataOnly;
            var result = _dataContext.WriteData(_dataSetFilter, Data);

            // Data is expected to be an ICoreParameterData. With "as", any other type gives null
            // and the next access throws.
            var parameterData = Data as ICoreParameterData;
            if (!result)
            {
                parameterData.CoreDataProperties.Values.ForEach(p => p.IsUncertain = true);
                parameterData.HasUncertains = true;
            }
            else
            {
                parameterData.CoreDataProperties.Values.ForEach(p => p.IsUncertain = false);
                parameterData.HasUncertains = false;
            }

            return result;
        }

        /// <summary>
        /// Reads offline data and copies each returned key/value into the matching property through
        /// SetInternalValue. It then clears the uncertain flags and accepts changes, which makes
        /// the read values the new baseline for ChangedOfflineDataOnly. A null result or null
        /// ParameterDetails marks everything uncertain instead.
        /// </summary>
        public override void ReadData()
        {            
            _dataSetFilter = Filter.OfflineDataOnly;
            var result = _dataContext.ReadData(_dataSetFilter, Data) as ICoreParameterDataIdValue;
            var parameterData = Data as ICoreParameterData;

            this.UserInterfaceFunctionComponent.DtmOperation.Execute((context, token) =>
            {
                if (result?.ParameterDetails != null)
                {
                    foreach (var parameter in result.ParameterDetails)
                    {
                        // First throws InvalidOperationException if the read returns a key that
                        // has no matching property.
                        parameterData.CoreDataProperties.First(p => p.Key == parameter.Key).Value.SetInternalValue(parameter.Value);
                    }

                    parameterData.CoreDataProperties.Values.ForEach(p => p.IsUncertain = false);
                    parameterData.HasUncertains = false;
                    Data.AcceptChanges();
                }
                else
                {
                    parameterData.CoreDataProperties.Values.ForEach(p => p.IsUncertain = true);
                    parameterData.HasUncertains = true;
                }
                this.CoreDataPropertyListViewSource.View.Refresh();
            }, executionType: DtmOperationExecutionType.CallerBlocking).Wait();
        }

        /// <summary>
        /// Logs every topic id, but only reacts when the page reads from DTM memory. RefreshPage
        /// runs once per matching message, so two dataset-loaded messages in one batch refresh the
        /// page twice. The cast throws if any message is not a CoreDtmEventMessage.
        /// </summary>
        public override void DtmSpecificEventOccured(Fdt.FdtList<DtmEventMessage> eventMessages)
        {
            Logger.Info($"DtmSpecificEventOccured: {string.Join(",", eventMessages.Cast<CoreDtmEventMessage>().Select(e => e.Topic.Id))}", "DtmSpecificEventOccured");

            switch (_source)
            {
                case DataSource.DtmMemory:
                    {
                        foreach (var topic in eventMessages.Cast<CoreDtmEventMessage>())
                        {
                            if (UiTopics.DatasetLoadedFromDeviceTopic.Id == topic.Topic.Id)
                            {
                                RefreshPage();
                            }
                        }
                        break;
                    }
            }
        }
    }
}
