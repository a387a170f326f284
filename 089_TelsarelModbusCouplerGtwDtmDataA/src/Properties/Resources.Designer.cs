namespace Telsarel.ModbusCouplerGtw.Dtm.DataAccess.Properties
{
    /// <summary>The resources of this assembly, read from Resources.resx beside this file.</summary>
    internal static class Resources
    {
        private static global::System.Resources.ResourceManager _resourceManager;

        internal static global::System.Resources.ResourceManager ResourceManager =>
            _resourceManager ?? (_resourceManager = new global::System.Resources.ResourceManager("Telsarel.ModbusCouplerGtw.Dtm.DataAccess.Properties.Resources", typeof(Resources).Assembly));

        /// <summary>The coupler's data model (XML).</summary>
        internal static string DataModel => ResourceManager.GetString("DataModel");
    }
}
