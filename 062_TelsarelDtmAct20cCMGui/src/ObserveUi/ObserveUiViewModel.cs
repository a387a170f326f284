/*
 * Holds the observe screen's view state. It owns an identification area view model and a
 * CmObserveScreenVm built for the device type. It also keeps a disturbed-connection flag and an
 * IsInitializing flag that starts true and is cleared once. The Update methods forward incoming
 * data to the child view models.
 */
using System;
using SydaRio.DtmManager.Gui.ViewModel;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.Dtm.Act20cCM.Shared.Messages;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
using Telsarel.Dtm.Common.Gui.Controls;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;

namespace Telsarel.Dtm.Act20cCM.Gui.ObserveUi
{
   internal class ObserveUiViewModel : ViewModelElement
   {
      private readonly IdentificationAreaVm _identificationAreaVm;
      private bool _connectionIsDisturbed;

      public bool IsInitializing { get; private set; } = true;

      public ObserveUiViewModel(IUserInterfaceFunctionComponentAsync component)
      {
         _identificationAreaVm = CmGuiFactory.CreateIdentificationAreaViewModel(component, DataSource.Dtm);
         // The visibility setting is copied once at construction and is not refreshed afterwards.
         _identificationAreaVm.ShowIdentificationArea = component.Function.ShowIdentificationArea;

         this.CmObserveScreenVm = new CmObserveScreenVm(component.GetDtmTypeInfo().DeviceTypeId);
      }

      public IIdentificationAreaVm IdentificationAreaVm => _identificationAreaVm;

      public CmObserveScreenVm CmObserveScreenVm { get; }

      public bool ConnectionIsDisturbed => _connectionIsDisturbed;

      public void UpdateObserveData(ObserveData observeData)
      {
         this.CmObserveScreenVm.UpdateData(observeData);
      }

      public void UpdateConnectionState(Boolean isDisturbed)
      {
         // Raises the change under the ConnectionIsDisturbed name, because this field backs that
         // read-only property.
         this.SetProperty(ref _connectionIsDisturbed, isDisturbed, nameof(ConnectionIsDisturbed));
      }

      public void UpdateIdentificationData(IdentificationData identificationData)
      {
         _identificationAreaVm.UpdateData(identificationData);
      }

      /// <summary>
      /// This is one-way: nothing sets IsInitializing back to true. The explicit notification is
      /// needed because the property has a plain auto setter.
      /// </summary>
      public void MarkAsInitialized()
      {
         IsInitializing = false;
         InvokePropertyChanged(nameof(IsInitializing));
      }
   }
}
