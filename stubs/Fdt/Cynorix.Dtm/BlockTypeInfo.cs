// Stands in for the FDT 2 standard's BlockTypeInfo (Cynorix.Dtm): a function block type's description.
namespace Cynorix.Dtm
{
    public class BlockTypeInfo : TypeInfo
    {
    }
}
