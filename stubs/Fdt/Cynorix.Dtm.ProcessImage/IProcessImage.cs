// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.ProcessImage
{
    /// <summary>A DTM's process image.</summary>
    public interface IProcessImage
    {
    }
}
