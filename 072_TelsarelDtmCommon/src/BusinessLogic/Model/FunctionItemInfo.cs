namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    #region Using Directives

    using Fdt;

    #endregion Using Directives

    /// <summary>
    /// Represents a single function item. This class is a simplified representation of
    /// an fdt 2.0 IFunctionItemD1 instance. It is designed to be transmitted over a network,
    /// whereas fdt 2.0 interfaces tend to be singleton related.
    /// </summary>
    public class FunctionItemInfo
    {
        #region Properties

        /// <summary>
        /// Gets or sets the ID of the function. This is internal to the DTM and not related to an application object,
        /// which have a different identifier.
        /// </summary>
        public int FunctionId { get; set; }

        /// <summary>
        /// Gets or sets the caption for this function as it  must appear in a DTMs bold root node.
        /// It is the same value as
        /// IDeviceInstanceD1.ShortDescription
        /// i.e. "Display Title, short description of a role of a device instance".
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets the descriptor as it might appear in a tool tip. This corresponds to IDeviceInstanceD1.LongDescription
        /// i.e. "Full name, long description".
        /// </summary>
        public string Descriptor { get; set; }

        /// <summary>
        /// Gets or sets a value that indicates whether the function is available when the FDT instance is in online mode. 
        /// </summary>
        public bool AvailableOnline { get; set; }

        /// <summary>
        /// Gets or sets a value that indicates whether the function is available when the FDT instance is in offline mode.
        /// </summary>
        public bool AvailableOffline { get; set; }

        /// <summary>
        /// Gets or sets the object id that this function represents.
        /// </summary>
        public ApplicationId? ApplicationId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this is a command function. A command function must not have an application id.
        /// </summary>
        public bool IsCommandFunction { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this function is hidden and should not be shown in the UI of the FDT instance.
        /// </summary>
        public bool IsHidden { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this function requires a specific user level in order to be shown in the UI. This value is equal to ShowUiLevel .
        /// </summary>
        public UserInfo.UserLevel UserLevel { get; set; }

        #endregion Properties
    }
}
