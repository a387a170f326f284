namespace Cynorix.ClrExtension.Common.Surrogate
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Strings of the surrogate process (Resources.resx).
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (_resourceManager == null)
                {
                    _resourceManager = new ResourceManager("Cynorix.ClrExtension.Common.Surrogate.Resources", typeof(Resources).Assembly);
                }

                return _resourceManager;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static string CouldNotFoundSpecifiedDtmUiFunction
        {
            get { return ResourceManager.GetString("CouldNotFoundSpecifiedDtmUiFunction", Culture); }
        }
    }
}
