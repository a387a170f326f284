// Stand-in for the DTM component runtime's DtmOperationThreadType: the thread an operation asks for.
namespace Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations
{
    public enum DtmOperationThreadType
    {
        Main,
        UI,
        UserInterface,
        NewThread
    }
}
