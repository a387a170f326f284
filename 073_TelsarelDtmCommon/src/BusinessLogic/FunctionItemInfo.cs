namespace Telsarel.Dtm.Common.BusinessLogic
{
    using System;
    using Fdt;

    /// <summary>
    /// Describes a functionItem for the <see cref="IDeviceModelDefinition"/>.
    /// </summary>
    public class FunctionItemInfo
    {
        /// <summary>
        /// Gets or sets the function id.
        /// </summary>
        /// <value>
        /// The function id.
        /// </value>
        public int FunctionId { get; set; }

        /// <summary>
        /// Gets or sets the label that should be displayed in the user interface representing the functionItem.
        /// </summary>
        /// <value>
        /// The label.
        /// </value>
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="FunctionItemInfo"/> should be available when the DTM is online.
        /// </summary>
        /// <value>
        /// <c>true</c> if available online; otherwise, <c>false</c>.
        /// </value>
        public bool AvailableOnline { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="FunctionItemInfo"/> should be available when the DTM is offline.
        /// </summary>
        /// <value>
        /// <c>true</c> if available offline; otherwise, <c>false</c>.
        /// </value>
        public bool AvailableOffline { get; set; }

        /// <summary>
        /// Gets or sets the FDT application id.
        /// </summary>
        /// <value>
        /// The FDT application id.
        /// </value>
        public ApplicationId? ApplicationId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is that function that should be executed when the device is connected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is that function that should be executed when the device is connected; otherwise, <c>false</c>.
        /// </value>
        public bool IsDefaultFunction { get; set; }
    }
}
