/*
 * Drives the factory-reset dialog. The constructor replaces the inherited buttons with an OK and
 * Cancel pair that are always enabled. WriteData sends one restore request topic through the UI
 * messaging channel and waits for the reply. It then reports success or failure in a message box
 * and, on success, asks the function to close. OnClose hands an empty result back to the modal
 * caller.
 */
using System;
using System.Linq;
using Fdt;
using Cynorix.Dtm;
using Telsarel.Act20mFrqAoDtm.Dtm.DataAccess;
using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.DataAccess.Messages;
using Telsarel.Core.Ui.ViewModels;
using Telsarel.Core.Ui.Properties;

namespace Telsarel.Act20mFrqAoDtm.Dtm.Gui.ViewModels
{
    public class RestoreFactoryDefaultsPageViewModel : CoreViewModel
    {
        public RestoreFactoryDefaultsPageViewModel(ICoreParameterData data)
            : base(data)
        {
            _data = data;

            // Both button lists are cleared first so that only the two buttons added below are
            // shown.
            CustomActionButtons.Clear();
            StandardActionButtons.Clear();

            StandardActionButtons.Add(new Core.Ui.StandardActionButton(() => true, () => true, Cynorix.Dtm.Functions.StandardActionId.Ok, Resources.OkayButtonLabel));
            StandardActionButtons.Add(new Core.Ui.StandardActionButton(() => true, () => true, Cynorix.Dtm.Functions.StandardActionId.Cancel, Resources.CancelButtonLabel));
        }

        private ICoreDataContext _dataContext;

        public override void Initialize()
        {
            _dataContext = new CoreDataContext(UserInterfaceFunctionComponent);
        }

        public override void ReadData()
        {
            var modifiedProperites = _data.CoreDataProperties.Where(cdp => cdp.Value.IsModified).ToList();
            _data.AcceptChanges();
        }

        private ICoreParameterData _data;
        public override bool WriteData()
        {
            var dtmUiMessaging = UserInterfaceFunctionComponent.DtmUiMessaging;
            var requestMessages = new FdtList<DtmRequestMessage>{
                                      new CoreRequestMessage(DataAccess.Act20mFrqAoDtmConstant.RestoreFactoryDataTopic, UserInterfaceFunctionComponent)
                                  };

            // Result blocks until the send completes. Each response is cast to
            // CoreResponseMessage, so any other message type throws InvalidCastException.
            var result = dtmUiMessaging.SendTopics(requestMessages).Result
                                       .Cast<CoreResponseMessage>()
                                       .ToList();

            // Success means the first response carries a null or empty Error string. Any responses
            // after the first are ignored.
            var writeSucceded = string.IsNullOrEmpty(result.FirstOrDefault().Error);

            if (writeSucceded)
            {
                UserInterfaceFunctionComponent.FrameUi.ShowMessageBox(Resources.Successful, Gui.Properties.Resources.ResetToFactorySettingsTitle, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                UserInterfaceFunctionComponent.Function.SendCloseRequest();
                return writeSucceded;
            }

            // On failure no close request is sent, so the dialog stays open and false is returned.
            UserInterfaceFunctionComponent.FrameUi.ShowMessageBox(Resources.Failed, Gui.Properties.Resources.ResetToFactorySettingsTitle, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            return writeSucceded;
        }

        public override void OnClose(Boolean cancellable)
        {
            // The result always carries an empty argument list, so the caller gets no success or
            // failure information from it.
            UserInterfaceFunctionComponent.Function.SetModalResult(new Cynorix.Dtm.Functions.FunctionResult { ResultParameters = new FdtList<Cynorix.Dtm.Functions.FunctionArgument>() });
        }
    }
}
