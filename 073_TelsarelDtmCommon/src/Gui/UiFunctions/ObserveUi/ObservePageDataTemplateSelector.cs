using System;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Gauges;
using DmSdk.Dtm.UnitTest.Samples.Dpv1.Business.Dpv1.Ui.Observe;
using DmSdk.Dtm.UnitTest.Samples.Dpv1.Business.Dpv1.Ui.Parameterisation;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Ui;
using SydaRio.DtmManager;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Gui;
using SydaRio.DtmManager.Gui.ViewModel;
using Telsarel.Dtm.Common.Gui.Services;
using Telsarel.Dtm.Common.Gui.WPF.Controls.Graph;
using Telsarel.Dtm.Common.Resources;

namespace Telsarel.Dtm.Common.Gui.UiFunctions.ObserveUi

    {
    /// <summary>
    /// This class is used to display the configuration data if existing in the observedata
    /// </summary>
    public class ConfigurationData
    {
        /// <summary>
        /// Holds the updater used to show configuration data when the observe data contains it.
        /// </summary>
        public ConfigurationData(Updater configurationDataUpdater)
        {
            ConfigurationDataUpdater = configurationDataUpdater;
        }

        public Updater ConfigurationDataUpdater { get; }
    }

    /// <summary>
    /// This class is used to map a view model to a data template name.
    /// </summary>
    public class ObservePageDataTemplateMapping : IDataTemplateMapping
    {
        /// <summary>
        /// Maps the two observe control view models to their template keys; the mode argument is
        /// ignored.
        /// </summary>
        public string GetTemplateName(object viewModel, string mode)
        {
            var alarmViewModel = viewModel as ProcessAlarmDataUiControlViewModel;
            if (alarmViewModel != null)
                return "ProcessAlarmControlDataTemplate";

            if (viewModel is ProcessValueDataUiControlViewModel)
                return "ProcessValueControlDataTemplate";

            // Any other view model type throws, so a new control type needs its own mapping here.
            throw new Exception();
        }
    }

    /// <summary>
    /// This class is used to map the ObservePageVm to the data templates made in the xaml
    /// </summary>
    public class ObservePageDataTemplateSelector : TemplateSelector
    {
        private readonly IDataTemplateMapping _dataTemplateMapping;

        public ObservePageDataTemplateSelector() : this(new ObservePageDataTemplateMapping())
        {
        }

        public ObservePageDataTemplateSelector(IDataTemplateMapping dataTemplateMapping)
        {
            _dataTemplateMapping = dataTemplateMapping;
        }

        /// <summary>
        /// Selects a data template
        /// </summary>
        /// <param name="item">The item that the template should represent</param>
        /// <param name="container">The containing DependenyObject</param>
        /// <returns>The correct data tempate for the given item</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The container is cast without a check, so a container that is not a FrameworkElement
            // throws here.
            FrameworkElement element = (FrameworkElement) container;
            string resourceName = string.Empty;

            //Inquire the corresponding data template name in order to find the relevant data template
            resourceName = _dataTemplateMapping.GetTemplateName(item, "Read");
            // An empty or null name from a custom mapping falls back to the base selector.
            if (string.IsNullOrEmpty(resourceName)) //We can't find the relevant resource by name so get the default one instead
                return base.SelectTemplate(item, container);

            // FindTemplate returns null when the key is missing or the resource is not a
            // DataTemplate, and WPF then uses no template for the item.
            return FindTemplate(element, resourceName);
        }

        private static DataTemplate FindTemplate(FrameworkElement fe, string resourceKey)
        {
            try
            {
                return (DataTemplate) fe.FindResource(resourceKey);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
