using System;
using System.Collections.Generic;
using Telsarel.Dtm.Common.Gui.UiFunctions.ObserveUi;
using Telsarel.Dtm.Act20pPriveLor.Shared.Resources;
using System.Windows.Controls;


namespace Telsarel.Dtm.Act20pPriveLor.Gui.Observe
{
    /// <summary>
    ///     Implements view model for the content of the observe page.
    /// </summary>
    public class Act20pPriveLorObservePageViewModel : ObservePageViewModel
    {

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="processData">Array of all process data values which will be shown on the observe page. </param>
        /// <param name="configurationData">Configuration data</param>
        /// <param name="observePageDataTemplateSelector">Data template selector</param>
        public Act20pPriveLorObservePageViewModel(IProcessDataUi[] processData, ConfigurationData configurationData, DataTemplateSelector observePageDataTemplateSelector)
            : base(processData, configurationData, observePageDataTemplateSelector)
        {

        }

        /// <summary>
        /// Gets the ProcessValueDataUiControl view model.
        /// </summary>
        public ProcessValueDataUiControlViewModel InputProcessValueDataUiControlViewModel { get; private set; }

        /// <summary>
        /// Gets the ProcessValueDataUiControl view model.
        /// </summary>
        public ProcessValueDataUiControlViewModel OutputProcessValueDataUiControlViewModel { get; private set; }

        /// <summary>
        /// Gets the ProcessAlarmDataUiControlViewModel view model.
        /// </summary>
        public ProcessAlarmDataUiControlViewModel ProcessAlarmDataUiControlViewModel { get; private set; }

        /// <summary>
        ///     Creates the view model(s) of the control(s) which are shown on the page.
        /// </summary>
        /// <param name="processDataUi"></param>
        protected override void CreateControlviewModels(IEnumerable<IProcessDataUi> processDataUi)
        {
            // Each entry must match one of three exact type and title pairs, with titles compared
            // against the ObserveUiText strings. Controls are added in the order the entries
            // arrive.
            foreach (var processData in processDataUi)
            {
                //map analog input data to ProcessValueDataUiControl
                if (processData.ProcessDataType == ProcessDataTypes.Value &&
                        processData.Title == ObserveUiText.AnalogInput)
                {
                    // If two entries carry the analog input title, both are added to the list but
                    // the property keeps only the last one.
                    InputProcessValueDataUiControlViewModel = new ProcessValueDataUiControlViewModel() { Title = processData.Title };
                    ProcessDataControlViewModels.Add(InputProcessValueDataUiControlViewModel);
                }
                else if(processData.ProcessDataType == ProcessDataTypes.Value &&
                        processData.Title == ObserveUiText.AnalogOutput)
                {
                    OutputProcessValueDataUiControlViewModel = new ProcessValueDataUiControlViewModel() { Title = processData.Title };
                    ProcessDataControlViewModels.Add(OutputProcessValueDataUiControlViewModel);
                }
                else if (processData.ProcessDataType == ProcessDataTypes.Alarm &&
                       processData.Title == ObserveUiText.ProcessAlarms)
                {
                    // The same last-one-wins rule applies to the alarm and output properties.
                    ProcessAlarmDataUiControlViewModel = new ProcessAlarmDataUiControlViewModel() { Title = processData.Title };
                    ProcessDataControlViewModels.Add(ProcessAlarmDataUiControlViewModel);
                }
                else
                {
                    // Any entry matching none of the three pairs stops control creation with an
                    // exception. A new kind of process data needs its own branch above.
                    throw new Exception();
                }
            }
        }
    }
}
