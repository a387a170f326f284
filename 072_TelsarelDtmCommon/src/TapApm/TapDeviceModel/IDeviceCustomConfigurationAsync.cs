namespace Telsarel.Dtm.Common.TapApm.TapDeviceModel
{
    /// <summary>
    /// Task-based counterpart of <see cref="Cynorix.Dtm.AccessControl.IDeviceCustomConfiguration"/>.
    /// </summary>
    public interface IDeviceCustomConfigurationAsync : ICustomConfigurationAsync
    {
    }
}
