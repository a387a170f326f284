/*
 * Presents one UI function command to a view as a label, a tooltip and an always-enabled command.
 * Executing it sends a single InvokeCommandRequest, carrying the function's invoke id and this
 * command id, through the component's UI messaging channel.
 */
using System;
using System.Windows.Input;
using Fdt;
using Telsarel.Dtm.Common.BusinessLogic.Messages;
using Telsarel.Dtm.Common.Gui;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;
using SydaRio.DtmManager.Gui;
using SydaRio.DtmManager.Gui.ViewModel;
using System.Threading;

namespace Telsarel.Dtm.Common.Gui.UiFunctions
{
    public class CommandVm : ViewModelElement
    {
        private readonly int _commandId;
        private readonly IUserInterfaceFunctionComponentAsync _component;
        
        public CommandVm(int commandId, string label, string tooltip, IUserInterfaceFunctionComponentAsync component)
        {
            _commandId   = commandId;
            _component   = component;
            Label        = label;
            Tooltip      = tooltip;
            Command      = new SimpleCommand( ExecuteAction, true );
        }

        public string Tooltip
        {
            get; set;
        }

        public string Label
        {
            get; set;
        }

        public ICommand Command
        {
            get; private set;
        }

        private async void ExecuteAction()
        {
            // The invoke id is read from the component each time the command runs, while the
            // command id stays fixed from construction.
            var message = new InvokeCommandRequest( _component.Function.InvokeId, _commandId );
            // The response is discarded, and CancellationToken.None means the send cannot be
            // cancelled from here.
            var _       = await _component.DtmUiMessaging.SendMessagesAsync( new FdtList<Cynorix.Dtm.DtmRequestMessage>( message ), null, CancellationToken.None );
        }
    }
}
