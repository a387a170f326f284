namespace Telsarel.Core.DataAccess.Properties
{
    /// <summary>The strings of this assembly, read from Resources.resx beside this file.</summary>
    public static class Resources
    {
        private static global::System.Resources.ResourceManager _resourceManager;

        public static global::System.Resources.ResourceManager ResourceManager =>
            _resourceManager ?? (_resourceManager = new global::System.Resources.ResourceManager("Telsarel.Core.DataAccess.Properties.Resources", typeof(Resources).Assembly));

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        public static string InvalidValueError => ResourceManager.GetString("InvalidValueError", Culture);

        public static string LessThanMinValueError => ResourceManager.GetString("LessThanMinValueError", Culture);

        public static string MoreThanMaxValueError => ResourceManager.GetString("MoreThanMaxValueError", Culture);

        public static string OutofLimitValueError => ResourceManager.GetString("OutofLimitValueError", Culture);

        public static string InvalidIPAddressError => ResourceManager.GetString("InvalidIPAddressError", Culture);

        public static string StringLengthExceededError => ResourceManager.GetString("StringLengthExceededError", Culture);

        public static string UpperLimitMustBeGreaterError => ResourceManager.GetString("UpperLimitMustBeGreaterError", Culture);

        public static string LowerLimitMustBeLesserError => ResourceManager.GetString("LowerLimitMustBeLesserError", Culture);

        public static string LimitsMinDifferenceError => ResourceManager.GetString("LimitsMinDifferenceError", Culture);

        public static string DataModelSchema => ResourceManager.GetString("DataModelSchema", Culture);

        public static string ReservedValueError => ResourceManager.GetString("ReservedValueError", Culture);
    }
}
