/*
 * Contract for an area of pages that reports overall and current-page parameter state, raises
 * events when those states or the page change, and applies changes to one or all pages.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;
using System;

namespace Act20cParameterUI
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IApplicationAreaModel
    {
        event EventHandler<EventArgs> ApplicationAreaStateChanged;
        event EventHandler<EventArgs> CurrentPageStateChanged;
        event EventHandler<EventArgs> PageChanged;

        ParameterState ApplicationAreaState { get; }
        ParameterState CurrentPageState { get; }

        void ApplyChangesToAllPages();
        void ApplyChangesToCurrentPage();

        bool PrivateDialogEnabled { get; set; }        
    }
}
