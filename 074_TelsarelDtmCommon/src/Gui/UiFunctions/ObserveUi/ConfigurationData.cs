namespace Telsarel.Dtm.Common.Gui.UiFunctions.ObserveUi
{
    /// <summary>
    /// Contains initial data for observe/configuration.
    /// </summary>
    public class ConfigurationData
    {
        /// <summary>
        /// Updater receiving live data from the device.
        /// </summary>
        public Updater ConfigurationDataUpdater{ get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationData" /> class.
        /// </summary>
        /// <param name="configurationDataUpdater">The configuration data updater.</param>
        public ConfigurationData(Updater configurationDataUpdater)
        {
            // The updater is set once here and cannot be replaced afterwards.
            this.ConfigurationDataUpdater = configurationDataUpdater;
        }
    }
}
