/*
 * Maps screen items to view models, turning items whose special presentation type is
 * ParameterPairTable into a ParameterPairTableVm and leaving every other item to the default
 * mapping. The pair table's two child lists go through the supplied child mapping one level
 * deeper, so nested items still use whichever mapping the caller chose.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using Telsarel.Dtm.Act20pPriveLor.Gui.ParameterPairTableControl;
using Telsarel.Dtm.Act20pPriveLor.Gui.ViewModel;
using Telsarel.Dtm.Common.Gui.Controls;
using SydaRio.DtmManager.Gui.ViewModel;
using Telsarel.Dtm.Common.Gui;
using Telsarel.Dtm.Common.Gui.UiFunctions;
using Telsarel.Dtm.Common.Gui.PresentationModel;
using System;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;

namespace Telsarel.Dtm.Act20pPriveLor.Gui.Parameterization
{
    public class Act20pPriveLorScreenModelToViewModelMapping : IScreenModelToViewModelMapping
    {
        /// <summary>
        /// Created once per instance and used for every screen item that is not a parameter pair
        /// table.
        /// </summary>
        readonly IScreenModelToViewModelMapping _defaultMapping = new DefaultScreenModelToViewModelMapping();

        /// <summary>
        /// Initializes a new instance of the <see cref="Act20pPriveLorScreenModelToViewModelMapping"/> class.
        /// </summary>
        public Act20pPriveLorScreenModelToViewModelMapping()
        {
        }
        public INotifyPropertyChanged ScreenItemToViewModel(IUserInterfaceFunctionComponent userInterfaceFunctionComponent,
            ScreenItem screenItem,
            Func<string, SydaRio.DtmManager.Gui.ViewModel.ControlViewModel> controlDataAccess,
            DataTemplateSelector templateSelector,
            IScreenModelToViewModelMapping childMapping,
            int level)
        {
            var nextLevel = level + 1;

            // Ordinal, case-sensitive comparison; a null presentation type simply fails it.
            if (screenItem.SpecialPresentationType == "ParameterPairTable")
            {
                // The first child becomes the main list and the second the child list, both at
                // level + 1 (level 1 maps them at 2). Fewer than two children makes ElementAt
                // throw, extra children are ignored, and a child not mapped to
                // CollectionControlViewModel fails the cast.
                return new ParameterPairTableVm(screenItem.GroupId, level, userInterfaceFunctionComponent)
                {
                    MainParameterList = (CollectionControlViewModel)childMapping.ScreenItemToViewModel(userInterfaceFunctionComponent, screenItem.Children.ElementAt(0), controlDataAccess, templateSelector, childMapping, nextLevel),
                    ChildParameterList = (CollectionControlViewModel)childMapping.ScreenItemToViewModel(userInterfaceFunctionComponent, screenItem.Children.ElementAt(1), controlDataAccess, templateSelector, childMapping, nextLevel)
                };
            }

            return this._defaultMapping.ScreenItemToViewModel(userInterfaceFunctionComponent, screenItem, controlDataAccess, templateSelector, childMapping, level);
        }

    }
}
