namespace Telsarel.ModbusCouplerGtw.Dtm.Gui.Properties
{
    /// <summary>The strings of this assembly, read from Resources.resx beside this file.</summary>
    internal static class Resources
    {
        private static global::System.Resources.ResourceManager _resourceManager;

        internal static global::System.Resources.ResourceManager ResourceManager =>
            _resourceManager ?? (_resourceManager = new global::System.Resources.ResourceManager("Telsarel.ModbusCouplerGtw.Dtm.Gui.Properties.Resources", typeof(Resources).Assembly));

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string RestoreDefaultValues => ResourceManager.GetString("RestoreDefaultValues", Culture);

        internal static string SaveModuleParameters => ResourceManager.GetString("SaveModuleParameters", Culture);

        internal static string ModuleParametersHeading => ResourceManager.GetString("ModuleParametersHeading", Culture);
    }
}
