using Cynorix.Dtm.DataAccess;

namespace Telsarel.Dtm.Common.TapApm.TapDeviceModel
{
    /// <summary>
    /// Abstract provider for exchange of device data. A data item is identified within the provider using a path.
    /// </summary>
    public interface IInstanceDataAsync : IDataAsync
    {
        /// <summary>
        /// Instance-side data, with modification state tracked in the DTM.
        /// </summary>
        ModificationInDtm ModifiedInDtm { get; }

        event DataInfoChangedEventHandler DataValueChanged;
        event ModifiedInDtmChangedEventHandler ModifiedInDtmChanged;
    }
}
