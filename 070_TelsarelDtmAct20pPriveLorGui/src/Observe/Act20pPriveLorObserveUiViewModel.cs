using SydaRio.DtmManager.Gui.ViewModel;
using Telsarel.Dtm.Common.Gui.UiFunctions.ObserveUi;

namespace Telsarel.Dtm.Act20pPriveLor.Gui.Observe
{
    /// <summary>
    ///     Handles the visual compositions and the commands performed from the observe user interface function inside the DTM.
    /// </summary>
    public class Act20pPriveLorObserveUiViewModel : ObserveUiViewModel
    {
        /// <summary>
        ///     Creates all page view models that are displayed inside the observe user interface function (page selector).
        /// </summary>
        protected override void CreatePageViewModels()
        {
            // Process data definitions feed the controls, reset-trend parameters are passed as
            // configuration data, and the selector is built from the observe page template
            // mapping.
            var pageViewModel = new Act20pPriveLorObservePageViewModel(
                                                            Act20pPriveLorObserveDataDefinition.ProcessDataDefinition(),
                                                            Act20pPriveLorObserveDataDefinition.ResetTrendDataParameterDefinition(),
                                                            new ObservePageDataTemplateSelector(new ObservePageDataTemplateMapping()));

            // This is the only page, and it is marked selected so the page selector opens on it.
            PageSelector.Nodes.Add(new PageSelectorItemViewModel(C("ObserveUi"), typeof(Act20PPriveLorObservePageView), pageViewModel)
            {
                IsSelected =
                    true
            });
        }
    }
}
