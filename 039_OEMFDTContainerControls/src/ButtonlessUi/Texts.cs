/*
 * Static accessors for the status area's localized texts. Each property builds its key from the
 * group name and the text name, then reads that key through the shared Get helper. Get uses one
 * ResourceManager, created on first use, and the Culture set at the time of the call. Only the
 * manager is kept, so a change to Culture applies from the next property read. The
 * connection-state group pairs every state with a tooltip, and the data-source group pairs every
 * source with a Locked variant.
 */
namespace OEMFDTContainer.Controls.ButtonlessUi
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    ///   The status area's texts, read from Texts.resx (one nested class per group, keys "Group_Name").
    /// </summary>
    public static class Texts
    {
        /// <summary>
        /// Null until ResourceManager is first read. After that, every lookup of this class goes
        /// through the same instance.
        /// </summary>
        private static ResourceManager resourceMan;

        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    // The base name must match the namespace and file name of the embedded Texts
                    // resources. If it does not, the first GetString call throws
                    // MissingManifestResourceException.
                    resourceMan = new ResourceManager("OEMFDTContainer.Controls.ButtonlessUi.Texts", typeof(Texts).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// When this is null, GetString uses the calling thread's current UI culture. Setting it
        /// fixes one culture for every text of this class.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        private static string Get(string key)
        {
            // A key missing from the resource set and its fallbacks gives null, not an exception.
            return ResourceManager.GetString(key, Culture);
        }

        /// <summary>
        /// Every state has two texts, the short status text and its tooltip, with keys prefixed
        /// DTMConnectionStates_.
        /// </summary>
        public static class DTMConnectionStates
        {
            public static string StandBy { get { return Get("DTMConnectionStates_StandBy"); } }
            public static string TooltipStandBy { get { return Get("DTMConnectionStates_TooltipStandBy"); } }
            public static string Connecting { get { return Get("DTMConnectionStates_Connecting"); } }
            public static string TooltipConnecting { get { return Get("DTMConnectionStates_TooltipConnecting"); } }
            public static string ConnectedCheckingDevice { get { return Get("DTMConnectionStates_ConnectedCheckingDevice"); } }
            public static string TooltipConnectedCheckingDevice { get { return Get("DTMConnectionStates_TooltipConnectedCheckingDevice"); } }
            public static string Connected { get { return Get("DTMConnectionStates_Connected"); } }
            public static string TooltipConnected { get { return Get("DTMConnectionStates_TooltipConnected"); } }
            public static string Disconnecting { get { return Get("DTMConnectionStates_Disconnecting"); } }
            public static string TooltipDisconnecting { get { return Get("DTMConnectionStates_TooltipDisconnecting"); } }
            public static string Disturbed { get { return Get("DTMConnectionStates_Disturbed"); } }
            public static string TooltipDisturbed { get { return Get("DTMConnectionStates_TooltipDisturbed"); } }
            public static string Disconnected { get { return Get("DTMConnectionStates_Disconnected"); } }
            public static string TooltipDisconnected { get { return Get("DTMConnectionStates_TooltipDisconnected"); } }
        }

        /// <summary>
        /// Every source has a plain text and a Locked text, with keys prefixed DTMDataSources_.
        /// </summary>
        public static class DTMDataSources
        {
            public static string DataSet { get { return Get("DTMDataSources_DataSet"); } }
            public static string DataSetLocked { get { return Get("DTMDataSources_DataSetLocked"); } }
            public static string Device { get { return Get("DTMDataSources_Device"); } }
            public static string DeviceLocked { get { return Get("DTMDataSources_DeviceLocked"); } }
            public static string DeviceAndDataSet { get { return Get("DTMDataSources_DeviceAndDataSet"); } }
            public static string DeviceAndDataSetLocked { get { return Get("DTMDataSources_DeviceAndDataSetLocked"); } }
        }
    }
}
