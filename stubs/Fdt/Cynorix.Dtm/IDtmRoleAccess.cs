// Stand-in for the FDT 2 standard's Cynorix.Dtm.IDtmRoleAccess interface.
namespace Cynorix.Dtm
{
    public interface IDtmRoleAccess
    {
    }
}
