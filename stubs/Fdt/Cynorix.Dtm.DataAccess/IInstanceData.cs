// Stand-in for the FDT 2 standard's Cynorix.Dtm.DataAccess.IInstanceData interface.
namespace Cynorix.Dtm.DataAccess
{
    public interface IInstanceData : IData
    {
        event DataInfoChangedEventHandler DataValueChanged;
        ModificationInDtm ModifiedInDtm { get; }
        event ModifiedInDtmChangedEventHandler ModifiedInDtmChanged;
    }
}
