// Stands in for the FDT 1.2 COM interface Jigfdt.Fdt100.IDtmActiveXControl (what a frame calls on a DTM's ActiveX user interface).
namespace Jigfdt.Fdt100
{
    public interface IDtmActiveXControl
    {
        bool Init(string invokeId, string functionCall, IDtm dtm);

        bool PrepareToRelease();
    }
}
