/*
 * Fills a table from a list read through a data context and offers only an OK button. The list
 * object lives inside TopologyData and is wrapped by a CollectionViewSource in the constructor.
 * ReadData therefore refills that same list in place on the dispatcher thread and then refreshes
 * the view. Initialize must run before ReadData, because it creates the data context that ReadData
 * reads from.
 */
using System;
using System.Collections.Generic;
using Telsarel.Core.Ui.Properties;

namespace Telsarel.Core.Ui.ViewModels
{
    using System.Windows;
    using System.Windows.Data;

    using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
    using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
    using Cynorix.Dtm.Functions;
    using Cynorix.Dtm.Ui;

    using Telsarel.Core.DataAccess;
    using Telsarel.Core.DataAccess.Interfaces;
    using Telsarel.Core.Shared;

    public partial class ChildListTablePageViewModel : CoreViewModel
    {
        #region Fields

        /// <summary>
        /// Assigned only in Initialize and dereferenced in ReadData, so it is null until Initialize
        /// has run.
        /// </summary>
        private ICoreDataContext _dataContext;

        #endregion

        #region  Constructors and Destructors

        public ChildListTablePageViewModel(ICoreParameterData data, DataSource source)
            : base(data)
        {
            // Both button lists are emptied first, so the page ends up with one OK button whose
            // two checks always return true.
            CustomActionButtons.Clear();
            StandardActionButtons.Clear();
            StandardActionButtons.Add(new StandardActionButton(() => true, () => true, StandardActionId.Ok, Resources.OkayButtonLabel));
            TopologyData = new CoreTopologyData();
            // The view is built over this list instance, so replacing TopologyData or its list
            // later would leave the table showing the old list.
            ChildListTableViewSource = new CollectionViewSource() { Source = TopologyData.CoreTopologyDataInfo };
        }

        #endregion

        #region Public Properties

        public CollectionViewSource ChildListTableViewSource { get; set; }

        public CoreTopologyData TopologyData { get; set; }

        #endregion

        #region Public Methods and Operators

        public override void Initialize()
        {
            this._dataContext = new CoreDataContext(this.UserInterfaceFunctionComponent);
        }

        public override bool WriteData()
        {
            throw new Exception("test");
        }

        public override void OnClose(bool cancellable)
        {
            // On a cancellable close, ExecuteOnClose runs synchronously on the main thread and
            // base.OnClose is not called here; otherwise the base closes directly.
            if (cancellable)
            {
                this.UserInterfaceFunctionComponent.DtmOperation.Execute<Fdt.FdtList<Cynorix.Dtm.DtmResponseMessage>>(
                    this.ExecuteOnClose, 
                    null, 
                    null, 
                    DtmOperationExecutionType.Synchronous, 
                    DtmOperationThreadType.Main, 
                    "OnClose", 
                    "OnClose");
            }
            else
            {
                base.OnClose(false);
            }
        }

        public override void ReadData()
        {
            // The read runs on the calling thread; any result that is not a CoreTopologyData
            // becomes null through the as cast.
            CoreTopologyData returnValue = this._dataContext.ReadData(Filter.FunctionComparison, this.Data) as CoreTopologyData;
            // Wait blocks until the dispatcher work finishes, so the table is already updated when
            // ReadData returns.
            this.UserInterfaceFunctionComponent.DtmOperation.Execute(
                (context, token) =>
                    {
                        // On a null result the old entries stay, but the view is still refreshed.
                        if (returnValue != null)
                        {
                            TopologyData.CoreTopologyDataInfo.Clear();
                            TopologyData.CoreTopologyDataInfo.AddRange(returnValue.CoreTopologyDataInfo);
                        }
                          
                        ChildListTableViewSource.View.Refresh();
                    }, 
                null, 
                null, 
                DtmOperationExecutionType.Synchronous, 
                DtmOperationThreadType.Dispatcher, 
                 "ReadData", 
               "ReadData").Wait();
        }
        #endregion
    }
}
