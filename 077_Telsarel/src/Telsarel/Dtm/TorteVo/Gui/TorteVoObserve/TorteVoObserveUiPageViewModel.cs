/*
 * Builds the observe page's control view models from process data descriptions. Each entry is
 * matched by both its data type and its title to one of three slots: the input value, process
 * alarm 1 or process alarm 2. A match is stored in its property and also appended to the base
 * class's ProcessDataControlViewModels, so the page can reach it both by name and through that
 * list. Any entry that fits none of the three cases ends the method with an exception.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Telsarel.Dtm.Common.Gui.UiFunctions.ObserveUi;
using Telsarel.Dtm.TorteVo.Shared.Resources;

namespace Telsarel.Dtm.TorteVo.Gui.TorteVoObserve
{
    /// <summary>
    /// Page view model of TorteVo DTM
    /// </summary>
    public class TorteVoObserveUiPageViewModel : ObservePageViewModel
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="processData"></param>
        /// <param name="configurationData"></param>
        /// <param name="observePageDataTemplateSelector"></param>
        public TorteVoObserveUiPageViewModel(IProcessDataUi[] processData, ConfigurationData configurationData,
            DataTemplateSelector observePageDataTemplateSelector)
            : base(processData, configurationData, observePageDataTemplateSelector)
        {
        }

        /// <summary>
        /// Input Signal view model
        /// </summary>
        public ProcessValueDataUiControlViewModel InputProcessValueDataUiControlViewModel { get; private set; }

        /// <summary>
        /// ProcessAlarm1 view model
        /// </summary>
        public ProcessAlarmDataUiControlViewModel ProcessAlarm1DataUiControlViewModel { get; private set; }

        /// <summary>
        /// ProcessAlarm2 view model
        /// </summary>
        public ProcessAlarmDataUiControlViewModel ProcessAlarm2DataUiControlViewModel { get; private set; }

        /// <summary>
        /// Creates view model for each control
        /// </summary>
        /// <param name="processDataUi"></param>
        protected override void CreateControlviewModels(IEnumerable<IProcessDataUi> processDataUi)
        {
            // If the input is empty, nothing is added and all three properties stay null.
            foreach (var process in processDataUi)
            {
                // Both conditions must hold. For example, an Alarm entry titled Input fails this
                // test and both alarm tests, so it reaches the throw.
                if ((process.ProcessDataType == ProcessDataTypes.Value) &&
                    (process.Title == ObserveUiText.Input))
                {
                    // The view model takes its title from the process entry. If the same title
                    // appears twice, the property keeps the later instance while both stay in the
                    // collection.
                    InputProcessValueDataUiControlViewModel = new ProcessValueDataUiControlViewModel { Title = process.Title };
                    ProcessDataControlViewModels.Add(InputProcessValueDataUiControlViewModel);
                }
                else if ((process.ProcessDataType == ProcessDataTypes.Alarm) &&
                    (process.Title == ObserveUiText.ProcessAlarm1))
                {
                    ProcessAlarm1DataUiControlViewModel = new ProcessAlarmDataUiControlViewModel { Title = process.Title };
                    ProcessDataControlViewModels.Add(ProcessAlarm1DataUiControlViewModel);
                }
                else if ((process.ProcessDataType == ProcessDataTypes.Alarm) &&
                    (process.Title == ObserveUiText.ProcessAlarm2))
                {
                    ProcessAlarm2DataUiControlViewModel = new ProcessAlarmDataUiControlViewModel { Title = process.Title };
                    ProcessDataControlViewModels.Add(ProcessAlarm2DataUiControlViewModel);
                }
                else
                {
                    // A plain exception with no message is thrown. View models added before the
                    // unmatched entry remain in the collection.
                    throw new System.Exception();
                }
            }
        }
    }
}
