/*
 * A page's view model must meet these demands from its user interface function: it exposes the
 * data it works on, its standard and custom action buttons, and flags for modal, help, edit,
 * closing and busy state. It also handles callbacks for initialisation, apply, cancel, close,
 * help, custom actions and DTM-specific events.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Fdt;
using Telsarel.Core.DataAccess.Interfaces;

namespace Telsarel.Core.Ui.Interfaces
{
    /// <summary>What a user interface function asks of its page's view model.</summary>
    public interface ICoreViewModel : INotifyPropertyChanged
    {
        ICoreData Data { get; }

        List<StandardActionButton> StandardActionButtons { get; }

        List<CustomActionButton> CustomActionButtons { get; }

        bool IsModal { get; set; }

        bool IsHelpInvoked { get; set; }

        bool IsEditInvoked { get; set; }

        bool IsClosing { get; set; }

        bool IsPageBusy { get; set; }

        void OnInitialize(IUserInterfaceFunctionComponent userInterfaceFunctionComponent);

        bool OnApplyInvoke();

        void OnCancelInvoke();

        bool OnCloseInvoke(bool cancellable);

        void OnHelpInvoke();

        void OnCustomActionInvoke(int actionId);

        void DtmSpecificEventOccured(FdtList<DtmEventMessage> eventMessages);
    }
}
