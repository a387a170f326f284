namespace ACT20MParameterInput
{
    /// <summary>
    /// Ids of the device information page's texts in the DTM's text resources.
    /// </summary>
    internal static class TextResource
    {
        internal static class IDs
        {
            public const int IDS_DEVICE_PRODUCT_INFO_DESCRIPTION = 3100;
            public const int IDS_FIELD_DEVICE_INFO_INSTRUCTION = 3101;
        }
    }
}
