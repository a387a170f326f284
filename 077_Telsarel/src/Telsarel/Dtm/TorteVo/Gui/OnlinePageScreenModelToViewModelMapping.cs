/*
 * Maps screen items on the online page to view models. It returns a terminal connections model for
 * that group and hands every other item to the default mapping.
 */
using SydaRio.DtmManager.Gui.ViewModel;
using System;
using System.ComponentModel;
using System.Windows.Controls;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Telsarel.Dtm.Common.Gui.UiFunctions;
using Telsarel.Dtm.Common.Gui.PresentationModel;
using Telsarel.Dtm.TorteVo.Gui.Controls.ViewModels;

namespace Telsarel.Dtm.TorteVo.Gui
{
    internal class OnlinePageScreenModelToViewModelMapping : IScreenModelToViewModelMapping
    {
        /// <summary>
        /// Handles every item outside the terminal connections group.
        /// </summary>
        private readonly IScreenModelToViewModelMapping _defaultMapping = new DefaultScreenModelToViewModelMapping();

        public INotifyPropertyChanged ScreenItemToViewModel(IUserInterfaceFunctionComponent userInterfaceFunctionComponent, ScreenItem screenItem, Func<string, ControlViewModel> controlDataAccess, DataTemplateSelector templateSelector, IScreenModelToViewModelMapping childMapping, int level)
        {
            // The comparison is ordinal and case-sensitive.
            if (screenItem.GroupId == "TerminalConnectionsGroup")
            {
                // The returned view model is discarded. This call is the only difference from the
                // offline mapping, and it runs before the terminal connections model is built.
                controlDataAccess("SensorType");
                return new TerminalConnectionsControlModel(controlDataAccess);
            }
            // Arguments are passed through unchanged.
            return _defaultMapping.ScreenItemToViewModel(userInterfaceFunctionComponent, screenItem, controlDataAccess, templateSelector, childMapping, level);
        }
    }
}
