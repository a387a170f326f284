/*
 * Turns one screen item into a bindable view model. It is given the UI function component, a
 * function from string to control view model, a template selector, a mapping for child items and
 * the nesting level.
 */
using System.ComponentModel;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using SydaRio.DtmManager.Gui.ViewModel;
using Telsarel.Dtm.Common.Gui.PresentationModel;
using System.Windows.Controls;
using System;

namespace Telsarel.Dtm.Common.Gui.UiFunctions
{
    public interface IScreenModelToViewModelMapping
    {
        INotifyPropertyChanged ScreenItemToViewModel(IUserInterfaceFunctionComponent userInterfaceFunctionComponent, Gui.PresentationModel.ScreenItem screenItem, Func<string, ControlViewModel> controlDataAccess, DataTemplateSelector templateSelector, IScreenModelToViewModelMapping childMapping, int level);
    }
}
