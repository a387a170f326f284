/*
 * Declares how screen items become view models. ScreenItemToViewModel gets a lookup from string to
 * control view model, a template selector, a further mapping and a level; CreateControlViewModel
 * builds one control view model from a parameter definition.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using SydaRio.DtmManager.Gui.ViewModel;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.Gui.PresentationModel;

namespace Telsarel.Dtm.Common.Gui.UiFunctions.MainOperationUi.Pages
{
    public interface IScreenModelToViewModelMapping
    {
        INotifyPropertyChanged ScreenItemToViewModel(
            ScreenItem screenItem,
            Func<string, ParameterControlViewModel> controlDataAccess,
            DataTemplateSelector templateSelector,
            IScreenModelToViewModelMapping childMapping,
            int level);

        ParameterControlViewModel CreateControlViewModel(ParameterDefinition parameterDefinition);

    }
}
