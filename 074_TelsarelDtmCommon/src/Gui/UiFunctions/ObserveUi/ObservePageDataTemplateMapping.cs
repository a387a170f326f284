/*
 * Maps an observe-page control view model to the resource key of its data template: alarm and
 * value view models each get their own key, and any other object throws.
 */
using System;

namespace Telsarel.Dtm.Common.Gui.UiFunctions.ObserveUi
{
    public class ObservePageDataTemplateMapping : IDataTemplateMapping
    {
        public string GetTemplateName(object viewModel)
        {
            if (viewModel is ProcessAlarmDataUiControlViewModel)
            {
                return "ProcessAlarmControlDataTemplate";
            }
            if (viewModel is ProcessValueDataUiControlViewModel)
            {
                return "ProcessValueControlDataTemplate";
            }

            throw new Exception();
        }
    }
}
