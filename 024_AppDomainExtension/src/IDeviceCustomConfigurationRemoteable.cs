namespace AppDomainExtension
{
    /// <summary>
    /// Custom configuration of the device data; all members come from ICustomConfigurationRemoteable.
    /// </summary>
    internal interface IDeviceCustomConfigurationRemoteable : ICustomConfigurationRemoteable
    {
    }
}
