namespace Telsarel.Datatypes.URSystemBus
{
    /// <summary>
    /// Selects which identification field of a module to access; the comments give the access
    /// rights of each.
    /// </summary>
    public enum SystemBusModuleIdentificationInfo
    {
        /// <summary>
        /// SystemBus like bit, read, uint8.
        /// Read access only.
        /// </summary>
        Id,

        /// <summary>
        /// SystemBus like bit, read, sod255.
        /// Read and write access.
        /// </summary>
        Name,

        /// <summary>
        /// SystemBus like bit, read, string.
        /// Read access only.
        /// </summary>
        OrderNumber,

        /// <summary>
        /// SystemBus like bit, read, string.
        /// Read access only.
        /// </summary>
        SerialNumber,

        /// <summary>
        /// SystemBus like bit, read, string.
        /// Read access only.
        /// </summary>
        HardwareVersion,

        /// <summary>
        /// SystemBus like bit, read, string.
        /// Read access only.
        /// </summary>
        FirmwareVersion,

        /// <summary>
        /// SystemBus
        /// </summary>
        MxFileVersion,
    }
}
