// Stands in for the FDT standard's DtmCategory (Cynorix.Dtm): the kind of a DTM, FDT 1.2 and FDT 2 names.
namespace Cynorix.Dtm
{
    public enum DtmCategory
    {
        Unknown,
        Communication,
        CommunicationChannel,
        Gateway,
        BaseDevice,
        Device,
        CompositeDevice,
        Component,
        Module,
        Block,
        BlockDtm,
        Host
    }
}
