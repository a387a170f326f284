// Stand-in for the DTM component runtime's CompatibleDatasetFormat: a data set format a DTM can also read.
namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{
    public class CompatibleDatasetFormat
    {
    }
}
