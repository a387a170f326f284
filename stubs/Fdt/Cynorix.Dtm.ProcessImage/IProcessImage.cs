// Stand-in for Cynorix.Dtm.ProcessImage.IProcessImage, an interface of the FDT 2 standard (only what the parts call).
namespace Cynorix.Dtm.ProcessImage
{
    public interface IProcessImage
    {
    }
}
