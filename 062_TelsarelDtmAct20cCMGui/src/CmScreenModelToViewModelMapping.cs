/*
 * Converts screen items into view models. The alarm relay mapping group becomes a CheckBoxGroupVm
 * whose children are converted one level deeper. Every other item is handed unchanged to a
 * DefaultScreenModelToViewModelMapping. That default mapping is built with
 * CreateTextBoxControlViewModel as its text box factory, which picks scaled-int, device-only or
 * ordinary text box view models by parameter id.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Controls;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using SydaRio.DtmManager.Gui.ViewModel;
using Telsarel.Dtm.Act20cCM.Shared.Definitions;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.Gui.Controls;
using Telsarel.Dtm.Common.Gui.PresentationModel;
using Telsarel.Dtm.Common.Gui.UiFunctions;
using Telsarel.Dtm.Act20cCM.Shared.Resources;

namespace Telsarel.Dtm.Act20cCM.Gui
{
    public class CmScreenModelToViewModelMapping : IScreenModelToViewModelMapping
    {
        private readonly IScreenModelToViewModelMapping _defaultScreenModelToViewModelMapping;

        public CmScreenModelToViewModelMapping()
        {
            // Passes the static factory method as the delegate the default mapping uses to create
            // text box view models.
            _defaultScreenModelToViewModelMapping = new DefaultScreenModelToViewModelMapping(CreateTextBoxControlViewModel);
        }

        public INotifyPropertyChanged ScreenItemToViewModel(IUserInterfaceFunctionComponent userInterfaceFunctionComponent, ScreenItem screenItem, Func<string, ControlViewModel> controlDataAccess, DataTemplateSelector templateSelector, IScreenModelToViewModelMapping childMapping, int level)
        {
            if (screenItem.GroupId == "AlarmRelayMappingScreenGroup")
            {
                // The description comes from the GroupHeadings resource rather than from the
                // screen item.
                var checkBoxGroupVm = new CheckBoxGroupVm(screenItem.GroupLabel, screenItem.GroupId, GroupHeadings.AlarmRelayMapping_Description);
                foreach (var screenItemChild in screenItem.Children)
                {
                    // Children are converted through childMapping rather than through this
                    // instance, at level + 1. The resulting view models become the check box
                    // group's children.
                    checkBoxGroupVm.Add(childMapping.ScreenItemToViewModel(userInterfaceFunctionComponent, screenItemChild, controlDataAccess, templateSelector, childMapping, level + 1));
                }

                return checkBoxGroupVm;
            }

            // All arguments, including level, are passed through unchanged.
            return _defaultScreenModelToViewModelMapping.ScreenItemToViewModel(userInterfaceFunctionComponent, screenItem, controlDataAccess, templateSelector, childMapping, level);
        }

        /// <summary>
        /// Scaled-int parameters are checked first and always get Double, ignoring
        /// textBoxType. An id that is both scaled-int and device-only therefore takes the
        /// scaled-int branch. Every branch interprets text with the UI culture.
        /// </summary>
        internal static ParameterControlViewModel CreateTextBoxControlViewModel(string parameterId, TextBoxType textBoxType)
        {
            if (ParameterModelDefinitions.IsScaledIntParameter(parameterId))
            {
                var scaledIntTextBoxControlViewModel = new ModifiedTextboxControlViewmodel(parameterId, TextBoxType.Double)
                {
                    CurrentCulture = CultureInfo.CurrentUICulture
                };

                return scaledIntTextBoxControlViewModel;
            }
            if (ParameterModelDefinitions.IsDeviceOnlyParameter(parameterId))
            {
                var deviceOnlyParameterControlViewModel = new DeviceOnlyTextBoxControlViewModel(parameterId, textBoxType)
                {
                    CurrentCulture = CultureInfo.CurrentUICulture
                };

                return deviceOnlyParameterControlViewModel;
            }
            else
            {
                var modifiedTextboxControlViewmodel = new ModifiedTextboxControlViewmodel(parameterId, textBoxType) { CurrentCulture = CultureInfo.CurrentUICulture };
                return modifiedTextboxControlViewmodel;
            }
        }
    }
}
