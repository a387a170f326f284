namespace Telsarel.Dtm.Common.TapApm.TapDeviceModel
{
    /// <summary>
    /// Task-based counterpart of <see cref="Cynorix.Dtm.AccessControl.IInstanceCustomConfiguration"/>.
    /// </summary>
    public interface IInstanceCustomConfigurationAsync : ICustomConfigurationAsync
    {
    }
}
