/*
 * Supplies the observe UI with a single page. One selector node pairs the page view type with a
 * page view model, which is built from the device's process data definitions, its reset trend
 * parameter definitions and a template selector for the page's data templates.
 */
using System.Diagnostics.CodeAnalysis;
using SydaRio.DtmManager.Gui.ViewModel;
using Telsarel.Dtm.Common.Gui;
using Telsarel.Dtm.Common.Gui.UiFunctions.ObserveUi;


namespace Telsarel.Dtm.TorteVo.Gui.TorteVoObserve
{
    /// <summary>
    /// ObserveUiViewModel implementation of TorteVoObserveUi
    /// </summary>
    /// <seealso cref="Telsarel.Dtm.Common.Gui.UiFunctions.ObserveUi.ObserveUiViewModel" />
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling",
         Justification = "This is a view-model, several couplings ok.")]
    public class TorteVoObserveUiViewModel : ObserveUiViewModel
    {
        /// <summary>
        /// Creates the page view models.
        /// </summary>
        protected override void CreatePageViewModels()
        {
            // Each call builds new definitions and a new page view model, and adds another node to
            // PageSelector.
            PageSelector.Nodes.Add(new PageSelectorItemViewModel(
                C("ObserveUi"),
                typeof(TorteVoObserveUiPageView),
                new TorteVoObserveUiPageViewModel(TorteVoObserveDataDefinition.ProcessDataDefinition(),
                    TorteVoObserveDataDefinition.ResetTrendDataParameterDefinition(),
                    new ObservePageDataTemplateSelector(new ObservePageDataTemplateMapping())))
            {
                // Marks this node as selected at creation.
                IsSelected = true
            });
        }
    }
}
