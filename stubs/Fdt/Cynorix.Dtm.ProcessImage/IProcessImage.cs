// Stand-in for the FDT 2 standard's Cynorix.Dtm.ProcessImage.IProcessImage interface.
namespace Cynorix.Dtm.ProcessImage
{
    public interface IProcessImage
    {
    }
}
