// Stand-in for the FDT 2 standard's Cynorix.Dtm.Functions.IStaticFunctionInformation interface.
namespace Cynorix.Dtm.Functions
{
    public interface IStaticFunctionInformation
    {
        StaticFunctionInfo GetStaticFunctions(TypeInfo type);
    }
}
