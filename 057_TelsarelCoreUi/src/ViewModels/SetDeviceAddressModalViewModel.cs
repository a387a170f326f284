/*
 * Backs a modal dialog that shows device address details and returns their values to the function
 * that opened it. The constructor replaces all buttons with a single OK button and binds a
 * collection view over the data's address list, so Data must be a CoreDeviceAddressData. ReadData
 * appends addresses fetched with the synchronize filter and refreshes the view. OnClose hands the
 * values back as the modal result.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Functions;
using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Shared;

namespace Telsarel.Core.Ui.ViewModels
{
    public class SetDeviceAddressModalViewModel : CoreViewModel
    {
        private ICoreDataContext _dataContext;
        public ICollectionView DeviceAddressDetailsViewSource { get; set; }

        public SetDeviceAddressModalViewModel(ICoreData data) : base(data)
        {
            CustomActionButtons.Clear();
            StandardActionButtons.Clear();

            StandardActionButtons.Add(new StandardActionButton(() => true, () => true, StandardActionId.Ok, Ui.Properties.Resources.OkayButtonLabel));
            
            // The cast throws if Data is of another type.
            DeviceAddressDetailsViewSource = CollectionViewSource.GetDefaultView(((CoreDeviceAddressData)Data).DeviceAddressDetails);
        }

        public override void Initialize()
        {
            _dataContext = new CoreDataContext(UserInterfaceFunctionComponent);
        }

        public override void OnClose(bool cancellable)
        {
            var coreData = Data as CoreDeviceAddressData;

            var results = new FunctionResult { ResultParameters = new Fdt.FdtList<FunctionArgument>() };           

            if (coreData != null)
            {
                // Values are returned only when no entry has an error; otherwise, or if Data is
                // not address data, the result carries an empty parameter list.
                if (!coreData.DeviceAddressDetails.Any(addDetail => addDetail.HasError))
                {
                    foreach (var deviceAddressDetail in coreData.DeviceAddressDetails)
                    {
                        // Every value goes back under argument id 1, in list order.
                        results.ResultParameters.Add(new FunctionArgument(1, deviceAddressDetail.Value));
                    }
                }
            }

            UserInterfaceFunctionComponent.Function.SetModalResult(results);

            base.OnClose(cancellable);
        }

        public override bool WriteData()
        {
            throw new NotSupportedException();
        }

        public override void ReadData()
        {
            // Fetched on the calling thread; the results are applied on the UI thread, and Wait
            // blocks until that is done.
            var deviceAddressDataResult = _dataContext.ReadData( Filter.SynchronizeDeviceAddress,Data) as CoreDeviceAddressData;
            var deviceAddressData = Data as CoreDeviceAddressData;
            
            UserInterfaceFunctionComponent.DtmOperation.Execute((context, token) =>
            {
                if (deviceAddressDataResult?.DeviceAddressDetails != null)
                {
                    foreach (var deviceAddressDetail in deviceAddressDataResult.DeviceAddressDetails)
                    {
                        // Entries are appended without clearing, so each call adds the fetched
                        // list again after what is already there.
                        deviceAddressData.DeviceAddressDetails.Add(deviceAddressDetail);
                    }
                }

                // Refresh makes the bound view pick up the appended items.
                DeviceAddressDetailsViewSource.Refresh();
            }, null, null, DtmOperationExecutionType.Parallel, DtmOperationThreadType.UiThread, nameof(ReadData), nameof(ReadData)).Wait();
        }
    }
}
