// Stand-in for Cynorix.Dtm.CommonComponent.Contract.DtmDiagnosticInformation, a class of the DTM component runtime (only what the parts call).
namespace Cynorix.Dtm.CommonComponent.Contract
{
    public class DtmDiagnosticInformation
    {
    }
}
