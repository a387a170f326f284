/*
 * Turns a ScreenItem tree into view models recursively. Pair items become ParameterPairVm, items
 * without children become the control view model that controlDataAccess returns for their
 * parameter ID, and all others become LayoutGroupVm containers filled with their mapped children.
 * Recursion always goes through the childMapping argument, not this instance, so a caller can swap
 * the mapping used below the top level. A separate, optional text box factory is exposed through
 * CreateTextBoxControlViewModel.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using SydaRio.DtmManager.Gui.ViewModel;
using Telsarel.Dtm.Common.Gui.Controls;
using Telsarel.Dtm.Common.Gui.PresentationModel;

#pragma warning disable 1591
namespace Telsarel.Dtm.Common.Gui.UiFunctions
{
    public class DefaultScreenModelToViewModelMapping : IScreenModelToViewModelMapping
    {
        private readonly Func<string, TextBoxType, ParameterControlViewModel> _createTextBoxControlViewModel;

        /// <summary>
        /// Leaves the text box factory null, so CreateTextBoxControlViewModel returns null.
        /// </summary>
        public DefaultScreenModelToViewModelMapping()
        {
        }

        /// <summary>
        /// The page builds its text boxes through createTextBoxControlViewModel.
        /// </summary>
        public DefaultScreenModelToViewModelMapping(Func<string, TextBoxType, ParameterControlViewModel> createTextBoxControlViewModel)
        {
            _createTextBoxControlViewModel = createTextBoxControlViewModel;
        }

        /// <summary>
        /// The text box from the factory handed in; null when none was.
        /// </summary>
        public ParameterControlViewModel CreateTextBoxControlViewModel(string parameterId, TextBoxType textBoxType)
        {
            return _createTextBoxControlViewModel?.Invoke(parameterId, textBoxType);
        }

        #region IScreenModelToViewModelMapping Members

        /// <summary>
        /// This method maps a presentation model structure to its viewmodel counterpart.
        /// </summary>
        public INotifyPropertyChanged ScreenItemToViewModel(IUserInterfaceFunctionComponent userInterfaceFunctionComponent,
                                                            ScreenItem screenItem,
                                                            Func<string, ControlViewModel> controlDataAccess,
                                                            System.Windows.Controls.DataTemplateSelector templateSelector,
                                                            IScreenModelToViewModelMapping childMapping, int level)
        {
            // Children are mapped one level deeper than their parent. For example, a group at
            // level 1 becomes a LayoutGroupVm with level 1, and its parameters are mapped with
            // level 2.
            var nextLevel = level + 1;
            // This check runs before the leaf test, so a pair item needs a non-null Children
            // sequence with at least two items. Only the first two are used, and each must map to
            // a TypedParameterControlViewModel<string> or the cast throws.
            if (screenItem.SpecialPresentationType == ScreenItem.ParameterPair) //check for CoupleParameter
            {
                return new ParameterPairVm(screenItem.GroupId, level)
                           {
                               MainParameter =
                                   (TypedParameterControlViewModel<string>) childMapping.ScreenItemToViewModel(
                                       userInterfaceFunctionComponent, screenItem.Children.ElementAt(0),
                                       controlDataAccess, templateSelector,
                                       childMapping, nextLevel),
                               ChildParameter =
                                   (TypedParameterControlViewModel<string>) childMapping.ScreenItemToViewModel(
                                       userInterfaceFunctionComponent, screenItem.Children.ElementAt(1),
                                       controlDataAccess, templateSelector,
                                       childMapping, nextLevel)
                           };
            }
            if (screenItem.Children == null) //if it is the last level
            {
                // The level is not passed to controlDataAccess, so a leaf is looked up the same
                // way at any depth.
                return controlDataAccess(screenItem.ParameterId);
            }
            //if it not the last level
            var child = new LayoutGroupVm(screenItem.GroupLabel, screenItem.GroupId, templateSelector, level);
      
            // A non-null but empty Children sequence yields an empty LayoutGroupVm rather than a
            // leaf.
            foreach (ScreenItem screenItemInner in screenItem.Children)
            {
                child.Add(childMapping.ScreenItemToViewModel(userInterfaceFunctionComponent, screenItemInner,
                                                             controlDataAccess, templateSelector, childMapping,
                                                             nextLevel));
            }
            return child;
        }

        #endregion
    }
}
#pragma warning restore 1591
