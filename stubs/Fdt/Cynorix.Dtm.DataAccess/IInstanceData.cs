// Stand-in for Cynorix.Dtm.DataAccess.IInstanceData, the FDT 2 standard's access to the DTM's instance data set (only what the parts call).
namespace Cynorix.Dtm.DataAccess
{
    public interface IInstanceData : IData
    {
        event ModifiedInDtmChangedEventHandler ModifiedInDtmChanged;

        event DataInfoChangedEventHandler DataValueChanged;

        ModificationInDtm ModifiedInDtm { get; }
    }
}
