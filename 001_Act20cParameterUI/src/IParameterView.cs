/*
 * Contract for one parameter page: its WinForms control, navigation text and state, a state-change
 * event, and calls to enable, activate, deactivate, reload and apply.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;
using System;
using System.Windows.Forms;

namespace Act20cParameterUI
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IParameterView
    {
        event EventHandler<EventArgs> PageStateChanged;

        string NavigationText { get; }
        UserControl Control { get; }
        ParameterState PageState { get; }

        void EnableView(bool enable);
        void Activate();
        void Deactivate();
        void ReloadData();
        void ApplyChanges();
    }
}
