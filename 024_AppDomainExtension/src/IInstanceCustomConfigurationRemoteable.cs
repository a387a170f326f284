namespace AppDomainExtension
{
    /// <summary>
    /// Custom configuration of the instance data; all members come from ICustomConfigurationRemoteable.
    /// </summary>
    internal interface IInstanceCustomConfigurationRemoteable : ICustomConfigurationRemoteable
    {
    }
}
