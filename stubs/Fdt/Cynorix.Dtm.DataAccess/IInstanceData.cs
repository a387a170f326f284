// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.DataAccess
{
    /// <summary>A DTM's data as kept in its instance data set.</summary>
    public interface IInstanceData : IData
    {
        ModificationInDtm ModifiedInDtm { get; }

        event ModifiedInDtmChangedEventHandler ModifiedInDtmChanged;

        event DataInfoChangedEventHandler DataValueChanged;
    }
}
