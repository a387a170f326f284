/*
 * Drives the reset-to-factory modal. The modal has only an Ok button and no read or write of its
 * own. When it is closed as cancellable, it sends the current offline id/value pairs on the
 * reset-offline-data topic and waits for the send to finish. Every close then sets an empty modal
 * result before the base close runs.
 */
using Cynorix.Dtm.Functions;
using static Fdt.UserInfo;
using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.DataAccess.Messages;
using Telsarel.Core.Shared;
using Telsarel.Core.Ui;
using Telsarel.Core.Ui.ViewModels;

namespace Telsarel.ModbusCom.Dtm.Ui.ViewModel
{
    public class ResetFactoryModalViewModel : CoreViewModel
    {
        private ICoreDataContext _dataContext;
        public ResetFactoryModalViewModel(ICoreData data) : base(data)
        {
            CustomActionButtons.Clear();

            // Define Ok button
            this.StandardActionButtons.Clear();
            // Both delegates always return true, so Ok is always available and enabled.
            this.StandardActionButtons.Add(new StandardActionButton(() => true,
                () => true, StandardActionId.Ok, "Ok"));
        }

        public override void Initialize()
        {
            this._dataContext = new CoreDataContext(UserInterfaceFunctionComponent);
        }

        public override void OnClose(bool cancellable)
        {
            if (cancellable)
            {       
                    // Only offline values are collected and used as the payload of the reset
                    // request.
                    var parameterData = ((ICoreParameterData)Data).GetParameterDataIdAndValues(Filter.OfflineDataOnly);
                
                    // Reading .Result blocks the close until SendTopics completes. Its value is
                    // discarded.
                    _ = UserInterfaceFunctionComponent.DtmUiMessaging.SendTopics(new Fdt.FdtList<Cynorix.Dtm.DtmRequestMessage>()
                    {
                        new CoreRequestMessage(Topics.ResetOfflineDataTopic, UserInterfaceFunctionComponent)
                        {
                            Payload =parameterData
                        }
                    }).Result
                    ;
            }

            // An empty argument list is set as the modal result on every close, whether or not the
            // reset was sent.
            FunctionResult functionResult = new FunctionResult()
            {
                ResultParameters = new Fdt.FdtList<FunctionArgument>()
            };

            UserInterfaceFunctionComponent.Function.SetModalResult(functionResult);
            base.OnClose(cancellable);
        }

        /// <summary>
        /// Always reports failure, because this modal has no data to write.
        /// </summary>
        public override bool WriteData()
        {
            return false;
        }

        public override void ReadData()
        {

        }
    }
}
