/*
 * Exposes one numbered command of a user interface function as a bindable label, tooltip and
 * ICommand. Executing the command sends an invoke-command request carrying that number through the
 * component's UI messaging.
 */
using System.Windows.Input;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using SydaRio.DtmManager.Gui.ViewModel;
using Telsarel.Dtm.Common.BusinessLogic.Messages;

namespace Telsarel.Dtm.Common.Gui.UiFunctions
{
    public class CommandVm : ViewModelElement
    {
        private readonly int _commandId;
        private readonly IUserInterfaceFunctionComponent _component;

        public CommandVm(int commandId, string label, string tooltip, IUserInterfaceFunctionComponent component)
        {
            _commandId = commandId;
            _component = component;

            Label = label;
            Tooltip = tooltip;

            Command = new Command(ExecuteAction);
        }

        public string Tooltip { get; set; }
        public string Label { get; set; }
        
        public ICommand Command { get; private set; }

        private void ExecuteAction(object parameter)
        {
            // The command parameter is ignored, and the invoke ID is read when the command runs,
            // not when it is built.
            var invokeCommandRequest = new InvokeCommandRequest(_component.Function.InvokeId, _commandId);
            // No callback or state is passed, so the outcome is not observed here.
            _component.DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>(invokeCommandRequest), null, null, null);
        }
    }
}
