/*
 * Turns a screen-item tree into a view-model tree by recursion. Leaf items are resolved to
 * existing control view models through a lookup delegate keyed by ParameterId. ParameterPair items
 * become pair view models, and all other items become layout groups holding their mapped children.
 * Each level of depth adds one to a nesting level that starts at 1.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Controls;
using SydaRio.DtmManager.Gui.Wrapper.Dpa.ViewModel.Bound;
using Telsarel.Dtm.Common.Gui.Controls;
using Telsarel.Dtm.Common.Gui.PresentationModel;
using SydaRio.DtmManager.Gui.ViewModel;

namespace Telsarel.Dtm.Common.Gui.UiFunctions
{
    public class DefaultScreenModelToViewModelMapping : IScreenModelToViewModelMapping
    {
        #region Implementation of IScreenModelToViewModelMapping

        public INotifyPropertyChanged ScreenItemToViewModel(ScreenItem screenItem, Func<string, ControlViewModel> controlDataAccess, DataTemplateSelector templateSelector)
        {
            // The root is level 1; its children are level 2, their children level 3, and so on.
            return ScreenItemToViewModel(screenItem, controlDataAccess, templateSelector, 1);
        }

        INotifyPropertyChanged ScreenItemToViewModel(ScreenItem screenItem, Func<string, ControlViewModel> controlDataAccess, DataTemplateSelector templateSelector, Int32 level)
        {
            var childLevel = level + 1;

            // Checked before the leaf test, so a ParameterPair item needs at least two children,
            // and each child must map to a TextBoxControlViewModel or the cast throws.
            if (screenItem.SpecialPresentationType == "ParameterPair")
            {
                return new ParameterPairVm(screenItem.GroupId, level)
                    {
                        MainParameter = (TextBoxControlViewModel)ScreenItemToViewModel(screenItem.Children.ElementAt(0), controlDataAccess, templateSelector, childLevel),
                        ChildParameter = (TextBoxControlViewModel)ScreenItemToViewModel(screenItem.Children.ElementAt(1), controlDataAccess, templateSelector, childLevel)
                    };            
            }

            // Only null Children marks a leaf; an empty child list yields an empty LayoutGroupVm.
            if (screenItem.Children == null)
            {
                return controlDataAccess(screenItem.ParameterId);
            }

            var layoutGroupVm = new LayoutGroupVm(screenItem.GroupLabel, screenItem.GroupId, templateSelector, level);

            foreach (var childScreenItem in screenItem.Children)
            {
                // Children are added in source order, one level deeper than this group.
                layoutGroupVm.Add(ScreenItemToViewModel(childScreenItem, controlDataAccess, templateSelector, childLevel));
            }

            return layoutGroupVm;
        }

        #endregion Implementation of IScreenModelToViewModelMapping
    }
}
